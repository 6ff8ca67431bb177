/*
 * Shows an admin page for browsing one barber's bookings on one chosen day among the next six, and
 * for cancelling bookings or copying a customer's phone number. OnInitializedAsync fills the
 * barber and date dropdowns. Each dropdown change clears the shown list and, once both are chosen,
 * calls LoadMoreOrders. LoadMoreOrders asks the order service for a window of 20 bookings, appends
 * them, and moves startIndex forward only when the page came back full. It then fetches each new
 * booking's services one by one into orderServicesDetails. The render tree is built by hand from
 * this shared state: orders, orderServicesDetails, startIndex, hasMore and fetchVersion.
 */
using System.Globalization;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Domain.DatabaseModels;
using Domain.DataTransfareObject;
using Microsoft.JSInterop;

namespace ClientSide.Components.AdminComponents
{
    /// <summary>
    /// The page is reachable at this route. All its markup, events and styles come from the
    /// BuildRenderTree override below, not from a Razor template.
    /// </summary>
    [Route("/OrdersManagement")]
    public class OrdersManagement : ComponentBase
    {
        [Inject] private DateTimeService dateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private AlertService _Alert { get; set; } = default!;
        [Inject] private IBarberService _BarberService { get; set; } = default!;
        [Inject] private IOrderService _OrderService { get; set; } = default!;

        // ─── الحالة ───
        private List<BarberModel> barbers = new();
        /// <summary>
        /// Holds every page fetched so far for the current barber and date, concatenated in the
        /// order the server returned them. ResetOrdersList empties it and DeleteOrder removes
        /// single entries.
        /// </summary>
        private List<OrderModel> orders = new();
        /// <summary>
        /// Filled once by GenerateDateOptions during initialisation and never cleared, so calling
        /// that method again would duplicate the dates.
        /// </summary>
        private List<DateTime> dateOptions = new();

        // الحلاق والتاريخ المختارين
        private DateTime selectedDate;
        /// <summary>
        /// Zero means no barber is chosen. The placeholder option has an empty value, which
        /// int.TryParse rejects, so picking it again leaves the previous barber selected.
        /// </summary>
        private int selectedBarberId;

        // تحميل المزيد
        private int startIndex = 0;
        /// <summary>
        /// A page that comes back with exactly this many bookings is taken as a sign that more may
        /// exist. A shorter page ends the list.
        /// </summary>
        private const int PageSize = 20;
        /// <summary>
        /// Controls whether the load-more button is rendered. It is set only from the size of the
        /// last page.
        /// </summary>
        private bool hasMore = false;
        // Counts the fetches started, so that only the latest one's answer is shown.
        private int fetchVersion = 0;

        // تفاصيل الخدمات لكل حجز
        private Dictionary<int, List<ServiceModel>> orderServicesDetails = new();

        /// <summary>
        /// The same two conditions TryFetchOrders checks. Rendering and fetching therefore agree on
        /// when a list can exist.
        /// </summary>
        private bool HasSelection => selectedBarberId != 0 && selectedDate != default;

        /// <summary>
        /// Each builder call carries a fixed literal sequence number that the renderer uses to
        /// match nodes between renders. The helper methods own the ranges 6–18, 20–32 and 38–110,
        /// placed between the numbers used here. Any new node needs an unused number that fits this
        /// order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "orders-management-wrapper");
            builder.AddMarkupContent(2, "<h2 class=\"title\">إدارة الحجوزات</h2>\r\n    ");
            builder.AddMarkupContent(3, "<p class=\"subtitle\">\r\n        اختر الحلاق والتاريخ المطلوب ثم اضغط \"تحميل المزيد\" لجلب الحجوزات.\r\n    </p>\r\n\r\n    \r\n    ");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "filters-wrapper");
            RenderBarberFilter(builder);
            builder.AddMarkupContent(19, "\r\n\r\n        \r\n        ");
            RenderDateFilter(builder);
            builder.CloseElement();

