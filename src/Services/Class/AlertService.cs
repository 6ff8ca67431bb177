/*
 * Holds one alert at a time for the scope: ShowAlert overwrites Message and Type, and Clear
 * empties Message but keeps Type. Both raise OnChange so that a subscriber can re-render.
 */
namespace ClientSide.Services.Class;

public enum AlertType { Success, Error, Info }

/// <summary>Holds the alert that a page raised; MainLayout shows it.</summary>
public class AlertService
{
    public string? Message { get; private set; }
    public AlertType Type { get; private set; }
    public event Action? OnChange;

    public void ShowAlert(string message, AlertType type)
    {
        Message = message;
        Type = type;
        OnChange?.Invoke();
    }

    public void Clear()
    {
        Message = null;
        OnChange?.Invoke();
    }
}
