/*
 * Holds the game's audio sources. On Start, each assigned clip gets a new AudioSource on this
 * object from GameConstants.CreateAudioSource, replacing any source set in the inspector. Fields
 * whose clip is unassigned keep their previous value, which is why ParkingController checks
 * GateAudioSource before playing it.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SoundController : MonoBehaviour
{
	public AudioSource ButtonAudioSource;
	public AudioClip ButtonAudioClip;
	public AudioSource policeSirenAudioSource;
	public AudioClip policeSirenAudioClip;
	public AudioSource GateAudioSource;
	public AudioClip GateAudioClip;
	public AudioSource HornAudioSource;
	public AudioClip HornAudioClip;
	
	public SoundController() {}
	
	public virtual void Start () {
		if(ButtonAudioClip) {
			ButtonAudioSource = GameConstants.CreateAudioSource(ButtonAudioClip,gameObject);
		}
		if(policeSirenAudioClip) {
			policeSirenAudioSource = GameConstants.CreateAudioSource(policeSirenAudioClip,gameObject);
			// The siren alone is set to loop, at volume 0.3.
			policeSirenAudioSource.volume = 0.3f;
			policeSirenAudioSource.loop = true;
		}
		if(GateAudioClip) {
			GateAudioSource = GameConstants.CreateAudioSource(GateAudioClip,gameObject);
		}
		if(HornAudioClip) {
			HornAudioSource = GameConstants.CreateAudioSource(HornAudioClip,gameObject);
		}
	}
}
