namespace ClientSide.Services.Class;

public static class StaticValues
{
    /// <summary>The language of the app, "ar" or "he".</summary>
    public static string LangSelected { get; set; } = "ar";
}
