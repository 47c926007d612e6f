/*
 * Drives a two-wheeled physics car through one level and runs the level's end states. Each physics
 * step turns keyboard input, or the touch flags kept by CarSpeedControl, into the shared static h,
 * which sets both wheel hinge motors and a body torque. Update keeps the run timer, the coin label
 * and a fuel bar that shrinks with speed, and LateUpdate makes the camera follow the car. Trigger
 * and collision handlers count coins and start GameOver or LevelComplete, and is_gameover lets
 * only the first of these start. Both end coroutines, and pause, add unsaved coins to the
 * PlayerPrefs "coins" total, then freeze the game with timeScale 0.
 */
using UnityEngine;
using System.Collections;

public class CarControl2 : MonoBehaviour
{
	/// <summary>
	/// Working copy of the saved coin total; every end or pause reloads it from PlayerPrefs "coins"
	/// before adding, so this starting value is never written to the save.
	/// </summary>
	private int total_coins = 1000000;
	// How many of coincounter's coins are in the saved total already.
	private int saved_coins;

	public Transform car;
	public Transform ccamera;
	public GameObject RightWheel;
	public GameObject LeftWheel;

	public GameObject lvlcomplete_menu;
	public GameObject gameover_menu;
	public GameObject pause_menu;
	public GameObject gamesummary;

	public GameObject GameO;
	public GameObject lvlcompletee;
	public GameObject pausee;

	/// <summary>
	/// Signed drive input: a direction from keys or touch times speedbooster, so its size is
	/// between 1 and 3, and 0 means no drive; static, so every script reads the same value.
	/// </summary>
	public static float h;
	public Vector2 force;

	private Vector3 right_axis;

	/// <summary>
	/// Fuel bar width, 0.12 when full; Update stops shrinking it once it is below 0.001, and a fuel
	/// pickup sets it back to 0.12.
	/// </summary>
	private float fuel_width = 0.12f;

	/// <summary>
	/// Counts down by one on each frame that the bar shrinks.
	/// </summary>
	public static int cuestr;
	public static int coincounter;

	private int dst;
	private int cur_car;
	private int currentlevel;

	public GUIText lvlcoins;
	public GUIText lvlcurrenttime;
	public GUIText lvlbesttime;
	public int Total;
	public GUIText lvltotalcoins;
	public GUIText lvlcurrenttime1;
	public GUIText lvlbesttime1;

	public static float i;
	public static float speed;
	public GUITexture guibar;

	public GUITexture pause_texture;

	private string text;
	private string text1;
	private string texttime;

	public static float vel;

	public static float distancecounter;

	/// <summary>
	/// Run time in seconds; it only grows while timestart is set, between the start and finish
	/// triggers.
	/// </summary>
	public static float curtime;
	public static float besttime;
	private int b_time;
	/// <summary>
	/// Set by a fuel pickup; the next Update refills the bar and clears it.
	/// </summary>
	private bool isfuel;

	//collectables
	public static float speedbooster;

	/// <summary>
	/// Set by the first end of the run, whether a crash, a trap or the finish, so that only one
	/// GameOver or LevelComplete ever starts.
	/// </summary>
	private bool is_gameover;

	/// <summary>
	/// True while the car's local right axis points toward world -x, that is, the car is upside
	/// down or turned round; an x of exactly 0 keeps the last value.
	/// </summary>
	public static bool palat;

	public bool lvlcomplete;

	//IF time starts
	public static bool timestart;
	public static bool is_besttime;

	private bool is_lvlcomplete;

	public AudioClip Coins_Sound;
	public AudioClip Speedbooster_Sound;

	public float rollspeed = 0.1f;