            builder.AddMarkupContent(33, "\r\n\r\n    \r\n    ");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "orders-list");
            // Three mutually exclusive states: no full selection, a selection with nothing loaded
            // or found, or the card list. While the first page is still loading, the empty-list
            // message is shown.
            if (!HasSelection)
            {
                builder.AddMarkupContent(36, "<div class=\"no-data\">يرجى اختيار الحلاق والتاريخ.</div>");
            }
            else if (orders == null || orders.Count == 0)
            {
                builder.AddMarkupContent(37, "<div class=\"no-data\">لا يوجد حجوزات لهذا اليوم.</div>");
            }
            else
            {
                foreach (var order in orders)
                {
                    RenderOrderCard(builder, order);
                }
            }
            builder.CloseElement();

            // The button is hidden after a short page. It is also hidden before both filters are
            // chosen, even if hasMore were left set.
            if (hasMore && HasSelection)
            {
                builder.OpenElement(111, "div");
                builder.AddAttribute(112, "class", "load-more-section");
                builder.OpenElement(113, "button");
                builder.AddAttribute(114, "class", "btn primary");
                // Bound directly to LoadMoreOrders, so it uses whatever startIndex holds at click
                // time. After the first page of 20 that is 20.
                builder.AddAttribute(115, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadMoreOrders));
                builder.AddMarkupContent(116, "تحميل المزيد");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.AddMarkupContent(117, "\r\n\r\n");
            // The style block is appended after the wrapper on every render as plain markup.
            builder.AddMarkupContent(118, StyleMarkup);
        }

        private void RenderBarberFilter(RenderTreeBuilder builder)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "filter-block");
            builder.AddMarkupContent(8, "<label for=\"barbers\" class=\"filter-label\">الحلاق:</label>\r\n            ");
            builder.OpenElement(9, "select");
            builder.AddAttribute(10, "id", "barbers");
            builder.AddAttribute(11, "class", "dropdown");
            // Changing the barber goes through OnBarberChange, which resets the list before
            // fetching.
            builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnBarberChange));

            builder.OpenElement(13, "option");
            builder.AddAttribute(14, "value");
            builder.AddMarkupContent(15, "-- اختر حلاق --");
            builder.CloseElement();

            if (barbers != null)
            {
                foreach (var barber in barbers)
                {
                    builder.OpenElement(16, "option");
                    // The option value is the barber id, which OnBarberChange parses back with
                    // int.TryParse.
                    builder.AddAttribute(17, "value", barber.Id);
                    builder.AddContent(18, barber.Name);
                    builder.CloseElement();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderDateFilter(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "filter-block");
            builder.AddMarkupContent(22, "<label for=\"dates\" class=\"filter-label\">التاريخ:</label>\r\n            ");
            builder.OpenElement(23, "select");
            builder.AddAttribute(24, "id", "dates");
            builder.AddAttribute(25, "class", "dropdown");
            builder.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnDateChange));

            builder.OpenElement(27, "option");
            builder.AddAttribute(28, "value");
            builder.AddMarkupContent(29, "-- اختر تاريخ --");
            builder.CloseElement();

            foreach (var date in dateOptions)
            {
                builder.OpenElement(30, "option");
                // The value uses year-month-day order, which OnDateChange reads back with
                // DateTime.TryParse. The visible text uses invariant day/month/year.
                builder.AddAttribute(31, "value", date.ToString("yyyy-MM-dd"));
                builder.AddContent(32, date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds one booking card: a header with id and delete button, date and time range, price,
        /// customer name and phone with a copy button, then either the service list or a loading
        /// line.
        /// </summary>
        private void RenderOrderCard(RenderTreeBuilder builder, OrderModel order)
        {
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "order-card");

            // رأس البطاقة
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "order-header");
            builder.OpenElement(42, "span");
            builder.AddAttribute(43, "class", "order-id");
            builder.AddMarkupContent(44, "حجز #");
            builder.AddContent(45, order.Id);
            builder.CloseElement();
            builder.AddMarkupContent(46, "\r\n                        ");
            builder.OpenElement(47, "button");
            builder.AddAttribute(48, "class", "btn danger btn-delete");
            // The lambda captures this card's order, so each delete button cancels its own booking
            // id.
            builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteOrder(order.Id)));
            builder.AddMarkupContent(50, "حذف");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(51, "\r\n\r\n                    ");

            // تفاصيل الحجز
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "order-details");

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "detail");
            builder.AddMarkupContent(56, "<strong>التاريخ:</strong>\r\n                            ");
            builder.OpenElement(57, "span");
            builder.AddAttribute(58, "dir", "rtl");
            builder.AddContent(59, order.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(60, "\r\n                        ");
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "detail");
            builder.AddMarkupContent(63, "<strong>من:</strong>\r\n                            ");
            builder.OpenElement(64, "span");
            builder.AddAttribute(65, "dir", "rtl");
            // FromTime and ToTime are formatted as 24-hour hours and minutes.
            builder.AddContent(66, order.FromTime.ToString("HH:mm"));
            builder.CloseElement();
            builder.AddMarkupContent(67, "\r\n                            ");
            builder.AddMarkupContent(68, "<strong>إلى:</strong>\r\n                            ");
            builder.OpenElement(69, "span");
            builder.AddAttribute(70, "dir", "rtl");
            builder.AddContent(71, order.ToTime.ToString("HH:mm"));
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(72, "\r\n                        ");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "detail price-row");
            builder.AddMarkupContent(75, "<strong>المبلغ:</strong>\r\n                            ");
            builder.OpenElement(76, "span");
            builder.AddAttribute(77, "dir", "rtl");
            builder.AddContent(78, order.TotalPrice);
            builder.AddMarkupContent(79, " شيكل");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(80, "\r\n                        ");
            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "class", "detail");
            builder.AddMarkupContent(83, "<strong>اسم العميل:</strong>\r\n                            ");
            builder.OpenElement(84, "span");
            builder.AddAttribute(85, "dir", "rtl");
            // When the booking has no User, the null-conditional yields null and the span is
            // rendered empty.
            builder.AddContent(86, order.User?.Name);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(87, "\r\n                        ");
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "detail phone-row");
            builder.AddMarkupContent(90, "<strong>رقم العميل:</strong>\r\n                            ");
            builder.OpenElement(91, "span");
            builder.AddAttribute(92, "dir", "rtl");
            builder.AddContent(93, order.User?.PhoneNumber);
            builder.CloseElement();
            builder.AddMarkupContent(94, "\r\n                            ");
            builder.OpenElement(95, "button");
            builder.AddAttribute(96, "class", "btn small copy-btn");
            // A null or blank phone reaches CopyPhoneNumber, which returns without touching the
            // clipboard or showing an alert.
            builder.AddAttribute(97, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CopyPhoneNumber(order.User?.PhoneNumber)));
            builder.AddMarkupContent(98, "\r\n                                نسخ\r\n                            ");
            builder.CloseElement();
            builder.CloseElement();

            // الخدمات
            if (orderServicesDetails.ContainsKey(order.Id))
            {
                builder.OpenElement(99, "div");
                builder.AddAttribute(100, "class", "order-services");
                builder.AddMarkupContent(101, "<strong>الخدمات:</strong>");
                // If every service lookup failed, the stored list is empty: the services heading
                // shows with no entries under it.
                foreach (var service in orderServicesDetails[order.Id])
                {
                    builder.OpenElement(102, "div");
                    builder.AddAttribute(103, "class", "service-detail");
                    builder.OpenElement(104, "span");
                    builder.AddContent(105, service.Title);
                    builder.CloseElement();
                    builder.AddContent(106, " - ");
                    builder.OpenElement(107, "span");
                    builder.AddContent(108, service.Price);
                    builder.AddMarkupContent(109, " شيكل");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(110, "<div class=\"order-services\"><span>جاري تحميل تفاصيل الخدمات...</span></div>");
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Barbers are awaited first, so the date options are added only after that call returns.
        /// Any render during the wait shows both dropdowns with just their placeholders.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await LoadBarbersAsync();
            GenerateDateOptions();
        }

        /// <summary>
        /// Local today at midnight plus 0 to 5 days, giving six consecutive dates with today first.
        /// </summary>
        private void GenerateDateOptions()
        {
            var today = DateTime.Today;

            for (int i = 0; i < 6; i++)
            {
                dateOptions.Add(today.AddDays(i));
            }
        }

        /// <summary>
        /// On failure the barber list keeps its initial empty value, leaving only the placeholder
        /// in the dropdown. An alert is shown instead.
        /// </summary>
        private async Task LoadBarbersAsync()
        {
            var result = await _BarberService.GetBarberListAsync();
            if (result.IsSucceeded && result.Value != null)
            {
                barbers = result.Value;
            }
            else
            {
                _Alert.ShowAlert("فشل في جلب قائمة الحلاقين", AlertType.Error);
            }
        }

        /// <summary>
        /// Picking a barber before a date still resets the list. TryFetchOrders then returns
        /// without fetching.
        /// </summary>
        private async Task OnBarberChange(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int barberId))
            {
                selectedBarberId = barberId;
                ResetOrdersList();
                await TryFetchOrders();
            }
        }

        private async Task OnDateChange(ChangeEventArgs e)
        {
            // The placeholder's empty value fails to parse and is ignored. Date drops any time
            // part so the request carries a whole day.
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime newDate))
            {
                selectedDate = newDate.Date;
                ResetOrdersList();
                await TryFetchOrders();
            }
        }

        /// <summary>
        /// Must run before a new first fetch. Otherwise the new barber's or day's bookings would be
        /// appended after the old ones, and the request would start at the old startIndex. It also
        /// drops the old service details and hides the load-more button until the new page's size
        /// is known.
        /// </summary>
        private void ResetOrdersList()
        {
            startIndex = 0;
            orders.Clear();
            orderServicesDetails.Clear();
            hasMore = false;
        }

        /// <summary>
        /// Shared entry point for both dropdown handlers. The first page is requested only when
        /// both a barber and a date are set.
        /// </summary>
        private async Task TryFetchOrders()
        {
            // لا نجلب البيانات إلا إذا كان هناك حلاق اختيار وتاريخ
            if (selectedBarberId == 0 || selectedDate == default)
                return;

            // جلب أول دفعة من الحجوزات
            await LoadMoreOrders();
        }

        private async Task LoadMoreOrders()
        {
            // The window is given as a first and a last index, PageSize − 1 apart. With startIndex
            // 20 it asks for 20 through 39, which is the third page once two full pages are
            // loaded.
            var dto = new GetElementsLimtedDto
            {
                Start = startIndex,
                End = startIndex + PageSize - 1,
                BarberId = selectedBarberId,
                date = selectedDate
            };

            // The counter is taken before the await, so any fetch started later, from a dropdown
            // change or another click, raises fetchVersion past this value.
            var version = ++fetchVersion;
            var result = await _OrderService.GetOrdersLimited(dto);
            // Another barber or day, or a second click, started a newer fetch while this one
            // waited: its window is the one that counts.
            if (version != fetchVersion) return;
            // A result dropped as stale above shows no alert. Only the latest fetch can append
            // orders or report a failure.
            if (result.IsSucceeded && result.Value != null)
            {
                var fetchedOrders = result.Value;
                // أضف الجديد إلى القائمة
                orders.AddRange(fetchedOrders);

                // تحديث حالة hasMore و startIndex
                // This comes before the details are fetched, so a click on load more meanwhile
                // asks for the next window.
                if (fetchedOrders.Count == PageSize)
                {
                    // Example: a full page of 20 moves startIndex from 0 to 20 and keeps the
                    // button. A page of 7 leaves startIndex unchanged and hides the button.
                    hasMore = true;
                    startIndex += PageSize;
                }
                else
                {
                    hasMore = false;
                }

                // جلب تفاصيل الخدمات لكل أوردر جديد
                foreach (var o in fetchedOrders)
                {
                    // Lookups run one booking after another, each awaited. A page of 20 bookings
                    // with three services each therefore waits on 60 service calls in sequence.
                    await LoadOrderServicesDetails(o);
                }
            }
            else
            {
                // The server's own message is preferred. The fixed text is used only when Comment
                // is null.
                _Alert.ShowAlert(result.Comment ?? "فشل في جلب الحجوزات", AlertType.Error);
            }
        }

        /// <summary>
        /// Looks up each ServiceId on the booking through the barber service and collects the hits.
        /// Failed or empty lookups are skipped silently, so the list can be shorter than
        /// OrderServices. The result is stored under the booking id even when empty, which replaces
        /// the loading line.
        /// </summary>
        private async Task LoadOrderServicesDetails(OrderModel order)
        {
            // تجميع الخدمات الخاصة بهذا الحجز
            var services = new List<ServiceModel>();
            foreach (var orderService in order.OrderServices)
            {
                var serviceResult = await _BarberService.GetServiceByID(orderService.ServiceId);
                if (serviceResult.IsSucceeded && serviceResult.Value != null)
                {
                    services.Add(serviceResult.Value);
                }
            }
            orderServicesDetails[order.Id] = services;
            // Forces a render after each booking so its card shows its services right away,
            // instead of only when the whole handler completes.
            StateHasChanged();
        }

        /// <summary>
        /// Cancels through the admin request on the order service. On failure the list stays as it
        /// is and the server's message, or a fixed fallback, is shown.
        /// </summary>
        private async Task DeleteOrder(int orderId)
        {
            var resault = await _OrderService.AdminCanselOrder(new Domain.DataTransfareObject.AdminCansleOrderDto() { OrderId = orderId });
            if (resault.IsSucceeded)
            {
                _Alert.ShowAlert("تم الغاء الحجز بنجاح", AlertType.Success);
                // The booking is removed locally instead of re-fetched, so the rest of the page
                // keeps its order and loaded details. The server's list is one shorter too, so
                // while more can be loaded the next window starts one earlier.
                var o = orders.FirstOrDefault(o => o.Id == orderId);
                if (o != null)
                {
                    orders.Remove(o);
                    orderServicesDetails.Remove(orderId);
                    // Example: after two full pages startIndex is 40. One deletion makes it 39, so
                    // the next window is 39 through 58. The booking that moved from position 40 to
                    // 39 on the server is then neither skipped nor shown twice.
                    if (hasMore) startIndex--;
                }
            }
            else
            {
                _Alert.ShowAlert(resault.Comment ?? "فشل في حذف الحجز", AlertType.Error);
            }
        }

        /// <summary>
        /// Writes to the browser clipboard through JS interop. The success alert follows the
        /// awaited call, so if the interop call throws, no alert is shown and the exception
        /// propagates to the click handler.
        /// </summary>
        private async Task CopyPhoneNumber(string? phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber)) return;
            await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", phoneNumber);
            _Alert.ShowAlert("تم نسخ رقم الهاتف: " + phoneNumber, AlertType.Success);
        }

        /// <summary>
        /// Inline stylesheet emitted on every render. It covers the card layout, the button
        /// variants used above (primary, danger, small, copy and delete), and a narrow-screen block
        /// below 600px width that stacks each detail row vertically.
        /// </summary>
        private const string StyleMarkup =
            "<style>\r\n    /* الخط */\r\n    @import url(\"https://fonts.googleapis.com/css2?family=Tajawal:wght@400;700&display=swap\");\r\n\r\n" +
            "    body, button, select, input {\r\n    font-family: 'Tajawal', sans-serif;\r\n    }\r\n\r\n" +
            "    .orders-management-wrapper {\r\n    max-width: 500px;\r\n    margin: 0.5rem auto;\r\n    padding: 1rem;\r\n    background: #fff;\r\n    border-radius: 8px;\r\n    box-shadow: 0 4px 10px rgba(0,0,0,0.1);\r\n    animation: fadeInUp 0.4s ease;\r\n    }\r\n\r\n" +
            "    @keyframes fadeInUp {\r\n    from {\r\n    opacity: 0;\r\n    transform: translateY(10px);\r\n    }\r\n\r\n    to {\r\n    opacity: 1;\r\n    transform: translateY(0);\r\n    }\r\n    }\r\n\r\n" +
            "    .title {\r\n    text-align: center;\r\n    font-size: 1.4rem;\r\n    margin-bottom: 0.3rem;\r\n    color: #333;\r\n    }\r\n\r\n" +
            "    .subtitle {\r\n    text-align: center;\r\n    font-size: 0.9rem;\r\n    margin-bottom: 1rem;\r\n    color: #666;\r\n    }\r\n\r\n" +
            "    /* حاوية الفلاتر (الحلاق + التاريخ) */\r\n    .filters-wrapper {\r\n    display: flex;\r\n    flex-wrap: wrap;\r\n    gap: 1rem;\r\n    justify-content: center;\r\n    margin-bottom: 1.2rem;\r\n    }\r\n\r\n" +
            "    .filter-block {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    }\r\n\r\n" +
            "    .filter-label {\r\n    margin-bottom: 0.3rem;\r\n    font-size: 0.85rem;\r\n    color: #555;\r\n    font-weight: 600;\r\n    }\r\n\r\n" +
            "    .dropdown {\r\n    padding: 0.4rem 0.6rem;\r\n    border-radius: 6px;\r\n    font-size: 0.9rem;\r\n    border: 1px solid #ddd;\r\n    transition: border-color 0.2s;\r\n    }\r\n\r\n" +
            "    .dropdown:focus {\r\n    outline: none;\r\n    border-color: #6200ee;\r\n    }\r\n\r\n" +
            "    /* قائمة الأوردارات */\r\n    .orders-list {\r\n    margin-top: 1rem;\r\n    }\r\n\r\n" +
            "    .no-data {\r\n    text-align: center;\r\n    font-style: italic;\r\n    color: #999;\r\n    margin: 0.8rem 0;\r\n    }\r\n\r\n" +
            "    /* البطاقة */\r\n    .order-card {\r\n    background: #fafafa;\r\n    border-radius: 6px;\r\n    margin-bottom: 0.7rem;\r\n    padding: 0.6rem;\r\n    box-shadow: 0 1px 4px rgba(0,0,0,0.1);\r\n    animation: fadeIn 0.3s ease;\r\n    }\r\n\r\n" +
            "    @keyframes fadeIn {\r\n    from {\r\n    opacity: 0;\r\n    }\r\n\r\n    to {\r\n    opacity: 1;\r\n    }\r\n    }\r\n\r\n" +
            "    .order-header {\r\n    display: flex;\r\n    justify-content: space-between;\r\n    align-items: center;\r\n    margin-bottom: 0.3rem;\r\n    }\r\n\r\n" +
            "    .order-id {\r\n    font-weight: 700;\r\n    color: #333;\r\n    font-size: 1rem;\r\n    }\r\n\r\n" +
            "    .order-details {\r\n    display: flex;\r\n    flex-direction: column;\r\n    gap: 0.35rem;\r\n    }\r\n\r\n" +
            "    .detail {\r\n    display: flex;\r\n    flex-wrap: wrap;\r\n    gap: 0.3rem;\r\n    font-size: 0.88rem;\r\n    color: #444;\r\n    align-items: baseline;\r\n    }\r\n\r\n" +
            "    .price-row span {\r\n    color: #e91e63;\r\n    font-weight: 700;\r\n    }\r\n\r\n" +
            "    .phone-row {\r\n    align-items: center;\r\n    }\r\n\r\n" +
            "    /* تفاصيل الخدمات */\r\n    .order-services {\r\n    margin-top: 0.5rem;\r\n    padding-top: 0.5rem;\r\n    border-top: 1px solid #ddd;\r\n    font-size: 0.85rem;\r\n    color: #555;\r\n    }\r\n\r\n" +
            "    .service-detail {\r\n    margin-top: 0.2rem;\r\n    }\r\n\r\n" +
            "    /* أزرار */\r\n    .btn {\r\n    border: none;\r\n    border-radius: 4px;\r\n    padding: 0.45rem 0.8rem;\r\n    font-size: 0.8rem;\r\n    cursor: pointer;\r\n    transition: transform 0.2s, box-shadow 0.2s;\r\n    }\r\n\r\n" +
            "    .btn:hover {\r\n    transform: translateY(-2px);\r\n    box-shadow: 0 2px 6px rgba(0,0,0,0.15);\r\n    }\r\n\r\n" +
            "    .primary {\r\n    background-color: #6200ee;\r\n    color: #fff;\r\n    }\r\n\r\n" +
            "    .danger {\r\n    background-color: #e53935;\r\n    color: #fff;\r\n    }\r\n\r\n" +
            "    .small {\r\n    padding: 0.3rem 0.5rem;\r\n    font-size: 0.75rem;\r\n    }\r\n\r\n" +
            "    .copy-btn {\r\n    background: #ffca28;\r\n    color: #333;\r\n    }\r\n\r\n" +
            "    .btn-delete {\r\n    font-size: 0.7rem;\r\n    padding: 0.3rem 0.6rem;\r\n    }\r\n\r\n" +
            "    /* زر تحميل المزيد */\r\n    .load-more-section {\r\n    text-align: center;\r\n    margin: 1rem 0;\r\n    }\r\n\r\n" +
            "    /* تحسين عرض للهاتف (max-width: 600px) */\r\n    @media (max-width: 600px) {\r\n    .orders-management-wrapper {\r\n    margin: 0.5rem;\r\n    padding: 0.8rem;\r\n    max-width: 95%;\r\n    }\r\n\r\n" +
            "    .filters-wrapper {\r\n    gap: 0.5rem;\r\n    }\r\n\r\n" +
            "    .detail {\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    }\r\n\r\n" +
            "    .order-id {\r\n    font-size: 1rem;\r\n    }\r\n    }\r\n</style>";
    }
}
