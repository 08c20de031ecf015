using System;
using UnityEngine;

/// <summary>
/// An on-screen button: onDown on press, onClick on release over it, onCancel when the pointer
/// leaves it while held. It takes presses only while its collider is enabled.
/// </summary>
public class MButton : MonoBehaviour
{
	public Action<MButton> onDown;
	public Action<MButton> onClick;
	public Action<MButton> onCancel;
	private bool pressed;

	private void OnMouseDown()
	{
		this.pressed = true;
		if (this.onDown != null)
		{
			this.onDown(this);
		}
	}

	private void OnMouseUpAsButton()
	{
		if (this.pressed && this.onClick != null)
		{
			this.onClick(this);
		}
		this.pressed = false;
	}

	private void OnMouseExit()
	{
		if (this.pressed && this.onCancel != null)
		{
			this.onCancel(this);
		}
		this.pressed = false;
	}

	/// <summary>
	/// Takes no press for the given seconds.
	/// </summary>
	public void disableBtnPOnSev(int seconds)
	{
		this.collider2D.enabled = false;
		base.Invoke("enableBtn", seconds);
	}

	private void enableBtn()
	{
		this.collider2D.enabled = true;
	}
}
