using UnityEngine;

/// <summary>
/// Public fields plus the [Serializable] attribute let Unity's serializer and JsonUtility store
/// this record; properties would not be serialized.
/// </summary>
[System.Serializable] 
public class VSPitchingInfo
{
	public float timeStamp;					//투구 타임 스탬프
	public int type;						//구질
	public int pitchIdx;					//코스 id
	public float speed;						//투구 스피드
	public int x;							//투구 상대좌표 x
	public int y;							//투구 상대좌표 y

	public VSPitchingInfo()
	{
	}
}

[System.Serializable] 
public class VSSwingInfo
{
	public float timeStamp;					//스윙 타임 스탬프
	public int result;						//스윙 결과
	public Vector3 beginPos;				//타격 시작 위치
	public Vector3 force;					//타격 힘
	public int eventID;						//타격 시 발동 중인 이벤트 ID
	/// <summary>
	/// The parameterless constructor leaves every field at its default, so a zero timestamp or
	/// index cannot be told apart from an unset one.
	/// </summary>
	public VSSwingInfo()
	{
	}
}

[System.Serializable] 
public class VSCalledInfo
{
	public float timeStamp;					//콜 타임 스탬프 
	public int dir;							//콜 방향

	public VSCalledInfo()
	{
	}
}

[System.Serializable] 
public class VSHitResultInfo
{
	public float timeStamp;					//결과 타임 스탬프
	/// <summary>
	/// Result is a byte, so stored codes must stay within 0 to 255.
	/// </summary>
	public byte result;						//결과
	public uint totalScore;					//총 점수
	public int distance;					//비거리
	public bool cycleLeft;					//좌사이클링
	public bool cycleCenter;				//중사이클링
	public bool cycleRight;					//우사이클링
	public int specialBallIdx;				//스페셜 볼유형
	public int combo;						//콤보수 
	public bool crashed;					//타격실패.
	public bool outside;					//범위 밖 (파울)
	public bool pole;						//폴
	public bool called;						//콜 여부
	public bool magicBall;					//매직볼

	public VSHitResultInfo()
	{
	}
}
