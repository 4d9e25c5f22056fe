/*
 * Declares a component whose Start callback performs no work.
 */
using System;
using UnityEngine;

[Serializable]
public class FireSound : MonoBehaviour
{
	public void Start()
	{
	}
}
