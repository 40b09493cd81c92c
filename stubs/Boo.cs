// Stand-in for the Boo language runtime (Boo.Lang): the hash type and the '+' operator that the
// scripts, compiled from Boo, call.
using System;
using System.Collections;

namespace Boo.Lang
{
    /// <summary>Boo's hash literal type: a Hashtable.</summary>
    public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Boo's '+': joins as text when either side is a string, else adds numbers.</summary>
        public static object op_Addition(object a, object b) =>
            a is string || b is string ? string.Concat(a, b) : (object)(Convert.ToDouble(a) + Convert.ToDouble(b));
    }
}
