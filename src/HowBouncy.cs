/*
 * At start, sets the bounciness of the collider's physics material to bounce. It then writes the
 * changed material back to the collider's material property.
 */
using System;
using UnityEngine;

[Serializable]
public class HowBouncy : MonoBehaviour
{
	public float bounce;

	public void Start()
	{
		var material = collider.material;
		material.bouncyness = bounce;
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(collider, "material", material)});
	}
}
