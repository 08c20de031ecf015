/*
 * Spins the transform every frame at rotation degrees per second, in the space that space selects.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	public Space space = Space.Self;

	void Update ()
	{
		transform.Rotate (rotation * Time.deltaTime, space);
	}
}
