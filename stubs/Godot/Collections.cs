// Stands in for the Godot 3 engine: its typed collections, here plain .NET ones.
namespace Godot.Collections
{
    public class Array<T> : System.Collections.Generic.List<T> { }

    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue> { }
}
