/*
 * Lets a customer pick a day and a free time slot with one barber, then book the services named in
 * the route. On start it fills Days with seven dates taken from the date service's current time
 * and loads slots for the first of them. The arrows move SelectedIndex, clear the chosen slot and
 * reload. Each load asks the schedule service for the barber, the English weekday name, the
 * service list and the date. Confirming builds an order from the route values, the stored phone
 * number and the chosen slot, then goes home on success.
 */
using ClientSide.Components.Client;
using ClientSide.Services;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Json;


namespace ClientSide.Components.Pages
{
    /// <summary>
    /// All three route values feed the order. BarberId and Services also select the slots, and
    /// TotalPrice is passed on as given.
    /// </summary>
    [Route("/{BarberId:int}/ScheduleView/{Services}/{TotalPrice:int}")]
    public class ScheduleView : ComponentBase
    {
        [Parameter] public int BarberId { get; set; }

        [Parameter] public string Services { get; set; } // e.g. "12,9,5"

        [Parameter] public int TotalPrice { get; set; }

        [Inject] private LocalizationService Lang { get; set; }
        [Inject] private DateTimeService dateTimeService { get; set; }
        [Inject] private PhoneNumberService PhoneService { get; set; }
        [Inject] private NavigationManager _NavigationManager { get; set; }                 
        [Inject] private AlertService _AlertService { get; set; }                 
        [Inject] private IOrderService _OrderService { get; set; }                 
        [Inject] private IBarberSchedule _BarberSchedule { get; set; }


        //قائمة ايام الاسبوع العربيه
        List<(DateTime Date, string DayName)> Days = new();
        //رقم الهاتف
        string PhoneNumber = "";
        // متغير تخزين قيمة اليوم المحدد
        private int SelectedIndex { get; set; }

        /// <summary>
        /// True while a slot request runs; the board then shows the loading text instead of the
        /// list.
        /// </summary>
        private bool IsLoading{ get; set; }


        /// <summary>
        /// Holds slots for the shown day only. Each load first replaces it with an empty list, so
        /// the previous day's slots never show while the next day loads.
        /// </summary>
        private List<AvailableSlotModel> AvailableSlots { get; set; } = new();
        /// <summary>
        /// The slot the user picked, compared by reference when rendering. It is reset to null on
        /// each day change, and the confirm button appears only while it is set.
        /// </summary>
        private AvailableSlotModel? SelectedSlot { get; set; }


