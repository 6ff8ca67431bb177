/*
 * Renders the customer pages Home, PhonAuth and ScheduleView against the per-test API, and also
 * renders Home against an address where nothing answers. Tests seed barbers, bookings, bans and
 * sign-ins through the app's services, act on the markup, and then check the page, the alert and
 * the address that NavigationManager reports. Two DelegatingHandler subclasses go between the
 * app's HttpClient and the API through CallApiThrough to test timing: one counts last-order
 * lookups to show Home stops asking once disposed, and one holds answers back to show late slots
 * stay off a day chosen since.
 */
using System.Globalization;
using ClientSide.Components.Pages;
using ClientSide.Services;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace ClientSide.Tests;

public class HomeTests : AppTest
{
    [Fact]
    public async Task Shows_the_gallery_and_barbers_and_totals_the_chosen_services()
    {
        // The image is posted as a multipart form with one part named File, whose content type is
        // set on that part so the image is stored as image/png.
        var form = new MultipartFormDataContent { { new ByteArrayContent([1, 2, 3]), "File", "a.png" } };
        form.First().Headers.ContentType = new("image/png");
        await Get<IImageService>().AddImage(new CreatePreviewImageDto { File = form });
        await AddBarber();

        var cut = Render<Home>();
        WaitFor(cut, () => Assert.Equal(2, cut.FindAll(".service-block").Count));
        Assert.Equal(2, cut.FindAll(".gallery-item img").Count);
        // The gallery image's src is a data URL of the stored bytes.
        Assert.StartsWith("data:image/png;base64,", cut.Find(".gallery-item img").GetAttribute("src"));

        // Choosing both of AddBarber's services totals 50 + 30 = 80 in price and 30 + 15 = 45 in
        // minutes.
        cut.FindAll(".service-block")[0].Click();
        cut.FindAll(".service-block")[1].Click();
        var totals = cut.Find(".selected-info").TextContent;
        Assert.Contains("80", totals);
        Assert.Contains("45", totals);

        cut.Find(".hero-book-btn").Click();
        // With services chosen, the hero button raises no alert.
        Assert.Null(Alert.Message);
    }

    [Fact]
    public async Task Services_come_from_one_barber_at_a_time()
    {
        await AddBarber("Samir");
        await AddBarber("Rami");
        var cut = Render<Home>();
        // Two barbers with the same two services each give four blocks, so blocks 0 and 3 belong
        // to different barbers.
        WaitFor(cut, () => Assert.Equal(4, cut.FindAll(".service-block").Count));

        cut.FindAll(".service-block")[0].Click();
        cut.FindAll(".service-block")[3].Click();
        // Choosing a service from the second barber drops the first barber's choice, leaving one
        // selection at 30, that barber's Beard.
        Assert.Single(cut.FindAll(".selected-service"));
        Assert.Contains("30", cut.Find(".selected-info").TextContent);

        cut.FindAll(".service-block")[3].Click();
        // Clicking the chosen block again clears it, and with nothing chosen the totals section is
        // removed.
        Assert.Empty(cut.FindAll(".selected-info"));
    }

