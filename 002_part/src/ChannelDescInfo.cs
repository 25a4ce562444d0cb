/*
 * Serializable record of title bounds and win/lose dp, exp and gp values.
 */
using UnityEngine;

[System.Serializable]
public class ChannelDescInfo {
	public byte titleMin = 0,
				titleMax = 0;
	public sbyte dpWin = 0,
				 dpLose = 0;
	public ushort expWin = 0,
				  expLose = 0;
	public byte gpWin = 0,
				gpLose = 0;
}
