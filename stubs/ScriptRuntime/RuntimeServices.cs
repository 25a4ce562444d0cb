// Stand-in for Boo.Lang.Runtime.RuntimeServices: the operators, coercions and unboxing the compiled scripts call.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// String concatenation: the other operand is turned into its string form (null gives nothing).
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		// The value as toType: itself if it is one already, a numeric conversion, or the type's implicit/explicit operator.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (IsNumeric(value) && IsNumericType(toType))
				return Convert.ChangeType(value, toType);
			MethodInfo op = FindConversion(value.GetType(), toType);
			if (op == null)
				throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
			return op.Invoke(null, new object[] { value });
		}

		// Equality as the languages define it: numbers compare by value whatever their types, others by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null)
				return rhs.Equals(lhs);
			if (rhs == null)
				return lhs.Equals(rhs);
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				if (IsFloating(lhs) || IsFloating(rhs))
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs);
		}

		// Truth of a value: null, false, zero and "" are false; an object with an implicit bool operator answers through it.
		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (value is string)
				return ((string)value).Length > 0;
			if (IsNumeric(value))
				return Convert.ToDouble(value) != 0;
			MethodInfo op = FindConversion(value.GetType(), typeof(bool));
			return op == null || (bool)op.Invoke(null, new object[] { value });
		}

		public static bool UnboxBoolean(object value)
		{
			return value is bool ? (bool)value : Convert.ToBoolean(value);
		}

		public static int UnboxInt32(object value)
		{
			return value is int ? (int)value : Convert.ToInt32(value);
		}

		public static IEnumerator GetEnumerator(object enumerable)
		{
			return ((IEnumerable)enumerable).GetEnumerator();
		}

		static MethodInfo FindConversion(Type from, Type to)
		{
			for (Type t = from; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
				{
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
						&& m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
						return m;
				}
			}
			foreach (MethodInfo m in to.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
					&& m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
					return m;
			}
			return null;
		}

		static bool IsNumeric(object value)
		{
			return IsNumericType(value.GetType());
		}

		static bool IsNumericType(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
			case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
			case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
				return !type.IsEnum;
			}
			return false;
		}

		static bool IsFloating(object value)
		{
			return value is float || value is double;
		}
	}
}