        /// <summary>
        /// Days[SelectedIndex] is read while rendering, so Days must already hold an entry;
        /// OnInitializedAsync fills it before the first render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // شريط التنقل العلوي
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "navbar-schedule");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "btn-nav");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoBack));
            builder.AddContent(5, Lang["back"]);
            builder.CloseElement();
            builder.OpenElement(6, "h2");
            builder.AddAttribute(7, "class", "navbar-title");
            builder.AddContent(8, Lang["AvailbleTimes"]);
            builder.CloseElement();
            builder.AddMarkupContent(9, "<div style=\"width: 2.5rem;\"></div>");
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "schedule-container");

            // التنقل بين الايام
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "day-switcher");
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "class", "arrow-btn");
            // The arrows are disabled at the ends of the list, index 0 and Days.Count - 1, and
            // PrevDay and NextDay check the same bounds again.
            builder.AddAttribute(16, "disabled", SelectedIndex == 0);
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevDay));
            builder.AddMarkupContent(18, "‹");
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "current-day");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "day-name");
            builder.AddContent(23, Days[SelectedIndex].DayName);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "class", "arrow-btn");
            builder.AddAttribute(26, "disabled", SelectedIndex == Days.Count - 1);
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextDay));
            builder.AddMarkupContent(28, "›");
            builder.CloseElement();
            builder.CloseElement();

            // لوحة الاوقات
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "schedule-board");
            builder.OpenElement(31, "h3");
            builder.AddAttribute(32, "class", "times-heading");
            builder.AddMarkupContent(33, "الأوقات المتاحة لـ ");
            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "class", "chosen-date");
            // The "/" in this format is replaced by the current culture's date separator, so the
            // shown text follows the user's culture.
            builder.AddContent(36, Days[SelectedIndex].Date.ToString("MM/dd/yyyy"));
            builder.CloseElement();
            builder.CloseElement();

            if (IsLoading)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "loading-area");
                builder.AddContent(39, Lang["Loading"]);
                builder.CloseElement();
            }
            else if (AvailableSlots == null || AvailableSlots.Count == 0)
            {
                builder.OpenElement(40, "p");
                builder.AddAttribute(41, "class", "no-slots");
                builder.AddContent(42, Lang["LoadTimes"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "slots-list");
                // Each slot reuses the same sequence numbers, as a loop must. The lambda captures
                // this iteration's slot, so each click selects its own slot.
                foreach (var slot in AvailableSlots)
                {
                    builder.OpenElement(45, "div");
                    builder.AddAttribute(46, "class", "slot-item " + (ReferenceEquals(SelectedSlot, slot) ? "selected-slot" : ""));
                    builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSlotSelected(slot)));
                    builder.AddContent(48, slot.Start);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            // زر تأكيد الحجز
            if (SelectedSlot is not null)
            {
                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "confirm-area");
                builder.OpenElement(51, "button");
                builder.AddAttribute(52, "class", "confirm-btn");
                builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmBooking));
                builder.AddContent(54, Lang["ComfirmOrder"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// LoadDays runs synchronously, so Days is full before the first render. The slot load is
        /// started without awaiting, so it continues after this method returns and renders again
        /// when it finishes.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            PhoneNumber = PhoneService.GetPhoneNumber();
            LoadDays(7); // أسبوع
            LoadAvailableSlotsAsync(Days[SelectedIndex].Date);
            StateHasChanged();
            return Task.CompletedTask;
        }

        //تخزين ايام الاسبوع العربية
        private void LoadDays(int numberOfDays)
        {
            // start from today
            var israelToday = dateTimeService.IsraelNow();

            // Seven iterations give today and the next six days, each keeping the time of day
            // returned by the date service.
            for (int i = 0; i < numberOfDays; i++)
            {
                DateTime date = israelToday.AddDays(i);

                Days.Add((date, GetArabicDayName(date)));
            }
        }
        

        // تحويلها الى اسماء ايام الاسبوع بالعربيه
        private string GetArabicDayName(DateTime date)
        {
            // Get day name in Arabic
            var dayName = date.ToString("dddd", new System.Globalization.CultureInfo("ar-SA"));
            return dayName;
        }
        private string GetEngDayName(DateTime date)
        {
            // Get day name in English
            var dayName = date.ToString("dddd", new System.Globalization.CultureInfo("en-US"));
            // The English name, such as "Friday", is what LoadAvailableSlotsAsync sends; the
            // Arabic name is only shown to the user.
            return dayName;
        }

        // تحميل الحلقات الحالية وجلبها من الداتابيس
        private async Task LoadAvailableSlotsAsync(DateTime date)
        {
            // The load begins in the loading state with an empty list, and the finally block
            // always ends that state and renders, whether the request succeeded, failed or threw.
            IsLoading = true;
            AvailableSlots = new();

            try
            {
                var engDay = GetEngDayName(date);

                var result = await _BarberSchedule
                    .GetScheduleByDay(BarberId, engDay, Services, date);

                // The slots are kept only while their day is still the one shown, since a quick
                // second arrow click can start a later load that ends first. A failed result
                // leaves the list empty and says why.
                if (result.IsSucceeded && result.Value != null && date == Days[SelectedIndex].Date)
                {
                    AvailableSlots = result.Value;
                }
                else if (!result.IsSucceeded)
                {
                    _AlertService.ShowAlert(result.Comment, AlertType.Error);
                }
            }
            catch (Exception ex)
            {                    
                // A thrown error is shown by its message and leaves the list empty. A success with
                // a null value, or one for a day no longer shown, also leaves it empty but shows
                // no alert.
                _AlertService.ShowAlert(ex.Message, AlertType.Error);
            }
            finally
            {
                IsLoading = false;
                StateHasChanged();
            }
        }


        // تغيير اليوم حسلب الزر برا رف او يسار
        private async Task PrevDay()
        {
            // The index stays within 0 to Days.Count - 1. The slot choice is cleared before
            // reloading because it belongs to the old day's list.
            if (SelectedIndex > 0)
            {
                SelectedIndex--;
                SelectedSlot = null; // clear previous selection
                await LoadAvailableSlotsAsync(Days[SelectedIndex].Date);
            }
        }

        private async Task NextDay()
        {
            if (SelectedIndex < Days.Count - 1)
            {
                SelectedIndex++;
                SelectedSlot = null; // clear previous selection
                await LoadAvailableSlotsAsync(Days[SelectedIndex].Date);
            }
        }

        // اختيار الحلقة لحجزها
        private void OnSlotSelected(AvailableSlotModel slot)
        {
            // Only records the choice; the event's own re-render moves the highlight and shows the
            // confirm button.
            SelectedSlot = slot;
        }

        /// <summary>
        /// Runs only from the confirm button, which is drawn only while SelectedSlot is set.
        /// </summary>
        private async Task ConfirmBooking()
        {
            // كل الداته للاوردر الجديد
            var lstServices = Services
                             .Split(',', StringSplitOptions.RemoveEmptyEntries)
                             .Select(int.Parse)
                             .ToList();

            // Services "12,9,5" becomes ids 12, 9 and 5, one order line each. Empty entries such
            // as the gap in "12,,9" are dropped, and a non-numeric entry makes int.Parse throw.
            var listServ = lstServices.Select(x => new CreateOrderServiceDto {ServiceId = x }).ToList();



            Console.WriteLine(
                $"حجز: {Days[SelectedIndex].Date}, من {SelectedSlot.Start} إلى {SelectedSlot.End}, خدمات = {Services}");


            // Slot times are "HH:mm" text. "09:30" parses to today's date at 09:30, and the booked
            // day travels separately in Date.
            DateTime FromTime = DateTime.ParseExact(SelectedSlot.Start, "HH:mm", null);
            DateTime ToTime = DateTime.ParseExact(SelectedSlot.End, "HH:mm", null);


            var result = await _OrderService.SetOrderAsync(new CreateOrderDto
            {
                BarberId = BarberId,
                Services = listServ,                
                FromTime = FromTime,
                ToTime = ToTime,
                TotalPrice = TotalPrice,
                PhonNumber = PhoneNumber,
                Date = Days[SelectedIndex].Date
            });
            
               
            // A refused order shows the service's comment and stays on the page so another slot
            // can be picked. Success shows a notice and goes home through in-app navigation.
            if(!result.IsSucceeded)
            {
                _AlertService.ShowAlert(result.Comment, AlertType.Info);
            }
            else
            {
                _AlertService.ShowAlert(Lang["HomeAlert-sucss"], AlertType.Success);
                _NavigationManager.NavigateTo("/", forceLoad: false);

            }

        }

        /// <summary>
        /// Always returns to the home page, not to the previous page in history.
        /// </summary>
        private void GoBack()
        {
            _NavigationManager.NavigateTo("/", forceLoad: false);
        }

    }

}
