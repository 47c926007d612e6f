using UnityEngine;

/// <summary>
/// Turns screen touches into static forward and back flags that CarControl2 reads.
/// </summary>
public class CarSpeedControl : MonoBehaviour
{

public CarControl2 car;

public GUITexture padel_guitexture;

	public GUITexture touch_guitexture;

	public Texture2D[] level_tex2d;

public static bool istouchF;
public static bool istouchB;

public void Start()
{
	istouchB = false;
	istouchF = false;

}

public void Awake()
{
	istouchB = false;
	istouchF = false;
}

public void FixedUpdate()
{
		// The flags are set anew each step from the fingers held still, so a finger that moves or is
		// lifted stops the drive, even when its Ended phase falls between two steps.
		istouchB = false;
		istouchF = false;
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				// A held finger on the right half means forward and on the left half means back. A
				// touch exactly at the centre sets neither.
				if(touch.phase == TouchPhase.Stationary)
				{
					if(touch.position.x > Screen.width/2)
						istouchF = true;
					else if(touch.position.x < Screen.width/2)
						istouchB = true;
				}



				if(touch.phase == TouchPhase.Began)
				{
					if(touch_guitexture.HitTest(touch.position))
						padel_guitexture.texture = level_tex2d[1];
				}
				if(touch.phase == TouchPhase.Ended)
				{
					padel_guitexture.texture = level_tex2d[0];
				}
			}
		}

}


public bool IsMobile() {
	bool Is_Mobile;
	Is_Mobile = (Application.platform == RuntimePlatform.IPhonePlayer);
	if(!Is_Mobile) {
		Is_Mobile =(Application.platform == RuntimePlatform.Android);
	}
  return Is_Mobile ;
}



}
