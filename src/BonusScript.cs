/*
 * A pickup that destroys its own game object as soon as a collider tagged Player enters its 2D
 * trigger.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
	public bool isCanistra;
	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			Destroy(this.gameObject);
		}
	}
}
