/*
 * Abstract base that only gives subclasses a protected unsigned flag field.
 */
namespace BrateBex.Foundation.Network.NWI
{
	public abstract class ObjectInfo
	{
		protected uint m_dataFlag;
		
		protected ObjectInfo() {}
	}
}
