using UnityEngine;

/// <summary>
/// The gallery screen where the player picks a level. Only the pick is part of this code.
/// </summary>
public class GallaryLevel : MonoBehaviour
{
	public static int cur_level;
}
