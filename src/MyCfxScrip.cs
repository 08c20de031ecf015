/*
 * Puts the object and its direct children on the "popup" sorting layer at order 6 when the object
 * starts. play then starts the particle system on the object and on each direct child that has
 * one.
 */
using UnityEngine;

public class MyCfxScrip : MonoBehaviour
{
	private void Start()
	{
		base.renderer.sortingLayerID = 6;
		base.renderer.sortingOrder = 6;
		base.renderer.sortingLayerName = "popup";
		// Only immediate children are visited; grandchildren keep their own sorting.
		for (int i = 0; i < base.transform.GetChildCount(); i++)
		{
			if (base.transform.GetChild(i).renderer != null)
			{
				base.transform.GetChild(i).renderer.sortingLayerID = 6;
				base.transform.GetChild(i).renderer.sortingOrder = 6;
				base.transform.GetChild(i).renderer.sortingLayerName = "popup";
			}
		}
	}

	/// <summary>
	/// PlayerScript calls this right after instantiating its hit effect, so the effect plays even
	/// if its systems are not set to play on their own.
	/// </summary>
	public void play()
	{
		if (base.GetComponent<ParticleSystem>() != null)
		{
			base.GetComponent<ParticleSystem>().Play();
		}
		for (int i = 0; i < base.transform.GetChildCount(); i++)
		{
			if (base.transform.GetChild(i).GetComponent<ParticleSystem>() != null)
			{
				base.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
			}
		}
	}
	private void Update()
	{
	}
}
