/*
 * Draws the main menu. Start saves the current score as the last score, resets it and loads build
 * scene 1. How To Play widens the panel to show the instructions.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public Rect windowRect;
	public int width;
	public GUISkin customSkin;

	public MainMenu()
	{
		windowRect = new Rect(100, 200, 400, 300);
		width = 200;
	}

	public void OnGUI()
	{
		GUI.skin = customSkin;
		// The group clips its contents to width. The instruction labels start at x = 200, so they
		// stay hidden until How To Play sets width to 600.
		GUI.BeginGroup(new Rect(Screen.width / 10, Screen.height / 2.5f, width, 200));
		GUI.Box(new Rect(0, 0, width, 600), "Main Menu");
		GUI.Label(new Rect(200, 50, 300, 200), "Use buttons 1, 2, and 3 to make each character shoot.");
		GUI.Label(new Rect(200, 90, 300, 200), "The ball catches on fire for extra points!!");
		if (GUI.Button(new Rect(25, 50, 150, 50), "Start"))
		{
			// lastScore is written only here, just before score is set back to zero.
			Score.lastScore = Score.score; Score.score = 0;
			Application.LoadLevel(1);
		}
		if (GUI.Button(new Rect(25, 120, 150, 50), "How To Play"))
		{
			width = 600;
		}
		GUI.EndGroup();
	}
}
