/*
 * These tests build effect and helper objects by hand with GameScene.make, advance simulated time
 * with GameScene.wait, and then check transforms, renderers, particle systems and sprites. Tests
 * that need the player, enemy or camera first rebuild the whole Game scene through
 * GameTests.start. Tests that need nothing but their own objects load the empty "Effects" level
 * through empty() instead. Every test rebuilds its scene first, because objects and static flags
 * such as CFX_Demo_RotateCamera.rotating and finishScript.finish are shared between tests.
 */
using UnityEngine;
using Xunit;

/// <summary>The effect and helper scripts, in the Game scene where it holds them.</summary>
public class EffectTests
{
	/// <summary>
	/// Places the new object at x 0, y 0, optionally under a parent, so positions asserted later
	/// start from the origin.
	/// </summary>
	static GameObject make(string name, Transform parent = null) { return GameScene.make(name, parent, 0f, 0f); }
	/// <summary>
	/// Loads the "Effects" level with a do-nothing builder, so the scene holds only what the test
	/// then makes.
	/// </summary>
	static void empty() { Engine.load("Effects", delegate { }); }
	/// <summary>
	/// Clones the player's hitAnim prefab at the origin; new Quaternion() has all four components
	/// zero, which is not Quaternion.identity.
	/// </summary>
	static GameObject hit() { return (GameObject)Object.Instantiate(GameObject.Find("player").GetComponent<PlayerScript>().hitAnim, Vector3.zero, new Quaternion()); }

	[Fact]
	public void CfxSortsDirectChildrenAndPlaysTheirSystems()
	{
		empty();
		GameObject fx = make("fx");
		fx.AddComponent<Renderer>();
		GameObject child = make("child", fx.transform);
		child.AddComponent<Renderer>();
		child.AddComponent<ParticleSystem>();
		make("grandchild", child.transform).AddComponent<Renderer>();
		fx.AddComponent<MyCfxScrip>();
		GameScene.wait(0.1f);
		// Joins fx's layer name and order with child's layer name and layer ID, so one string
		// checks that both read "popup" followed by 6 after a frame.
		Assert.Equal("popup6popup6", fx.renderer.sortingLayerName + fx.renderer.sortingOrder + child.renderer.sortingLayerName + child.renderer.sortingLayerID);
		// The grandchild keeps "Default", so only direct children are re-sorted.
		Assert.Equal("Default", child.transform.GetChild(0).renderer.sortingLayerName);
		// The child's system must stay dead until play() starts it.
		Assert.False(child.particleSystem.IsAlive(true));
		fx.GetComponent<MyCfxScrip>().play();
		Assert.True(child.particleSystem.IsAlive(true));
	}

	[Fact]
	public void AutoDestructShurikenDestroysOrDeactivatesWhenDead()
	{
		GameTests.start();
		GameObject.Find("player").GetComponent<PlayerScript>().dmg(1f);
		GameScene.wait(0.9f);
		// The clone made by dmg is still present at 0.9 s and is expected to be gone by 1.6 s.
		Assert.NotNull(GameObject.Find("hitAnim(Clone)"));
		GameScene.wait(0.7f);
		Assert.Null(GameObject.Find("hitAnim(Clone)"));
		GameObject idle = make("idle");
		// With no particle system the object counts as dead; OnlyDeactivate should switch it off
		// instead of destroying it, which the asserts place between 0.4 s and 0.6 s.
		idle.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		GameScene.wait(0.4f);
		Assert.True(idle.activeSelf);
		GameScene.wait(0.2f);
		Assert.False(idle.activeSelf);
	}

	[Fact]
	public void AutodestructWhenNoChildren()
	{
		empty();
		GameObject parent = make("parent");
		GameObject child = make("child", parent.transform);
		parent.AddComponent<CFX_AutodestructWhenNoChildren>();
		GameScene.wait(0.1f);
		Assert.NotNull(GameObject.Find("parent"));
		// The parent must outlive its last child by no more than 0.1 s.
		Object.Destroy(child);
		GameScene.wait(0.1f);
		Assert.Null(GameObject.Find("parent"));
	}

