/*
 * Holds one static flag, false until code sets it.
 */
using UnityEngine;

public class finishScript : MonoBehaviour
{
	public static bool finish;
}
