/*
 * Serializable data for one firework: its start time, centre position and an isFirst flag.
 */
using System;
using UnityEngine;

[Serializable()]
public class FireworksInfo {
	
	public float startTime;
	public Vector2 centerPos;
	public bool isFirst;
	
	public FireworksInfo () {}
}
