using System;
using System.Threading;
using System.Collections.Generic;


namespace BrateBex.Foundation.Network.NWI
{
	// Buffer allocation & collection management
	internal static class IOBufferPool // guard instantiation
	{
		// about m_indexAlloc & m_indexFree
		// only need sequential access no matter what they are unsigned or signed type
		//
		// alloc side                 free side
		// ----------                 ---------
		// use 0 or plus              -1 or minus
		// could not be negative      could not be -1
		// unsigned or signed type    maybe unsigned
		//
		
		// Slot size is 1
		// NOTE: You can modify the following to change the buffer allocation level
		private const int SLOT_SIZE = 1; // buffer allocation slot
		
		private static int m_indexAlloc;
		private static int m_indexFree;
		private static IOSlot[] m_slots;
		
		// For allocator side : initialize according to the number of buffer pool slot size
		static IOBufferPool()
		{
			// Free list allocating slot index is always greater than free slot index
			m_indexAlloc = 0;
			m_indexFree = -1;
			
			// Number of buffer slot used in allocator
			m_slots = new IOSlot[SLOT_SIZE];
			for (int i = 0; i < SLOT_SIZE; i++)
			{
				m_slots[i] = new IOSlot();
			}
		}

		// Allocator
		internal static IOBuffer Alloc()
		{
			// Alloc prior to Free, do not use "--m_indexAlloc"
			IOSlot[] slots = m_slots;
			Interlocked.Increment(ref m_indexAlloc);
			// With SLOT_SIZE at 1, every Alloc and Free goes through slot 0.
			IOSlot IOSlot = slots[0];
			return IOSlot.GetIOBuffer();
		}

		// Disposer
		internal static void Free(IOBuffer buf)
		{
			// Null is ignored. Any other buffer is pushed unchecked, so it should already be at
			// zero references.
			if (buf == null)
			{
				return;
			}
			
			// Free buffer will comes as much as allocated buffer,
			// and always secure the available slot to free the buffer
			IOSlot[] slots = m_slots;
			Interlocked.Increment(ref m_indexFree);
			IOSlot IOSlot = slots[0];
			IOSlot.GoBackIOBuffer(buf);
		}
		
		
		// Cleaner
		internal static void FreeAll()
		{
			// Only drops buffers waiting in the pool. Buffers still in use return to the slot when
			// released.
			for (int i = 0; i < SLOT_SIZE; i++)
			{
				m_slots[i].ClearSlot();
			}
		}
 	}

	
	// Slot
	internal class IOSlot
	{
		/// <summary>
		/// Stack guarded by its own lock, so the most recently freed buffer is handed out first.
		/// </summary>
		private Stack<IOBuffer> m_stackIOBuffer = new Stack<IOBuffer>();
		
		public IOSlot()
		{

		}
		
		internal IOBuffer GetIOBuffer()
		{
			IOBuffer ret = null;
			
			lock (m_stackIOBuffer)
			{
				if (m_stackIOBuffer.Count > 0)
				{
					ret = m_stackIOBuffer.Pop();
					// A pooled buffer sits at zero references, and AddRef brings it to one, the
					// same as a new buffer.
					ret.AddRef();
				}
			}
			
			if (ret == null)
			{
				// Built outside the lock when the stack is empty; the pool has no upper bound.
				ret = new IOBuffer();
			}
			
			return ret;
		}
		
		internal void GoBackIOBuffer(IOBuffer ioBuffer)
		{
			if (ioBuffer == null)
			{
				return;
			}
			
			// to return back
			lock (m_stackIOBuffer)
			{
				m_stackIOBuffer.Push(ioBuffer);
			}
		}
		
		
		internal void ClearSlot()
		{
			lock (m_stackIOBuffer)
			{
				this.m_stackIOBuffer.Clear();
			}
		}
	}
}
