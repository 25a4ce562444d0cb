// Stand-in of the device APIs (iPhoneKeyboard, iPhoneUtils.PlayMovie, AndroidJavaObject): plain; movies play nothing, Java calls go to a settable handler.
using System;

namespace UnityEngine
{
	public enum iPhoneMovieControlMode { Full = 0, Minimal = 1, CancelOnTouch = 2, Hidden = 3 }

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { }
	}

	// On a device a focused GUI text field brings up the on-screen keyboard.
	public class iPhoneKeyboard
	{
		public static bool visible { get { return GUI.focusedField >= 0; } }
	}

	// A Java object of the Android player: no Java here; calls go to handler (set by the plugins' stand-in), else do nothing.
	public class AndroidJavaObject : IDisposable
	{
		public static Func<string, string, object[], object> handler;
		readonly string m_className;

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		public void Call(string methodName, params object[] args) { if (handler != null) handler(m_className, methodName, args); }
		public void Dispose() { }
	}
}
