// Stand-in for the script runtime's dynamic conversions (Boo.Lang.Runtime.RuntimeServices).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Returns the value as the type: as it is when it already is one, else converted, a list
		// element by element.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsArray && value is IEnumerable list)
			{
				List<object> items = new List<object>();
				foreach (object item in list) items.Add(Coerce(item, toType.GetElementType()));
				System.Array result = System.Array.CreateInstance(toType.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
				return result;
			}
			return Convert.ChangeType(value, toType);
		}

		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

		// Numbers compare by value whatever their types.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return Equals(lhs, rhs);
		}
	}
}
