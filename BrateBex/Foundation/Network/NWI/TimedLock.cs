/*
 * A recursive lock keyed on managed thread id that first tries to take ownership by spinning and
 * otherwise blocks on an auto-reset event. All of its state sits in one SharedInfo. m_lockCount
 * counts holds plus threads queued in Enter, m_recursionCount counts the owner's nested holds, and
 * m_ownedThreadId names the owner. Leave undoes one hold and, on the owner's last one, sets the
 * event if threads are still counted. Each successful Enter or TryEnter is matched by one Leave on
 * the same thread.
 */
using System.Threading;

namespace BrateBex.Foundation.Network.NWI
{	
	public class TimedLock 
	{	
		#region RAW_OBJECT			
		SharedInfo m_sharedInfo = new SharedInfo();
		AutoResetEvent m_event = new AutoResetEvent(false);
		#endregion

		#region PUBLIC_METHOD
		public TimedLock() 
		{ 
		}

		public bool TryEnter()
		{		
			int currentThreadId = Thread.CurrentThread.ManagedThreadId;

			uint spins = m_sharedInfo.m_spinCount;
			bool isLocked = false; 
			while (true) 
			{ 
				// The exchange succeeds only when the count is 0, meaning no holder and no queued
				// thread, and leaves it at 1.
				isLocked = (Interlocked.CompareExchange(ref m_sharedInfo.m_lockCount, 1, 0) == 0); 
				
				if (isLocked)
				{
					m_sharedInfo.m_ownedThreadId = currentThreadId;
					m_sharedInfo.m_recursionCount = 1;	
				}
				// TIMELOCK에 대한 중첩 락에 대한 허용
				else if (m_sharedInfo.m_ownedThreadId == currentThreadId)
				{
					Interlocked.Increment(ref m_sharedInfo.m_lockCount);
					m_sharedInfo.m_recursionCount++;
					isLocked = true;
				}

				if (isLocked)
					break;
				// With the default 4000, the loop makes 4000 attempts before giving up.
				if (--spins == 0)
					break;
			} 
			return isLocked;
		}

		public bool Enter()
		{
			if ( TryEnter() )
				return true;

			int currentThreadId = Thread.CurrentThread.ManagedThreadId;
			// 한번도 락을 획득하지 못하고 이벤트를 기다리는 스레드 수
			int waitingCount = Interlocked.Increment(ref m_sharedInfo.m_lockCount);
			if (waitingCount == 1)
			{	
				m_sharedInfo.m_ownedThreadId = currentThreadId;
				m_sharedInfo.m_recursionCount = 1;
			}	
			// TIMELOCK에 대한 중첩 락에 대한 허용
			else if (m_sharedInfo.m_ownedThreadId == currentThreadId)
			{
				m_sharedInfo.m_recursionCount++;
			}
			else
			{
				if ( !m_event.WaitOne() )
				{
					return false;
				}
				m_sharedInfo.m_ownedThreadId = currentThreadId;
				m_sharedInfo.m_recursionCount = 1;
			}

			return true;
		}

		public bool Leave()
		{		
			if ( m_sharedInfo.m_ownedThreadId != Thread.CurrentThread.ManagedThreadId )		
				return false;

			// 소유한 스레드가 여러번의 락을 했을 수 있으므로
			if (--m_sharedInfo.m_recursionCount > 0)
			{
				Interlocked.Decrement(ref m_sharedInfo.m_lockCount);
			}
			else
			{
				// 타임락을 해제하기 위함
				m_sharedInfo.m_ownedThreadId = 0;
				// A count still above 0 means threads counted themselves in Enter, so setting the
				// auto-reset event releases one of them.
				int waitingCount = Interlocked.Decrement(ref m_sharedInfo.m_lockCount);
				if (waitingCount > 0)
				{
					m_event.Set();
				}
			}

			return true;	
		}
		#endregion


	}

	// State of one TimedLock: TryEnter spins m_spinCount times before Enter waits on the event.
	public class SharedInfo
	{
		public uint m_spinCount = 4000;
		public int m_lockCount;
		public int m_ownedThreadId;
		public int m_recursionCount;
	}
}
