// Stand-in of Unity's coroutine types: YieldInstruction, WaitForSeconds, Coroutine (a started routine another one can wait for).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;      // what the routine last yielded
		internal int waitFrame;
		internal float until;
		internal bool done;
	}
}
