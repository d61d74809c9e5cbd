// Stand-in for the runtime helpers that scripts compiled from UnityScript call: UnityScript's
// parseFloat and Boo's string concatenation and value equality.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// As JavaScript's parseFloat: the longest number at the start, NaN where there is none.
		public static float parseFloat(string value)
		{
			Match number = Regex.Match(value ?? "", @"^\s*([+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?)");
			if (!number.Success)
				return float.NaN;
			return float.Parse(number.Groups[1].Value, CultureInfo.InvariantCulture);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		// Numbers compare by value whatever their type; other values by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
				return lhs == rhs;
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}
	}
}
