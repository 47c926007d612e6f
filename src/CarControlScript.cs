/*
 * Simpler car controller: on each physics step, while the car is not flipped and fuel remains, it
 * turns keyboard input into both wheel motors and a body torque. Update adds up the distance
 * travelled and shrinks the fuel bar with speed, so driving stops once the bar falls below 0.005
 * or palat is set.
 */
using UnityEngine;

public class CarControlScript : MonoBehaviour
{
	public GameObject RightWheel;
	public GameObject LeftWheel;
	public Vector2 force;
	public Transform car;
	public Transform cam;
	public static float h;

	public float speed;
	public float totaldistance;

	public GUITexture guibar;
	/// <summary>
	/// The fuel bar's width, full again for each run.
	/// </summary>
	private float fuel_width = 0.12f;

	public static int cuestr;

	public GUIText distance;
	private string text;
	public static int dst;

	private Vector3 right_axis;

	public bool palat;

	public void Start(){
	int cur_car = PlayerPrefs.GetInt("car_"+GallaryCar.cur_car);
	int scene_type = PlayerPrefs.GetInt("scene_"+GallaryScene.cur_scene);
	int currentlevel = PlayerPrefs.GetInt("level_"+GallaryLevel.cur_level);

	//taking center
   Vector3 center = rigidbody.centerOfMass;
   	center.y	-= 	0.2f;
   	rigidbody.centerOfMass=center;

}


	public void Update()
	{
		speed = rigidbody.velocity.x;
		if (speed < 0)
		speed = -speed;

		// Distance is speed times frame time, summed; 10 units/s over 0.02 s frames adds 0.2 per
		// frame, and the label shows the whole part.
		totaldistance += speed * Time.deltaTime;
				dst = (int)totaldistance;
				text = dst.ToString();
				distance.text = "Distance : "+text;

		// The bar loses 0.000008 per unit of speed each frame and moves left by half that; it
		// stops below 0.005 or while the car is flipped.
		if (!(fuel_width < 0.005f) && palat == false) {
			if (!(speed <= 0)) {

				fuel_width -= 0.000008f * speed;
				cuestr--;
				guibar.transform.localScale = new Vector3 (fuel_width, 0.0408f, 0);
				Vector3 bar_position = guibar.transform.position;
				bar_position.x -= 0.000004f * speed;
				guibar.transform.position = bar_position;

			}
        	else {
				fuel_width -= 0.000008f * (-speed);
				cuestr--;
				guibar.transform.localScale = new Vector3 (fuel_width, 0.0408f, 0);
				Vector3 bar_position = guibar.transform.position;
				bar_position.x -= 0.000004f * (-speed);
				guibar.transform.position = bar_position;
				}

		}
	}



public void FixedUpdate()
{
right_axis = car.TransformDirection(Vector3.right);
force.Set (right_axis.x, right_axis.y);
Debug.Log("right_axis :"+right_axis.x);

if (right_axis.x < 0)
			palat = true;
if (right_axis.x > 0)
			palat = false;

 if (palat == false && fuel_width >= 0.005f) {

		h = Input.GetAxisRaw ("Horizontal");
		JointMotor motor = LeftWheel.hingeJoint.motor;
		// The force is 30 only when there is input; with freeSpin on, the motor speeds the wheels
		// up but does not brake them.
		motor.force = (h == 0) ? 0 : 30;
		motor.freeSpin = true;

		// For example, h = 1 gives a target of -4000 and a body torque of -3000.
		motor.targetVelocity = -h * 4000;
		LeftWheel.hingeJoint.useMotor = (h == 0) ? false : true;
		LeftWheel.hingeJoint.motor = motor;

		RightWheel.hingeJoint.useMotor = (h == 0) ? false : true;
		RightWheel.hingeJoint.motor = motor;


		rigidbody.AddRelativeTorque (0, 0, - h * 3000);

  if (Input.GetButton("Fire1"))
		{
			float angle_z = Mathf.DeltaAngle (transform.eulerAngles.z, 0);
			if (Mathf.Abs (angle_z) > 10)
				rigidbody.AddTorque (0, 0, angle_z * angle_z * angle_z,ForceMode.VelocityChange);
		}

}
 }

}
