// Stand-in for MAUI's Preferences, the phone's key-value store: kept in memory for the life of
// the process, so a value outlives a reload of the page but not a restart.
using System.Collections.Concurrent;

namespace Microsoft.Maui.Storage;

public static class Preferences
{
    private static readonly ConcurrentDictionary<string, string> values = new();

    public static string? Get(string key, string? defaultValue) =>
        values.TryGetValue(key, out var value) ? value : defaultValue;

    public static void Set(string key, string value) => values[key] = value;

    public static bool ContainsKey(string key) => values.ContainsKey(key);

    public static void Remove(string key) => values.TryRemove(key, out _);

    public static void Clear() => values.Clear();
}