    [Fact]
    public async Task Order_now_signed_in_opens_the_schedule()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        var cut = Render<Home>();
        WaitFor(cut, () => _ = cut.FindAll(".service-block")[0]);
        cut.FindAll(".service-block")[0].Click();
        cut.Find(".elegant-book-btn").Click();
        // The schedule address holds the barber id, the chosen service ids and the total price;
        // Haircut alone gives /id/ScheduleView/serviceId/50.
        Assert.EndsWith($"/{barber.Id}/ScheduleView/{barber.Services[0].Id}/50", Location);
    }

    [Fact]
    public async Task Order_now_signed_out_goes_to_sign_in_with_the_way_back()
    {
        var barber = await AddBarber();
        var cut = Render<Home>();
        WaitFor(cut, () => _ = cut.FindAll(".service-block")[1]);
        cut.FindAll(".service-block")[1].Click();
        cut.Find(".elegant-book-btn").Click();
        // When signed out, the page goes to PhonAuth with the schedule address for the Beard at 30
        // escaped into redirect, and it raises an error alert.
        Assert.EndsWith("/PhonAuth?redirect=" + Uri.EscapeDataString($"/{barber.Id}/ScheduleView/{barber.Services[1].Id}/30"), Location);
        Assert.Equal(AlertType.Error, Alert.Type);
    }

    [Fact]
    public async Task An_active_booking_shows_its_reminder_and_countdown_and_can_be_cancelled()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        await Book(barber, Tomorrow.AddHours(9), Customer);

        var cut = Render<Home>();
        // Book's default of 45 minutes makes the 09:00 booking show as 09:00 - 09:45.
        WaitFor(cut, () => Assert.Contains("09:00 - 09:45", cut.Find(".order-reminder-collapsible").TextContent));
        // The countdown is filled in by a timer, so this check gets 3 seconds instead of the
        // default 2.
        WaitFor(cut, () => Assert.Contains("باقي", cut.Find(".countdown-row").TextContent), 3);

        cut.Find(".cancel-order-btn").Click();
        // Cancelling needs a second click on the confirmation before the booking is removed.
        cut.Find(".cancel-confirmation .confirm-btn").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".order-reminder-collapsible")));
        Assert.Equal(AlertType.Success, Alert.Type);
        Assert.Null((await Get<IOrderService>().GetLastOrder(Customer)).Value);
    }

    [Fact]
    public async Task The_reminder_goes_once_the_booking_has_begun()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        // The booking starts 3 seconds from now, so the reminder shows at first and must leave by
        // itself within 8 seconds, with nothing done by the test.
        await Book(barber, new DateTimeService().IsraelNow().AddSeconds(3), Customer);

        var cut = Render<Home>();
        WaitFor(cut, () => _ = cut.Find(".order-reminder-collapsible"));
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".order-reminder-collapsible")), 8);
    }

    [Fact]
    public async Task Leaving_the_page_stops_its_countdown()
    {
        var lookups = new CountLookups();
        // The counting handler is registered before SignIn uses any service, since CallApiThrough
        // only applies when registered before that.
        CallApiThrough(lookups);
        await SignIn(Customer);
        var barber = await AddBarber();
        await Book(barber, new DateTimeService().IsraelNow().AddSeconds(3.5), Customer);

        var cut = Render<Home>();
        WaitFor(cut, () => _ = cut.Find(".order-reminder-collapsible"));
        // After the components are disposed, waiting 4 seconds, which is past the booking's start,
        // must leave the lookup count unchanged, so nothing keeps asking for the last order once
        // the page is gone.
        await DisposeComponentsAsync();
        var count = lookups.Count;
        Thread.Sleep(4000);
        Assert.Equal(count, lookups.Count);
    }

    /// <summary>Counts the requests for a customer's last booking.</summary>
    private sealed class CountLookups : DelegatingHandler
    {
        /// <summary>
        /// The count is raised with Interlocked because requests can run on threads other than the
        /// test's.
        /// </summary>
        public int Count;

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
        {
            // Only requests whose path contains orders/last are counted, and every request is
            // passed on unchanged.
            if (request.RequestUri!.AbsolutePath.Contains("orders/last")) Interlocked.Increment(ref Count);
            return base.SendAsync(request, token);
        }
    }
}

/// <summary>The pages when the booking API can't be reached.</summary>
public class UnreachableApiTests : BunitContext
{
    [Fact]
    public void Home_says_it_could_not_load_the_barbers()
    {
        // This class is not an AppTest, so it clears Preferences itself and builds the services on
        // a client whose address nothing answers, which makes the barber-list request fail.
        Microsoft.Maui.Storage.Preferences.Clear();
        Services.AddClientServices(new HttpClient { BaseAddress = new("http://localhost:9/") });
        var cut = Render<Home>();
        cut.WaitForAssertion(() => Assert.Contains("لا يوجد حلاقون", cut.Markup), TimeSpan.FromSeconds(5));
        Assert.Equal("فشل في جلب قائمة الحلاقين", Services.GetRequiredService<AlertService>().Message);
    }
}

public class PhonAuthTests : AppTest
{
    /// <summary>
    /// The page navigates first, so PhonAuth reads its query, such as redirect, from the current
    /// address when it renders.
    /// </summary>
    private IRenderedComponent<PhonAuth> Open(string query = "")
    {
        Get<NavigationManager>().NavigateTo("/PhonAuth" + query);
        return Render<PhonAuth>();
    }

