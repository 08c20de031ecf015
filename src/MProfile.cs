using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public class MProfile
{
	/// <summary>
	/// The count of unlocked levels.
	/// </summary>
	public int levels
	{
		get { return PlayerPrefs.GetInt("levels"); }
		set { PlayerPrefs.SetInt("levels", value); }
	}

	public void setStars(int level, int stars)
	{
		PlayerPrefs.SetInt("stars" + level, stars);
	}

	public int getStars(int level)
	{
		return PlayerPrefs.GetInt("stars" + level);
	}
}
