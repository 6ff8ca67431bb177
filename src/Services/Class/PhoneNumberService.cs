using Microsoft.Maui.Storage;

namespace ClientSide.Services.Class;

/// <summary>The signed-in phone number, kept in the device's Preferences so it outlives a reload.</summary>
public class PhoneNumberService
{
    private const string Key = "PhoneNumber";

    public string? GetPhoneNumber() => Preferences.Get(Key, null);

    public void SavePhoneNumber(string phoneNumber) => Preferences.Set(Key, phoneNumber);

    public void DeletePhoneNumber() => Preferences.Remove(Key);

    public bool IsPhoneNumberSaved() => Preferences.ContainsKey(Key);
}
