/*
 * Event-like wait handles implemented by polling instead of kernel objects. Each handle keeps 0 or
 * 1 in m_state, changed only through Interlocked, and every wait loop sleeps 100 ms between
 * checks, so a signal may be noticed up to about 100 ms late. The static WaitAll and WaitAny
 * overloads poll either these handles or framework WaitHandles the same way. A timeout becomes
 * timeout/100 further checks after the first: 250 ms gives three checks over about 200 ms of
 * sleep, and any value below 100, including 0 or -1, gives one check.
 */
using System.Threading;

namespace BrateBex.Foundation.Network.NWI
{
	public abstract class NwiWaitHandle
	{
		protected int m_state;

		protected NwiWaitHandle() {}

		/// <summary>
		/// With an empty array the check passes at once, and true is returned.
		/// </summary>
		public static bool WaitAll(NwiWaitHandle[] waitHandles)
		{
			bool ret = true;
			
			while (true)
			{
				bool cont = true;
				
				foreach (NwiWaitHandle waitHandle in waitHandles)
				{
					// CompareExchange with 1 as both value and comparand changes nothing, so it
					// serves as an atomic read of the state.
					if (Interlocked.CompareExchange(ref waitHandle.m_state, 1, 1) == 0)
					{
						cont = false;
						break;
					}
				}
				
				if (cont == true)
				{
					// Once all handles are signaled, WaitOne(0) on each lets an auto-reset handle
					// consume its signal, while a manual-reset one stays set.
					foreach (NwiWaitHandle waitHandle in waitHandles)
					{
						waitHandle.WaitOne(0);
					}
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}
		
		public static bool WaitAll(NwiWaitHandle[] waitHandles, int millisecondsTimeout)
		{
			bool ret = true;
			
			int cnt = millisecondsTimeout / 100;
			
			while (true)
			{
				bool cont = true;
				
				foreach (NwiWaitHandle waitHandle in waitHandles)
				{
					if (Interlocked.CompareExchange(ref waitHandle.m_state, 1, 1) == 0)
					{
						cont = false;
						break;
					}
				}
				
				if (cont == true)
				{
					foreach (NwiWaitHandle waitHandle in waitHandles)
					{
						waitHandle.WaitOne(0);
					}
					break;
				}

				if (cnt-- <= 0)
				{
					ret = false;
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}

		public static int WaitAny(NwiWaitHandle[] waitHandles)
		{
			// 258 matches WaitHandle.WaitTimeout. Without a timeout it is never returned, because
			// the loop ends only when a handle signals.
			int ret = 258; // error = 0102
			
			int size = waitHandles.Length;
			
			while (true)
			{
				bool cont = false;
				
				for (int i = 0; i < size; i++)
				{
					// The first signaled handle in array order wins, and WaitOne(0) consumes an
					// auto-reset signal as it tests.
					if (waitHandles[i].WaitOne(0) == true)
					{
						cont = true;
						ret = i;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}
		
		public static int WaitAny(NwiWaitHandle[] waitHandles, int millisecondsTimeout)
		{
			int ret = 258; // error = 0102
			
			int cnt = millisecondsTimeout / 100;
			
			int size = waitHandles.Length;
			
			while (true)
			{
				bool cont = false;
				
				for (int i = 0; i < size; i++)
				{
					if (waitHandles[i].WaitOne(0) == true)
					{
						cont = true;
						ret = i;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}
				
				if (cnt-- <= 0)
				{
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}

		// wait handles of system
		public static bool WaitAll(WaitHandle[] waitHandles)
		{
			bool ret = true;
			
			while (true)
			{
				bool cont = true;
				
				foreach (WaitHandle waitHandle in waitHandles)
				{
					// A zero-timeout WaitOne on a framework handle such as an AutoResetEvent takes
					// the signal while testing it.
					if (waitHandle.WaitOne(0) == false)
					{
						cont = false;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}
		
		public static bool WaitAll(WaitHandle[] waitHandles, int millisecondsTimeout)
		{
			bool ret = true;
			
			int cnt = millisecondsTimeout / 100;
			
			while (true)
			{
				bool cont = true;
				
				foreach (WaitHandle waitHandle in waitHandles)
				{
					if (waitHandle.WaitOne(0) == false)
					{
						cont = false;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}

				if (cnt-- <= 0)
				{
					ret = false;
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}

		public static int WaitAny(WaitHandle[] waitHandles)
		{
			int ret = 258; // error = 0102
			
			int size = waitHandles.Length;
			
			while (true)
			{
				bool cont = false;
				
				for (int i = 0; i < size; i++)
				{
					if (waitHandles[i].WaitOne(0) == true)
					{
						cont = true;
						ret = i;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}
		
		public static int WaitAny(WaitHandle[] waitHandles, int millisecondsTimeout)
		{
			int ret = 258; // error = 0102
			
			int cnt = millisecondsTimeout / 100;
			
			int size = waitHandles.Length;
			
			while (true)
			{
				bool cont = false;
				
				for (int i = 0; i < size; i++)
				{
					if (waitHandles[i].WaitOne(0) == true)
					{
						cont = true;
						ret = i;
						break;
					}
				}
				
				if (cont == true)
				{
					break;
				}
				
				if (cnt-- <= 0)
				{
					break;
				}
				
				Thread.Sleep(100);
			}
		
			return ret;
		}

		// -- functions
		public virtual bool WaitOne()
		{
			// please use derived classes
			return false;
		}

		/// <summary>
		/// The base version returns false at once, so a handle passed to WaitAny must be a derived
		/// type or it is never chosen.
		/// </summary>
		public virtual bool WaitOne(int millisecondsTimeout)
		{
			// please use derived classes
			return false;
		}
	}

	// NwiAutoResetEvent class
	public class NwiAutoResetEvent : NwiWaitHandle
	{
		public NwiAutoResetEvent(bool initialState)
		{
			m_state = initialState ? 1 : 0;
		}

		public void Reset()
		{
			Interlocked.Exchange(ref m_state, 0);
		}

		public void Set()
		{
			Interlocked.Exchange(ref m_state, 1);
		}

		/// <summary>
		/// CompareExchange sets the state from 1 to 0 and returns the old value, so ending the loop
		/// and consuming the signal happen in one atomic step. While the state is still 0, another
		/// 100 ms sleep follows.
		/// </summary>
		public override bool WaitOne()
		{
			// value denoted waitHandle state is signaled
			// alomost consumes all cpu state
			while (Interlocked.CompareExchange(ref m_state, 0, 1) == 0)
			{
				// delegate CPU time
				Thread.Sleep(100);
			}
			
			return true;
		}

		public override bool WaitOne(int millisecondsTimeout)
		{
			bool ret = true;
			
			int cnt = millisecondsTimeout / 100;
			
			// value denoted waitHandle state is signaled
			// delegate CPU time
			while (Interlocked.CompareExchange(ref m_state, 0, 1) == 0)
			{
				if (cnt-- <= 0)
				{
					ret = false;
					break;
				}
				
				Thread.Sleep(100);
			}
			
			return ret;
		}
	}

	
	// NwiManualResetEvent class
	public class NwiManualResetEvent : NwiWaitHandle
	{
		public NwiManualResetEvent(bool initialState)
		{
			m_state = initialState ? 1 : 0;
		}

		public void Reset()
		{
			Interlocked.Exchange(ref m_state, 0);
		}

		public void Set()
		{
			Interlocked.Exchange(ref m_state, 1);
		}

		/// <summary>
		/// Reads the state without clearing it, so every waiter passes until Reset is called.
		/// </summary>
		public override bool WaitOne()
		{
			// value denoted waitHandle state is signaled
			// alomost consumes all cpu state
			while (Interlocked.CompareExchange(ref m_state, 1, 1) == 0)
			{
				// delegate CPU time
				Thread.Sleep(100);
			}
			
			return true;
		}

		public override bool WaitOne(int millisecondsTimeout)
		{
			bool ret = true;
			
			int cnt = millisecondsTimeout / 100;
			
			// value denoted waitHandle state is signaled
			// delegate CPU time
			while (Interlocked.CompareExchange(ref m_state, 1, 1) == 0)
			{
				if (cnt-- <= 0)
				{
					ret = false;
					break;
				}
				
				Thread.Sleep(100);
			}
			
			return ret;
		}
	}
}
