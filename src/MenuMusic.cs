using UnityEngine;

/// <summary>
/// Plays and stops the game music on its object's AudioSource, as CarControl2 asks.
/// </summary>
public class MenuMusic : MonoBehaviour
{
	// Starts from the saved setting, where 1 is on.
	public static bool is_Music_On = PlayerPrefs.GetInt("music") == 1;

	public void GameMusicOn()
	{
		audio.Play();
	}

	public void GameMusicOff()
	{
		audio.Stop();
	}
}
