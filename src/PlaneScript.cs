/*
 * Drives a plane object. Touching anything but UICamera before finishScript.finish is set deals 15
 * damage to player1. createRockets fires four rockets in a timed burst ahead of the plane, in the
 * direction its sprite faces.
 */
using System;
using UnityEngine;

public class PlaneScript : MonoBehaviour
{
    public GameObject rocket;
	private void Start()
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.name != "UICamera" && !finishScript.finish)
		{
			GameObject.Find("player1").GetComponent<PlayerScript>().dmg(15f);
		}
	}

	public void createRockets()
	{
		for (int i = 0; i < 4; i++) {
			// Invoke does not repeat, so this schedules exactly one rocket each at 0.3, 0.6, 0.9
			// and 1.2 seconds.
			base.Invoke("createRocket", 0.3f * (i + 1));
		}
	}
	private void createRocket()
	{
		Vector3 position = base.transform.position;
		// The sign of scaleX gives the facing. With scaleX -1, the rocket spawns 3 units left and
		// flies at -20.
		position.x += 3f * base.GetComponent<MSprite>().scaleX;
		GameObject newRocket = UnityEngine.Object.Instantiate(rocket, position, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
		newRocket.GetComponent<MSprite>().scaleX = base.GetComponent<MSprite>().scaleX;
		newRocket.rigidbody2D.velocity = new Vector2(20f * base.GetComponent<MSprite>().scaleX, 0f);
	}
	private void Update()
	{
	}
}
