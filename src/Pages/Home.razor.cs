/*
 * Renders the home page by hand through a RenderTreeBuilder. It shows a looping gallery of preview
 * images with a call button, a collapsible reminder for the user's latest order with a live
 * countdown and a cancel flow, and a grid of barbers whose services can be picked to start a
 * booking. OnInitializedAsync resolves the stored phone number into IsAuth, then loads the last
 * order, the images and the barber list, and only then clears isLoading, so BuildRenderTree shows
 * a loader until those calls return. Click handlers change private fields such as isExpanded,
 * showCancelConfirmation and the service selection, and the next render reads them back. A
 * one-second timer started by CheckLastOrderAsync rewrites CountdownText and re-renders through
 * InvokeAsync until the order is refreshed or the component is disposed.
 */
using ClientSide.Services.InterFace;
using Microsoft.AspNetCore.Components;
using ClientSide.Services.Class;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Maui.ApplicationModel.Communication;
using System.Timers;
using Domain.Models;

namespace ClientSide.Components.Pages;

    /// <summary>
    /// Handles the root URL, so this component is the page shown at the app's start address.
    /// </summary>
    [Route("/")]
    public class Home : LayoutComponentBase, IDisposable
    {
        /// <summary>
        /// Indexed by string keys to give the localized text for every label rendered below.
        /// </summary>
        [Inject] private LocalizationService Lang { get; set; }
        [Inject] private IUserService _userservice { get; set; }
    /// <summary>
    /// Supplies IsraelNow, the clock that each countdown tick measures the appointment against.
    /// </summary>
    [Inject] private DateTimeService dateTimeService { get; set; }

    
    
    /// <summary>
    /// Its GetPhoneNumber result identifies the user. Null is treated as not signed in, and the
    /// same number is used again to fetch the last order.
    /// </summary>
    [Inject] PhoneNumberService PhoneService { get; set; }
        [Inject] private IOrderService _OrderService { get; set; }
        [Inject] IImageService _ImageService { get; set; }
        [Inject] AlertService _Alert { get; set; }

        [Inject] IBarberService _BarberService { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }

     
     /// <summary>
     /// Filled from the barber service during initialization. It stays empty when that call fails,
     /// and the grid then renders the NoBarbers heading.
     /// </summary>
     List<BarberModel> barbers = new();
        /// <summary>
        /// Holds either the images returned by the image service or a fixed list of three fallback
        /// entries. Its count also sets the gallery's CSS variable.
        /// </summary>
        List<PreviewImageModel> previewImages = new();




        /// <summary>
        /// Starts true and is overwritten during initialization. OpenBooking reads it to choose
        /// between going straight to the schedule and going through phone authentication first.
        /// </summary>
        private bool IsAuth = true;
    private string currentLang = "ar";
    /// <summary>
    /// Stays true until OnInitializedAsync has finished its loads. While it is set, the render tree
    /// holds only the loader.
    /// </summary>
    private bool isLoading = true;



    /// <summary>
    /// Shows the confirm and cancel buttons under the cancel-order button. It is reset before the
    /// cancel request is sent.
    /// </summary>
    private bool showCancelConfirmation = false;

    /// <summary>
    /// Sequence numbers are fixed per call site and kept in separate ranges per helper: gallery
    /// 1–25, container 26–27, reminder 28–103 and barbers 104–178. Blazor's diff uses these numbers
    /// to match elements across renders. Numbers reused inside loops are expected, because they
    /// mark the same source location.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The early return means nothing else, not even the gallery, is built until initialization
        // clears the flag.
        if (isLoading)
        {
            builder.AddMarkupContent(0, "<div class=\"loader\"><p>جاري التحميل...</p></div>");
            return;
        }

        RenderHeroGallery(builder);

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "container");

        // The reminder reads lastOrder, so it is drawn only while hasActiveOrder says that field
        // holds a current order.
        if (hasActiveOrder)
        {
            RenderOrderReminder(builder);
        }

        RenderBarbers(builder);

        builder.CloseElement();
    }

    private void RenderHeroGallery(RenderTreeBuilder builder)
    {
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "hero-gallery");
        // Passes the image count to the stylesheet. For example, the three fallback images give
        // "--image-count: 3;".
        builder.AddAttribute(3, "style", $"--image-count: {previewImages.Count};");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "gallery-track");

        // the images are rendered twice so the gallery can scroll endlessly
        foreach (var image in previewImages)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "gallery-item");
            builder.OpenElement(8, "img");
            builder.AddAttribute(9, "src", image.Base64Url);
            builder.AddAttribute(10, "alt", "عمل الحلاق");
            builder.CloseElement();
            builder.CloseElement();
        }

        // Its own sequence range 11–15 keeps the second copy of each image distinct from the first
        // in the diff.
        foreach (var image in previewImages)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "gallery-item");
            builder.OpenElement(13, "img");
            builder.AddAttribute(14, "src", image.Base64Url);
            builder.AddAttribute(15, "alt", "عمل الحلاق");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(16, " ");

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "hero-gallery-overlay");

        builder.OpenElement(19, "h3");
        builder.AddContent(20, Lang["Title"]);
        builder.CloseElement();
        builder.AddMarkupContent(21, " ");

        builder.OpenElement(22, "button");
        builder.AddAttribute(23, "class", "hero-book-btn");
        // Runs CallOwner, which reports dialer failures as an alert instead of letting the
        // exception escape.
        builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CallOwner));
        builder.AddContent(25, Lang["Call"]);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderOrderReminder(RenderTreeBuilder builder)
    {
        builder.OpenElement(28, "div");
        // isExpanded switches this container's class and the body's show-body class. The body is
        // rendered either way, so CSS alone decides whether it is visible.
        builder.AddAttribute(29, "class", "order-reminder-collapsible " + (isExpanded ? "expanded" : ""));

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "reminder-header");

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "reminder-title");
        builder.AddContent(34, Lang["reminder-title"]);
        builder.CloseElement();
        builder.AddMarkupContent(35, " ");

        builder.OpenElement(36, "div");
        builder.OpenElement(37, "button");
        builder.AddAttribute(38, "class", "toggle-arrow");
        builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleExpand));
        // The arrow glyph points up when the reminder is expanded and down when it is collapsed.
        if (isExpanded)
            builder.AddMarkupContent(40, "<span>&#9652;</span>");
        else
            builder.AddMarkupContent(41, "<span>&#9662;</span>");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(42, " ");

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "reminder-body " + (isExpanded ? "show-body" : ""));

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "reminder-row");
        builder.OpenElement(47, "strong");
        builder.AddContent(48, Lang["reminder-Day"]);
        builder.CloseElement();
        builder.AddMarkupContent(49, " ");
        builder.OpenElement(50, "span");
        builder.AddAttribute(51, "dir", "rtl");
        // The date uses a day-first dd/MM/yyyy pattern, and the time row below uses 24-hour HH:mm
        // for both ends of the slot.
        builder.AddContent(52, $"{lastOrder.Date:dd/MM/yyyy}");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(53, " ");

        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "reminder-row");
        builder.OpenElement(56, "strong");
        builder.AddContent(57, Lang["reminder-Time"]);
        builder.CloseElement();
        builder.AddMarkupContent(58, " ");
        builder.OpenElement(59, "span");
        builder.AddAttribute(60, "dir", "rtl");
        builder.AddContent(61, $"{lastOrder.FromTime:HH:mm} - {lastOrder.ToTime:HH:mm}");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(62, " ");

        builder.OpenElement(63, "div");
        builder.AddAttribute(64, "class", "reminder-row");
        builder.OpenElement(65, "strong");
        builder.AddContent(66, Lang["reminder-Price"]);
        builder.CloseElement();
        builder.AddMarkupContent(67, " ");
        builder.OpenElement(68, "span");
        builder.AddAttribute(69, "dir", "rtl");
        // TotalPrice is printed as stored, followed by the localized currency label.
        builder.AddContent(70, $"{lastOrder.TotalPrice} {Lang["SHIKL"]}");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(71, " ");

        builder.OpenElement(72, "div");
        builder.AddAttribute(73, "class", "reminder-row countdown-row");
        builder.OpenElement(74, "strong");
        builder.AddContent(75, Lang["reminder-countdown"]);
        builder.CloseElement();
        builder.AddMarkupContent(76, " ");
        builder.OpenElement(77, "span");
        // Stays empty until the timer's first tick, which comes one second after the countdown
        // starts.
        builder.AddContent(78, CountdownText);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(79, " ");

        builder.OpenElement(80, "span");
        builder.AddContent(81, Lang["OrderCansleAl"]);
        builder.CloseElement();
        builder.AddMarkupContent(82, " ");

        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "reminder-row cancel-order-row");
        builder.OpenElement(85, "button");
        builder.AddAttribute(86, "class", "cancel-order-btn");
        // Only reveals the confirmation block below. The order itself is cancelled by the confirm
        // button.
        builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowCancelConfirmation));
        builder.AddContent(88, Lang["cancel-order"]);
        builder.CloseElement();
        builder.CloseElement();

        if (showCancelConfirmation)
        {
            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "cancel-confirmation");

            builder.OpenElement(91, "p");
            builder.AddContent(92, Lang["cancel-confirmation"]);
            builder.CloseElement();
            builder.AddMarkupContent(93, " ");

            builder.OpenElement(94, "button");
            builder.AddAttribute(95, "class", "confirm-btn");
            builder.AddAttribute(96, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmCancelOrder));
            builder.AddContent(97, Lang["confirm-btn"]);
            builder.CloseElement();
            builder.AddMarkupContent(98, " ");

            builder.OpenElement(99, "button");
            builder.AddAttribute(100, "class", "cancel-btn");
            builder.AddAttribute(101, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HideCancelConfirmation));
            builder.AddContent(102, Lang["cancel-btn"]);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(103, " <br>");
    }

    private void RenderBarbers(RenderTreeBuilder builder)
    {
        builder.OpenElement(104, "div");
        builder.AddAttribute(105, "class", "master-barbers");

        builder.OpenElement(106, "h1");
        builder.AddAttribute(107, "class", "section-heading");
        builder.AddContent(108, Lang["section-heading"]);
        builder.CloseElement();
        builder.AddMarkupContent(109, " ");

        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "barbers-grid");

        // A null or empty list shows a single NoBarbers heading in place of the cards.
        if (barbers == null || barbers.Count == 0)
        {
            builder.OpenElement(112, "h1");
            builder.AddContent(113, Lang["NoBarbers"]);
            builder.CloseElement();
        }
        else
        {
            foreach (var barber in barbers)
            {
                builder.OpenElement(114, "div");
                builder.AddAttribute(115, "class", "barber-card");

                builder.OpenElement(116, "div");
                builder.AddAttribute(117, "class", "profile-header");
                builder.AddMarkupContent(118, "<div class=\"avatar-frame\"><img src=\"Image/logo.png\" alt=\"شعار الحلاق\"></div> ");

                builder.OpenElement(119, "div");
                builder.AddAttribute(120, "class", "profile-meta");
                builder.OpenElement(121, "h2");
                builder.AddContent(122, barber.Name);
                builder.CloseElement();
                builder.AddMarkupContent(123, " ");
                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "expertise-level");
                builder.OpenElement(126, "span");
                builder.AddContent(127, Lang["barber"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.AddMarkupContent(128, " ");

                builder.OpenElement(129, "div");
                builder.AddAttribute(130, "class", "services-board");

                foreach (var service in barber.Services)
                {
                    // Checks the barber id as well, so a service with the same id under a
                    // different barber is not shown as selected.
                    bool selected = IsServiceSelected(barber.Id, service.Id);

                    builder.OpenElement(131, "div");
                    builder.AddAttribute(132, "class", "service-block " + (selected ? "selected-service" : ""));
                    // The lambda captures this iteration's barber and service, so each block
                    // toggles its own pair.
                    builder.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleService(barber.Id, service.Id)));

                    builder.OpenElement(134, "div");
                    builder.AddAttribute(135, "class", "service-info");
                    builder.OpenElement(136, "h4");
                    builder.AddContent(137, service.Title);
                    builder.CloseElement();
                    builder.AddMarkupContent(138, " ");

                    builder.OpenElement(139, "div");
                    builder.AddAttribute(140, "class", "service-meta");
                    builder.OpenElement(141, "span");
                    builder.AddAttribute(142, "dir", "rtl");
                    builder.AddAttribute(143, "class", "price-tag");
                    // Price and duration are printed as stored, each followed by a localized unit
                    // label.
                    builder.AddContent(144, $" {service.Price} {Lang["SHIKL"]}");
                    builder.CloseElement();
                    builder.AddMarkupContent(145, " ");
                    builder.OpenElement(146, "span");
                    builder.AddAttribute(147, "dir", "rtl");
                    builder.AddAttribute(148, "class", "time-badge");
                    builder.AddContent(149, $" {service.Time} {Lang["Mints"]}");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.AddMarkupContent(150, " ");

                    builder.OpenElement(151, "div");
                    builder.AddAttribute(152, "class", "select-indicator");
                    builder.AddContent(153, selected ? "✔" : "○");
                    builder.CloseElement();

                    builder.CloseElement();
                }

                builder.CloseElement();

                // Totals and the booking area appear only under the card of the barber who owns
                // the current selection, and only when at least one service is picked.
                if (selectedBarberId == barber.Id && selectedServiceIds.Count > 0)
                {
                    var (totalPrice, totalTime) = CalculateTotals();

                    // While an order is active, the booking button is replaced by the
                    // selected-info message, so a second order cannot be started from this page.
                    if (!hasActiveOrder)
                    {
                        builder.OpenElement(154, "div");
                        builder.AddAttribute(155, "class", "selected-info");

                        builder.OpenElement(156, "span");
                        builder.AddAttribute(157, "dir", "rtl");
                        builder.AddContent(158, Lang["selected-info-totalprice"]);
                        builder.AddContent(159, " ");
                        builder.AddContent(160, $" {totalPrice} {Lang["SHIKL"]}");
                        builder.CloseElement();
                        builder.AddMarkupContent(161, " ");

                        builder.OpenElement(162, "span");
                        builder.AddAttribute(163, "dir", "rtl");
                        builder.AddAttribute(164, "style", "margin-left: 1rem;");
                        builder.AddContent(165, Lang["selected-info-totalTime"]);
                        builder.AddContent(166, " ");
                        builder.AddContent(167, $" {totalTime} {Lang["Mints"]}");
                        builder.CloseElement();

                        builder.CloseElement();
                        builder.AddMarkupContent(168, " ");

                        builder.OpenElement(169, "button");
                        builder.AddAttribute(170, "class", "elegant-book-btn");
                        builder.AddAttribute(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenBooking));
                        builder.OpenElement(172, "span");
                        builder.AddContent(173, Lang["OrderNow"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(174, " <div class=\"btn-ornament\"></div>");
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(175, "div");
                        builder.AddAttribute(176, "class", "selected-info");
                        builder.OpenElement(177, "span");
                        builder.AddContent(178, Lang["selected-info"]);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void ShowCancelConfirmation()
    {
        showCancelConfirmation = true;
    }

    private void HideCancelConfirmation()
    {
        showCancelConfirmation = false;
    }

    /// <summary>
    /// Hides the confirmation before awaiting the request, so it does not stay open during the
    /// call. On success the last order is fetched again, which either shows the next order or sets
    /// hasActiveOrder false and removes the reminder. On failure the current order stays displayed
    /// and an error alert is shown.
    /// </summary>
    private async Task ConfirmCancelOrder()
    {
        showCancelConfirmation = false;

        var returnModel = await _OrderService.CanselOrder(lastOrder.Id);

        if (returnModel.IsSucceeded)
        {
            await CheckLastOrderAsync();
            _Alert.ShowAlert(Lang["HomeAlert-Cansel"], AlertType.Success);

        }
        else
        {
            _Alert.ShowAlert(Lang["HomeAlert-ErrorOrder"], AlertType.Error);

        }
    }

    /// <summary>
    /// PhoneDialer.Open throws when the device cannot place calls, for example with
    /// FeatureNotSupportedException. The catch turns that into a localized error alert.
    /// </summary>
    private async Task CallOwner()
    {
        try
        {
            PhoneDialer.Open("050-555-0100");
        }
        catch (Exception)
        {
            _Alert.ShowAlert(Lang["HomeAlert-CantDoCall"], AlertType.Error);

        }

    }
    /// <summary>
    /// Runs the loads in a fixed order: user lookup, then the last order for a found user, then
    /// images, then barbers. Blazor also renders after the first incomplete await, so isLoading is
    /// set first to make that render show the loader.
    /// </summary>
    protected override async Task OnInitializedAsync()
        {
        isLoading = true;
            String phoneNumber =   PhoneService.GetPhoneNumber();

            // Without a number, the user lookup and the order check are skipped, so hasActiveOrder
            // stays false and no reminder is shown.
            if (phoneNumber == null)
            {
                IsAuth = false;

            }
            else
            {
                var result = await  _userservice.GetUserByPhonNumber(phoneNumber);
                if (result.IsSucceeded)
                {
                    IsAuth = true;
                    // Called only for a known user. It can start the countdown timer before the
                    // rest of the page has loaded.
                    await  CheckLastOrderAsync();

                }
                else
                {
                    IsAuth = false;
                }
            }


            // استدعاء API لجلب الصور
            ServiceReturnModel<List<PreviewImageModel>> PreviewImages = await _ImageService.GetImages();
            if (PreviewImages.IsSucceeded)
            {
                previewImages = PreviewImages.Value;
            }
            else
            {
                
                // Fallback entries keep the gallery populated when loading the images fails.
                previewImages = new List<PreviewImageModel>
                {
                    new PreviewImageModel { Base64Url = "https://via.placeholder.com/800x600.png?text=Image+1" },
                    new PreviewImageModel { Base64Url = "https://via.placeholder.com/800x600.png?text=Image+2" },
                    new PreviewImageModel { Base64Url = "https://via.placeholder.com/800x600.png?text=Image+3" }
                };

                
            }
            var returnModel = await _BarberService.GetBarberListAsync();
            // On failure barbers keeps its empty list, so besides the alert the grid shows the
            // NoBarbers heading.
            if (returnModel.IsSucceeded)
            {
                barbers = returnModel.Value;

            }
            else
            {
                _Alert.ShowAlert(Lang["HomeAlert-FaildBarberFitch"], AlertType.Error);


            }
        // Cleared only after every await above has returned. The render that follows then builds
        // all sections.
        isLoading = false;
        }
    /// <summary>
    /// Stores the language choice in StaticValues.LangSelected, the value each countdown tick reads
    /// to pick its text.
    /// </summary>
    private void SetLang(string lang)
    {
        StaticValues.LangSelected = lang;
    }
    /// <summary>
    /// On failure, or when there is no order, hasActiveOrder turns false and the countdown stops.
    /// lastOrder keeps its previous value and is not read while the flag is false.
    /// </summary>
    private async Task CheckLastOrderAsync()
    {

        // The number is read from PhoneService again on each call rather than cached in a field.
        var result = await _OrderService.GetLastOrder(PhoneService.GetPhoneNumber());

        if (result.IsSucceeded && result.Value is not null)
        {
            lastOrder = result.Value;
            hasActiveOrder = true;
            // Starting the countdown here replaces any timer left from an earlier order.
            StartDayHourMinuteSecondCountdown();

            return;
        }

        hasActiveOrder = false;
        // Stops the ticking but leaves the field set. A later start disposes and replaces the
        // timer anyway.
        countdownTimer?.Dispose();
    }

    private OrderModel? lastOrder;
    /// <summary>
    /// Controls both the reminder in BuildRenderTree and whether RenderBarbers offers the booking
    /// button.
    /// </summary>
    private bool hasActiveOrder = false;

    

    



    /// <summary>
    /// Starts collapsed, and ToggleExpand flips it on each arrow click.
    /// </summary>
    private bool isExpanded = false;
    /// <summary>
    /// Owned by this component. It is replaced on each restart and disposed by CheckLastOrderAsync
    /// and Dispose.
    /// </summary>
    private System.Timers.Timer? countdownTimer;
    
    private string CountdownText = "";
    private void StartDayHourMinuteSecondCountdown()
{
    // Disposing the old timer first keeps a single countdown running when the order is refreshed.
    if (countdownTimer != null)
    {
        countdownTimer.Dispose();
    }

    // System.Timers.Timer repeats by default because AutoReset is true, so the handler runs every
    // 1000 ms until the timer is disposed.
    countdownTimer = new System.Timers.Timer(1000);

    // Elapsed fires on a thread-pool thread, so the whole tick runs on the renderer's dispatcher
    // through InvokeAsync, as the user's handlers and rendering do.
    countdownTimer.Elapsed += (s, e) => InvokeAsync(async () =>
    {
        var now = dateTimeService.IsraelNow();
        // diff measures the time left until the start time, and diffDay measures the time left
        // until the order's date value. The days branch uses diffDay, and the time branch takes
        // hours, minutes and seconds from diff.
        var diff = lastOrder.FromTime - now;
        var diffDay = lastOrder.Date - now;

        // Days-only text is shown when the appointment is on a later day. The count is
        // diffDay.Days plus one. For example, an order dated two days ahead at midnight, seen at
        // 10:00, gives 1 day 14 h, so Days is 1 and the text shows 2.
        if (now.Date< lastOrder.Date.Date)
        {
            var daysLeft = diffDay.Days + 1;
            // Only the exact value "ar" selects the first text. Any other value, including an
            // unset one, falls through to the second string.
            if (StaticValues.LangSelected == "ar") {
                CountdownText = $"باقي {daysLeft} من الايام";

                // Returning here skips the hour, minute and second text for appointments on a
                // later day.
                await InvokeAsync(StateHasChanged);
                return;

            }

            CountdownText = $"נשארו עוד {daysLeft} ימים";

            await InvokeAsync(StateHasChanged);
            return;
        }

        // חישוב ימים בנפרד
        int days = diffDay.Days;

        
        // With a start at 14:30:00 and now 12:15:20, diff is 02:14:40, giving 2 hours, 14 minutes
        // and 40 seconds. days comes from diffDay, and TimeSpan.Days truncates toward zero: with
        // Date at today's midnight and now 12:15, diffDay is −12:15 and days is 0.
        int hours = diff.Hours;
        int mins = diff.Minutes;
        int secs = diff.Seconds;

        // 🔥 בדיקה: אם זו השנייה האחרונה
        if (diff.TotalSeconds <= 1)
        {
                // From one second left on, including a tick that comes late, the last order is
                // fetched again on every tick. Once the appointment has begun this either restarts
                // the countdown for the next order or sets hasActiveOrder false, which hides the
                // reminder.
                await CheckLastOrderAsync();
            
        }


            // The text is built from the values read at the start of this tick, even on a tick
            // that refreshed the order above.
            if (StaticValues.LangSelected == "ar")
            {
                CountdownText = $"باقي {days} من الايام و {hours} ساعة و {mins} دقيقة و {secs} ثانية";
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                CountdownText = $"נשארו עוד {days} ימים, {hours} שעות, {mins} דקות ו-{secs} שניות";
                await InvokeAsync(StateHasChanged);
            }




        
    });

    countdownTimer.Start();
}


    private void ToggleExpand()
    {
        isExpanded = !isExpanded;
    }


    /// <summary>
    /// ToggleService keeps two rules: selectedServiceIds holds only services of this barber, and
    /// the barber goes back to null once a click empties the list.
    /// </summary>
    private int? selectedBarberId = null;
    private List<int> selectedServiceIds = new();

    private bool IsServiceSelected(int barberId, int serviceId)
    {
        return selectedBarberId == barberId && selectedServiceIds.Contains(serviceId);
    }

    /// <summary>
    /// Example: with barber 1 and services [3, 5] selected, clicking service 2 of barber 4 clears
    /// the list and gives barber 4 with [2]. Clicking service 2 again removes it and sets the
    /// barber back to null.
    /// </summary>
    private void ToggleService(int barberId, int serviceId)
    {
        // חייב להיות אותו ספר!
        if (selectedBarberId != barberId)
        {
            selectedBarberId = barberId;
            selectedServiceIds.Clear();
        }

        if (selectedServiceIds.Contains(serviceId))
        {
            selectedServiceIds.Remove(serviceId);

            // אם הרשימה ריקה → בטל גם את הספר
            if (selectedServiceIds.Count == 0)
                selectedBarberId = null;
        }
        else
        {
            selectedServiceIds.Add(serviceId);
        }
    }
    /// <summary>
    /// Looks the selected ids up in the selected barber's own services and skips any id that is no
    /// longer present. For example, services priced 30 and 20 that last 15 and 10 minutes give (50,
    /// 25). Returns (0, 0) when nothing is selected or when the barber is gone from the list.
    /// </summary>
    private (double totalPrice, int totalTime) CalculateTotals()
    {
        double totalPrice = 0;
        int totalTime = 0;

        if (selectedBarberId is null)
            return (0, 0);

        var barber = barbers.FirstOrDefault(b => b.Id == selectedBarberId.Value);

        if (barber is null)
            return (0, 0);

        foreach (var serviceId in selectedServiceIds)
        {
            var service = barber.Services.FirstOrDefault(s => s.Id == serviceId);

            if (service is not null)
            {
                totalPrice += service.Price;
                totalTime += service.Time;
            }
        }

        return (totalPrice, totalTime);
    }

    /// <summary>
    /// Builds the schedule route from the barber id, the comma-joined service ids and the total
    /// price. For example, barber 1 with [3, 5] and a total of 50 gives /1/ScheduleView/3,5/50.
    /// </summary>
    private void OpenBooking()
    {
        var ids = string.Join(",", selectedServiceIds);
        var (totalPrice, totalTime) = CalculateTotals();

        // A known user goes straight to the schedule. Otherwise the same route is carried through
        // phone authentication as the redirect target.
        if(IsAuth)
        NavigationManager.NavigateTo($"/{selectedBarberId}/ScheduleView/{ids}/{totalPrice}");
        else
        {
            string redirectUrl = $"/{selectedBarberId}/ScheduleView/{ids}/{totalPrice}";
            _Alert.ShowAlert(Lang["HomeAlert-CantBocking"], AlertType.Error);

            // EscapeDataString encodes the slashes and commas so the whole route survives as one
            // query value. For example, /1/ScheduleView/3,5/50 becomes
            // %2F1%2FScheduleView%2F3%2C5%2F50.
            NavigationManager.NavigateTo("/PhonAuth?redirect=" + Uri.EscapeDataString(redirectUrl));
        }


    }

    /// <summary>
    /// Stops the countdown when Blazor removes the page, so no tick runs against a disposed
    /// component. It does nothing when no timer was ever created.
    /// </summary>
    public void Dispose() => countdownTimer?.Dispose();
}
