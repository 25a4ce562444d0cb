/*
 * Application exceptions that carry an optional unsigned error code, which is 0 unless a
 * constructor sets it. The two subclasses only pass their arguments to the base constructors, so
 * callers can catch stream and argument problems separately.
 */
using System;

namespace BrateBex.Foundation.Network.NWI
{
	public class NwiException : ApplicationException
	{
		private uint m_errorCode = 0;
		
		public NwiException() {}
		public NwiException(string message) : base(message) {}
		/// <summary>
		/// Sets only the code and leaves the default exception message.
		/// </summary>
		public NwiException(uint errorCode) { m_errorCode = errorCode; }
		public NwiException(string message, uint errorCode) : base(message) { m_errorCode = errorCode; }

		// properties
		public uint ErrorCode { get { return m_errorCode; } }
	}
	
	public class InvalidStreamException : NwiException
	{
		public InvalidStreamException() {}
		public InvalidStreamException(string message) : base(message) {}
		public InvalidStreamException(uint errorCode) : base(errorCode) {}
		public InvalidStreamException(string message, uint errorCode) : base(message, errorCode) {}
	}
					
	public class NwiArgumentException : NwiException
	{
		public NwiArgumentException() {}
		public NwiArgumentException(string message) : base(message) {}
		public NwiArgumentException(uint errorCode) : base(errorCode) {}
		public NwiArgumentException(string message, uint errorCode) : base(message, errorCode) {}
	}
}
