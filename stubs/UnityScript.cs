// Stand-in of the UnityScript and Boo runtime pieces that the converted scripts call, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	// A JavaScript array: new Array(n) holds n empty items, and setting past the end grows it.
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();
		public Array() { }
		public Array(int length) { this.length = length; }
		public int length
		{
			get { return items.Count; }
			set { while (items.Count < value) items.Add(null); if (items.Count > value) items.RemoveRange(value, items.Count - value); }
		}
		public object this[int index]
		{
			get { return index < items.Count ? items[index] : null; }
			set { if (index >= items.Count) length = index + 1; items[index] = value; }
		}
		public void push(object value) { items.Add(value); }
		public void Push(object value) { items.Add(value); }
		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public static implicit operator Array(System.Array a)
		{
			Array r = new Array();
			foreach (object o in a) r.items.Add(o);
			return r;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			int v;
			return int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
		public static object Coerce(object value, Type toType) { return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture); }
		public static string op_Addition(string lhs, object rhs) { return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
		public static string op_Addition(object lhs, string rhs) { return Convert.ToString(lhs, CultureInfo.InvariantCulture) + rhs; }
		public static bool EqualityOperator(object lhs, object rhs) { return lhs == null ? rhs == null : lhs.Equals(rhs); }
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (value is string) return ((string)value).Length > 0;
			return !(value is IConvertible) || Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
		}
	}
}
