// Stand-in for MAUI's PhoneDialer: there is no phone to dial with, so the number that the app
// asked to call is written to the console.
namespace Microsoft.Maui.ApplicationModel.Communication;

public static class PhoneDialer
{
    public static void Open(string number)
    {
        Console.WriteLine($"PhoneDialer: call {number}");
    }
}