	[Fact]
	public void AutoRotateAndRotateCameraTurnPerSecond()
	{
		GameTests.start();
		GameObject fx = hit();
		GameObject spin = make("spin");
		spin.AddComponent<CFX2_AutoRotate>();
		GameObject orbit = GameScene.make("orbit", null, 10f, 0f);
		orbit.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = make("center").transform;
		GameScene.wait(0.5f);
		// 45 degrees about z in 0.5 s means 90 degrees per second for the hit effect.
		Assert.Equal(45f, fx.transform.eulerAngles.z, 1);
		// 20 degrees about y in 0.5 s means 40 degrees per second.
		Assert.Equal(20f, spin.transform.eulerAngles.y, 1);
		// Starting 10 units from a centre at the origin, 30 degrees per second gives 15 degrees
		// after 0.5 s: 10·cos15° ≈ 9.659 on x and 10·sin15° ≈ 2.588 on negative z.
		Assert.Equal(9.659f, orbit.transform.position.x, 1);
		Assert.Equal(-2.588f, orbit.transform.position.z, 1);
		CFX_Demo_RotateCamera.rotating = false;
		Vector3 stopped = orbit.transform.position;
		GameScene.wait(0.5f);
		// The shared static is set back before the assert, so a failing assert cannot leave later
		// tests with rotation off.
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(stopped, orbit.transform.position);
	}

	[Fact]
	public void HitEffectTurnsRandomlyAndRestartsItsSystemsAFrameLater()
	{
		GameTests.start();
		GameObject fx = hit();
		// The y angle is random; x must stay 0.
		Assert.InRange(fx.transform.eulerAngles.y, 0f, 360f);
		Assert.Equal(0f, fx.transform.eulerAngles.x);
		ParticleSystem[] systems = fx.GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(2, systems.Length);
		// On creation neither system emits or is alive; both must start only after one frame.
		Assert.DoesNotContain(systems, s => s.enableEmission || s.IsAlive(false));
		GameScene.wait(GameScene.frameTime);
		Assert.All(systems, s => Assert.True(s.enableEmission && s.IsAlive(false)));
	}

	[Fact]
	public void BackgroundCoversOrFitsTheView()
	{
		GameTests.start();
		GameObject back = GameObject.Find("back");
		// Both backgrounds are expected at 10/9 scale on the built scene.
		Assert.Equal(10f / 9f, back.transform.localScale.x, 3);
		Assert.Equal(10f / 9f, GameObject.Find("hills").transform.localScale.y, 3);
		Assert.Equal(0.8f, back.GetComponent<MSprite>().alpha);
		Rect view = MApplication.instance.worldViewArea;
		GameObject fit = make("fit");
		fit.AddComponent<MSprite>().width = 2f;
		fit.AddComponent<BackScript>().flagPodlojka = true;
		GameScene.wait(GameScene.frameTime);
		// With flagPodlojka set, a sprite 2 wide is expected to be scaled to the view height over
		// 1.5 and centred on the view.
		Assert.Equal(view.height / 1.5f, fit.GetComponent<MSprite>().scaleY, 3);
		Assert.Equal(view.x + view.width / 2f, fit.GetComponent<MSprite>().x, 3);
		Assert.Equal(view.y + view.height / 2f, fit.GetComponent<MSprite>().y, 3);
	}

	[Fact]
	public void BonusIsTakenByThePlayerOnly()
	{
		GameTests.start();
		GameScene.wait(2f);
		Assert.NotNull(GameObject.Find("bonus"));
		// The bonus appears within 2 s, and touching it should remove it within 1 s.
		GameObject.Find("player").GetComponent<PlayerScript>().move(Vector3.up);
		GameScene.wait(1f);
		Assert.Null(GameObject.Find("bonus"));
	}

