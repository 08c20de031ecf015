/*
 * Drives an opponent that walks toward the player and fights them. Start activates the entry of
 * conteiners chosen by the level. While the game is unpaused and the player is alive, each frame
 * it faces the player and damps its speed. It then walks toward the player, or picks a random
 * melee action while a Player-tagged collider is inside its trigger. Each action sets the Animator
 * integer "state", and a timed Invoke resets it. When hp reaches zero, the game is completed
 * through Game on the main camera.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	private float speed;
	public MSlider hpSlider;
	private bool flagTakeDmg;
	public GameObject[] conteiners;
	public GameObject activeObj;
	public float hp = 100;
	public GameObject player;
	private bool flagAttack;
	private bool acceptAttackFlag;
	public GameObject hitAnim;
	// Use this for initialization
	void Start () {
		// The level wraps around the array: level 5 with 3 containers selects index 2.
		activeObj = conteiners[(MApplication.instance.currentLevel) % conteiners.Length];
		activeObj.active = true;
		// Until findPlayer runs, player is null, so the facing and walking steps are skipped.
		Invoke ("findPlayer", 0.1f);
	}
	void findPlayer(){
		player = GameObject.Find ("player").GetComponent<PlayerScript> ().activeObj;
	}
	void strike(){
		activeObj.GetComponent<Animator>().SetInteger ("state", 4);
		Invoke ("returnToSimpleState", 1);
		flagAttack = true;
	}
	void kick(){
		activeObj.GetComponent<Animator>().SetInteger ("state", 5);
		Invoke ("returnToSimpleState", 1);
		flagAttack = true;
	}
	void specAttack(){
		flagAttack = true;
		activeObj.GetComponent<Animator>().SetInteger ("state", 8);
		Invoke ("returnToSimpleState", 1);
	}
	void returnToSimpleState(){
		activeObj.GetComponent<Animator>().SetInteger ("state", 0);
		flagAttack = false;
	}
	public void move(Vector3 direction){
		// Only states 0 or 1 accept movement, so attack, block and jump animations aren't cut
		// short. A direction.x of zero counts as rightward.
		if (activeObj.GetComponent<Animator> ().GetInteger ("state") == 0 || activeObj.GetComponent<Animator> ().GetInteger ("state") == 1) {
			int dir = 1;
			if (direction.x < 0)
				dir = -1;
			rigidbody2D.velocity = new Vector2 (2 * dir, rigidbody2D.velocity.y);
			activeObj.GetComponent<Animator> ().SetInteger ("state", 1);
		}
	}
	public void stopMove(){
		rigidbody2D.velocity = new Vector2 (0, rigidbody2D.velocity.y);
		activeObj.GetComponent<Animator> ().SetInteger ("state", 0);
	}
	public void dmg(float dmg){
		if (!flagTakeDmg) {
			GameObject cfx = Instantiate(hitAnim, this.transform.position, Quaternion.identity) as GameObject;
			cfx.GetComponent<MyCfxScrip>().play();
			Destroy(cfx, 2);
			// Worked example: a hit of 10 at level 2 gives 10 - 3 = 7, floored at 1. With persId 1
			// it becomes 7 + 3 = 10.
			dmg -= MApplication.instance.currentLevel+1;
			if (dmg < 1)
				dmg = 1;
			dmg += SelectPers.persId * 3;
			flagTakeDmg = true;
			// After each accepted hit, later hits are ignored for 0.5 s.
			Invoke("returnFlagtoFalse", 0.5f);
			hp -= dmg;
			if (hp <= 0){
				hpSlider.value = 0;
				die();
			}
		}
	}
	void returnFlagtoFalse(){
		flagTakeDmg = false;
	}
	void die(){
		// Cancelling the pending reset stops it from overwriting death state 7.
		CancelInvoke ("returnToSimpleState");
		activeObj.GetComponent<Animator>().SetInteger ("state", 7);
		Camera.main.GetComponent<Game> ().Complete (true, 0);
		PlayerScript.flagDie = true;
	}
	public void jump(){
		if (activeObj.GetComponent<Animator> ().GetInteger ("state") == 0 || activeObj.GetComponent<Animator> ().GetInteger ("state") == 1) {
			// The upward push lands 0.5 s into state 2. returnAfterJump resets to state 0 after 2
			// s.
			Invoke("jumpReal", 0.5f);
			activeObj.GetComponent<Animator> ().SetInteger ("state", 2);
			Invoke ("returnAfterJump", 2);
		}
	}
	void jumpReal(){
		activeObj.rigidbody2D.velocity = new Vector2 (activeObj.rigidbody2D.velocity.x, (activeObj.rigidbody2D.velocity.y + 7));
	}
	void returnAfterJump(){
		activeObj.GetComponent<Animator> ().SetInteger("state", 0);
	}
	void range(){
		if (player != null){
		if (this.transform.position.x - player.transform.position.x > 0)
			move (new Vector3(-1, 0, 0));
		else
			move (new Vector3(1, 0, 0));
		}
	}
	void melee(){
		int rnd;
		if (!flagAttack) {
			// The integer range excludes 31, so rnd is 1 to 30. That gives strike 13 chances, kick
			// 12, block 4 and special attack 1.
			rnd = Random.Range(1, 31);
			if (rnd <= 13)
				strike ();
			else if (rnd <= 25)
				kick ();
			else if (rnd < 30)
				block ();
			else if (rnd == 30)
				specAttack ();
		}
	}
	void block(){
		// The block sets flagTakeDmg so dmg ignores hits. Cancelling returnFlagtoFalse keeps an
		// earlier hit cooldown from ending the block early.
		this.CancelInvoke ("returnFlagtoFalse");
		flagAttack = true;
		flagTakeDmg = true;
		activeObj.GetComponent<Animator>().SetInteger ("state", 6);
		Invoke ("unblock", Random.Range (1f,3f));
	}
	void unblock(){
		returnToSimpleState ();
		flagAttack = false;
		flagTakeDmg = false;
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			acceptAttackFlag = true;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			acceptAttackFlag = false;
		}
	}
	void Update () {
		if (Time.timeScale != 0 && !PlayerScript.flagDie) {
			if (activeObj != null)
			if (player != null)
			if (activeObj.transform.position.x - player.transform.position.x > 0){
				activeObj.GetComponent<MSprite>().scaleX = -1;}
			else {
				activeObj.GetComponent<MSprite>().scaleX = 1;
			}
			// Velocity shrinks by 5% each frame, so the slowdown depends on frame rate.
			rigidbody2D.velocity *= 0.95f;
			if (!acceptAttackFlag)
				range ();
			else
				melee ();
			activeObj.transform.localPosition = Vector3.zero;
			// The slider fraction assumes 100 is full hp.
			hpSlider.value = hp / 100;
		}
	}
}
