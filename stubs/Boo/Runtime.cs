// Stand-in for Boo.Lang.Hash and Boo.Lang.Runtime.RuntimeServices (Boo runtime, as compiled
// UnityScript calls it).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return !o.GetType().IsEnum;
				default:
					return false;
			}
		}

		static bool IsInteger(object o) { return IsNumber(o) && !(o is float || o is double || o is decimal); }

		internal static string Text(object o)
		{
			return o is IFormattable ? ((IFormattable)o).ToString(null, CultureInfo.InvariantCulture) : o.ToString();
		}

		// The value as the type: as it is when it already is one, numbers converted, else a cast error.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum && IsNumber(value)) return Enum.ToObject(toType, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal) || toType == typeof(string)))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			// Unlike the Boo runtime, which also tries an ICoercible value and implicit conversion
			// operators before giving up, this stub throws for any other pair of types.
			throw new InvalidCastException("Cannot cast " + value.GetType() + " to " + toType + ".");
		}

		// Null, false, zero, an empty string and a destroyed engine object are false.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (value is UnityEngine.Object) return (UnityEngine.Object)value != null;
			if (value is string) return ((string)value).Length > 0;
			if (IsNumber(value)) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
			return true;
		}

		// By value: numbers numerically, engine objects by Unity's null rule.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
				return (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object)
					&& (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsInteger(lhs) && IsInteger(rhs))
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			}
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value)
		{
			if (value is int) return (int)value;
			return ((IConvertible)value).ToInt32(CultureInfo.InvariantCulture);
		}

		// Strings join (a null counts as empty); numbers add.
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string)
				return (lhs == null ? "" : Text(lhs)) + (rhs == null ? "" : Text(rhs));
			if (lhs != null && rhs != null && IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsInteger(lhs) && IsInteger(rhs))
				{
					long sum = Convert.ToInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
					return lhs is long || rhs is long ? (object)sum : (int)sum;
				}
				if (lhs is double || rhs is double)
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				return Convert.ToSingle(lhs, CultureInfo.InvariantCulture) + Convert.ToSingle(rhs, CultureInfo.InvariantCulture);
			}
			throw new InvalidOperationException("Operator '+' cannot be used with " + Describe(lhs) + " and " + Describe(rhs) + ".");
		}

		static string Describe(object o) { return o == null ? "null" : o.GetType().ToString(); }
	}
}