	[Fact]
	public void FinishLabelMovesWithTextLengthAndSorts()
	{
		GameTests.start();
		Game game = Camera.main.GetComponent<Game>();
		game.Complete(false, 0);
		GameScene.wait(0.1f);
		Transform label = game.finish.GetComponent<MFinish>().label.transform;
		// The label sits 0.15 per character plus 0.6 to the right of the finish panel: "You lose"
		// has 8 characters, so 0.15·8 + 0.6 = 1.8 with the panel at x 0.
		Assert.Equal(0.15f * 8f + 0.6f, label.position.x, 3);
		MeshRenderer mesh = label.GetComponent<MeshRenderer>();
		Assert.Equal("3 3 ui", mesh.sortingOrder + " " + mesh.sortingLayerID + " " + mesh.sortingLayerName);
		label.position = new Vector3(5f, 3f, 0f);
		label.GetComponent<MLabel>().text = "You win!";
		GameScene.wait(0.1f);
		// "You win!" also has 8 characters, so a hand-set x of 5 is kept; the label moves only
		// when the text length changes.
		Assert.Equal(5f, label.position.x);
		game.finish.transform.position = new Vector3(1f, 3f, 0f);
		label.GetComponent<MLabel>().text = "Win";
		GameScene.wait(0.1f);
		// "Win" has 3 characters and the panel now sits at x 1, so 0.45 + 1 + 0.6 = 2.05.
		Assert.Equal(0.45f + 1f + 0.6f, label.position.x, 3);
	}

	[Fact]
	public void PlaneHurtsPlayer1AndFiresFourRockets()
	{
		GameTests.start();
		GameObject player1 = make("player1");
		PlayerScript pilot = player1.AddComponent<PlayerScript>();
		// The second player's script is switched off and borrows the main player's form and hit
		// effect, so it only receives damage.
		pilot.enabled = false;
		pilot.activeObj = GameObject.Find("player").GetComponent<PlayerScript>().activeObj;
		pilot.hitAnim = GameObject.Find("player").GetComponent<PlayerScript>().hitAnim;
		// Placing the plane at y 100 keeps it away from the built scene; the objects made in the
		// loop below share its spot to touch it.
		GameObject plane = GameScene.make("plane", null, 0f, 100f);
		plane.AddComponent<MSprite>().scaleX = -1f;
		plane.AddComponent<Rigidbody2D>().gravityScale = 0f;
		plane.AddComponent<CircleCollider2D>();
		GameObject rocket = make("rocket");
		rocket.AddComponent<MSprite>();
		rocket.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Engine.prefab(rocket);
		plane.AddComponent<PlaneScript>().rocket = rocket;
		foreach (string name in new[] { "UICamera", "wall" })
		{
			GameScene.make(name, null, 0f, 100f).AddComponent<CircleCollider2D>();
			GameScene.wait(0.6f);
		}
		// Touching the UICamera and wall objects, 0.6 s apart, costs player1 15 hp in total.
		Assert.Equal(85f, pilot.hp);
		finishScript.finish = true;
		GameScene.make("wall", null, 0f, 100f).AddComponent<CircleCollider2D>();
		GameScene.wait(0.1f);
		// The static flag is cleared again so later tests are unaffected; no damage is expected
		// while it was set.
		finishScript.finish = false;
		Assert.Equal(85f, pilot.hp);
		plane.GetComponent<PlaneScript>().createRockets();
		GameScene.wait(0.35f);
		// After 0.35 s the first clone is expected between x -3.7 and -3.
		Assert.InRange(GameObject.Find("rocket(Clone)").transform.position.x, -3.7f, -3f);
		GameScene.wait(1f);
		GameObject[] rockets = GameObject.FindGameObjectsWithTag("Untagged");
		// Four clones must fly left at 20 units per second and face left like the plane's scaleX
		// of -1.
		Assert.Equal(4, System.Array.FindAll(rockets, r => r.name == "rocket(Clone)" && r.rigidbody2D.velocity.x == -20f && r.GetComponent<MSprite>().scaleX == -1f).Length);
	}
}
