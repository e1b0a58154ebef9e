// Stand-in for the UnityScript runtime library (UnityScript.Lang) that converted UnityScript code calls.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	public static class UnityRuntimeServices
	{
		// Walks a list by index so that Update can write the current element back.
		class ListEnumerator : IEnumerator
		{
			public IList list;
			public int index = -1;
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			if (list != null) return new ListEnumerator { list = list };
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListEnumerator le = e as ListEnumerator;
			if (le != null && !le.list.IsReadOnly) le.list[le.index] = newValue;
		}
	}
}
