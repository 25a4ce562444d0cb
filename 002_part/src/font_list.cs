/*
 * Holds public Font fields: six English sizes and four each for Korean and Japanese, from which
 * dialog_tutorial picks by screen height.
 */
using UnityEngine;

[System.Serializable]
public class font_list : MonoBehaviour
{
	// ENG
	public Font font10;
	public Font font12;
	public Font font16;
	public Font font24;
	public Font font30;
	public Font font48;
	// KOR
	public Font han9;	
	public Font han12;	
	public Font han19;	
	public Font han24;	
	// JAP
	public Font japan9;
	public Font japan12;
	public Font japan19;
	public Font japan24;

	public virtual void Main(){}
}
