namespace ClientSide.Models;

/// <summary>The salon's settings, as the booking API gives them.</summary>
public class ConfigModel
{
    public string AdminPhonNumber { get; set; } = "";
}
