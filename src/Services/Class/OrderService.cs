/*
 * Sends the booking calls to the booking API through ApiService.Send. A booking is cancelled
 * either by DELETE with its id in the path, or by the admin route, which posts the id in an
 * AdminCansleOrderDto. GetLastOrder escapes the phone number into the path, turning a + into %2B.
 * GetPastOrders sends both days as invariant yyyy-MM-dd, dropping their times.
 */
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.Class;

public class OrderService(HttpClient http) : ApiService(http), IOrderService
{
    public Task<ServiceReturnModel<List<OrderModel>>> GetOrdersLimited(GetElementsLimtedDto dto) =>
        Send<List<OrderModel>>(HttpMethod.Post, "api/orders/limited", dto);

    public Task<ServiceReturnModel<bool>> AdminCanselOrder(AdminCansleOrderDto dto) =>
        Send<bool>(HttpMethod.Post, "api/orders/admin-cancel", dto);

    public Task<ServiceReturnModel<bool>> CanselOrder(int orderId) =>
        Send<bool>(HttpMethod.Delete, $"api/orders/{orderId}");

    public Task<ServiceReturnModel<OrderModel?>> GetLastOrder(string phoneNumber) =>
        Send<OrderModel?>(HttpMethod.Get, $"api/orders/last/{Uri.EscapeDataString(phoneNumber)}");

    public Task<ServiceReturnModel<bool>> SetOrderAsync(CreateOrderDto dto) =>
        Send<bool>(HttpMethod.Post, "api/orders", dto);

    public Task<ServiceReturnModel<List<OrderModel>>> GetPastOrders(DateTime from, DateTime to) =>
        Send<List<OrderModel>>(HttpMethod.Get, FormattableString.Invariant($"api/orders/past?from={from:yyyy-MM-dd}&to={to:yyyy-MM-dd}"));
}
