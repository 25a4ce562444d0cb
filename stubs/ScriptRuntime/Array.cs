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

		// An array of the given length, every element null.
		public Array(int length)
		{
			for (int i = 0; i < length; i++)
				InnerList.Add(null);
		}

		public Array(params object[] items)
		{
			InnerList.AddRange(items);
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

		public void clear()
		{
			InnerList.Clear();
		}

		// Takes the first element off and answers it (null when empty).
		public object Shift()
		{
			if (InnerList.Count == 0)
				return null;
			object value = InnerList[0];
			InnerList.RemoveAt(0);
			return value;
		}

		// Puts the items in front, in their order, and answers the new length.
		public int Unshift(params object[] items)
		{
			InnerList.InsertRange(0, items);
			return InnerList.Count;
		}
	}
}
