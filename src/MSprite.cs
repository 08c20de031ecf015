using UnityEngine;

/// <summary>
/// A sprite's placement as the scripts see it: scale, position and z angle are the transform's;
/// width and height are the unscaled size in world units that the art gives.
/// </summary>
public class MSprite : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;
	public float alpha = 1f;

	public float scaleX
	{
		get { return this.transform.localScale.x; }
		set { this.transform.localScale.x = value; }
	}

	public float scaleY
	{
		get { return this.transform.localScale.y; }
		set { this.transform.localScale.y = value; }
	}

	public float x
	{
		get { return this.transform.position.x; }
		set { Vector3 position = this.transform.position; position.x = value; this.transform.position = position; }
	}

	public float y
	{
		get { return this.transform.position.y; }
		set { Vector3 position = this.transform.position; position.y = value; this.transform.position = position; }
	}

	public float rotation
	{
		get { return this.transform.eulerAngles.z; }
		set { this.transform.eulerAngles.z = value; }
	}
}
