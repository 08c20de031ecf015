using UnityEngine;

/// <summary>
/// The application's state, made on first use and kept across scene loads.
/// </summary>
public class MApplication
{
	private static MApplication application;

	public static MApplication instance
	{
		get
		{
			if (application == null)
			{
				application = new MApplication();
			}
			return application;
		}
	}

	public int currentLevel;

	public MProfile profile = new MProfile();

	private bool paused;

	/// <summary>
	/// Stops time while true: timeScale 0, and 1 again when false.
	/// </summary>
	public bool pause
	{
		get { return this.paused; }
		set
		{
			this.paused = value;
			Time.timeScale = value ? 0f : 1f;
		}
	}

	/// <summary>
	/// The part of the world that the main camera shows.
	/// </summary>
	public Rect worldViewArea
	{
		get
		{
			Camera camera = Camera.main;
			float height = camera.orthographicSize * 2f;
			float width = height * camera.aspect;
			Vector3 center = camera.transform.position;
			return new Rect(center.x - width * 0.5f, center.y - height * 0.5f, width, height);
		}
	}
}
