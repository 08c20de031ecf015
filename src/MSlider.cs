using UnityEngine;

/// <summary>
/// A bar whose x scale shows value, from 0 to 1.
/// </summary>
public class MSlider : MonoBehaviour
{
	public float value
	{
		get { return this.transform.localScale.x; }
		set { this.transform.localScale.x = Mathf.Max(0f, Mathf.Min(1f, value)); }
	}
}
