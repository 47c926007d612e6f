using UnityEngine;
using Xunit;

// The scripts' statics and the stand-in's scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, through the scripts as the example's levels join them.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Engine.Clear();
		Input.axes.Clear();
		Input.buttons.Clear();
		Input.touches = new Touch[0];
		Application.platform = RuntimePlatform.LinuxPlayer;
		GallaryLevel.cur_level = GallaryScene.cur_scene = 0;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	static string Text(string name) => GameObject.Find(name).GetComponent<GUIText>().text;

	[Fact]
	public void LevelStartShowsTimeAndBestTime()
	{
		PlayerPrefs.SetInt("besttime_0_0", 125);
		Time.timeScale = 0;
		CarControl2 car = Level.Hill();
		Engine.StartNew();

		Assert.Equal("00:00", Text("lvlcurrenttime"));
		Assert.Equal("02:05", Text("lvlbesttime"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, car.rigidbody.centerOfMass.y);
	}
}
