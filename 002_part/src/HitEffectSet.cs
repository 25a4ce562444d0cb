/*
 * Serializable holder pairing a GameObject with an array of particle emitters.
 */
using System;
using UnityEngine;

[Serializable]
public class HitEffectSet
{
	public GameObject obj;

	public ParticleEmitter[] emitters;
}
