// Stands in for Boo.Lang, the Boo runtime library that UnityScript code leaned on.
using System.Collections;

namespace Boo.Lang {
	public interface ICallable {
		object Call (object[] args);
	}

	public class Hash : Hashtable {
	}
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static string op_Addition (string lhs, string rhs) { return lhs + rhs; }
	}
}

namespace Boo.Lang.Builtins {
	public static class Builtins {
	}
}
