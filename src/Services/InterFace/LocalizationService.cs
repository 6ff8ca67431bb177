using System.Text.Json;
using ClientSide.Services.Class;

namespace ClientSide.Services.InterFace;

/// <summary>The app's texts in Arabic and Hebrew, read from the Resources json files.</summary>
public class LocalizationService
{
    private static readonly Dictionary<string, Dictionary<string, string>> Texts =
        new[] { "ar", "he" }.ToDictionary(lang => lang, Load);

    private string language = StaticValues.LangSelected;

    /// <summary>The text of key in the current language, or the key itself when it has none.</summary>
    public string this[string key] => Texts[language].TryGetValue(key, out var text) ? text : key;

    public void SetLanguage(string lang) => language = lang;

    private static Dictionary<string, string> Load(string lang)
    {
        using var stream = typeof(LocalizationService).Assembly.GetManifestResourceStream($"{lang}.json")!;
        return JsonSerializer.Deserialize<Dictionary<string, string>>(stream)!;
    }
}
