/*
 * Turns the trail off whenever this object is disabled. It turns it back on 0.2 seconds after
 * re-enabling, through a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TrailManager : MonoBehaviour
{
	public TrailRenderer trail;

	public virtual void Start()
	{
	}

	public virtual void OnEnable()
	{
		StartCoroutine(EnableTrail());
	}

	public virtual void OnDisable()
	{
		trail.enabled = false;
	}

	public virtual IEnumerator EnableTrail()
	{
		yield return new WaitForSeconds(0.2f);
		trail.enabled = true;
	}
}
