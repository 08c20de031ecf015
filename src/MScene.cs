using UnityEngine;

/// <summary>
/// Base of a scene's controller: builds its GUI on wake and turns the back key into OnBackClick.
/// </summary>
public class MScene : MonoBehaviour
{
	private void Awake()
	{
		this.InitGui();
	}

	protected virtual void InitGui()
	{
	}

	public MButton getButton(string name)
	{
		return GameObject.Find(name).GetComponent<MButton>();
	}

	protected void OnUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnBackClick();
		}
	}

	protected virtual void OnBackClick()
	{
	}
}
