/*
 * Scores balls that pass through the hoop trigger and switches NewBall's spawn template between
 * the normal ball and the flame ball. The first normal basket starts a bonus timer of endBonusTime
 * seconds and begins counting baskets. From the fourth basket in that window, new balls spawn as
 * flame balls until the timer resets.
 */
using System;
using UnityEngine;

[Serializable]
public class ThroughHoop : MonoBehaviour
{
	public Rigidbody basketBall;
	public Rigidbody flameBall;
	public int count;
	public bool running;
	public int endBonusTime;
	public AudioClip net;

	public ThroughHoop()
	{
		count = 0;
		running = false;
		endBonusTime = 12;
	}

	public void Awake()
	{
		// Awake runs before Start, so NewBall finds a template when it spawns its first balls.
		NewBall.tempBasketBall = basketBall;
	}

	public void Update()
	{
		// When a flame ball scores, count drops to 0 but running stays true. Neither branch then
		// applies, so flame balls keep spawning until EndTimer runs.
		if (running && count > 3)
		{
			NewBall.tempBasketBall = flameBall;
		}
		else
		{
			if (! running)
			{
				NewBall.tempBasketBall = basketBall;
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Flameball(Clone)")
		{
			count = 0;
			Score.score += 5;
			// The new name matches neither check, so this ball can't score again if it re-enters
			// the trigger.
			other.gameObject.name = "Dead Ball";
			audio.PlayOneShot(net);
		}
		else
		{
			if (other.gameObject.name == "Basketball(Clone)")
			{
				if (! running)
				{
					StartTimer();
				}
				count++;
				Score.score += 1;
				other.gameObject.name = "Dead Ball";
				audio.PlayOneShot(net);
				audio.volume = 0.2f;
			}
		}
	}

	public void StartTimer()
	{
		running = true;
		// Invoke calls EndTimer by name after endBonusTime seconds, 12 by default.
		Invoke("EndTimer", endBonusTime);
	}

	public void EndTimer()
	{
		count = 0;
		running = false;
	}
}
