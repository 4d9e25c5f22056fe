/*
 * Shows the round-over panel with the total score. One button shows and loads the scene named in
 * the static nextLevel, which CountDown sets. A Quit button exits the application and opens a web
 * page.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NextLevel : MonoBehaviour
{
	public static string nextLevel;
	public GUISkin customSkin;

	public void OnGUI()
	{
		GUI.skin = customSkin;
		GUI.BeginGroup(new Rect(Screen.width / 10, Screen.height / 2.5f, 300, 200));
		GUI.Box(new Rect(0, 0, 250, 200), "Round Over");
		GUI.Label(new Rect(20, 40, 300, 50), RuntimeServices.op_Addition("Your total score is ", Score.score.ToString()));
		// The same string is used both as the button label and as the scene name to load.
		if (GUI.Button(new Rect(50, 80, 150, 50), nextLevel))
		{
			Application.LoadLevel(nextLevel);
		}
		if (GUI.Button(new Rect(50, 140, 150, 50), "Quit"))
		{
			Application.Quit();
			Application.OpenURL("http://www.gamesportal.example");
		}
		GUI.EndGroup();
	}
}
