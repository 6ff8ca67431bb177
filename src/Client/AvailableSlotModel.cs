namespace ClientSide.Components.Client;

/// <summary>A free slot of a barber's day; Start and End as "HH:mm".</summary>
public class AvailableSlotModel
{
    public string Start { get; set; } = "";
    public string End { get; set; } = "";
}
