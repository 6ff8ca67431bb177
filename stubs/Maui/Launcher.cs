// Stand-in for MAUI's Launcher: there is no phone to hand the link to, so the link that the app
// asked to open is written to the console.
namespace Microsoft.Maui.ApplicationModel;

public class Launcher
{
    public static Launcher Default { get; } = new();

    public Task<bool> OpenAsync(string uri)
    {
        Console.WriteLine($"Launcher: open {uri}");
        return Task.FromResult(true);
    }
}
