/*
 * Serializable pairing of a Pitching record with a 3D ball position.
 */
using UnityEngine;

[System.Serializable]
public class BallPosParam{

	public Pitching pitchData;

	public Vector3 ballPos;
}
