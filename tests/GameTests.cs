/*
 * These tests build the Game scene through start, which stores the level and character choice in
 * shared statics and then rebuilds the scene. They drive play by pressing and releasing named
 * buttons, sending keys, calling player and enemy methods, and advancing time with GameScene.wait.
 * They then check the timer label, the Animator "state" integer, hp values, the finish panel and
 * saved progress. MApplication.instance and other statics are shared, so the assembly attribute
 * stops xUnit from running tests in parallel across every test class.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The Game scene as the example builds it.</summary>
public class GameTests
{
	internal static void start(int level = 0, int pers = 0)
	{
		// The level and character are set before build, so the rebuilt scene uses them.
		MApplication.instance.currentLevel = level;
		SelectPers.persId = pers;
		GameScene.build();
	}

	/// <summary>
	/// These properties look objects up on each use, so after a reload they return the new scene's
	/// objects, as FinishButtonsLoadLevels relies on.
	/// </summary>
	static PlayerScript player { get { return GameObject.Find("player").GetComponent<PlayerScript>(); } }
	static EnemyScript enemy { get { return GameObject.Find("Enemy").GetComponent<EnemyScript>(); } }
	static Game game { get { return Camera.main.GetComponent<Game>(); } }
	static string timer { get { return game.labelTimer.text; } }
	/// <summary>
	/// The tests expect 0 at rest, 1 moving, 2 jumping, 4 strike, 5 kick, 6 block, 7 after death
	/// and 8 special.
	/// </summary>
	static int state(GameObject form) { return form.GetComponent<Animator>().GetInteger("state"); }
	/// <summary>
	/// The &amp;&amp; skips the release when the press fails; false means the button refused.
	/// </summary>
	static bool press(string name) { return Engine.press(GameObject.Find(name)) && Engine.release(GameObject.Find(name)); }
	/// <summary>
	/// A button counts as available while its 2D collider is enabled.
	/// </summary>
	static bool on(string name) { return GameObject.Find(name).collider2D.enabled; }
	/// <summary>
	/// Gives the label text followed by the number of lit stars, for example "You lose0", or "off"
	/// while the panel is hidden.
	/// </summary>
	static string shown() { return game.finish.active ? game.finish.GetComponent<MFinish>().label.text + game.finish.GetComponent<MFinish>().stars.Count(s => s.activeSelf) : "off"; }

	[Fact]
	public void LevelShowsChosenFormsAndFullTimer()
	{
		start(4, 1);
		// Character 1 selects the second form for both fighters.
		Assert.Same(player.conteiners[1], player.activeObj);
		Assert.Same(enemy.conteiners[1], enemy.activeObj);
		Assert.False(player.conteiners[0].activeSelf);
		Assert.Equal("99", timer);
	}

	[Fact]
	public void TimerCountsDownAndLosesAtZero()
	{
		start();
		// The huge hp keeps the player alive so that only the clock can end the round.
		player.hp = 100000f;
		GameScene.wait(3.1f);
		// At 3.1 s the countdown from 99 reads 96.
		Assert.Equal("96", timer);
		GameScene.wait(100f);
		Assert.Equal("0", timer);
		Assert.Equal("You lose0", shown());
	}

	[Fact]
	public void PauseStopsTimeUntilHidden()
	{
		start();
		Assert.True(press("PauseBtn"));
		GameScene.wait(3f);
		Assert.True(game.pause.active);
		Assert.False(on("PauseBtn"));
		Assert.Equal("99", timer);
		// While paused, neither the timer nor the enemy (still at its start x of 4) moves.
		Assert.Equal(4f, enemy.transform.position.x);
		game.gameObject.SendMessage("HidePause");
		GameScene.wait(1.1f);
		Assert.False(game.pause.active);
		// After HidePause, 1.1 s of play takes the timer from 99 to 98.
		Assert.Equal("98", timer);
		Assert.True(press("PauseBtn"));
	}

	[Fact]
	public void BackKeyPausesWhilePlayingAndLeavesTheFinish()
	{
		start();
		Engine.key(KeyCode.Escape);
		GameScene.wait(0.1f);
		Assert.True(MApplication.instance.pause);
		Engine.key(KeyCode.Escape);
		GameScene.wait(0.1f);
		// The first Escape pauses the game, and the second is expected to leave the pause panel
		// showing.
		Assert.True(game.pause.active);
		game.HidePause();
		game.Complete(false, 0);
		Engine.key(KeyCode.Escape);
		GameScene.wait(0.1f);
		// Once the round is finished, Escape loads "Levels".
		Assert.Equal("Levels", Application.loadedLevelName);
	}

	[Fact]
	public void FinishButtonsLoadLevels()
	{
		start();
		GameScene.wait(2f);
		Game old = game;
		old.RetryClick();
		GameScene.wait(0.1f);
		// Retry reloads the scene, so the Game component is a new object.
		Assert.NotSame(old, game);
		Assert.Equal("99", timer);
		game.MenuClick();
		GameScene.wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		start();
		game.NextClick();
		GameScene.wait(0.1f);
		// On a freshly started level 0, Next is also expected to load "Menu".
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraFollowsZoomsAndCaptures()
	{
		start();
		// The folder is emptied so that Single() below sees only the new screenshot.
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
			File.Delete(file);
		player.move(Vector3.up);
		GameScene.wait(3f);
		// After 3 s moving upward, the camera's orthographic size is expected between 7.2 and
		// 7.24.
		Assert.InRange(Camera.main.orthographicSize, 7.2f, 7.24f);
		Assert.Equal(player.activeObj.transform.position.x + 2f, Camera.main.transform.position.x, 1);
		Engine.key(KeyCode.Space);
		GameScene.wait(0.1f);
		// The name starts with the stub screen width of 1280; the stub writes an empty file.
		Assert.StartsWith("1280screen", Path.GetFileName(Directory.GetFiles(Application.persistentDataPath).Single()));
	}

	[Fact]
	public void StrikeAndKickRunOneSecondFromIdle()
	{
		start();
		Assert.True(press("strike"));
		Assert.True(press("kick"));
		// A kick pressed during the strike leaves state 4, and the strike button refuses a second
		// press.
		Assert.Equal(4, state(player.activeObj));
		Assert.True(on("kick"));
		Assert.False(press("strike"));
		GameScene.wait(1.1f);
		Assert.Equal(0, state(player.activeObj));
		Assert.True(on("strike"));
		// After the one-second move has ended at 1.1 s, a kick runs on its own.
		Assert.True(press("kick"));
		Assert.Equal(5, state(player.activeObj));
		Assert.False(on("kick"));
	}

	[Fact]
	public void CarAndSpecialSwitchOffForFifteenSeconds()
	{
		start(0, 1);
		player.hp = 100000f;
		player.transform.position = new Vector3(-3f, 0f, 0f);
		Assert.True(press("car"));
		Assert.Same(player.conteiners[0], player.activeObj);
		// Switching to the car form keeps the x position.
		Assert.Equal(-3f, player.activeObj.transform.position.x);
		GameScene.wait(2.1f);
		Assert.Equal(0, state(player.activeObj));
		Assert.True(press("special"));
		Assert.Equal(8, state(player.activeObj));
		GameScene.wait(12.8f);
		// The car was pressed at 0 s, so it is still off at 14.9 s and back on by 15.1 s; special,
		// pressed at 2.1 s, is still off.
		Assert.False(on("car"));
		GameScene.wait(0.2f);
		Assert.True(on("car"));
		Assert.False(on("special"));
	}

	[Fact]
	public void BlockHoldsWhilePressedAndTakesNoDamage()
	{
		start();
		GameObject block = GameObject.Find("block");
		Engine.press(block);
		Assert.Equal(6, state(player.activeObj));
		player.dmg(10f);
		// While blocking, 10 damage leaves hp at 100.
		Assert.Equal(100f, player.hp);
		Engine.release(block);
		Assert.Equal(0, state(player.activeObj));
		Engine.press(block);
		// Moving the pointer off the button ends the block, as releasing it does.
		Engine.leave(block);
		Assert.Equal(0, state(player.activeObj));
	}

	[Fact]
	public void MoveStopAndOneJumpInTwoSeconds()
	{
		start();
		player.move(new Vector3(-0.5f, 0f, 0f));
		// Moving with x -0.5 gives a horizontal velocity of -2.
		Assert.Equal(-2f, player.rigidbody2D.velocity.x);
		Assert.Equal(1, state(player.activeObj));
		player.stopMove();
		Assert.Equal(0f, player.rigidbody2D.velocity.x);
		player.jump();
		Assert.Equal(2, state(player.activeObj));
		GameScene.wait(0.6f);
		Assert.True(player.transform.position.y > 0f);
		GameScene.wait(0.4f);
		// A second jump 1 s after the first does not launch: by 1.6 s the player is falling.
		player.jump();
		GameScene.wait(0.6f);
		Assert.True(player.rigidbody2D.velocity.y < 0f);
		GameScene.wait(0.5f);
		Assert.Equal(0, state(player.activeObj));
	}

	[Fact]
	public void PlayerDamageShowsEffectAndFacesEnemy()
	{
		start();
		player.dmg(10f);
		player.dmg(10f);
		GameScene.wait(0.1f);
		// Two hits in a row take only 10 hp, and the slider shows hp over 100.
		Assert.Equal(90f, player.hp);
		Assert.Equal(0.9f, player.hpSlider.value);
		Assert.True(GameObject.Find("hitAnim(Clone)").particleSystem.IsAlive(true));
		Assert.Equal(1f, player.activeObj.GetComponent<MSprite>().scaleX);
		GameScene.wait(0.5f);
		player.dmg(10f);
		// A hit 0.5 s later counts again.
		Assert.Equal(80f, player.hp);
		enemy.transform.position = new Vector3(-10f, 0f, 0f);
		GameScene.wait(2f);
		Assert.Null(GameObject.Find("hitAnim(Clone)"));
		// With the enemy moved to x -10, the player's sprite turns to face left.
		Assert.Equal(-1f, player.activeObj.GetComponent<MSprite>().scaleX);
	}

	[Fact]
	public void DeadPlayerLosesTwoSecondsLater()
	{
		start();
		Assert.True(press("strike"));
		player.dmg(150f);
		Assert.Equal(0f, player.hpSlider.value);
		Assert.Equal(7, state(player.activeObj));
		GameScene.wait(1.9f);
		Assert.Equal(7, state(player.activeObj));
		Assert.Equal("off", shown());
		GameScene.wait(0.2f);
		// The loss panel appears between 1.9 s and 2.1 s after death.
		Assert.Equal("You lose0", shown());
	}

	[Fact]
	public void EnemyWalksUpThenFights()
	{
		start();
		GameScene.wait(1f);
		Assert.Equal(1, state(enemy.activeObj));
		Assert.True(enemy.transform.position.x < 3f);
		Assert.Equal(-1f, enemy.activeObj.GetComponent<MSprite>().scaleX);
		// Waits at most 100 frames for the walk to end, then expects an attack, block or special
		// state.
		for (int i = 0; i < 100 && state(enemy.activeObj) == 1; i++)
			GameScene.wait(GameScene.frameTime);
		Assert.Contains(state(enemy.activeObj), new[] { 4, 5, 6, 8 });
	}

	[Theory]
	[InlineData(0, 0, 10f, 9f)]
	[InlineData(2, 1, 10f, 10f)]
	[InlineData(5, 0, 3f, 1f)]
	public void EnemyDamageRuleWithPauseAndBlock(int level, int pers, float hit, float taken)
	{
		start(level, pers);
		enemy.dmg(hit);
		enemy.dmg(hit);
		// Of two hits in a row only the first counts, reduced by level and character: with level
		// 0, 10 takes 9; with level 2 and character 1, 10 takes 10; with level 5, 3 takes 1.
		Assert.Equal(100f - taken, enemy.hp);
		GameScene.wait(0.6f);
		enemy.gameObject.SendMessage("block");
		enemy.dmg(hit);
		// After the block message, a further hit takes nothing.
		Assert.Equal(100f - taken, enemy.hp);
	}

	[Theory]
	[InlineData(20f, 0)]
	[InlineData(21f, 1)]
	[InlineData(50f, 2)]
	[InlineData(51f, 3)]
	public void WinGivesStarsByPlayerHpAndSavesThem(float hp, int stars)
	{
		start(3);
		player.hp = hp;
		enemy.dmg(200f);
		Assert.Equal(7, state(enemy.activeObj));
		// The rows pin the star edges: 20 hp gives 0, 21 gives 1, 50 gives 2 and 51 gives 3.
		Assert.Equal("You win!" + stars, shown());
		Assert.True(GameObject.Find("NextBtn").activeSelf);
		Assert.Equal(stars, MApplication.instance.profile.getStars(3));
		Assert.Equal(4, MApplication.instance.profile.levels);
		start(1);
		enemy.dmg(200f);
		// Winning an earlier level must not lower the count of open levels.
		Assert.Equal(4, MApplication.instance.profile.levels);
	}

	[Fact]
	public void InterstitialOnlyAfterTenSeconds()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Debug.Log in the stub writes to Console, so redirecting Console captures the log.
		Console.SetOut(log);
		try
		{
			start();
			player.hp = 100000f;
			GameScene.wait(9.9f);
			game.Complete(false, 0);
			// A round ended before 10 s asks for no interstitial ad, whether won or lost.
			Assert.DoesNotContain("interstitial", log.ToString());
			start();
			player.hp = 100000f;
			GameScene.wait(10.1f);
			game.Complete(true, 0);
			Assert.Contains("interstitial asked for", log.ToString());
		}
		finally
		{
			// The original writer is restored even on failure, so later tests still print
			// normally.
			Console.SetOut(console);
		}
	}

	[Fact]
	public void DamageEventsHitWithinReach()
	{
		start();
		// Switched off, the enemy stays where it is placed, 0.9 units away and within reach.
		enemy.enabled = false;
		GameScene.wait(0.2f);
		enemy.transform.position = new Vector3(0.9f, 0f, 0f);
		Assert.True(press("strike"));
		// The 0.6 s waits keep each hit past the short repeat guard seen in
		// PlayerDamageShowsEffectAndFacesEnemy.
		GameScene.wait(0.6f);
		Assert.InRange(enemy.hp, 92f, 96f);
		PlayerDamage enemyHits = enemy.activeObj.GetComponent<PlayerDamage>();
		enemyHits.playerDmg();
		Assert.Equal(95f, player.hp);
		GameScene.wait(0.6f);
		enemyHits.specAttack();
		Assert.InRange(player.hp, 66f, 75f);
		GameScene.wait(0.6f);
		player.activeObj.GetComponent<PlayerDamage>().specAttack();
		Assert.InRange(enemy.hp, 34f, 67f);
		enemy.transform.position = new Vector3(5f, 0f, 0f);
		GameScene.wait(0.6f);
		float hp = player.hp;
		enemyHits.specAttack();
		// At x 5 the enemy is out of reach, so specAttack leaves hp unchanged.
		Assert.Equal(hp, player.hp);
	}
}
