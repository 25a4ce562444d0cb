// Stand-in for UnityScript.Lang.Array, the JavaScript-style growable array of the UnityScript language.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	[Serializable]
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}
	}
}
