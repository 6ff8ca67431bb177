/*
 * Builds its markup directly in BuildRenderTree: two date inputs bound to fromDate and toDate, and
 * a search button. Below them it shows either a loading line or, once a search has succeeded, the
 * count, the price total and one card per booking. The range starts as the thirty days before
 * today, by DateTimeService's Israel clock. LoadOrders fetches the range through
 * IOrderService.GetPastOrders; a failure raises an AlertService error and leaves any earlier list
 * shown.
 */
using System.Globalization;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ClientSide.Components.AdminComponents
{
    /// <summary>
    /// The Admin page's past bookings: those dated between two days, their count and the total of
    /// their prices. The styles are Admin's.
    /// </summary>
    public class PastOrderMangment : ComponentBase
    {
        /// <summary>
        /// yyyy-MM-dd is the value format of an HTML date input; the same constant formats the
        /// value and parses it back in the binders, keeping both in step.
        /// </summary>
        private const string DateBindFormat = "yyyy-MM-dd";

        [Inject] private IOrderService _OrderService { get; set; } = default!;
        [Inject] private AlertService _Alert { get; set; } = default!;
        [Inject] private DateTimeService dateTimeService { get; set; } = default!;

        private DateTime fromDate;
        private DateTime toDate;
        private bool isLoading;
        // null until the first search, so the totals are shown only for a search that was made.
        private List<OrderModel>? orders;

        protected override void OnInitialized()
        {
            // Today by the Israel clock; .Date drops the time so the input shows a plain day.
            toDate = dateTimeService.IsraelNow().Date;
            fromDate = toDate.AddDays(-30);
        }

        /// <summary>
        /// Each builder call's integer is a fixed sequence number that Blazor uses to match
        /// elements between renders; it stays the same on every loop pass, and a new element needs
        /// a number of its own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>الحجوزات السابقة</h3>\r\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "date-range");
            builder.AddMarkupContent(3, "<label>من:</label>");
            builder.OpenElement(4, "input");
            builder.AddAttribute(5, "type", "date");
            builder.AddAttribute(6, "value", BindConverter.FormatValue(fromDate, DateBindFormat, CultureInfo.InvariantCulture));
            // Parses the input's text with the same format and culture and assigns fromDate on
            // change; SetUpdatesAttributeName marks "value" as updated by this handler, as @bind
            // does.
            builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, value => fromDate = value, fromDate, DateBindFormat, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(8, "<label>إلى:</label>");
            builder.OpenElement(9, "input");
            builder.AddAttribute(10, "type", "date");
            builder.AddAttribute(11, "value", BindConverter.FormatValue(toDate, DateBindFormat, CultureInfo.InvariantCulture));
            builder.AddAttribute(12, "onchange", EventCallback.Factory.CreateBinder(this, value => toDate = value, toDate, DateBindFormat, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.OpenElement(13, "button");
            // Created on this component, so it re-renders after LoadOrders first awaits and again
            // when it ends, showing the loading line and then the results.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadOrders));
            builder.AddMarkupContent(15, "عرض الحجوزات");
            builder.CloseElement();
            builder.CloseElement();

            if (isLoading)
            {
                builder.AddMarkupContent(16, "<div class=\"loading-indicator\">جاري التحميل...</div>");
            }
            else if (orders != null)
            {
                // An empty list still shows a count and a total of 0.
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "stats-container");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "stat-item");
                builder.AddMarkupContent(21, "<span class=\"stat-label\">عدد الحجوزات:</span>");
                builder.OpenElement(22, "span");
                builder.AddContent(23, orders.Count);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "stat-item");
                builder.AddMarkupContent(26, "<span class=\"stat-label\">مجموع الأسعار:</span>");
                builder.OpenElement(27, "span");
                builder.AddContent(28, orders.Sum(o => o.TotalPrice));
                builder.AddMarkupContent(29, " شيكل");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "orders-list");
                foreach (var order in orders)
                {
                    builder.OpenElement(32, "div");
                    builder.AddAttribute(33, "class", "order-card");
                    builder.OpenElement(34, "span");
                    builder.AddContent(35, $"حجز #{order.Id} - {order.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}");
                    builder.CloseElement();
                    builder.OpenElement(36, "span");
                    builder.AddAttribute(37, "dir", "rtl");
                    builder.AddContent(38, $"{order.FromTime:HH:mm} - {order.ToTime:HH:mm}");
                    builder.CloseElement();
                    builder.OpenElement(39, "span");
                    builder.AddContent(40, $"{order.TotalPrice} شيكل");
                    builder.CloseElement();
                    builder.OpenElement(41, "span");
                    // A booking with no User prints empty text here instead of throwing.
                    builder.AddContent(42, $"{order.User?.Name} {order.User?.PhoneNumber}");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }

        private async Task LoadOrders()
        {
            isLoading = true;
            // Network, timeout and JSON failures come back from Send as a failed result, not an
            // exception, so isLoading is cleared on those paths too.
            var result = await _OrderService.GetPastOrders(fromDate, toDate);
            isLoading = false;
            // A success with a null Value is handled as a failure, keeping the earlier list.
            if (result.IsSucceeded && result.Value != null)
            {
                orders = result.Value;
            }
            else
            {
                _Alert.ShowAlert(result.Comment ?? "فشل في جلب الحجوزات", AlertType.Error);
            }
        }
    }
}
