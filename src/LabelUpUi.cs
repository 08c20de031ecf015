/*
 * Extends MLabel so that, at Start, its mesh renderer is drawn in a chosen sorting layer and
 * order.
 */
using UnityEngine;
public class LabelUpUi : MLabel
{
	public string sortingLayerName;
	public int order = 3;
	public int layer = 3;
	private void Start()
	{
		base.GetComponent<MeshRenderer>().sortingOrder = this.order;
		base.GetComponent<MeshRenderer>().sortingLayerID = this.layer;
		// The name is assigned after the ID, so sortingLayerName decides the final layer whenever
		// it names a valid layer.
		base.GetComponent<MeshRenderer>().sortingLayerName = this.sortingLayerName;
	}
	private void Update()
	{
	}
}
