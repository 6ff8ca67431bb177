namespace Domain.DatabaseModels;

/// <summary>One service booked in an order.</summary>
public class OrderServiceModel
{
    public int ServiceId { get; set; }
}
