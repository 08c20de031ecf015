using UnityEngine;

/// <summary>
/// The finish panel: its text, its stars and the Next button.
/// </summary>
public class MFinish : MonoBehaviour
{
	public MLabel label;
	public GameObject[] stars;
	public GameObject nextBtn;

	/// <summary>
	/// Shows the first stars of the panel and hides the rest; Next only when the level is complete.
	/// </summary>
	public void showStars(int stars, bool complete)
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			this.stars[i].active = i < stars;
		}
		this.nextBtn.active = complete;
	}
}
