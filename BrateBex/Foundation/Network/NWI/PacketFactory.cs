/*
 * Lazily created single factory that maps packet keys to packet classes found by reflection. On
 * first use, the constructor scans the assembly from Assembly.GetCallingAssembly for concrete
 * classes implementing IFactoryPacket. It builds one throwaway instance of each to read its key
 * and records the class only when it also implements ISmartPacket. CreateSmartPacket builds a new
 * instance of the recorded class on every call.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;

namespace BrateBex.Foundation.Network.NWI
{
	public class PacketFactory
	{
		private static volatile PacketFactory m_instance = null;
		private static System.Object m_syncRoot = new System.Object();
		
		private ListDictionary m_smartPackets;
		private Assembly m_asm;
		
		private PacketFactory()
		{
			m_smartPackets = new ListDictionary();
			Initialize();
		}
		
		
		public static PacketFactory Instance
		{
			get
			{
				// Checked again inside the lock, so threads racing past the first check still
				// create only one factory.
				if (m_instance == null)
				{
					lock (m_syncRoot)
					{
						if (m_instance == null)
						{
							m_instance = new PacketFactory();
						}
					}
				}

				return m_instance;
			}
		}
		
		private void Initialize() 
		{
			Assembly asm = Assembly.GetCallingAssembly();

			// query within calling assembly
			Type[] types = asm.GetTypes();
		
			foreach (Type t in types)
			{
				// searching class
				if (t.IsClass && t.IsAbstract == false)
				{
					Type ifType = t.GetInterface("IFactoryPacket");
				
					if (ifType != null)
					{
						// matched
						object dyno = asm.CreateInstance(t.FullName, true, BindingFlags.CreateInstance, null, null, null, null);

						if (dyno != null)
						{
							IFactoryPacket temp = (IFactoryPacket)dyno;
						
							// create and get a instance
							object key = temp.GetFactoryKey();
						
							// free
							dyno = null;
						
							// check smart packect
							Type ntType = t.GetInterface("ISmartPacket");
						
							// ListDictionary.Add throws on a duplicate or null key, which stops
							// the scan and the factory's construction.
							if (ntType != null)
							{
								// smart packect
								m_smartPackets.Add(key, t);
							}
						}
					}
				}
			}
			
			// store caller assembly
			m_asm = asm;
		}
		
		/// <summary>
		/// Keys compare with Equals on boxed values, so a key returned as uint matches but an int
		/// of the same value does not. An unknown code yields null.
		/// </summary>
		public ISmartPacket CreateSmartPacket(uint code)
		{
			// search for matched type
			Type t = (Type)m_smartPackets[code];
		
			if (t != null)
			{
				// and create a instance of it
				object dyno = m_asm.CreateInstance(t.FullName, true, BindingFlags.CreateInstance, null, null, null, null);
				
				if (dyno == null)
				{
					throw new NullReferenceException("Null product instance.  Unable to create necessary SmartPacket class.");
				}
				
				ISmartPacket p = (ISmartPacket)dyno;
				return p;
			}
			return null;
		}
	}
}
