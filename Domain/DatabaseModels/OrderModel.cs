/*
 * One booking: its day, FromTime and ToTime, price, the User who booked and its services;
 * OrderServices starts empty.
 */
namespace Domain.DatabaseModels;

public class OrderModel
{
    public int Id { get; set; }
    public DateTime Date { get; set; }
    public DateTime FromTime { get; set; }
    public DateTime ToTime { get; set; }
    public int TotalPrice { get; set; }
    public UserModel User { get; set; }
    public List<OrderServiceModel> OrderServices { get; set; } = new();
}