    [Fact]
    public async Task Sends_a_code_and_signs_in_with_it_then_goes_back()
    {
        // The redirect is /1/ScheduleView/2,3/80 escaped, where %2C is the comma between the
        // service ids.
        var cut = Open("?redirect=%2F1%2FScheduleView%2F2%2C3%2F80");
        cut.Find("input[type=tel]").Change(Customer);
        cut.Find("input[type=text]").Change("Karim");
        cut.FindAll(".save-button")[0].Click();
        WaitFor(cut, () => _ = cut.Find(".info-message"), 5);
        // The code is read back from the user record, the same way RequestCode gets it.
        var code = (await Get<IUserService>().GetUserByPhonNumber(Customer)).Value.Code;

        Button(cut, "تغيير الرقم").Click();
        var send = cut.FindAll(".save-button")[0];
        Assert.True(send.HasAttribute("disabled"));
        // After the number is changed, the send button stays disabled and shows a bracketed count,
        // so a new code cannot be asked for straight away.
        Assert.Matches(@"\(\d+\)", send.TextContent);
        Button(cut, "لدي رمز سابق").Click();

        // In the code step, the same text input takes the code.
        cut.Find("input[type=text]").Change(code);
        Button(cut, "تأكيد الرمز").Click();
        // After sign-in, the page goes to the redirect in its unescaped form.
        WaitFor(cut, () => Assert.EndsWith("/1/ScheduleView/2,3/80", Location));
        Assert.Equal(Customer, Get<PhoneNumberService>().GetPhoneNumber());
    }

    /// <summary>
    /// A five-digit phone fails the phone check, and a blank name with a ten-digit phone fails the
    /// input check; the expected text is looked up by key through LocalizationService, so it
    /// follows the selected language.
    /// </summary>
    [Theory]
    [InlineData("12345", "Karim", "LoginAlert")]
    [InlineData("0521234567", " ", "LoginAlert-InputError")]
    public void Checks_the_phone_and_the_name(string phone, string name, string alertKey)
    {
        var cut = Open();
        cut.Find("input[type=tel]").Change(phone);
        cut.Find("input[type=text]").Change(name);
        cut.FindAll(".save-button")[0].Click();
        Assert.Equal(Get<LocalizationService>()[alertKey], Alert.Message);
        // No info message appears because no code was sent.
        Assert.Empty(cut.FindAll(".info-message"));
    }

    [Fact]
    public async Task A_wrong_code_signs_no_one_in()
    {
        await RequestCode(Customer);
        var cut = Open();
        cut.Find("input[type=tel]").Change(Customer);
        cut.Find("input[type=text]").Change("Karim");
        Button(cut, "لدي رمز سابق").Click();
        cut.Find("input[type=text]").Change("0000x");
        Button(cut, "تأكيد الرمز").Click();
        WaitFor(cut, () => Assert.Equal(Get<LocalizationService>()["LoginAlert-ErrorCode"], Alert.Message));
        // A refused code saves no phone number.
        Assert.Null(Get<PhoneNumberService>().GetPhoneNumber());
    }

    [Fact]
    public async Task A_redirect_to_another_site_goes_home_instead()
    {
        var code = await RequestCode(Customer);
        // An absolute address on another host is not followed; after sign-in the page goes to the
        // base URI instead.
        var cut = Open("?redirect=" + Uri.EscapeDataString("https://elsewhere.example/x"));
        cut.Find("input[type=tel]").Change(Customer);
        cut.Find("input[type=text]").Change("Karim");
        Button(cut, "لدي رمز سابق").Click();
        cut.Find("input[type=text]").Change(code);
        Button(cut, "تأكيد الرمز").Click();
        WaitFor(cut, () => Assert.Equal(Get<NavigationManager>().BaseUri, Location));
    }
}

