/*
 * Destroys its own GameObject whenever DestroyMe is called.
 */
using System;
using UnityEngine;

[Serializable]
public class WarningSignBossAnimation : MonoBehaviour
{
	public virtual void DestroyMe()
	{
		Destroy(gameObject);
	}
}
