// Stands in for UnityScript.Lang, the UnityScript (JavaScript-like) runtime library.
using System.Globalization;

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static float parseFloat (string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}
}
