using UnityEngine;

/// <summary>
/// Builds a level's objects, as the engine does from a scene. Scenes are not part of this code, so
/// one hill level stands for every level.
/// </summary>
public static class Level
{
	/// <summary>The hill level: the car that CarControl2 drives, its labels, menus, music and touch pad.</summary>
	public static CarControl2 Hill()
	{
		CarControl2 car = Body<CarControl2>();
		car.gameObject.AddComponent<AudioSource>();
		car.car = car.transform;
		car.RightWheel = Wheel("RightWheel");
		car.LeftWheel = Wheel("LeftWheel");
		car.ccamera = new GameObject("Main Camera").transform;
		car.guibar = Image("guibar", 0.12f, 0.95f, 0.12f, 0.04f);
		car.pause_texture = Image("pause_texture", 0.95f, 0.95f, 0.05f, 0.08f);
		car.lvlcoins = Label("lvlcoins");
		car.lvlcurrenttime = Label("lvlcurrenttime");
		car.lvlbesttime = Label("lvlbesttime");
		car.lvltotalcoins = Label("lvltotalcoins");
		car.lvlcurrenttime1 = Label("lvlcurrenttime1");
		car.lvlbesttime1 = Label("lvlbesttime1");
		car.GameO = Menu("GameO");
		car.lvlcompletee = Menu("lvlcompletee");
		car.pausee = Menu("pausee");
		car.Coins_Sound = new AudioClip { name = "Coins_Sound" };
		car.Speedbooster_Sound = new AudioClip { name = "Speedbooster_Sound" };

		GameObject music = new GameObject("GameMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<MenuMusic>();
		new GameObject("movebf");

		CarSpeedControl pad = new GameObject("touchpad").AddComponent<CarSpeedControl>();
		pad.car = car;
		pad.padel_guitexture = Image("pedal", 0.9f, 0.2f, 0.1f, 0.2f);
		pad.touch_guitexture = Image("touch_area", 0.5f, 0.2f, 0.8f, 0.4f);
		pad.level_tex2d = new[] { new Texture2D { name = "pedal_up" }, new Texture2D { name = "pedal_down" } };
		return car;
	}

	/// <summary>The simple level: the car that CarControlScript drives, with its fuel bar and distance.</summary>
	public static CarControlScript Simple()
	{
		CarControlScript car = Body<CarControlScript>();
		car.car = car.transform;
		car.RightWheel = Wheel("RightWheel");
		car.LeftWheel = Wheel("LeftWheel");
		car.cam = new GameObject("Main Camera").transform;
		car.guibar = Image("guibar", 0.12f, 0.95f, 0.12f, 0.0408f);
		car.distance = Label("distance");
		return car;
	}

	/// <summary>What the physics reports when the car enters a trigger whose name and tag are the word.</summary>
	public static void Enter(GameObject car, string word) =>
		car.SendMessage("OnTriggerEnter", Thing(word), SendMessageOptions.DontRequireReceiver);

	/// <summary>What the physics reports when the car hits a solid object whose name and tag are the word.</summary>
	public static void Hit(GameObject car, string word) =>
		car.SendMessage("OnCollisionEnter", new Collision { collider = Thing(word) }, SendMessageOptions.DontRequireReceiver);

	static Collider Thing(string word)
	{
		GameObject thing = new GameObject(word) { tag = word };
		return thing.AddComponent<Collider>();
	}

	static T Body<T>() where T : Component, new()
	{
		GameObject body = new GameObject("car");
		body.transform.position = new Vector3(0, 0.5f, 0);
		body.AddComponent<Rigidbody>();
		return body.AddComponent<T>();
	}

	static GameObject Wheel(string name)
	{
		GameObject wheel = new GameObject(name);
		wheel.AddComponent<HingeJoint>();
		return wheel;
	}

	static GUIText Label(string name) => new GameObject(name).AddComponent<GUIText>();

	static GameObject Menu(string name)
	{
		GameObject menu = new GameObject(name);
		menu.SetActive(false);
		return menu;
	}

	/// <summary>An image placed and sized in fractions of the screen.</summary>
	static GUITexture Image(string name, float x, float y, float width, float height)
	{
		GUITexture image = new GameObject(name).AddComponent<GUITexture>();
		image.transform.position = new Vector3(x, y, 0);
		image.transform.localScale = new Vector3(width, height, 0);
		return image;
	}
}