	/// <summary>
	/// Static fields keep their values across scene loads, so Start resets them here, then loads
	/// this level's best time from PlayerPrefs in whole seconds for its label.
	/// </summary>
	public void Start()
	{
		speedbooster	= 1;
		coincounter		= 0;
		distancecounter = 0;

		Time.timeScale 	= 1;
		h = 0;

		is_besttime		= false;
		timestart 		= false;
		is_lvlcomplete	= false;
		is_gameover		= false;

		//taking center
	   	Vector3 center = rigidbody.centerOfMass;
	   	// Lowering the centre of mass by one unit makes the body harder to tip over.
	   	center.y	-= 	1;
	   	rigidbody.centerOfMass	=	center;

		//taking the speed for the first time
		vel = 10;
		//taking time 0 for the first time
		curtime = 0;

		Debug.Log("Car_"+GallaryCar.cur_car+"Scene_"+GallaryScene.cur_scene+"level_"+GallaryLevel.cur_level);
		b_time 	= PlayerPrefs.GetInt("besttime_"+GallaryLevel.cur_level+"_"+GallaryScene.cur_scene);
		// Shows seconds as mm:ss; for example, 75 s gives (int)(75/60) = 1 and (int)(75%60) = 15,
		// which prints as 01:15.
		texttime = string.Format("{0:00}:{1:00}",(int)(curtime/60),(int)(curtime%60));
		lvlcurrenttime.text = texttime;
		texttime = string.Format("{0:00}:{1:00}",(int)(b_time/60f),(int)(b_time%60f));
		lvlbesttime.text = texttime;

		lvlcomplete = false;

		if (MenuMusic.is_Music_On)
			GameObject.Find("GameMusic").SendMessage("GameMusicOn");
		else
			GameObject.Find ("GameMusic").SendMessage("GameMusicOff");
	}

	public void FixedUpdate()
	{
		right_axis = car.TransformDirection(Vector3.right);
		force.Set (right_axis.x, right_axis.y);

		if (right_axis.x < 0)
			palat = true;
		if (right_axis.x > 0)
			palat = false;

			Vector3 down = transform.TransformDirection (Vector3.up);
			// The ray runs one unit along the car's own up direction, so while palat is set it
			// tests whether the roof is within one unit of a collider.
			if (Physics.Raycast (transform.position, down, 1))
				IsGrounded = true;
			else
				IsGrounded = false;

			// A flipped car with its roof near a collider ends the run; is_gameover keeps later
			// steps from starting GameOver again.
			if (IsGrounded == true && palat == true) {
				if (is_gameover == false) {
					StartCoroutine (GameOver ());
					is_gameover = true;
				}
				Debug.Log ("GameOver");
			}
		//HardControl

				if(IsMobile () == false)
				{
					// On keys the raw axis is -1, 0 or 1, which is then scaled by the boost.
					h = Input.GetAxisRaw ("Horizontal") * speedbooster	;
					// With no input the boost goes back to 2, so a fuel boost lasts only while the
					// key is held.
					if (h == 0)
						speedbooster = 2 ;

					if (Input.GetButton("Fire1"))
						{
							// DeltaAngle gives the signed tilt from upright in the range -180 to
							// 180; above 10 degrees the tilt cubed is applied as a velocity
							// change, keeping its sign, so 20 degrees gives 8000.
							float angle_z = Mathf.DeltaAngle (transform.eulerAngles.z, 0);
							if (Mathf.Abs (angle_z) > 10)
								rigidbody.AddTorque (0, 0, angle_z * angle_z * angle_z,ForceMode.VelocityChange);
						}
				}
				else{
							// Touch drive uses CarSpeedControl's flags; when both are set, forward
							// wins.
							if(CarSpeedControl.istouchF == true)
							{
								h = 1 * speedbooster	;
								print("forwardddddddddddddddddddddddddddddddd");
					// DontRequireReceiver stops Unity from logging an error when no object under
					// movebf handles the message.
					GameObject.Find("movebf").gameObject.BroadcastMessage("moveff", SendMessageOptions.DontRequireReceiver);

							}
							else if(CarSpeedControl.istouchB == true)
							{
								h = -1 * speedbooster	;
							print("backkkkkkkkkkkkkkkkkkkkkkkkkkkkkkk");
					GameObject.Find("movebf").gameObject.BroadcastMessage("movebb", SendMessageOptions.DontRequireReceiver);

							}
							else{
								// With no touch there is no drive, and the boost goes back to 2,
								// as it does for keys.
								h = 0;
								GameObject.Find("movebf").gameObject.BroadcastMessage("stopp", SendMessageOptions.DontRequireReceiver);
								if (h == 0)
									speedbooster = 2 ;
							}
				}

		// After the input, so that a finished car stops even with the throttle held.
		if (lvlcomplete == true)
			{
				h = 0;
				speed = 0;
			}

				JointMotor motor = LeftWheel.hingeJoint.motor;
				// The motor is read back from the left joint each step, so its force grows by 0.5 a
				// step up to 30.
				if (motor.force < 30)
					motor.force += 0.5f;
				// With free spin off, the motor can brake the wheel as well as drive it.
				motor.freeSpin = false;

				if (vel < 3)
					vel += vel * Time.deltaTime;

				// The target velocity is -h * 1000, so h = 2 gives -2000, and a negative h turns
				// the wheels the other way.
				motor.targetVelocity = -h * 1000;
				// The motor is off when there is no input, so the wheels roll freely.
				LeftWheel.hingeJoint.useMotor = (h == 0) ? false : true;
				// JointMotor is a struct, so the changed copy has to be written back to each
				// joint.
				LeftWheel.hingeJoint.motor = motor;

				RightWheel.hingeJoint.useMotor = (h == 0) ? false : true;
				// The right wheel gets the same motor, including the force grown on the left
				// joint.
				RightWheel.hingeJoint.motor = motor;

				// The body also turns about its z axis against h, so the car tilts with the
				// throttle.
				rigidbody.AddRelativeTorque (0, 0, -h * 1000);
	}

