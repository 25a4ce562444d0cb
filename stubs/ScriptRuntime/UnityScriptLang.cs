// Stand-in for UnityScript.Lang's helpers (Extensions, UnityBuiltins, UnityRuntimeServices) that the compiled scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}

		public static int get_length(string s)
		{
			return s.Length;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		// Numbers are cut toward zero.
		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static int parseInt(double value)
		{
			return (int)value;
		}

		public static int parseInt(int value)
		{
			return value;
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(float value)
		{
			return value;
		}

		public static float parseFloat(double value)
		{
			return (float)value;
		}

		public static float parseFloat(int value)
		{
			return value;
		}
	}

	public static class UnityRuntimeServices
	{
		public static Type GetTypeOf(object o)
		{
			return o == null ? null : o.GetType();
		}

		// A for-in loop over a list: Update writes the loop variable back into the element being visited.
		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			if (list != null)
				return new ListUpdateableEnumerator(list);
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator lue = e as ListUpdateableEnumerator;
			if (lue != null)
				lue.Update(newValue);
		}

		sealed class ListUpdateableEnumerator : IEnumerator
		{
			IList m_list;
			int m_index = -1;

			public ListUpdateableEnumerator(IList list)
			{
				m_list = list;
			}

			public object Current
			{
				get { return m_list[m_index]; }
			}

			public bool MoveNext()
			{
				return ++m_index < m_list.Count;
			}

			public void Reset()
			{
				m_index = -1;
			}

			public void Update(object newValue)
			{
				if (!m_list.IsReadOnly)
					m_list[m_index] = newValue;
			}
		}
	}
}
