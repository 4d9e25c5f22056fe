// The host's part: builds each scene from the game's scripts, runs frames on typed commands and
// prints what the game plays and draws.
using System;
using UnityEngine;

Host.Start();
Host.Print();
// Reads commands until input ends or the game quits, echoing each one; Print runs after the start
// and after every command, so each command's output follows it.
for (string line; !Engine.quit && (line = Console.ReadLine()) != null; Host.Print())
{
	Console.WriteLine("> " + line);
	Host.Run(line);
}

public static class Host
{
	public static NewBall shooters;
	public static ThroughHoop hoop;
	public static BackBoardAnim board;
	/// <summary>
	/// The ball each shooter held when last told to throw, at index shooter minus one; hoop
	/// commands read it, and Build clears it because loading a scene drops every old object.
	/// </summary>
	static readonly Rigidbody[] thrown = new Rigidbody[3];

	public static void Start()
	{
		// Application.loadedLevel is a name's position in this array, so Main Menu is 0, the three
		// levels are 1 to 3 and Next Level is 4.
		Engine.levels = new[] { "Main Menu", "Level 1", "Level 2", "Level 3", "Next Level" };
		Engine.builder = Build;
		Engine.quit = false;
		Engine.Load("Main Menu");
		// One frame runs the menu's Awake, Start and OnGUI, so it has drawn before the first
		// print.
		Frames(1);
	}

	/// <summary>
	/// Fills the named scene as a saved scene would; blank skins and clips stand for the art.
	/// </summary>
	public static void Build(string scene)
	{
		(shooters, hoop, board) = (null, null, null);
		Array.Clear(thrown);
		var skin = new GUISkin();
		// Only these two names are special; every other name, the three levels included, gets the
		// court with hoop, backboard, shooters and display.
		if (scene == "Main Menu")
		{
			new GameObject("Menu").AddComponent<MainMenu>().customSkin = skin;
		}
		else if (scene == "Next Level")
		{
			new GameObject("Round Over").AddComponent<NextLevel>().customSkin = skin;
		}
		else
		{
			hoop = new GameObject("Hoop").AddComponent<ThroughHoop>();
			(hoop.basketBall, hoop.flameBall, hoop.net) = (Ball("Basketball"), Ball("Flameball"), new AudioClip { name = "net" });
			hoop.gameObject.AddComponent<AudioSource>();
			hoop.gameObject.AddComponent<Collider>();
			board = new GameObject("Backboard").AddComponent<BackBoardAnim>();
			board.rim = new AudioClip { name = "rim" };
			board.gameObject.AddComponent<AudioSource>();
			board.gameObject.AddComponent<Collider>();
			board.gameObject.AddComponent<HowBouncy>().bounce = 0.8f;
			shooters = new GameObject("Shooters").AddComponent<NewBall>();
			// A quarter turn about y; the stub's rotation maps (0, 9, 7) to (7, 9, 0), the throw
			// velocity the tests expect.
			shooters.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
			(shooters.yVel, shooters.zVel) = (9, 7);
			var players = new GameObject[3];
			var parents = new Transform[3];
			shooters.pos = new Transform[3];
			for (var i = 0; i < 3; i++)
			{
				shooters.pos[i] = new GameObject("Spawn " + (i + 1)).transform;
				// The spawns sit at x = -2, 0 and 2.
				shooters.pos[i].position = new Vector3(2 * i - 2, 1, -6);
				players[i] = new GameObject("Player " + (i + 1));
				// The players need an Animation so their queued animations show up as events.
				players[i].AddComponent<Animation>();
				parents[i] = new GameObject("Hand " + (i + 1)).transform;
			}
			(shooters.player1, shooters.player2, shooters.player3) = (players[0], players[1], players[2]);
			(shooters.b1Parent, shooters.b2Parent, shooters.b3Parent) = (parents[0], parents[1], parents[2]);
			var display = new GameObject("Display");
			display.AddComponent<Score>().customSkin = skin;
			display.AddComponent<CountDown>().customSkin = skin;
		}
	}

	static Rigidbody Ball(string name)
	{
		var ball = new GameObject(name);
		// This collider is what the hoop receives when the ball drops through it.
		ball.AddComponent<Collider>();
		return ball.AddComponent<Rigidbody>();
	}

	/// <summary>
	/// Runs frames at 50 a second until Quit.
	/// </summary>
	public static void Frames(int count, string down = null, string up = null, string click = null)
	{
		// Stops early once a frame sets quit, so a long wait ends with the game.
		for (var i = 0; i < count && !Engine.quit; i++)
		{
			Engine.Frame(0.02f, down, up, click);
		}
	}

	public static void Run(string line)
	{
		// Splits only once, so labels with spaces stay whole: "click How To Play" gives the
		// argument "How To Play".
		var words = line.Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		// A one-character line is read as a digit, so "2" gives 2; otherwise the argument is
		// parsed, "hoop 3" giving 3, and anything unparsable gives 0, which the hoop guard
		// rejects.
		int shooter = line.Length == 1 ? line[0] - '0' : int.TryParse(argument, out var n) ? n : 0;
		switch (words[0])
		{
			case "click":
				// The click holds for one frame only; the plain frame after it lets a scene loaded
				// at the end of that frame, or a change the click made, show up in drawn.
				Frames(1, click: argument);
				Frames(1);
				break;
			case "1" or "2" or "3":
				// Recorded before the press because after the throw the shooter holds a new ball;
				// in a menu there are no shooters and null is stored.
				thrown[shooter - 1] = shooters == null ? null : new[] { shooters.ball1, shooters.ball2, shooters.ball3 }[shooter - 1];
				// The button is pressed in one frame and released in the next.
				Frames(1, down: "Player" + line);
				Frames(1, up: "Player" + line);
				break;
			// A hoop command for a shooter out of range, or for one that never threw, falls
			// through to the help text.
			case "hoop" when shooter is >= 1 and <= 3 && thrown[shooter - 1] != null:
				var ball = thrown[shooter - 1];
				Console.WriteLine(ball.gameObject.name + " drops through the hoop");
				// Calls OnTriggerEnter on every component of the hoop that has it, passing the
				// ball's collider.
				hoop.gameObject.SendMessage("OnTriggerEnter", ball.collider);
				Frames(1);
				break;
			case "board" when board != null:
				board.gameObject.SendMessage("OnCollisionEnter");
				Frames(1);
				break;
			case "wait" when float.TryParse(argument, out var seconds):
				// At 50 frames a second, "wait 1.5" runs 75 frames.
				Frames((int) Math.Round(seconds * 50));
				break;
			default:
				Console.WriteLine("commands: click LABEL, 1, 2, 3, hoop N, board, wait S");
				break;
		}
	}

	/// <summary>
	/// Prints the events since the last print, the lines drawn in the last frame and the backboard.
	/// </summary>
	public static void Print()
	{
		// Events are emptied after printing so each print shows only new ones; drawn is refilled
		// by every frame and is only reprinted here.
		Engine.events.ForEach(Console.WriteLine);
		Engine.events.Clear();
		Engine.drawn.ForEach(line => Console.WriteLine("  " + line));
		if (board != null)
		{
			Console.WriteLine($"  backboard x = {board.transform.position.x:0.00}, bounciness = {board.collider.material.bouncyness}");
		}
	}
}
