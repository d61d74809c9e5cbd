// Stand-in for the runtime helper that scripts compiled from UnityScript call: UnityScript's
// parseFloat.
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
