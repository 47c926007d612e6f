using UnityEngine;

/// <summary>
/// The gallery screen where the player picks a car. Only the pick is part of this code.
/// </summary>
public class GallaryCar : MonoBehaviour
{
	public static int cur_car;
}
