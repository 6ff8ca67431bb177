/*
 * Body of SetOrderAsync: a booking's barber, chosen services, FromTime and ToTime, TotalPrice,
 * PhonNumber and Date.
 */
namespace Domain.DataTransfareObject;

public class CreateOrderDto
{
    public int BarberId { get; set; }
    public List<CreateOrderServiceDto> Services { get; set; } = new();
    public DateTime FromTime { get; set; }
    public DateTime ToTime { get; set; }
    public int TotalPrice { get; set; }
    public string PhonNumber { get; set; }
    public DateTime Date { get; set; }
}
