// Stand-in for the engine's screen elements, art and sound, which can't be had here: they keep what
// the scripts set, for the host to show, and draw and play nothing.
namespace UnityEngine
{
	public class GUIText : Component
	{
		public string text;
	}

	/// <summary>An image whose position and scale are fractions of the screen, about its centre.</summary>
	public class GUITexture : Component
	{
		public Texture2D texture;

		/// <summary>Whether the screen point, in pixels, lies inside the image.</summary>
		public bool HitTest(Vector3 screenPosition) =>
			System.Math.Abs(screenPosition.x / Screen.width - transform.position.x) <= transform.localScale.x / 2
			&& System.Math.Abs(screenPosition.y / Screen.height - transform.position.y) <= transform.localScale.y / 2;
	}

	/// <summary>A blank image with a name.</summary>
	public class Texture2D : Object
	{
	}

	/// <summary>A silent sound with a name.</summary>
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		/// <summary>The last clip given to PlayOneShot.</summary>
		public AudioClip lastOneShot;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}
}
