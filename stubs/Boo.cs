// Stand-in for the Boo language runtime (Boo.Lang): the hash type that the scripts, compiled from
// Boo, use.
using System.Collections;

namespace Boo.Lang
{
    /// <summary>Boo's hash literal type: a Hashtable.</summary>
    public class Hash : Hashtable { }
}
