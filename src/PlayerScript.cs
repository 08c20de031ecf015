/*
 * Drives the player fighter. It activates the chosen body from conteiners, wires the on-screen
 * buttons, and moves, attacks, jumps and takes damage through the integer "state" parameter on the
 * active body's Animator. Actions start only from state 0, and timed Invoke calls set the state
 * back, so the button handlers, move, jump and these returns all share one value. Hits are ignored
 * while blocking (state 6) or within half a second of the last hit. hp at or below zero sets
 * flagDie and ends the game two seconds later.
 */
using System;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	public MButton transformToCar;
	public MButton transformToPlane;
	public MButton strikeBtn;
	public MButton kickBtn;
	public MButton blockBtn;
	private float speed;
	public float hp = 100f;
	public MSlider hpSlider;
	/// <summary>
	/// Static, so other scripts can read it; Start clears it because a static keeps its value
	/// across scene loads.
	/// </summary>
	public static bool flagDie = false;
	/// <summary>
	/// True for 0.5 seconds after each accepted hit, during which further hits are ignored.
	/// </summary>
	private bool flagTakeDmg;
	/// <summary>
	/// True from the start of a jump until returnAfterJump runs two seconds later.
	/// </summary>
	private bool flagjump;
	/// <summary>
	/// Start indexes this by SelectPers.persId; transformCar uses index 0 and transofrmRobot index
	/// 1.
	/// </summary>
	public GameObject[] conteiners;
	public GameObject activeObj;
	public GameObject enemyrobot;
	public GameObject wheelFront;
	public GameObject wheelBack;
	public GameObject hitAnim;
	public GameObject createBulletPos;
	public GameObject web;

    private void Start()
	{
        PlayerScript.flagDie = false;
		// persId must be a valid index into conteiners.
		this.activeObj = this.conteiners[SelectPers.persId];
        this.activeObj.active = true;
		
		// Each action button ignores presses unless the state is 0. It then starts its action and
		// passes 1 (strike, kick) or 15 (transforms) to disableBtnPOnSev.
		this.strikeBtn.onClick = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.strike();
			this.strikeBtn.disableBtnPOnSev(1);
		};
		this.kickBtn.onClick = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.kick();
			this.kickBtn.disableBtnPOnSev(1);
		};
		this.transformToCar.onClick = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.transformCar();
			this.transformToCar.disableBtnPOnSev(15);
		};
		// This button runs specAttack (state 8) rather than a transform.
		this.transformToPlane.onClick = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.transformToPlane.disableBtnPOnSev(15);
			this.specAttack();
		};
		// Block works as a hold. Pressing enters state 6, and releasing or cancelling returns to 0
		// only while the state is still 6, so any other state is left alone.
		this.blockBtn.onDown = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.activeObj.GetComponent<Animator>().SetInteger("state", 6);
		};
		this.blockBtn.onClick = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 6)
			{
				return;
			}
			this.activeObj.GetComponent<Animator>().SetInteger("state", 0);
		};
		this.blockBtn.onCancel = delegate (MButton a)
		{
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 6)
			{
				return;
			}
			this.activeObj.GetComponent<Animator>().SetInteger("state", 0);
		};
	}

	/// <summary>
	/// Each attack holds its state for one second before returnToSimpleState restores 0.
	/// </summary>
	private void strike()
	{
		this.activeObj.GetComponent<Animator>().SetInteger("state", 4);
		base.Invoke("returnToSimpleState", 1f);
	}
	private void kick()
	{
		this.activeObj.GetComponent<Animator>().SetInteger("state", 5);
		base.Invoke("returnToSimpleState", 1f);
	}
	private void returnToSimpleState()
	{
		this.activeObj.GetComponent<Animator>().SetInteger("state", 0);
	}
	private void specAttack()
	{
		this.activeObj.GetComponent<Animator>().SetInteger("state", 8);
		base.Invoke("returnToSimpleState", 1f);
	}
	/// <summary>
	/// Mathf.Sign reduces scaleX to 1 or -1, so the web always flies at 10 units per second in the
	/// facing direction.
	/// </summary>
	private void createBullet()
	{
		Vector3 position = this.createBulletPos.transform.position;
		position.x += 1f;
		GameObject bullet = UnityEngine.Object.Instantiate(this.web, position, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
		bullet.rigidbody2D.velocity = new Vector2(10f * Mathf.Sign(this.activeObj.GetComponent<MSprite>().scaleX), 0f);
	}

	/// <summary>
	/// Input is taken only in state 0 or 1, so attacks, jumps and blocks are not cut short. Any
	/// negative x gives -2 (for example, -0.3 becomes -2), otherwise +2, and vertical velocity is
	/// kept.
	/// </summary>
	public void move(Vector3 direction)
	{
		if (this.activeObj.GetComponent<Animator>().GetInteger("state") == 0 || this.activeObj.GetComponent<Animator>().GetInteger("state") == 1)
		{
			int dir = 1;
			if (direction.x < 0f)
			{
				dir = -1;
			}
			this.rigidbody2D.velocity = new Vector2(2f * dir, this.rigidbody2D.velocity.y);
			this.activeObj.GetComponent<Animator>().SetInteger("state", 1);
		}
	}
	/// <summary>
	/// Sets state 0 whatever action is running.
	/// </summary>
	public void stopMove()
    {
        this.rigidbody2D.velocity = new Vector2(0f, this.rigidbody2D.velocity.y);
        this.activeObj.GetComponent<Animator>().SetInteger("state", 0);
    }
	/// <summary>
	/// State 1 is written to the body being replaced, before activeObj changes. The car keeps the
	/// old x and facing, sits at y 1, and returns to state 0 after two seconds.
	/// </summary>
	private void transformCar()
    {
		this.activeObj.GetComponent<Animator>().SetInteger("state", 1);
		Vector3 position = this.activeObj.transform.position;
        for (int i = 0; i < this.conteiners.Length; i++)
        {
			this.conteiners[i].SetActive(false);
	    }
		// Facing is read before the swap so the car inherits it.
		float scaleX = this.activeObj.GetComponent<MSprite>().scaleX;
		this.activeObj = this.conteiners[0];
		this.activeObj.SetActive(true);
		this.activeObj.GetComponent<MSprite>().scaleX = scaleX;
		position.y = 1f;
		this.activeObj.GetComponent<MSprite>().rotation = 0f;
		this.activeObj.transform.position = position;
		// speed is set to 2000 times the facing, and reversCar negates it one second later.
		this.speed = 2000f * this.activeObj.GetComponent<MSprite>().scaleX;
		base.Invoke("reversCar", 1f);
		base.Invoke("returnToSimpleState", 2f);
    }
	private void reversCar()
    {
		this.speed = -2000f * this.activeObj.GetComponent<MSprite>().scaleX;
	}
	/// <summary>
	/// Switches to conteiners[1] at the current x and y 2.4; the next Update sets its facing.
	/// </summary>
	private void transofrmRobot()
    {
		Vector3 position = this.activeObj.transform.position;
        for (int i = 0; i < this.conteiners.Length; i++)
        {
			this.conteiners[i].SetActive(false);
        }
        position.y = 2.4f;
        this.activeObj = this.conteiners[1];
		this.activeObj.SetActive(true);
		this.activeObj.GetComponent<MSprite>().rotation = 0f;
        this.activeObj.transform.position = position;
	}
	public void dmg(float dmg)
    {
		// For a counted hit, hitAnim is spawned, played and destroyed after 2 seconds, and the
		// flag blocks hits for 0.5 seconds. For example, hp 10 taking 15 drops to -5 and calls
		// die.
		if (!this.flagTakeDmg && this.activeObj.GetComponent<Animator>().GetInteger("state") != 6)
		{
			GameObject cfx = UnityEngine.Object.Instantiate(this.hitAnim, base.transform.position, Quaternion.identity) as GameObject;
			cfx.GetComponent<MyCfxScrip>().play();
			UnityEngine.Object.Destroy(cfx, 2f);
			this.flagTakeDmg = true;
			base.Invoke("returnFlagtoFalse", 0.5f);
			this.hp -= dmg;
			if (this.hp <= 0f)
			{
				this.die();
            }
        }
	}
	private void returnFlagtoFalse()
    {
		this.flagTakeDmg = false;
    }
	/// <summary>
	/// Cancels pending state returns so they cannot overwrite state 7, then reports a loss through
	/// Game.Complete after two seconds.
	/// </summary>
	private void die()
	{
		this.hpSlider.value = 0f;
		PlayerScript.flagDie = true;
		base.CancelInvoke("returnToSimpleState");
		base.CancelInvoke("returnAfterJump");
		this.activeObj.GetComponent<Animator>().SetInteger("state", 7);
		base.Invoke("delayFinish", 2f);
	}
	public void jump()
	{
		if (!this.flagjump)
		{
			// Jumps start only from state 0, and flagjump stops a second jump before
			// returnAfterJump.
			if (this.activeObj.GetComponent<Animator>().GetInteger("state") != 0 && this.activeObj.GetComponent<Animator>().GetInteger("state") != 0)
			{
				return;
			}
			this.flagjump = true;
			// State 2 is set at once, while the upward push comes 0.5 seconds later.
			base.Invoke("jumpReal", 0.5f);
			this.activeObj.GetComponent<Animator>().SetInteger("state", 2);
			base.Invoke("returnAfterJump", 2f);
		}
	}
	private void jumpReal()
	{
		// Adds 7 to the current vertical speed rather than replacing it.
		this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, this.rigidbody2D.velocity.y + 7f);
	}
	private void returnAfterJump()
	{
		this.flagjump = false;
		this.activeObj.GetComponent<Animator>().SetInteger("state", 0);
	}
	private void delayFinish()
	{
		Camera.main.GetComponent<Game>().Complete(false, 0);
	}

    private void Update()
	{
        // Skipped while time is stopped or after death.
        if (Time.timeScale != 0f)
        {
            if (!PlayerScript.flagDie)
            {
                // The player faces the enemy: a negative x gap gives scaleX 1, and anything else,
                // including an equal x, gives -1.
                if ((this.activeObj.transform.position.x - GameObject.Find("Enemy").GetComponent<EnemyScript>().activeObj.transform.position.x) < 0f)
                {
                    this.activeObj.GetComponent<MSprite>().scaleX = 1f;
                }
                else
                {
                    this.activeObj.GetComponent<MSprite>().scaleX = -1f;
                }
                // hp 100 fills the slider; hp 35 shows 0.35.
                this.hpSlider.value = this.hp / 100f;
            }
        }
    }
}
