/*
 * Draws the current score and the last score. Both live in static fields, so ThroughHoop can add
 * to score and MainMenu can move it into lastScore across scene loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Score : MonoBehaviour
{
	public static int score;
	public static int lastScore;
	public GUISkin customSkin;

	public void OnGUI()
	{
		GUI.skin = customSkin;
		GUI.Label(new Rect(10, 10, 100, 30), RuntimeServices.op_Addition("Score: ", score.ToString()));
		GUI.Label(new Rect(250, 10, 100, 50), RuntimeServices.op_Addition("Last Score: ", lastScore.ToString()));
	}
}
