/*
 * Builds the "Game" scene by hand inside Engine.load and then steps one frame so its scripts run
 * Start. The scene holds a camera that carries Game, the pause panel and a hidden finish panel,
 * the buttons, a hit effect taken out as a prefab, the player and enemy fighters with their forms,
 * a background and a bonus. Creation order matters because later parts look up earlier ones with
 * GameObject.Find, which sees only active objects already in the scene. wait steps fixed frames
 * and builds the scene again whenever the Game level has been reloaded, because Engine clears
 * every object on a level load.
 */
using UnityEngine;

/// <summary>
/// The host's part: the scene "Game" as the editor's scene would hold it, made of the project's
/// scripts, and the frames it runs in.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// One frame is about 0.0333 s, so 30 steps make one second of game time.
	/// </summary>
	public const float frameTime = 1f / 30f;

	/// <summary>
	/// Loads the scene and runs its first frame, in which its scripts start.
	/// </summary>
	public static void build()
	{
		// Objects made inside this delegate get no Awake while it runs. Engine wakes the root
		// objects only after the whole scene exists, so a script's Awake can already find any
		// object built here.
		Engine.load("Game", delegate
		{
			GameObject camera = make("Main Camera", null, 0f, 0f);
			camera.tag = "MainCamera";
			camera.transform.localPosition.z = -10f;
			camera.AddComponent<Camera>();
			Game game = camera.AddComponent<Game>();
			game.pause = make("pause", null, 0f, 0f);
			game.finish = make("finish", null, 0f, 3f);
			MFinish finish = game.finish.AddComponent<MFinish>();
			GameObject label = make("finishLabel", game.finish.transform, 0f, 0f);
			label.AddComponent<MeshRenderer>();
			LabelUpUi text = label.AddComponent<LabelUpUi>();
			text.sortingLayerName = "ui";
			finish.label = text;
			label.AddComponent<LabelResize>();
			// The stars sit one unit above the panel at x -1, 0 and 1. MFinish.showStars shows the
			// first n of them in this order.
			finish.stars = new GameObject[] { make("star1", game.finish.transform, -1f, 1f), make("star2", game.finish.transform, 0f, 1f), make("star3", game.finish.transform, 1f, 1f) };
			finish.nextBtn = button("NextBtn", game.finish.transform);
			// The panel is hidden only after its children are built. Engine.load wakes only active
			// parts, so MFinish and the label scripts get no Awake until the panel is shown.
			game.finish.SetActive(false);
			game.labelTimer = make("timer", null, 0f, 4f).AddComponent<tk2dTextMesh>();
			// These buttons must exist before the player looks up strike, kick, block, car and
			// special by name below.
			foreach (string name in new string[] { "PauseBtn", "strike", "kick", "block", "car", "special" })
			{
				button(name, null);
			}

			GameObject hit = make("hitAnim", null, 0f, 0f);
			hit.AddComponent<MyCfxScrip>();
			hit.AddComponent<Renderer>();
			hit.AddComponent<CFX_AutoDestructShuriken>();
			hit.AddComponent<CFX_ShurikenThreadFix>();
			hit.AddComponent<CFX_Demo_RandomDir>();
			hit.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0f, 0f, 90f);
			GameObject sparks = make("sparks", hit.transform, 0f, 0f);
			sparks.AddComponent<ParticleSystem>();
			sparks.AddComponent<Renderer>();
			// After this the effect and its sparks are out of the scene, so frames and Find skip
			// them. Copies made by Instantiate are named "hitAnim(Clone)", and Program counts them
			// under that name.
			Engine.prefab(hit);

			GameObject player = fighter("player", -4f, new string[] { "car", "robot" }, false);
			player.tag = "Player";
			PlayerScript playerScript = player.AddComponent<PlayerScript>();
			playerScript.conteiners = forms(player);
			playerScript.hpSlider = make("playerHp", null, -3f, 4f).AddComponent<MSlider>();
			playerScript.hitAnim = hit;
			playerScript.strikeBtn = GameObject.Find("strike").GetComponent<MButton>();
			playerScript.kickBtn = GameObject.Find("kick").GetComponent<MButton>();
			playerScript.blockBtn = GameObject.Find("block").GetComponent<MButton>();
			playerScript.transformToCar = GameObject.Find("car").GetComponent<MButton>();
			playerScript.transformToPlane = GameObject.Find("special").GetComponent<MButton>();

			GameObject enemy = fighter("Enemy", 4f, new string[] { "enemy0", "enemy1", "enemy2" }, true);
			// Contact is tested as distance ≤ sum of radii. With the player's default 0.5 this
			// gives 3 units, so the fighters, which start 8 apart at -4 and 4, meet once they are
			// 3 apart. Being a trigger, the contact sends OnTriggerEnter2D, not
			// OnCollisionEnter2D.
			enemy.GetComponent<CircleCollider2D>().radius = 2.5f;
			enemy.GetComponent<CircleCollider2D>().isTrigger = true;
			EnemyScript enemyScript = enemy.AddComponent<EnemyScript>();
			enemyScript.conteiners = forms(enemy);
			enemyScript.hpSlider = make("enemyHp", null, 3f, 4f).AddComponent<MSlider>();
			enemyScript.hitAnim = hit;

			GameObject back = make("back", null, 0f, 0f);
			back.AddComponent<MSprite>().width = 16f;
			back.GetComponent<MSprite>().height = 9f;
			BackScript backScript = back.AddComponent<BackScript>();
			backScript.alpha = 0.8f;
			backScript.scaleObjects = new GameObject[] { make("hills", null, 0f, 0f) };

			// The bonus has the default radius 0.5. The player's collider is also 0.5, so they
			// touch once the player's x reaches -2.5, that is, within 1 unit of -1.5.
			GameObject bonus = make("bonus", null, -1.5f, 0f);
			bonus.tag = "Bonus";
			bonus.AddComponent<CircleCollider2D>().isTrigger = true;
			bonus.AddComponent<BonusScript>();

			make("AdmobVNTISInterstitialObject", null, 0f, 0f).AddComponent<AdmobVNTIS_Interstitial>();
		});
		Engine.step(frameTime);
	}

	/// <summary>
	/// Runs frames for the given seconds; when the Game level is loaded again it is built anew.
	/// </summary>
	public static void wait(float seconds)
	{
		// The frame count is max(1, round(seconds / frameTime)). For example, wait 1 gives 30
		// frames, while wait 0.01 gives round(0.3) = 0 and so still runs 1 frame.
		for (int i = 0; i < System.Math.Max(1.0, System.Math.Round(seconds / frameTime)); i++)
		{
			Engine.step(frameTime);
			// A reload leaves the scene empty. A missing Main Camera while the level is "Game" is
			// the sign to rebuild. Other levels stay empty.
			if (Application.loadedLevelName == "Game" && GameObject.Find("Main Camera") == null)
			{
				build();
			}
		}
	}

	public static GameObject make(string name, Transform parent, float x, float y)
	{
		GameObject g = new GameObject(name);
		// The parent is set first. Setting the parent keeps the world position, so doing it after
		// localPosition would turn x and y into world coordinates instead of offsets from the
		// parent.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0f);
		return g;
	}

	private static GameObject button(string name, Transform parent)
	{
		GameObject g = make(name, parent, 0f, -50f);
		g.AddComponent<MButton>();
		// Engine accepts a press only on an active object with an enabled Collider2D, so a button
		// needs this collider.
		g.AddComponent<CircleCollider2D>();
		return g;
	}

	/// <summary>
	/// A fighter with its body and hidden forms; each form strikes and kicks through a damage event
	/// 0.5 s into the clip, and specials the same way.
	/// </summary>
	private static GameObject fighter(string name, float x, string[] formNames, bool enemy)
	{
		GameObject g = make(name, null, x, 0f);
		// The Rigidbody2D gives the fighter gravity down to y = 0. It also lets its circle
		// collider take part in contacts, since a pair counts only when at least one side has a
		// body.
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<CircleCollider2D>();
		foreach (string formName in formNames)
		{
			GameObject form = make(formName, g.transform, 0f, 0f);
			// Forms start inactive, so none of their scripts wake until a form is shown.
			form.SetActive(false);
			form.AddComponent<MSprite>();
			form.AddComponent<PlayerDamage>().thisScriptOnEnemy = enemy;
			Animator animator = form.AddComponent<Animator>();
			// When state changes to the given value and holds it for 0.5 s of game time, the
			// message is sent once to the form's scripts. Changing state again re-arms it.
			animator.clip("state", 4, 0.5f, "playerDmg");
			animator.clip("state", 5, 0.5f, "playerDmg");
			animator.clip("state", 8, 0.5f, "specAttack");
		}
		return g;
	}

	private static GameObject[] forms(GameObject fighter)
	{
		// Children are listed in creation order, so the player's forms are [car, robot] and the
		// enemy's are [enemy0, enemy1, enemy2].
		GameObject[] result = new GameObject[fighter.transform.GetChildCount()];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = fighter.transform.GetChild(i).gameObject;
		}
		return result;
	}
}
