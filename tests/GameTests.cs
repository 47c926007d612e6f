using System.IO;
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
		// xUnit makes a new instance for every test, so this runs before each one. DeleteAll drops
		// only the in-memory settings, while Engine.Clear also forgets which scripts were started
		// and any waiting coroutines.
		PlayerPrefs.DeleteAll();
		Engine.Clear();
		Input.axes.Clear();
		Input.buttons.Clear();
		Input.touches = new Touch[0];
		Application.platform = RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
	}

	static CarControl2 Hill()
	{
		// Level.Hill only builds the objects; StartNew then runs Awake and Start on the new
		// scripts, so labels and settings are in place before the test reads them.
		CarControl2 car = Level.Hill();
		Engine.StartNew();
		return car;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>
	/// The report is passed to Engine.Frame, so it arrives in that one frame after FixedUpdate and
	/// before Update, as the physics would give it.
	/// </summary>
	static void Enter(string word) => Engine.Frame(() => Level.Enter(GameObject.Find("car"), word));

	static void Hit(string word) => Engine.Frame(() => Level.Hit(GameObject.Find("car"), word));

	static void Touch(float x, TouchPhase phase, int frames)
	{
		// The touch stays in Input.touches until the next call replaces it. Its height, 0.2 × 480
		// = 96 px, is 0.2 of the screen, the centre row of both the pedal and the touch area.
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, Screen.height * 0.2f) } };
		Frames(frames);
	}

	/// <summary>
	/// Find skips inactive objects, so this expects the label to be active and throws otherwise.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<GUIText>().text;

	static Vector3 Bar() => GameObject.Find("guibar").transform.localScale;

	static HingeJoint Wheel(string name) => GameObject.Find(name).hingeJoint;

	[Fact]
	public void LevelStartShowsTimesAndStartsTheMusic()
	{
		PlayerPrefs.SetInt("besttime_0_0", 125);
		// Time scale starts at 0 so that the expected 1 shows the level start sets it. The saved
		// 125 seconds show as 02:05, minutes and seconds.
		Time.timeScale = 0;
		MenuMusic.is_Music_On = true;
		CarControl2 car = Hill();

		Assert.Equal("00:00", Text("lvlcurrenttime"));
		Assert.Equal("02:05", Text("lvlbesttime"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, car.rigidbody.centerOfMass.y);
		Assert.True(GameObject.Find("GameMusic").audio.isPlaying);

		// Clearing the scene also clears the started set, so the rebuilt level's scripts run Awake
		// and Start again. isPlaying is forced on first, so the false result shows the start stops
		// the music when is_Music_On is false.
		Engine.Clear();
		MenuMusic.is_Music_On = false;
		Level.Hill();
		GameObject.Find("GameMusic").audio.isPlaying = true;
		Engine.StartNew();
		Assert.False(GameObject.Find("GameMusic").audio.isPlaying);
	}

	[Fact]
	public void KeysDriveTheWheelsAndFireRightsTheCar()
	{
		CarControl2 car = Hill();
		Input.axes["Horizontal"] = 1;
		Frames(1);
		Assert.Equal(-1000, Wheel("LeftWheel").motor.targetVelocity);
		Assert.True(Wheel("LeftWheel").useMotor && Wheel("RightWheel").useMotor);
		Assert.Equal(-1000, car.rigidbody.torque.z);

		Input.axes["Horizontal"] = 0;
		Frames(1);
		Assert.False(Wheel("LeftWheel").useMotor || Wheel("RightWheel").useMotor);
		Input.axes["Horizontal"] = 1;
		Frames(1);
		// After a released frame, the second press expects -2000, not -1000, so the release turns
		// the motors off without resetting the target.
		Assert.Equal(-2000, Wheel("RightWheel").motor.targetVelocity);

		Input.axes["Horizontal"] = 0;
		Input.buttons.Add("Fire1");
		// Engine.Frame zeroes torque at the start of each frame, so each checked value is that
		// frame's alone. With Fire1 held, a 20° tilt expects -8000 and a 10° tilt none.
		car.transform.eulerAngles = new Vector3(0, 0, 20);
		Frames(1);
		Assert.Equal(-8000, car.rigidbody.torque.z, 1);
		car.transform.eulerAngles = new Vector3(0, 0, 10);
		Frames(1);
		Assert.Equal(0, car.rigidbody.torque.z);
		Frames(100);
		Assert.Equal(30, Wheel("LeftWheel").motor.force);
	}

	[Fact]
	public void TouchesDriveOnAPhone()
	{
		Application.platform = RuntimePlatform.Android;
		Hill();
		GUITexture pedal = GameObject.Find("pedal").GetComponent<GUITexture>();
		// At x = 700 the point is 700 / 800 = 0.875 across, inside the pedal's 0.85 to 0.95 and
		// the touch area's 0.1 to 0.9, so both images' HitTest find it.
		Touch(700, TouchPhase.Began, 1);
		Assert.Equal("pedal_down", pedal.texture.name);

		Touch(700, TouchPhase.Stationary, 2);
		Assert.True(CarSpeedControl.istouchF);
		Assert.Equal(-2000, Wheel("LeftWheel").motor.targetVelocity);
		Touch(700, TouchPhase.Moved, 1);
		Assert.False(CarSpeedControl.istouchF);

		// x = 100 is 0.125 across, inside the touch area but not the pedal, and it is expected to
		// drive the other way, at +2000.
		Touch(100, TouchPhase.Stationary, 2);
		Assert.True(CarSpeedControl.istouchB);
		Assert.Equal(2000, Wheel("LeftWheel").motor.targetVelocity);
		// Lifted between two steps, so no Ended phase is seen.
		Input.touches = new Touch[0];
		Frames(2);
		Assert.False(CarSpeedControl.istouchB || Wheel("LeftWheel").useMotor);

		Touch(700, TouchPhase.Ended, 1);
		Assert.Equal("pedal_up", pedal.texture.name);
		// x = 400 sets neither flag. x = 790 is 0.9875 across, outside both images, so a Began
		// there leaves the pedal up.
		Touch(400, TouchPhase.Stationary, 2);
		Assert.False(CarSpeedControl.istouchF || CarSpeedControl.istouchB);
		Assert.False(Wheel("LeftWheel").useMotor);
		Touch(790, TouchPhase.Began, 1);
		Assert.Equal("pedal_up", pedal.texture.name);
	}

	[Fact]
	public void TimerCountsFromStartToFinish()
	{
		Hill();
		Frames(5);
		Assert.Equal(0, CarControl2.curtime);
		Enter("start");
		// 3000 frames of 0.02 s make 60 s, shown as 01:00. After finish the value must stay fixed.
		Frames(3000);
		Assert.Equal("01:00", Text("lvlcurrenttime"));
		Enter("finish");
		float finished = CarControl2.curtime;
		Frames(5);
		Assert.Equal(finished, CarControl2.curtime);
	}

	[Fact]
	public void CoinsCountAndSound()
	{
		PlayerPrefs.SetInt("music", 1);
		CarControl2 car = Hill();
		foreach (string coin in new[] { "Coin", "Coin5", "Coin10", "Coin20" })
		{
			Enter(coin);
			Assert.Null(GameObject.Find(coin));
		}
		// A solid hit on a coin is expected to count and remove it just as a trigger does; the
		// five pickups together give 37.
		Hit("Coin");
		Assert.Null(GameObject.Find("Coin"));
		Assert.Equal("37", Text("lvlcoins"));
		Assert.Same(car.Coins_Sound, car.audio.lastOneShot);

		// Setting the saved music value to 0 mid-run is expected to silence the next pickup.
		PlayerPrefs.SetInt("music", 0);
		car.audio.lastOneShot = null;
		Enter("Coin");
		Assert.Null(car.audio.lastOneShot);
	}

	[Fact]
	public void FuelBarDrainsWithSpeedAndRefills()
	{
		CarControl2 car = Hill();
		car.rigidbody.velocity = new Vector3(-20, 0, 0);
		Frames(1);
		// One frame at speed -20 shrinks the bar from 0.12 to 0.1199 while its centre moves to
		// 0.11995, half the shrink. Its left edge therefore stays at 0.12 - 0.06 = 0.11995 -
		// 0.05995 = 0.06.
		Assert.Equal(0.1199, Bar().x, 6);
		Assert.Equal(0.11995, GameObject.Find("guibar").transform.position.x, 6);
		car.rigidbody.velocity = new Vector3(0, 0, 0);
		Frames(1);
		Assert.Equal(0.1199, Bar().x, 6);

		Input.axes["Horizontal"] = 1;
		CarControl2.speedbooster = 2.5f;
		// A fuel trigger refills the bar to 0.12 and raises the booster from 2.5 to 3; the second
		// one leaves it at 3.
		Enter("fuel");
		Assert.Equal(3, CarControl2.speedbooster);
		Assert.Equal(0.12f, Bar().x);
		Assert.Equal(0.12f, GameObject.Find("guibar").transform.position.x);
		Enter("fuel");
		Assert.Equal(3, CarControl2.speedbooster);
	}

	[Fact]
	public void CameraFollowsTheCar()
	{
		CarControl2 car = Hill();
		car.transform.position.x = 12;
		Frames(1);
		// With the car at x = 12 the camera is expected five units ahead.
		Assert.Equal(17, car.ccamera.position.x);
	}

	[Fact]
	public void CrashEndsTheRunOnce()
	{
		foreach (string hazard in new[] { "roof", "gameover", "jamp", "ring", "brigde", "2_1Track", "hit" })
		{
			Engine.Clear();
			// Each hazard gets a fresh level; roof is met with the car turned to 180°, the others
			// upright. Within 30 frames, 0.6 s, the game-over menu must show.
			Hill().transform.eulerAngles = new Vector3(0, 0, hazard == "roof" ? 180 : 0);
			if (hazard == "hit")
				Hit("2_1Track");
			else
				Enter(hazard);
			Frames(30);
			Assert.NotNull(GameObject.Find("GameO"));
		}

		Engine.Clear();
		PlayerPrefs.SetInt("coins", 10);
		PlayerPrefs.SetInt("besttime_0_0", 125);
		CarControl2 car = Hill();
		Enter("Coin5");
		Enter("start");
		Frames(50);
		// After 50 timed frames, 1 s, the car turns over in a ring, yet no game-over shows within
		// 20 frames; finishing then brings it within 9.
		car.transform.eulerAngles = new Vector3(0, 0, 180);
		Enter("ring");
		Frames(20);
		Assert.Null(GameObject.Find("GameO"));
		Enter("finish");
		Frames(9);
		Assert.NotNull(GameObject.Find("GameO"));
		// The crashed run shows its 5 coins and 00:01 but keeps the stored best of 125. It also
		// saves 10 + 5 coins, freezes time and writes the settings file in the working folder.
		Assert.Equal(125, PlayerPrefs.GetInt("besttime_0_0"));
		Assert.Equal(new[] { "5", "00:01", "02:05" }, new[] { Text("lvltotalcoins"), Text("lvlcurrenttime1"), Text("lvlbesttime1") });
		Assert.Equal(15, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("HZShow=true", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void FinishSavesCoinsBestTimeAndUnlocks()
	{
		PlayerPrefs.SetInt("coins", 10);
		PlayerPrefs.SetInt("besttime_0_0", 125);
		PlayerPrefs.SetInt("scene_0", 1);
		Hill();
		Enter("Coin5");
		// 42.7 s shows as 00:42 and is later saved as 42, with the fraction dropped.
		CarControl2.curtime = 42.7f;
		Enter("finish");
		Assert.Equal(15, PlayerPrefs.GetInt("coins"));
		Assert.Equal(new[] { "5", "00:42", "02:05" }, new[] { Text("lvltotalcoins"), Text("lvlcurrenttime1"), Text("lvlbesttime1") });
		Enter("ring");
		// The complete menu appears after 25 frames, 0.5 s, but not after 23. Time only freezes
		// within the 25 frames after that.
		Frames(23);
		Assert.Null(GameObject.Find("lvlcompletee"));
		Frames(2);
		Assert.NotNull(GameObject.Find("lvlcompletee"));
		Assert.Null(GameObject.Find("pause_texture"));
		Assert.Equal(1, Time.timeScale);
		Frames(25);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("GameO"));
		Assert.Equal(42, PlayerPrefs.GetInt("besttime_0_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("level2_0"));

		// Stored best, "scene", the scene_N flag set; then the best kept and the level1_0, level2_0 flags.
		foreach ((int best, int scene, int flag, int kept, int level1, int level2) in new[]
			{ (0, 1, 1, 50, 0, 1), (30, 0, 1, 30, 0, 0), (30, 1, 0, 30, 0, 0) })
		{
			// Each row starts from empty settings and a new scene, finishes at 50 s and runs 60
			// frames, 1.2 s. With no best stored and scene 1 flagged, the first row saves 50 and
			// sets level2_0. The rows with a best of 30 keep it and set neither flag.
			PlayerPrefs.DeleteAll();
			Engine.Clear();
			PlayerPrefs.SetInt("besttime_0_0", best);
			PlayerPrefs.SetInt("scene", scene);
			PlayerPrefs.SetInt("scene_" + flag, 1);
			Hill();
			CarControl2.curtime = 50;
			Enter("finish");
			Frames(60);
			Assert.Equal(kept, PlayerPrefs.GetInt("besttime_0_0"));
			Assert.Equal(level1, PlayerPrefs.GetInt("level1_0"));
			Assert.Equal(level2, PlayerPrefs.GetInt("level2_0"));
		}
	}

	[Fact]
	public void PauseAndResume()
	{
		PlayerPrefs.SetInt("coins", 10);
		CarControl2 car = Hill();
		Enter("Coin5");
		// pause saves the coins at once, 10 + 5 = 15, then shows its menu and stops time.
		car.gameObject.SendMessage("pause");
		Assert.Equal(15, PlayerPrefs.GetInt("coins"));
		Assert.NotNull(GameObject.Find("pausee"));
		Assert.Equal(0, Time.timeScale);
		car.gameObject.SendMessage("resume");
		Assert.Null(GameObject.Find("pausee"));
		Assert.Equal(1, Time.timeScale);
		car.gameObject.SendMessage("pause");
		car.gameObject.SendMessage("resume");
		// Finishing after a pause must not add the same 5 coins again.
		Enter("finish");
		Assert.Equal(15, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void MenuButtonsLoadLevels()
	{
		GameObject car = Hill().gameObject;
		string Click(string button)
		{
			// Engine.level is cleared before each message, so null means the button loaded
			// nothing. The car reference is kept, so messages still reach its scripts after a load
			// has emptied the scene.
			Engine.level = null;
			car.SendMessage(button);
			return Engine.level;
		}
		Assert.Equal("main_menu", Click("home"));
		for (int scene = 0; scene <= 6; scene++)
		{
			PlayerPrefs.SetInt("scene", scene);
			// restart loads lvl1_N only for scene 1 to 5; 0 and 6 load nothing.
			Assert.Equal(scene >= 1 && scene <= 5 ? "lvl1_" + scene : null, Click("restart"));
		}
		for (int n = 1; n <= 5; n++)
		{
			Assert.Null(Click("next" + n));
			PlayerPrefs.SetInt("lockbtn" + n, 1);
			// nextN loads nothing until lockbtnN is set; then it loads the following level, except
			// next5.
			Assert.Equal(n < 5 ? "lvl1_" + (n + 1) : null, Click("next" + n));
		}
	}

	[Fact]
	public void SimpleCarDrivesCountsDistanceAndRunsOutOfFuel()
	{
		// No StartNew here, because Engine.Frame starts new scripts at its first frame.
		CarControlScript car = Level.Simple();
		Input.axes["Horizontal"] = 1;
		car.rigidbody.velocity = new Vector3(100, 0, 0);
		Frames(10);
		Assert.Equal(-4000, Wheel("LeftWheel").motor.targetVelocity);
		Assert.Equal(30, Wheel("RightWheel").motor.force);
		Assert.True(Wheel("LeftWheel").useMotor && Wheel("RightWheel").useMotor);
		Assert.Equal(-3000, car.rigidbody.torque.z);
		// The distance 20 equals speed 100 over 10 frames of 0.02 s.
		Assert.Equal("Distance : 20", Text("distance"));
		Assert.Equal(0.112, Bar().x, 6);

		car.transform.eulerAngles = new Vector3(0, 0, 180);
		Frames(1);
		Assert.Equal(0, car.rigidbody.torque.z);

		car.transform.eulerAngles = new Vector3(0, 0, 0);
		car.rigidbody.velocity = new Vector3(10000, 0, 0);
		// At speed 10000, two frames drain the bar below 0.005, and the frame after gives no
		// torque.
		Frames(2);
		Assert.True(Bar().x < 0.005f);
		Frames(1);
		Assert.Equal(0, car.rigidbody.torque.z);

		// The level loaded again starts with a full bar.
		Engine.Clear();
		car = Level.Simple();
		Frames(1);
		Assert.Equal(-3000, car.rigidbody.torque.z);
	}
}
