/*
 * Keeps the label placed to the right of its parent by an offset that grows with the MLabel text
 * length. The position is recomputed when the text length differs from the cached size.
 */
using UnityEngine;

public class LabelResize : MonoBehaviour
{
	private int size;
	private void Start()
	{
		// size starts at 0, so an empty text skips this first placement.
		if (this.size != base.GetComponent<MLabel>().text.Length)
		{
			this.size = base.GetComponent<MLabel>().text.Length;
			Vector3 position = base.transform.position;
			// For example, 10 characters gives 0.15 * 10 + 0.6, so the label sits 2.1 units right
			// of the parent's x.
			position.x = 0.15f * this.size + base.transform.parent.transform.position.x + 0.6f;
			base.transform.position = position;
		}
    }

    private void Update()
	{
		Vector3 position = base.transform.position;
		position.x = 0.15f * this.size + base.transform.parent.transform.position.x + 0.6f;
		// The new x is written only when the length has changed since the last frame.
		if (this.size != base.GetComponent<MLabel>().text.Length)
        {
			this.size = base.GetComponent<MLabel>().text.Length;
			position.x = 0.15f * this.size + base.transform.parent.transform.position.x + 0.6f;
			base.transform.position = position;
		}
    }
}