public class ScheduleViewTests : AppTest
{
    private IRenderedComponent<ScheduleView> Open(Domain.DatabaseModels.BarberModel barber)
    {
        // The parameters mirror the schedule address: the barber id, its service ids joined by
        // commas, and a total of 80.
        var cut = Render<ScheduleView>(p => p
            .Add(x => x.BarberId, barber.Id)
            .Add(x => x.Services, string.Join(",", barber.Services.Select(s => s.Id)))
            .Add(x => x.TotalPrice, 80));
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".loading-area")));
        return cut;
    }

    private static string[] Slots(IRenderedComponent<ScheduleView> cut) =>
        cut.FindAll(".slot-item").Select(s => s.TextContent).ToArray();

    [Fact]
    public async Task Shows_the_free_slots_of_a_day_and_books_one()
    {
        // A phone in Saudi Arabic formats dates in the Um Al-Qura calendar; the API reads Gregorian ones.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
        try
        {
            await SignIn(Customer);
            var barber = await AddBarber();
            var cut = Open(barber);
            // The second arrow moves from today to tomorrow, the day AddBarber's shift is on.
            cut.FindAll(".arrow-btn")[1].Click();
            // A 45-minute booking fits the 09:00 to 12:00 shift four times, ending at 12:00; a
            // slot at 12:00 would end at 12:45.
            WaitFor(cut, () => Assert.Equal(["09:00", "09:45", "10:30", "11:15"], Slots(cut)));

            cut.FindAll(".slot-item")[1].Click();
            cut.Find(".confirm-area button").Click();
            WaitFor(cut, () => Assert.EndsWith("/", Location));
            Assert.Equal(AlertType.Success, Alert.Type);
            var order = (await Get<IOrderService>().GetLastOrder(Customer)).Value!;
            // The second slot, 09:45, is 9.75 hours into tomorrow and ends 45 minutes later, 10.5
            // hours in.
            Assert.Equal(Tomorrow.AddHours(9.75), order.FromTime);
            Assert.Equal(Tomorrow.AddHours(10.5), order.ToTime);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task Offers_seven_days_from_today()
    {
        var cut = Open(await AddBarber());
        var buttons = cut.FindAll(".arrow-btn");
        // The back arrow is disabled on today, the first day offered.
        Assert.True(buttons[0].HasAttribute("disabled"));
        for (var i = 0; i < 6; i++)
        {
            cut.FindAll(".arrow-btn")[1].Click();
            WaitFor(cut, () => Assert.Empty(cut.FindAll(".loading-area")));
        }
        // Six steps forward from today make seven days, and on the last day the forward arrow is
        // disabled; that day is Tomorrow + 5, shown as MM/dd/yyyy.
        Assert.True(cut.FindAll(".arrow-btn")[1].HasAttribute("disabled"));
        Assert.Equal(Tomorrow.AddDays(5).ToString("MM/dd/yyyy"), cut.Find(".chosen-date").TextContent);
    }

    [Fact]
    public async Task Slots_that_come_late_stay_off_the_day_shown_since()
    {
        var release = new TaskCompletionSource();
        // Answers to tomorrow's slot request are held until release, so the page reaches the day
        // after before they arrive.
        CallApiThrough(new HoldAnswers($"date={Tomorrow:yyyy-MM-dd}", release.Task));
        var cut = Open(await AddBarber());
        cut.FindAll(".arrow-btn")[1].Click();
        cut.FindAll(".arrow-btn")[1].Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".loading-area")));
        // Once released, tomorrow's four slots must not appear on the day after, which has no
        // shift and so shows none.
        release.SetResult();
        Settle(cut);
        Assert.Equal(Tomorrow.AddDays(1).ToString("MM/dd/yyyy"), cut.Find(".chosen-date").TextContent);
        Assert.Empty(Slots(cut));
    }

    /// <summary>Holds back the answers to the requests whose address holds text until released.</summary>
    private sealed class HoldAnswers(string text, Task released) : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
        {
            // The answer is awaited first and only its delivery is held, so the server has already
            // finished the request when the page gets it late.
            var response = await base.SendAsync(request, token);
            if (request.RequestUri!.ToString().Contains(text)) await released;
            return response;
        }
    }

    [Fact]
    public async Task Leaves_out_booked_slots_and_the_barbers_break()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        // The 09:00 booking fills 09:00 to 09:45 and the break covers 10:30 to 11:00; 10:30 to
        // 11:15 would overlap the break, which leaves 09:45 and 11:15.
        await Book(barber, Tomorrow.AddHours(9), Customer);
        await Get<IBarberService>().SetBarberBreak(new CreateBarberBreak
        {
            BarberId = barber.Id, StartBreak = Tomorrow.AddHours(10.5), EndBreak = Tomorrow.AddHours(11)
        });
        var cut = Open(barber);
        cut.FindAll(".arrow-btn")[1].Click();
        WaitFor(cut, () => Assert.Equal(["09:45", "11:15"], Slots(cut)));
    }

    [Fact]
    public async Task A_banned_customer_is_refused_with_the_reason()
    {
        await SignIn(Customer);
        // The ban is set straight through IUserService, with the admin number as the requesting
        // phone.
        await Get<IUserService>().ToogleBan(new ToogleBanDto { LocalPhonNumber = Admin, BanPhonNumber = Customer });
        var cut = Open(await AddBarber());
        cut.FindAll(".arrow-btn")[1].Click();
        WaitFor(cut, () => _ = cut.FindAll(".slot-item")[0]);
        cut.FindAll(".slot-item")[0].Click();
        cut.Find(".confirm-area button").Click();
        // The booking is refused, and the alert names the ban as the reason.
        WaitFor(cut, () => Assert.Contains("حظر", Alert.Message));
        // Nothing was booked for the customer.
        Assert.Null((await Get<IOrderService>().GetLastOrder(Customer)).Value);
    }
}
