/*
 * Spawns a ball for each of three shooters from the shared static tempBasketBall template, and
 * lets each shooter fire with its own button. Pressing the button queues the aim animation.
 * Releasing it detaches and launches that shooter's ball and blocks further shots. It also
 * schedules a replacement ball after one second and removes the launched ball after destroyTime
 * seconds. Because the template is static, ThroughHoop can swap it between the normal ball and the
 * flame ball, and later spawns pick up the change.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NewBall : MonoBehaviour
{
	public object newball;
	/// <summary>
	/// Start instantiates this template, so it has to be set first. ThroughHoop assigns it in
	/// Awake.
	/// </summary>
	public static Rigidbody tempBasketBall;
	/// <summary>
	/// Spawn points 0 to 2 belong to shooters 1 to 3, so Start and the respawns need at least three
	/// entries.
	/// </summary>
	public Transform[] pos;
	public Rigidbody ball1;
	public Rigidbody ball2;
	public Rigidbody ball3;
	/// <summary>
	/// Each flag is cleared when its shooter releases the button and set again when the replacement
	/// ball spawns, so a shooter can't fire while it has no ball.
	/// </summary>
	public bool canControl1;
	public bool canControl2;
	public bool canControl3;
	public int destroyTime;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public Transform b1Parent;
	public Transform b2Parent;
	public Transform b3Parent;
	public float yVel;
	public float zVel;

	public NewBall()
	{
		canControl1 = true;
		canControl2 = true;
		canControl3 = true;
		destroyTime = 6;
	}

	public void Start()
	{
		// Parenting each ball to its holder makes the ball move with that holder until it is
		// fired.
		ball1 = (Rigidbody) (Instantiate(tempBasketBall, pos[0].position, pos[0].rotation));
		ball1.transform.parent = b1Parent;
		ball2 = (Rigidbody) (Instantiate(tempBasketBall, pos[1].position, pos[1].rotation));
		ball2.transform.parent = b2Parent;
		ball3 = (Rigidbody) (Instantiate(tempBasketBall, pos[2].position, pos[2].rotation));
		ball3.transform.parent = b3Parent;
	}

	public void Update()
	{
		if (Input.GetButtonDown("Player1") && canControl1)
		{
			player1.animation.PlayQueued("aim");
		}
		else
		{
			// Because of the else, a press and a release in the same frame register only the
			// press.
			if (Input.GetButtonUp("Player1") && canControl1)
			{
				player1.animation.PlayQueued("fire");
				// The ball is detached from its holder so that it flies on its own instead of
				// following the holder.
				ball1.transform.parent = null;
				ball1.useGravity = true;
				// TransformDirection rotates the local vector (0, yVel, zVel) by this object's
				// rotation. With no rotation, the ball rises at yVel and moves along world Z at
				// zVel.
				ball1.velocity = transform.TransformDirection(0, yVel, zVel);
				StartCoroutine(MakeBall1(pos[0]));
				// DestroyBall gets the fired ball now, so it still removes that ball after
				// MakeBall1 has put a new ball in ball1.
				StartCoroutine(DestroyBall(ball1));
				canControl1 = false;
				player1.animation.PlayQueued("idle");
			}
		}
		if (Input.GetButtonDown("Player2") && canControl2)
		{
			player2.animation.PlayQueued("aim");
		}
		else
		{
			if (Input.GetButtonUp("Player2") && canControl2)
			{
				player2.animation.PlayQueued("fire");
				ball2.transform.parent = null;
				ball2.useGravity = true;
				ball2.velocity = transform.TransformDirection(0, yVel, zVel);
				StartCoroutine(MakeBall2(pos[1]));
				StartCoroutine(DestroyBall(ball2));
				canControl2 = false;
				player2.animation.PlayQueued("idle");
			}
		}
		if (Input.GetButtonDown("Player3") && canControl3)
		{
			player3.animation.PlayQueued("aim");
		}
		else
		{
			if (Input.GetButtonUp("Player3") && canControl3)
			{
				player3.animation.PlayQueued("fire");
				ball3.transform.parent = null;
				ball3.useGravity = true;
				ball3.velocity = transform.TransformDirection(0, yVel, zVel);
				StartCoroutine(MakeBall3(pos[2]));
				StartCoroutine(DestroyBall(ball3));
				canControl3 = false;
				player3.animation.PlayQueued("idle");
			}
		}
	}

	/// <summary>
	/// The spawn point arrives as object, and its transform, position and rotation are read by name
	/// at runtime. After one second, a ball from the current template is placed there and control
	/// is given back.
	/// </summary>
	public IEnumerator MakeBall1(object pos)
	{
		yield return new WaitForSeconds(1);
		object spawnPoint = RuntimeServices.GetProperty(pos, "transform");
		ball1 = (Rigidbody) (Instantiate(tempBasketBall, (Vector3) RuntimeServices.GetProperty(spawnPoint, "position"), (Quaternion) RuntimeServices.GetProperty(spawnPoint, "rotation")));
		ball1.transform.parent = b1Parent;
		canControl1 = true;
	}

	public IEnumerator MakeBall2(object pos)
	{
		yield return new WaitForSeconds(1);
		object spawnPoint = RuntimeServices.GetProperty(pos, "transform");
		ball2 = (Rigidbody) (Instantiate(tempBasketBall, (Vector3) RuntimeServices.GetProperty(spawnPoint, "position"), (Quaternion) RuntimeServices.GetProperty(spawnPoint, "rotation")));
		ball2.transform.parent = b2Parent;
		canControl2 = true;
	}

	public IEnumerator MakeBall3(object pos)
	{
		yield return new WaitForSeconds(1);
		object spawnPoint = RuntimeServices.GetProperty(pos, "transform");
		ball3 = (Rigidbody) (Instantiate(tempBasketBall, (Vector3) RuntimeServices.GetProperty(spawnPoint, "position"), (Quaternion) RuntimeServices.GetProperty(spawnPoint, "rotation")));
		ball3.transform.parent = b3Parent;
		canControl3 = true;
	}

	public IEnumerator DestroyBall(Rigidbody ball)
	{
		// destroyTime is 6 seconds by default, after which the ball's whole GameObject is removed.
		yield return new WaitForSeconds(destroyTime);
		Destroy(ball.gameObject);
	}
}