	public void Update()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// speed is the absolute horizontal velocity, so it is never negative.
		speed = rigidbody.velocity.x;
		if (speed < 0)
			speed = -speed;

		if (timestart == true)
		{
			curtime+= Time.deltaTime;
				texttime = string.Format("{0:00}:{1:00}",(int)(curtime/60),(int)(curtime%60));
				lvlcurrenttime.text = texttime;
		}

		text = coincounter.ToString();
		lvlcoins.text = text;

		if (!(fuel_width < 0.001f) && isfuel == false)
		{
			vel = speed;
			if (!(vel <= 0)) {

				// Each frame the bar loses 0.000005 per unit of speed and moves left by half that;
				// at speed 10 the width drops by 0.00005 and x drops by 0.000025.
				fuel_width -= 0.000005f * vel;
				cuestr--;
				guibar.transform.localScale = new Vector3 (fuel_width, 0.04f, 0);
				Vector3 bar_position = guibar.transform.position;
				bar_position.x -= 0.0000025f * vel;
				guibar.transform.position = bar_position;

			}
        	else {
				fuel_width -= 0.000005f * (-vel);
				cuestr--;
				guibar.transform.localScale = new Vector3 (fuel_width, 0.04f, 0);
				Vector3 bar_position = guibar.transform.position;
				bar_position.x -= 0.0000025f * (-vel);
				guibar.transform.position = bar_position;
				}
		}
		else if (isfuel == true )
		{

			// The refill restores the full width and puts the bar's x back at 0.12.
			fuel_width = 0.12f;
			guibar.transform.localScale = new Vector3 (fuel_width, 0.04f, 0);
			Vector3 bar_position = guibar.transform.position;
			bar_position.x = 0.12f;
			guibar.transform.position = bar_position;
			isfuel = false;
		}

	}

   public void LateUpdate()
   {
   		Vector3 camera_position = ccamera.transform.position;
   		// This runs after movement, so the camera's x stays 5 units ahead of the car while its y
   		// and z stay as set.
   		camera_position.x = transform.position.x + 5;
   		ccamera.transform.position = camera_position;

   }

   //collitions
   public void OnTriggerEnter(Collider other)
   {
   // Coin tags add 1, 5, 10 or 20 and destroy the pickup so that it counts only once; the sound
   // plays only when PlayerPrefs "music" is 1.
   if(other.gameObject.tag == "Coin")
		{
			coincounter ++;
			if(PlayerPrefs.GetInt("music") == 1)
				audio.PlayOneShot(Coins_Sound);

			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "Coin5")
		{
			coincounter +=5;
			if(PlayerPrefs.GetInt("music") == 1)
  			audio.PlayOneShot(Coins_Sound);
			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "Coin10")
		{
			coincounter +=10;
			if(PlayerPrefs.GetInt("music") == 1)
  			audio.PlayOneShot(Coins_Sound);
			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "Coin20")
		{
			coincounter +=20;
			if(PlayerPrefs.GetInt("music") == 1)
  			audio.PlayOneShot(Coins_Sound);
			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "finish" && is_gameover == false)
		{
			lvlcomplete = true;
			// The run is over, so no crash or finish after this starts another end.
			is_gameover = true;
			StartCoroutine(LevelComplete());

			// Stopping the timer keeps curtime at the finish time for the best-time check.
			timestart = false;
			Debug.Log("finish");
		}
		else if(other.gameObject.tag == "start")
		{
			timestart = true;
			Debug.Log("start");
		}


		// The tags gameover, jamp, ring and brigde, and the object named 2_1Track, each end the
		// run; these are separate ifs, so they are checked even after a coin or finish branch has
		// run.
		if(other.gameObject.tag == "gameover")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
			Debug.Log("GameOver gfdf");
		}


		if(other.gameObject.tag == "fuel")
		{
			// A fuel pickup raises the boost by 0.5 up to 3, for example from 2 to 2.5 and then to
			// 3, and marks the bar for a refill in the next Update.
			if(speedbooster < 3 )
			speedbooster += 0.5f ;
			if(PlayerPrefs.GetInt("music") == 1)
  			audio.PlayOneShot(Speedbooster_Sound);
			isfuel = true;

			Destroy(other.gameObject);
		}

		if(other.gameObject.tag == "jamp")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
				Debug.Log("jamp");
		}

		if(other.gameObject.tag == "ring")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
				Debug.Log("ring");
		}

		if(other.gameObject.tag == "brigde")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
				Debug.Log("brigde");
		}

		if(other.collider.gameObject.name == "2_1Track")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
			Debug.Log("track");
		}

  }
   /// <summary>
   /// A solid collision counts a Coin tag as 1 coin with no sound, and hitting 2_1Track ends the
   /// run as it does in OnTriggerEnter.
   /// </summary>
   public void OnCollisionEnter(Collision theCollision){

		if (theCollision.gameObject.tag == "Coin") {
			coincounter ++;
			Destroy(theCollision.gameObject);

		}

			if(theCollision.collider.gameObject.name == "2_1Track")
		{
			if (is_gameover == false) {
				StartCoroutine(GameOver());
				is_gameover = true;
			}
			Debug.Log("track");
		}

	}

   //lvlcomplete menu
	public IEnumerator LevelComplete()
	{
		// Saves the coins and the best time, waits 0.5 s, unlocks the level for the current scene,
		// shows the menu, and after another 0.5 s freezes time.
		lvlcomplete = true;

		GameObject.Find("GameMusic").SendMessage("GameMusicOff");
			speed = 0;
			h = 0;

				// Adds this run's coins not saved yet to the saved total. A missing key starts from 0.
				total_coins = PlayerPrefs.GetInt("coins");
				total_coins += coincounter - saved_coins;
				// For example, a pause at 12 coins saved 12; finishing with 20 then adds only 8,
				// and saved_coins becomes 20.
				saved_coins = coincounter;
				PlayerPrefs.SetInt("coins",total_coins);

			is_lvlcomplete = true;

			text = coincounter.ToString();
			lvltotalcoins.text = ""+lvlcoins.text;

				texttime = string.Format("{0:00}:{1:00}",(int)(curtime/60),(int)(curtime%60));
				lvlcurrenttime1.text = ""+texttime;

				b_time 	= PlayerPrefs.GetInt("besttime_"+GallaryLevel.cur_level+"_"+GallaryScene.cur_scene);
				texttime = string.Format("{0:00}:{1:00}",(int)(b_time/60f),(int)(b_time%60f));
				// These labels show the best time as it stood before this run.
				lvlbesttime1.text = ""+texttime;
				texttime = string.Format("{0:00}:{1:00}",(int)(b_time/60f),(int)(b_time%60f));
				lvlbesttime.text = texttime;


			b_time 	= PlayerPrefs.GetInt("besttime_"+GallaryLevel.cur_level+"_"+GallaryScene.cur_scene);
			// A stored 0 means there is no best time yet; a faster run is stored in whole seconds,
			// so 83.7 s saves 83.
			if(b_time == 0 || curtime < b_time  )
				PlayerPrefs.SetInt("besttime_"+GallaryLevel.cur_level+"_"+GallaryScene.cur_scene,(int)curtime);

			Debug.Log("besttime_"+GallaryLevel.cur_level+"_"+GallaryScene.cur_scene);

			yield return new WaitForSeconds(0.5f);

			// When scene_0 is 1 and the current scene is 0, level1_ plus the level number is set
			// to 1; scene_1 with scene 1 does the same for level2_.
			if(PlayerPrefs.GetInt("scene_0")==1 && PlayerPrefs.GetInt("scene")==0){
					Debug.Log("scene_0");
				Debug.Log("level1_"+GallaryLevel.cur_level);
					PlayerPrefs.SetInt("level1_"+GallaryLevel.cur_level,1);
				}
				if(PlayerPrefs.GetInt("scene_1")==1 && PlayerPrefs.GetInt("scene")==1){

					Debug.Log("level2_"+GallaryLevel.cur_level);
					PlayerPrefs.SetInt("level2_"+GallaryLevel.cur_level,1);
				}

			currentlevel = PlayerPrefs.GetInt("level_"+GallaryLevel.cur_level);

			lvlcompletee.SetActive (true);
			pause_texture.active = false;

			yield return new WaitForSeconds(0.5f);
			// Time stops only after the second wait, because WaitForSeconds counts scaled time and
			// would never finish at timeScale 0.
			Time.timeScale = 0;

			//sound
		if(MenuMusic.is_Music_On)
			GameObject.Find("GameMusic").SendMessage("GameMusicOn");
		else
			GameObject.Find("GameMusic").SendMessage("GameMusicOff");

		PlayerPrefs.SetString("HZShow","true");
		// Both end coroutines set HZShow to "true" and then write PlayerPrefs to disk.
		PlayerPrefs.Save();
	}

	public IEnumerator GameOver()
	{
		// Coins are saved at once, before the wait, in the same way as in LevelComplete.
		total_coins = PlayerPrefs.GetInt("coins");
		total_coins += coincounter - saved_coins;
		saved_coins = coincounter;
		PlayerPrefs.SetInt("coins",total_coins);

		speed = 0;
		h = 0;


		yield return new WaitForSeconds(0.5f);

		GameObject.Find("GameMusic").SendMessage("GameMusicOff");

			lvltotalcoins.text = ""+lvlcoins.text;
			texttime = string.Format("{0:00}:{1:00}",(int)(curtime/60),(int)(curtime%60));
			lvlcurrenttime1.text = ""+lvlcurrenttime.text;

			lvltotalcoins.text = ""+lvlcoins.text;

				// b_time still holds the value read in Start, so these labels show the best time
				// without this run.
				texttime = string.Format("{0:00}:{1:00}",(int)(b_time/60f),(int)(b_time%60f));
				lvlbesttime1.text = ""+texttime;
				texttime = string.Format("{0:00}:{1:00}",(int)(b_time/60f),(int)(b_time%60f));
				lvlbesttime.text = texttime;

			GameO.SetActive (true);
			pause_texture.active = false;
			// Physics and scaled waits stay frozen until resume or the next scene's Start sets
			// timeScale back to 1.
			Time.timeScale = 0;

			//sound
		if(MenuMusic.is_Music_On)
			GameObject.Find("GameMusic").SendMessage("GameMusicOn");
		else
			GameObject.Find("GameMusic").SendMessage("GameMusicOff");

		PlayerPrefs.SetString("HZShow","true");
		PlayerPrefs.Save();

	}

