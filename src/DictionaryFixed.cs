using System.Collections.Generic;

/// <summary>
/// The game's dictionary type; it adds nothing to Dictionary.
/// </summary>
public class DictionaryFixed<TKey, TValue> : Dictionary<TKey, TValue>
{
}
