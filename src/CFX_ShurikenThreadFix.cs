/*
 * Turns emission off on every particle system in the object and its children during Awake. One
 * frame later it turns emission back on and plays them all.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	private void Awake()
	{
		this.systems = base.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < this.systems.Length; i++)
		{
			this.systems[i].enableEmission = false;
		}
		base.StartCoroutine("WaitFrame");
	}

	private IEnumerator WaitFrame()
	{
		// Yielding null resumes on the next frame, so the systems stay silent for exactly one
		// frame.
		yield return null;
		for (int i = 0; i < this.systems.Length; i++)
		{
			this.systems[i].enableEmission = true;
			this.systems[i].Play(true);
		}
	}
}
