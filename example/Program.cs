// The start: plays the engine's part for the game's scripts. It builds a level, reads the player's
// steps from standard input, runs frames, and prints after each step what the player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Invariant culture makes float.Parse read a dot as the decimal mark and makes the printed numbers
// use one, whatever the machine's settings.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool hill = args.FirstOrDefault() != "simple";
// The remaining arguments are the car, scene and level picks in that order. A missing pick stays
// 0, so hill 2 picks car 2, scene 0 and level 0.
int[] picks = args.Skip(1).Select(int.Parse).ToArray();
GallaryCar.cur_car = picks.ElementAtOrDefault(0);
GallaryScene.cur_scene = picks.ElementAtOrDefault(1);
GallaryLevel.cur_level = picks.ElementAtOrDefault(2);

Component car = Build();
string line;
while ((line = Console.ReadLine()) != null)
{
	// A step is a word and its numbers, such as drive 1 50 for holding Horizontal at 1 for 50
	// frames. An unknown word runs nothing but still prints the state.
	string[] step = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (step.FirstOrDefault())
	{
		case "drive":
			Input.axes["Horizontal"] = float.Parse(step[1]);
			Frames(int.Parse(step[2]));
			Input.axes.Clear();
			break;
		case "fire":
			Input.buttons.Add("Fire1");
			Frames(int.Parse(step[1]));
			Input.buttons.Clear();
			break;
		case "touch":
			Application.platform = RuntimePlatform.Android;
			// The touch row is 0.2 × 480 = 96 px, the centre row of the pedal and touch area. The
			// phase is a TouchPhase name such as Began.
			Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(step[2]), position = new Vector2(float.Parse(step[1]), Screen.height * 0.2f) } };
			Frames(int.Parse(step[3]));
			Input.touches = new Touch[0];
			break;
		case "speed":
			car.rigidbody.velocity = new Vector3(float.Parse(step[1]), 0, 0);
			break;
		case "tilt":
			car.transform.eulerAngles = new Vector3(0, 0, float.Parse(step[1]));
			break;
		case "enter":
			Frames(1, () => Level.Enter(car.gameObject, step[1]));
			break;
		case "hit":
			Frames(1, () => Level.Hit(car.gameObject, step[1]));
			break;
		case "click":
			car.gameObject.SendMessage(step[1]);
			break;
	}
	string loaded = Engine.level;
	Engine.level = null;
	// The main menu is not part of this code, so the run ends there.
	if (loaded == "main_menu")
	{
		Console.WriteLine("loaded main_menu");
		break;
	}
	// Application.LoadLevel has emptied the scene, so the same level is built afresh whatever name
	// was asked for.
	if (loaded != null)
		car = Build();
	Console.WriteLine(Show() + (loaded == null ? "" : ", loaded " + loaded));
}
PlayerPrefs.Save();

Component Build()
{
	Component built = hill ? Level.Hill() : Level.Simple();
	Engine.StartNew();
	return built;
}

// Frames in which the physics moves the car by its velocity, and reports what it met.
void Frames(int count, Action met = null)
{
	for (int i = 0; i < count; i++)
	{
		// Each frame moves the car by velocity × 0.02 × timeScale, so velocity 10 moves it 0.2,
		// and a time scale of 0 holds it still.
		car.transform.position.x += car.rigidbody.velocity.x * Time.deltaTime;
		Engine.Frame(met);
	}
}

string Show()
{
	List<string> seen = new List<string>();
	// Null for a missing or inactive object, which Add then leaves out.
	string Text(string name) => GameObject.Find(name)?.GetComponent<GUIText>().text;
	void Add(string what, object value)
	{
		if (value != null)
			seen.Add((what + " " + value).Trim());
	}
	Add("time", Text("lvlcurrenttime"));
	Add("best", Text("lvlbesttime"));
	Add("coins", Text("lvlcoins"));
	Add("", Text("distance"));
	Add("fuel", GameObject.Find("guibar").transform.localScale.x);
	Add("booster", hill ? CarControl2.speedbooster : null);
	HingeJoint wheel = GameObject.Find("LeftWheel").hingeJoint;
	Add("motor", wheel.motor.targetVelocity + (wheel.useMotor ? " on" : " off"));
	Add("torque", car.rigidbody.torque.z);
	Add("camera", GameObject.Find("Main Camera").transform.position.x);
	foreach (string menu in new[] { "GameO", "lvlcompletee", "pausee" }.Where(menu => GameObject.Find(menu) != null))
		Add("menu", menu + " " + Text("lvltotalcoins") + " " + Text("lvlcurrenttime1") + " " + Text("lvlbesttime1"));
	Add("timeScale", Time.timeScale);
	Add("music playing", GameObject.Find("GameMusic")?.audio.isPlaying);
	Add("pedal", GameObject.Find("pedal")?.GetComponent<GUITexture>().texture?.name);
	return string.Join(", ", seen);
}
