/*
 * Applies range-checked melee damage between the player's and the enemy's active bodies, from
 * whichever side the script sits on. After a short delay it caches both active objects. playerDmg
 * and specAttack then damage the other side when the two bodies are closer than 5 or 8 units.
 */
using System;
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{

	public GameObject enemy;

	public GameObject player;

	public bool thisScriptOnEnemy = true;

	private void Start()
	{
		// The delay gives the fighters' Start methods time to choose their activeObj; enemy and
		// player stay unset until findFighters runs.
		base.Invoke("findFighters", 0.1f);
	}
	private void findFighters()
	{
		this.enemy = GameObject.Find("Enemy").GetComponent<EnemyScript>().activeObj;
		this.player = GameObject.Find("player").GetComponent<PlayerScript>().activeObj;
	}
	public void playerDmg()
	{
		if (this.thisScriptOnEnemy)
		{
			if (Vector2.Distance(this.enemy.transform.position, this.player.transform.position) < 5f)
			{
				// Damage goes to the active body's parent, which holds PlayerScript.
				this.player.transform.parent.GetComponent<PlayerScript>().dmg(5f);
			}
		}
		else if (Vector2.Distance(this.player.transform.position, this.enemy.transform.position) < 5f)
		{
			// Random.Range with int arguments excludes the maximum, so this deals 5 to 9.
			this.enemy.transform.parent.GetComponent<EnemyScript>().dmg(UnityEngine.Random.Range(5, 10));
		}
	}

	public void specAttack()
	{
		if (this.thisScriptOnEnemy)
		{
			if (Vector2.Distance(this.enemy.transform.position, this.player.transform.position) < 8f)
			{
				// Deals 20 to 29 within 8 units.
				this.player.transform.parent.GetComponent<PlayerScript>().dmg(UnityEngine.Random.Range(20, 30));
			}
		}
		else if (Vector2.Distance(this.player.transform.position, this.enemy.transform.position) < 8f)
		{
			// Deals 30 to 59 within 8 units.
			this.enemy.transform.parent.GetComponent<EnemyScript>().dmg(UnityEngine.Random.Range(30, 60));
		}
	}
	private void Update()
	{
	}
}
