/*
 * Drives the built scene from standard input. Main sets the level and fighter id, builds the scene
 * and prints a status line, then reads commands until input ends. run splits each non-blank line
 * into a command word and the rest, turns it into an Engine pointer or key event, a player move or
 * a message, and then steps one frame. It returns an error text, which is printed in place of the
 * status line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the Game scene on typed commands, one a line, and prints what the screen shows after each.
/// Arguments [level] [persId] stand in for the choice made on the level and fighter screens.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Both values are set before build, so the scene's scripts see them from their first
		// Awake. A non-numeric argument makes int.Parse throw.
		MApplication.instance.currentLevel = args.Length > 0 ? int.Parse(args[0]) : 0;
		SelectPers.persId = args.Length > 1 ? int.Parse(args[1]) : 0;
		GameScene.build();
		Console.WriteLine(screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries folds repeated spaces, so a line holding only spaces gives no
			// words and is skipped.
			string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
			{
				string error = run(words);
				Console.WriteLine(error ?? screen());
			}
		}
	}

	/// <summary>
	/// Carries out one command and runs a frame after it (wait runs its own); an error message otherwise.
	/// </summary>
	private static string run(string[] words)
	{
		// The rest of the line is rejoined, so names with spaces work: "press Main Camera" looks
		// up "Main Camera".
		string name = string.Join(" ", words.Skip(1));
		// Another level leaves the scene empty, so only wait, which can rebuild Game, has anything
		// to act on.
		if (Application.loadedLevelName != "Game" && words[0] != "wait")
		{
			return "level " + Application.loadedLevelName + " is loaded: only wait runs";
		}
		switch (words[0])
		{
			case "wait":
				float seconds;
				// InvariantCulture makes "0.5" parse with a dot in any locale.
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					return "wait takes seconds";
				}
				GameScene.wait(seconds);
				return null;
			case "press":
			case "down":
			case "up":
			case "leave":
				GameObject g = GameObject.Find(name);
				if (g == null)
				{
					return "no object " + name;
				}
				// For press, && runs the release only when the down was taken. release succeeds
				// only on the object last pressed.
				bool taken = words[0] == "press" ? Engine.press(g) && Engine.release(g)
					: words[0] == "down" ? Engine.press(g) : words[0] == "up" ? Engine.release(g) : Engine.leave(g);
				if (!taken)
				{
					return name + " takes no " + words[0] + " now";
				}
				break;
			case "key":
				KeyCode code;
				// Any KeyCode member name parses, case-sensitively.
				if (!Enum.TryParse(name, out code))
				{
					return "key takes Space or Escape";
				}
				// The key counts as down only in the next step, because step clears keys at its
				// end; the frame run at the end of this method consumes it.
				Engine.key(code);
				break;
			case "move":
				float x;
				if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out x))
				{
					return "move takes a direction x";
				}
				player().move(new Vector3(x, 0f, 0f));
				break;
			case "stop":
				player().stopMove();
				break;
			case "jump":
				player().jump();
				break;
			case "send":
				// The last word is the message and the words between are the object name, so "send
				// Main Camera foo" sends foo to "Main Camera". Fewer than three words gives no
				// target.
				GameObject target = words.Length < 3 ? null : GameObject.Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				if (target == null)
				{
					return "send takes an object and a message";
				}
				target.SendMessage(words.Last());
				break;
			default:
				return "unknown command " + words[0] + ": wait, press, down, up, leave, key, move, stop, jump, send";
		}
		// One frame after each command lets its effect reach the status line.
		GameScene.wait(GameScene.frameTime);
		return null;
	}

	private static PlayerScript player()
	{
		return GameObject.Find("player").GetComponent<PlayerScript>();
	}

	private static string screen()
	{
		string text = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} level={1} profile: levels={2} stars={3}", Time.time,
			Application.loadedLevelName, MApplication.instance.profile.levels, MApplication.instance.profile.getStars(MApplication.instance.currentLevel));
		// Off the Game level there are no fighters or panels to report.
		if (Application.loadedLevelName != "Game")
		{
			return text;
		}
		PlayerScript p = player();
		EnemyScript e = GameObject.Find("Enemy").GetComponent<EnemyScript>();
		Game game = Camera.main.GetComponent<Game>();
		MFinish finish = game.finish.GetComponent<MFinish>();
		// bar is the slider's x scale, 0 to 1, and state is the "state" integer of the active
		// form's Animator. effects counts live hit effect copies, which keep the prefab's
		// "Untagged" tag. bonus reads taken once Find no longer sees it.
		return text + string.Format(CultureInfo.InvariantCulture,
			" | timer={0} | player hp={1} bar={2:0.00} state={3} x={4:0.00} | enemy hp={5} bar={6:0.00} state={7} x={8:0.00}"
			+ " | camera x={9:0.00} size={10:0.00} | pause={11} finish={12} | effects={13} back={14:0.00} bonus={15}",
			game.labelTimer.text, p.hp, p.hpSlider.value, state(p.activeObj), p.activeObj.transform.position.x,
			e.hp, e.hpSlider.value, state(e.activeObj), e.activeObj.transform.position.x,
			Camera.main.transform.position.x, Camera.main.orthographicSize,
			game.pause.active ? "on" : "off",
			game.finish.active ? "\"" + finish.label.text + "\" stars=" + finish.stars.Count(s => s.activeSelf) : "off",
			GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "hitAnim(Clone)"),
			GameObject.Find("back").transform.localScale.x, GameObject.Find("bonus") != null ? "on" : "taken");
	}

	private static int state(GameObject form)
	{
		// A parameter never set reads as 0.
		return form.GetComponent<Animator>().GetInteger("state");
	}
}
