// Stand-in for the script runtime's dynamic array (UnityScript.Lang.Array) and its built-in
// functions (UnityScript.Lang.UnityBuiltins).
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		ArrayList items = new ArrayList();

		public Array() { }
		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }

		// A built-in array can stand where a script array is wanted.
		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public void push(object value) { items.Add(value); }
		public System.Array ToBuiltin(System.Type type) { return items.ToArray(type); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}
}
