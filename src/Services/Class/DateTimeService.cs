namespace ClientSide.Services.Class;

/// <summary>The salon's clock: the time in Israel, whatever the device's time zone.</summary>
public class DateTimeService
{
    public DateTime IsraelNow() =>
        TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Asia/Jerusalem");
}
