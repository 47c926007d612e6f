using UnityEngine;

/// <summary>
/// The gallery screen where the player picks a scene. Only the pick is part of this code.
/// </summary>
public class GallaryScene : MonoBehaviour
{
	public static int cur_scene;
}
