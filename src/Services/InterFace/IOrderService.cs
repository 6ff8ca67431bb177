using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.InterFace;

public interface IOrderService
{
    Task<ServiceReturnModel<List<OrderModel>>> GetOrdersLimited(GetElementsLimtedDto dto);
    Task<ServiceReturnModel<bool>> AdminCanselOrder(AdminCansleOrderDto dto);
    Task<ServiceReturnModel<bool>> CanselOrder(int orderId);
    /// <summary>The user's next booking that hasn't begun; Value is null when there is none.</summary>
    Task<ServiceReturnModel<OrderModel?>> GetLastOrder(string phoneNumber);
    Task<ServiceReturnModel<bool>> SetOrderAsync(CreateOrderDto dto);
    /// <summary>The bookings dated from one day to another, both included.</summary>
    Task<ServiceReturnModel<List<OrderModel>>> GetPastOrders(DateTime from, DateTime to);
}
