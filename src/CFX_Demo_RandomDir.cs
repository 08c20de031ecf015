/*
 * Gives the object a random rotation once, on Awake. Each Euler angle is drawn between the
 * matching min and max components, so the defaults only vary y, from 0 to 360.
 */
using System;
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
	public Vector3 min = new Vector3(0f, 0f, 0f);
	public Vector3 max = new Vector3(0f, 360f, 0f);
	private void Awake()
	{
		base.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(this.min.x, this.max.x), UnityEngine.Random.Range(this.min.y, this.max.y), UnityEngine.Random.Range(this.min.z, this.max.z));
	}
}
