/*
 * Counts down from count seconds since the level loaded and shows the time left. When time runs
 * out it loads the "Next Level" scene. It also stores in NextLevel.nextLevel which scene that
 * screen should offer, based on the current build index.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CountDown : MonoBehaviour
{
	public int count;
	public int countDown;
	public NextLevel levelScript;
	public int loadedLevel;
	public GUISkin customSkin;

	public CountDown()
	{
		count = 30;
	}

	public void Start()
	{
		loadedLevel = Application.loadedLevel;
	}

	public void Update()
	{
		// The int cast drops the fraction. With count 30 and 29.4 s gone this gives 0, so the load
		// starts after 29 s rather than 30.
		countDown = (int) (count - Time.timeSinceLevelLoad);
		if (countDown < 1)
		{
			Application.LoadLevel("Next Level");
		}
		// Build indices other than 1, 2 or 3 leave nextLevel as it was.
		if (loadedLevel == 1)
		{
			NextLevel.nextLevel = "Level 2";
		}
		if (loadedLevel == 2)
		{
			NextLevel.nextLevel = "Level 3";
		}
		if (loadedLevel == 3)
		{
			NextLevel.nextLevel = "Main Menu";
		}
	}

	public void OnGUI()
	{
		GUI.skin = customSkin;
		GUI.Label(new Rect(450, 10, 150, 40), RuntimeServices.op_Addition("Time Left: ", countDown.ToString()));
	}
}