/// <summary>
/// Set on each physics step by the roof ray in FixedUpdate.
/// </summary>
public static bool IsGrounded;

/// <summary>
/// True only on iPhone or Android players; on any other platform FixedUpdate reads keys.
/// </summary>
public bool IsMobile() {
	bool Is_Mobile;
	Is_Mobile = (Application.platform == RuntimePlatform.IPhonePlayer);
	if(!Is_Mobile) {
		Is_Mobile =(Application.platform == RuntimePlatform.Android);
	}
  return Is_Mobile ;
}

public void home() {

		Application.LoadLevel("main_menu");
}

/// <summary>
/// Hides the pause menu and restarts the time that pause stopped.
/// </summary>
public void resume() {
	pausee.SetActive(false);
	Time.timeScale = 1.0f;
}

/// <summary>
/// Saves unsaved coins before freezing, and updates saved_coins so that a later end adds only the
/// coins collected after this.
/// </summary>
public void pause() {
total_coins = PlayerPrefs.GetInt("coins");
				total_coins += coincounter - saved_coins;
				saved_coins = coincounter;
				PlayerPrefs.SetInt("coins",total_coins);


	pausee.SetActive(true);
	Time.timeScale = 0.0f;
}

/// <summary>
/// Reloads lvl1_1 to lvl1_5 for a saved scene value of 1 to 5; any other value loads nothing.
/// </summary>
public void restart() {
	if(PlayerPrefs.GetInt("scene") == 1)
		Application.LoadLevel("lvl1_1");

	if(PlayerPrefs.GetInt("scene") == 2)
		Application.LoadLevel("lvl1_2");

	if(PlayerPrefs.GetInt("scene") == 3)
		Application.LoadLevel("lvl1_3");

	if(PlayerPrefs.GetInt("scene") == 4)
		Application.LoadLevel("lvl1_4");

	if(PlayerPrefs.GetInt("scene") == 5)
		Application.LoadLevel("lvl1_5");
}


/// <summary>
/// Each nextN method loads the following level only when lockbtnN is 1.
/// </summary>
public void next1() {

	if(PlayerPrefs.GetInt("lockbtn1")==1)
	{
		Application.LoadLevel("lvl1_2");
	}
		else
		print("unlock level first");
}

public void next2() {

	if(PlayerPrefs.GetInt("lockbtn2")==1)
		Application.LoadLevel("lvl1_3");
		else
		print("unlock level first");
}

public void next3() {

	if(PlayerPrefs.GetInt("lockbtn3")==1)
		Application.LoadLevel("lvl1_4");
		else
		print("unlock level first");
}

public void next4() {

	if(PlayerPrefs.GetInt("lockbtn4")==1)
		Application.LoadLevel("lvl1_5");
		else
		print("unlock level first");
}

/// <summary>
/// The fifth level has no level after it.
/// </summary>
public void next5() {
	print("no more levels");
}

}
