using UnityEngine;

[System.Serializable]

public class CountryInfo {
	/// <summary>
	/// Position of this entry in its list.
	/// </summary>
	public int   idx;				// Array Index
	/// <summary>
	/// Also used as the image file name.
	/// </summary>
	public string name;				// Image File Name	
	public Rect	rc;					// Select Rect
	public Rect rcFlag;				// Draw Flag Rect
	public Rect rcName;				// Draw Country Name Rect
	
	public CountryInfo(int i, string n) {
		idx = i;
		name = n;
	}
}
