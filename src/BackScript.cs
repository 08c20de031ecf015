/*
 * Sizes and centres a background sprite on the application's world view area once, in Start. With
 * flagPodlojka false it scales up to cover the whole area; with it true it scales to fit inside,
 * padding the height by 0.5. The objects in scaleObjects are then multiplied by the sprite's
 * resulting x scale.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {
	private bool flag;
	private MSprite MyMsprite;
	public GameObject[] scaleObjects;
	public float alpha = 1f;
	public bool flagPodlojka;

	void Start () {
		MyMsprite = GetComponent (typeof(MSprite)) as MSprite;
		MyMsprite.scaleX = 1f;
		MyMsprite.scaleY = 1f;
		if (!flagPodlojka) {
			// The larger ratio wins, so the area is covered and the overflow is cropped. With a
			// width ratio of 2 and a height ratio of 1.5, the scale is 2.
			MyMsprite.scaleY = MyMsprite.scaleX = Mathf.Max (MApplication.instance.worldViewArea.width / MyMsprite.width, MApplication.instance.worldViewArea.height / MyMsprite.height);
		} else {
			// The smaller ratio keeps the whole sprite visible, leaving margins on one axis.
			MyMsprite.scaleY = MyMsprite.scaleX = Mathf.Min (MApplication.instance.worldViewArea.width / MyMsprite.width, MApplication.instance.worldViewArea.height / (MyMsprite.height+0.5f));
		}
		MyMsprite.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width * 0.5f;
		MyMsprite.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
		GetComponent<MSprite>().alpha = alpha;
		if (scaleObjects != null)
		if (scaleObjects.Length > 0)
		foreach (GameObject go in scaleObjects) {
			go.transform.localScale *= MyMsprite.transform.localScale.x;
		}
	}
	
	void Update () {
	
	}
}
