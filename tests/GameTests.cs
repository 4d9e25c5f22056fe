/*
 * Each test drives the game through the host's commands and frames, then checks the static score
 * fields, Engine.events, Engine.drawn and Application.loadedLevel. The constructor resets the
 * static scores, loads the main menu and drops its load events, so each test starts from the menu
 * with an empty event list. Load jumps straight to a scene and runs one frame, so its behaviours
 * have started and drawn once before any check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each job through the start's scene builder and the frame loop, as the program does.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before each one; the statics
	/// would otherwise carry scores from one test into the next.
	/// </summary>
	public GameTests()
	{
		(Score.score, Score.lastScore) = (0, 0);
		Host.Start();
		Engine.events.Clear();
	}

	static void Play(params string[] commands)
	{
		foreach (var command in commands)
		{
			Host.Run(command);
		}
	}

	static void Load(string scene)
	{
		Engine.Load(scene);
		Host.Frames(1);
	}

	[Fact]
	public void MainMenuShowsInstructionsAfterHowToPlayAndStartKeepsTheLastScore()
	{
		const string instructions = "Use buttons 1, 2, and 3 to make each character shoot.";
		Score.score = 7;
		Assert.DoesNotContain(instructions, Engine.drawn);
		Play("click How To Play");
		Assert.Contains(instructions, Engine.drawn);
		Play("click Start");
		// Start is expected to move score into lastScore, zero score and load scene index 1.
		Assert.Equal((7, 0, 1), (Score.lastScore, Score.score, Application.loadedLevel));
		Assert.Contains("loaded Level 1", Engine.events);
	}

	[Fact]
	public void ScoreDisplayDrawsScoreAndLastScore()
	{
		(Score.score, Score.lastScore) = (3, 2);
		Load("Level 1");
		Assert.Contains("Score: 3", Engine.drawn);
		Assert.Contains("Last Score: 2", Engine.drawn);
	}

	[Fact]
	public void LevelTimerCountsDownThenLoadsRoundOverNamingTheNextScene()
	{
		Load("Level 1");
		// Fifty frames make one second.
		Play("wait 1");
		Assert.Contains("Time Left: 28", Engine.drawn);
		Play("wait 27.9");
		// About 28.9 seconds into the level it is still level 1; 0.2 seconds more reach index 4,
		// the round-over scene, with the next scene named.
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal((4, "Level 2"), (Application.loadedLevel, NextLevel.nextLevel));
		Load("Level 3");
		Play("wait 29.1");
		// After the last level, the round-over scene names the main menu.
		Assert.Equal((4, "Main Menu"), (Application.loadedLevel, NextLevel.nextLevel));
	}

	[Fact]
	public void RoundOverShowsTheTotalLoadsTheNextSceneAndQuits()
	{
		(Score.score, NextLevel.nextLevel) = (9, "Level 2");
		Load("Next Level");
		Assert.Contains("Your total score is 9", Engine.drawn);
		Play("click Level 2");
		Assert.Equal(2, Application.loadedLevel);
		Load("Next Level");
		Play("click Quit");
		Assert.True(Engine.quit);
		// Quit also opens a page, which shows only as an "opened" event.
		Assert.Contains("opened http://www.gamesportal.example", Engine.events);
	}

	[Fact]
	public void ShooterThrowsOncePerBallAndGetsANewBallAfterASecond()
	{
		Load("Level 1");
		var shooters = Host.shooters;
		var ball = shooters.ball1;
		Assert.Equal(shooters.b1Parent, ball.transform.parent);
		Play("1");
		Assert.Null(ball.transform.parent);
		Assert.True(ball.useGravity);
		Assert.Equal((7, 9, 0), ((int) System.Math.Round(ball.velocity.x), (int) System.Math.Round(ball.velocity.y), (int) System.Math.Round(ball.velocity.z)));
		// Pressing and releasing over two frames queues aim, fire and idle, in that order.
		Assert.Equal(new[] { "Player 1 queues aim", "Player 1 queues fire", "Player 1 queues idle" }, Engine.events.Where(e => e.StartsWith("Player")));
		Engine.events.Clear();
		Play("1");
		// A second throw before the new ball arrives does nothing.
		Assert.Empty(Engine.events);
		Assert.Same(ball, shooters.ball1);
		Play("wait 1");
		Assert.NotSame(ball, shooters.ball1);
		Assert.Equal(shooters.b1Parent, shooters.ball1.transform.parent);
		// The thrown ball stays in the scene after the new ball arrives and is gone five seconds
		// later.
		Assert.Contains(ball.gameObject, Engine.scene);
		Play("wait 5");
		Assert.DoesNotContain(ball.gameObject, Engine.scene);
	}

	[Fact]
	public void HoopScoresPlainBallsThenFlamingBallsInTheBonusWindow()
	{
		Load("Level 1");
		Play("1", "hoop 1", "2", "hoop 2", "3", "hoop 3", "wait 1", "1", "hoop 1", "wait 1");
		// The sequence totals 4 and leaves a flame ball in shooter 1's hand.
		Assert.Equal(4, Score.score);
		Assert.Equal("Flameball(Clone)", Host.shooters.ball1.gameObject.name);
		Play("1", "hoop 1", "hoop 1");
		// After the same flame ball passes the hoop twice, the score is expected to be 9 and the
		// hoop's count 0.
		Assert.Equal((9, 0), (Score.score, Host.hoop.count));
		// A collider that is not a ball's leaves the score unchanged.
		Host.hoop.gameObject.SendMessage("OnTriggerEnter", Host.board.collider);
		Assert.Equal(9, Score.score);
		// Once the bonus window has passed, the next new ball is a plain one again.
		Play("wait 11", "1", "wait 1");
		Assert.Equal("Basketball(Clone)", Host.shooters.ball1.gameObject.name);
	}

	[Fact]
	public void BackboardSwingsBetweenTwoAndMinusTwoAndPlaysTheRimWhenHit()
	{
		Load("Level 1");
		// Two hundred frames cover four seconds of the swing.
		var seen = Enumerable.Range(0, 200).Select(_ =>
		{
			Host.Frames(1);
			return Host.board.transform.position.x;
		}).ToList();
		Assert.InRange(seen.Max(), 2, 2.2);
		Assert.InRange(seen.Min(), -2.2, -2);
		Play("board");
		Assert.Contains("Backboard plays rim", Engine.events);
	}

	[Fact]
	public void BouncinessIsAppliedToTheBackboardCollider()
	{
		Load("Level 2");
		Assert.Equal(Host.board.gameObject.GetComponent<HowBouncy>().bounce, Host.board.collider.material.bouncyness);
	}
}
