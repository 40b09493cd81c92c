/*
 * Plays named particle-and-sound effects. Start builds a static name-to-effect catalog and stores
 * this object's audio source. ShowFX moves that effect's emitter, emits its count and plays its
 * clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EffectFX
{
	public string name;
	public ParticleSystem emitter;
	public int number;
	public AudioClip soundFX;
}
[Serializable]
public class FXMaster : MonoBehaviour
{
	public EffectFX[] fx;
	[NonSerialized]private static AudioSource audioFX;
	[NonSerialized]private static Dictionary<string, EffectFX> fxCatalog = new Dictionary<string, EffectFX>();
	
	public virtual void Start ()
	{
		FXMaster.fxCatalog = new Dictionary<string, EffectFX>();
		foreach (EffectFX efx in this.fx) {
			// A duplicate effect name makes Add throw.
			FXMaster.fxCatalog.Add(efx.name, efx);
		}
		FXMaster.audioFX = this.audio;
	}
	
	public static void ShowFX (string name, Vector3 position)
	{
		// An unknown name throws here.
		EffectFX currFX = FXMaster.fxCatalog[name];
		currFX.emitter.transform.position = position;
		currFX.emitter.Emit(currFX.number);
		FXMaster.audioFX.PlayOneShot(currFX.soundFX);
	}
}
