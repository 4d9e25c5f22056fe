/*
 * Slides the object along world X at speed units per second, turns back once it passes x = 2 or x
 * = -2, and plays the rim clip whenever something hits it.
 */
using System;
using UnityEngine;

[Serializable]
public class BackBoardAnim : MonoBehaviour
{
	public float speed;
	public bool goOtherDirection;
	public AudioClip rim;

	public BackBoardAnim()
	{
		speed = 6;
		goOtherDirection = false;
	}

	public void Update()
	{
		if (goOtherDirection)
		{
			transform.Translate(new Vector3(- 1, 0, 0) * Time.deltaTime * speed, Space.World);
		}
		else
		{
			transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * speed, Space.World);
		}
		// The turn is checked after the move, so the object can overshoot. At speed 6 and 60 fps
		// each step is 0.1, so x = 1.95 becomes 2.05 before the object heads back.
		if (transform.position.x > 2)
		{
			goOtherDirection = true;
		}
		else
		{
			if (transform.position.x < - 2)
			{
				goOtherDirection = false;
			}
		}
	}

	public void OnCollisionEnter()
	{
		// The volume is set to 0.3 only after the clip has started.
		audio.PlayOneShot(rim);
		audio.volume = 0.3f;
	}
}
