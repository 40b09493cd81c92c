// Stand-in for the UnityScript runtime's dynamic array (UnityScript.Lang.Array): the calls that
// Profile and CatProfiles make.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array() { }
        public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }
        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public void Add(object value) => items.Add(value);
        public string Join(string separator) => string.Join(separator, items);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public static implicit operator Array(string[] values) => new Array(values);
    }
}
