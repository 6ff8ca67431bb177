/*
 * Drives the admin page and each of its five panels through bUnit renders backed by the API that
 * AppTest starts empty for every test, and checks both the markup and what the services report
 * afterwards. Each test seeds data through the app's own services (AddBarber, Book, SignIn,
 * RequestCode), renders a panel, acts on it by CSS selector or by button text, and waits with
 * WaitFor or Settle before the next step, because a click on a render about to be replaced is
 * lost. Results are then read back through IBarberService, IOrderService or IUserService, so a
 * change that only looks right on screen still fails.
 */
using ClientSide.Components.AdminComponents;
using ClientSide.Components.Pages;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Microsoft.AspNetCore.Components.Forms;

namespace ClientSide.Tests;

/// <summary>
/// Walks the Admin page through its five .nav-btn tabs in order and checks that each tab brings up
/// its own management panel.
/// </summary>
public class AdminTests : AppTest
{
    [Fact]
    public void Each_tab_shows_its_panel()
    {
        var cut = Render<Admin>();
        // Settle lets the renders that follow the first one end, so the components found are the
        // ones that stay.
        Settle(cut);
        Assert.NotNull(cut.FindComponent<BarbersManagement>());
        Tab(cut, 1);
        Assert.NotNull(cut.FindComponent<OrdersManagement>());
        Tab(cut, 2);
        Assert.NotNull(cut.FindComponent<ImagesManagement>());
        Tab(cut, 3);
        Assert.NotNull(cut.FindComponent<AppManagement>());
        Tab(cut, 4);
        Assert.NotNull(cut.FindComponent<PastOrderMangment>());
        // Once another tab is active the first panel is gone, so only the active tab's panel is
        // rendered rather than all five being hidden.
        Assert.Empty(cut.FindComponents<BarbersManagement>());
    }

    /// <summary>
    /// Clicks the tab button at a zero-based index in page order and waits until that same button
    /// carries the active class, so the caller's next lookup sees the new panel; the buttons are
    /// looked up again inside the assertion because the list from before the click belongs to an
    /// older render.
    /// </summary>
    private static void Tab(IRenderedComponent<Admin> cut, int index)
    {
        cut.FindAll(".nav-btn")[index].Click();
        WaitFor(cut, () => Assert.Contains("active", cut.FindAll(".nav-btn")[index].ClassList));
    }
}

/// <summary>
/// Covers the barbers panel, starting from an empty API: one full create, edit and delete round,
/// and the time check on a new shift.
/// </summary>
public class BarbersManagementTests : AppTest
{
    [Fact]
    public async Task Adds_edits_and_deletes_barbers_services_and_shifts()
    {
        var cut = Render<BarbersManagement>();
        Settle(cut);
        // Change sets the bound value of the new-barber field before the add button reads it.
        cut.Find(".new-barber-section input").Change("Samir");
        Button(cut, "إضافة حلاق").Click();
        // The card heading appears only after the create call returns and the list reloads, so a
        // wait is needed rather than an immediate Find.
        WaitFor(cut, () => Assert.Equal("Samir", cut.Find(".barber-info h2").TextContent.Trim()));

        Button(cut, "عرض الخدمات").Click();
        Button(cut, "إضافة خدمة جديدة").Click();
        // The service form's inputs are taken by position as title, minutes and price, the same
        // order as the tuple of Title, Time and Price checked further down.
        cut.FindAll(".services-section .form-grid input")[0].Change("Haircut");
        cut.FindAll(".services-section .form-grid input")[1].Change("30");
        cut.FindAll(".services-section .form-grid input")[2].Change("50");
        Button(cut, "تأكيد").Click();
        WaitFor(cut, () => Assert.Contains("Haircut", cut.Find(".service-item").TextContent));

        Button(cut, "عرض أوقات العمل").Click();
        Button(cut, "إضافة جدول جديد").Click();
        // Only the day is chosen and the time fields keep what the form fills in, which the
        // read-back below shows as 09:00 to 17:00.
        cut.Find(".shifts-section select").Change("الخميس");
        Button(cut, "تأكيد").Click();
        WaitFor(cut, () => Assert.Contains("الخميس", cut.Find(".shift-item").TextContent));

        Button(cut, "تعديل").Click();
        cut.Find(".edit-mode input").Change("Sami");
        Button(cut, "حفظ").Click();
        WaitFor(cut, () => Assert.Equal("Sami", cut.Find(".barber-info h2").TextContent.Trim()));

        // Single both confirms the barber exists on the service side and fails if an add created a
        // second barber.
        var barber = (await Get<IBarberService>().GetBarberListAsync()).Value.Single();
        Assert.Equal(("Haircut", 30, 50.0), (barber.Services[0].Title, barber.Services[0].Time, barber.Services[0].Price));
        // The day was chosen by its Arabic label but comes back as the English DayOfWeek name, the
        // same form AddBarber stores with DayOfWeek.ToString().
        Assert.Equal(("Thursday", TimeSpan.FromHours(9), TimeSpan.FromHours(17)),
            (barber.BarberSchedules[0].DayName, barber.BarberSchedules[0].StartHour, barber.BarberSchedules[0].EndHour));

        // Deletion runs services, then shifts, then the barber, and each step waits for its list
        // to empty so the next click lands on a fresh render.
        cut.Find(".service-item .danger-btn").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".service-item")));
        cut.Find(".shift-item .danger-btn").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".shift-item")));
        cut.Find(".barber-info .danger-btn").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".barber-card")));
    }

    [Fact]
    public async Task A_shift_time_that_does_not_parse_is_refused()
    {
        // The barber is added before the render so the panel's first load already lists it; the
        // wait that follows is for its shifts button to appear.
        await AddBarber();
        var cut = Render<BarbersManagement>();
        Settle(cut);
        WaitFor(cut, () => _ = Button(cut, "عرض أوقات العمل"));
        Button(cut, "عرض أوقات العمل").Click();
        Button(cut, "إضافة جدول جديد").Click();
        // The first input is the start time; "9am" is not in HH:MM form, so the panel raises its
        // time-format alert.
        cut.FindAll(".shifts-section .form-grid input")[0].Change("9am");
        Button(cut, "تأكيد").Click();
        Assert.Equal("تنسيق الوقت غير صحيح (HH:MM)", Alert.Message);

        // A bare hour is no time of day, though TimeSpan reads it as that many days.
        Alert.Clear();
        cut.FindAll(".shifts-section .form-grid input")[0].Change("09:00");
        cut.FindAll(".shifts-section .form-grid input")[1].Change("17");
        Button(cut, "تأكيد").Click();
        Assert.Equal("تنسيق الوقت غير صحيح (HH:MM)", Alert.Message);
        // AddBarber already gave one schedule (tomorrow 09:00 to 12:00), so Single shows that
        // neither refused attempt added another.
        Assert.Single((await Get<IBarberService>().GetBarberListAsync()).Value[0].BarberSchedules);
    }
}

public class OrdersManagementTests : AppTest
{
    /// <summary>
    /// Renders the orders panel and waits for the barber select to hold two options, which with one
    /// barber added means its list has loaded; it then picks that barber and tomorrow's date in
    /// yyyy-MM-dd, the form a date input takes.
    /// </summary>
    private IRenderedComponent<OrdersManagement> OpenDay(int barberId)
    {
        var cut = Render<OrdersManagement>();
        WaitFor(cut, () => Assert.Equal(2, cut.FindAll("#barbers option").Count));
        cut.Find("#barbers").Change(barberId.ToString());
        cut.Find("#dates").Change(Tomorrow.ToString("yyyy-MM-dd"));
        return cut;
    }

    [Fact]
    public async Task Shows_a_days_bookings_with_services_copies_the_phone_and_cancels()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        await Book(barber, Tomorrow.AddHours(10), Customer);

        var cut = OpenDay(barber.Id);
        // Beard is AddBarber's second service, so finding it in .order-services shows the
        // booking's services are listed along with its time.
        WaitFor(cut, () => Assert.Contains("Beard", cut.Find(".order-services").TextContent));
        Assert.Contains("Karim", cut.Find(".order-card").TextContent);
        Assert.Contains("10:00", cut.Find(".order-card").TextContent);

        cut.Find(".copy-btn").Click();
        // JSInterop is in Loose mode, so the clipboard call needs no setup; VerifyInvoke checks it
        // was made with the customer's phone as its only argument.
        Assert.Equal(Customer, JSInterop.VerifyInvoke("navigator.clipboard.writeText").Arguments.Single());
        cut.Find(".btn-delete").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".order-card")));
        // The customer's only booking is cancelled, so their last order comes back with a null
        // value.
        Assert.Null((await Get<IOrderService>().GetLastOrder(Customer)).Value);
    }

    [Fact]
    public async Task Loads_bookings_twenty_at_a_time()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        // Twenty-one bookings of 5 minutes each start at 09:00, 09:05 and so on up to 09:00 + 5 ×
        // 20 = 10:40, which is one more than a page of 20.
        for (var i = 0; i < 21; i++) await Book(barber, Tomorrow.AddHours(9).AddMinutes(5 * i), Customer, 5);

        var cut = OpenDay(barber.Id);
        WaitFor(cut, () => Assert.Equal(20, cut.FindAll(".order-card").Count));
        // A cancelled booking moves the later ones a place up on the server.
        cut.Find(".btn-delete").Click();
        WaitFor(cut, () => Assert.Equal(19, cut.FindAll(".order-card").Count));
        // A second click while the first is waiting asks for the same window once.
        await cut.InvokeAsync(() =>
        {
            cut.Find(".load-more-section button").Click();
            cut.Find(".load-more-section button").Click();
        });
        // With 20 bookings left on the server after the cancel, the next window holds only the
        // last one and the list returns to 20; the Settle and count that follow would catch a
        // second copy arriving late.
        WaitFor(cut, () => Assert.Equal(20, cut.FindAll(".order-card").Count));
        Settle(cut);
        Assert.Equal(20, cut.FindAll(".order-card").Count);
        Assert.Empty(cut.FindAll(".load-more-section"));
        // The last card is the 21st booking at 09:00 + 20 × 5 min = 10:40, so no booking was
        // skipped when the server moved the later ones up after the cancel.
        Assert.Contains("10:40", cut.FindAll(".order-card")[19].TextContent);
    }
}

public class ImagesManagementTests : AppTest
{
    /// <summary>
    /// Four fixed bytes are enough because the panel decides by the given content type; the
    /// preview's data URL is built from these bytes as base64.
    /// </summary>
    private static InputFileContent File(string name, string type) =>
        InputFileContent.CreateFromBinary([1, 2, 3, 4], name, contentType: type);

    [Fact]
    public void Adds_and_deletes_images_and_videos()
    {
        // The video's length comes from the JS function getVideoDuration, called with the
        // videoInput id; 12 seconds is under the 20-second limit that the next test crosses with
        // 25.
        JSInterop.Setup<double>("getVideoDuration", "videoInput").SetResult(12);
        var cut = Render<ImagesManagement>();
        Settle(cut);
        // The first InputFile is the image picker and the second is the video picker, in render
        // order.
        cut.FindComponents<InputFile>()[0].UploadFiles(File("a.png", "image/png"));
        WaitFor(cut, () => Assert.StartsWith("data:image/png;base64,", cut.Find(".image-preview").GetAttribute("src")));
        Button(cut, "إضافة الصورة").Click();
        WaitFor(cut, () => Assert.Single(cut.FindAll(".image-card")));
        // Clicking the thumbnail opens a single large view, which is closed before the video
        // steps.
        cut.Find(".image-thumbnail").Click();
        Assert.Single(cut.FindAll(".large-view"));
        Button(cut, "إغلاق").Click();

        cut.FindComponents<InputFile>()[1].UploadFiles(File("v.mp4", "video/mp4"));
        WaitFor(cut, () => Assert.Contains("v.mp4", cut.Find(".add-video-row p").TextContent));
        Button(cut, "رفع الفيديو").Click();
        WaitFor(cut, () => Assert.Single(cut.FindAll(".video-card")));

        Button(cut, "حذف الفيديو").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".video-card")));
        cut.Find(".image-card .danger").Click();
        WaitFor(cut, () => Assert.Empty(cut.FindAll(".image-card")));
    }

    [Fact]
    public void Refuses_a_file_of_the_wrong_type_or_over_5_MB_and_a_video_over_20_seconds()
    {
        JSInterop.Setup<double>("getVideoDuration", "videoInput").SetResult(25);
        var cut = Render<ImagesManagement>();
        Settle(cut);
        // A text/plain file is refused by its type, and the add-image button stays disabled.
        cut.FindComponents<InputFile>()[0].UploadFiles(File("a.txt", "text/plain"));
        WaitFor(cut, () => Assert.Equal("الرجاء اختيار ملف صورة فقط!", Alert.Message));
        Assert.True(Button(cut, "إضافة الصورة").HasAttribute("disabled"));
        // 5 × 1024 × 1024 + 1 = 5,242,881 bytes is one byte over 5 MB; only the start of the
        // resulting message is checked.
        cut.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromBinary(new byte[5 * 1024 * 1024 + 1], "big.png", contentType: "image/png"));
        WaitFor(cut, () => Assert.StartsWith("فشل في قراءة الصورة", Alert.Message));
        Assert.True(Button(cut, "إضافة الصورة").HasAttribute("disabled"));

        // The duration set above is 25 seconds, over 20, so the upload button stays disabled.
        cut.FindComponents<InputFile>()[1].UploadFiles(File("v.mp4", "video/mp4"));
        WaitFor(cut, () => Assert.Equal("الرجاء اختيار فيديو لا يتجاوز 20 ثانية!", Alert.Message));
        Assert.True(Button(cut, "رفع الفيديو").HasAttribute("disabled"));
    }
}

public class AppManagementTests : AppTest
{
    /// <summary>The panel, once its barber list has loaded.</summary>
    private IRenderedComponent<AppManagement> OpenPanel()
    {
        // The break section's select reaching two options shows the barber list has loaded, so
        // every test here adds exactly one barber first.
        var cut = Render<AppManagement>();
        WaitFor(cut, () => Assert.Equal(2, cut.FindAll(".barber-break-management option").Count));
        return cut;
    }

    private IRenderedComponent<AppManagement> FindUser(string phone)
    {
        var cut = OpenPanel();
        cut.Find(".user-management input").Change(phone);
        cut.Find(".search-btn").Click();
        return cut;
    }

    [Fact]
    public async Task Finds_a_user_and_bans_and_unbans_them()
    {
        // RequestCode registers the customer, named Karim, as a user; the admin is then signed in,
        // and the next test shows that the signed-in number decides whether a ban is allowed.
        await RequestCode(Customer);
        await SignIn(Admin);
        await AddBarber();
        var cut = FindUser(Customer);
        WaitFor(cut, () => Assert.Contains("Karim", cut.Find(".user-card").TextContent));

        cut.Find(".toggle-ban-btn").Click();
        WaitFor(cut, () => Assert.Contains("محظور", cut.Find(".user-card").TextContent));
        Assert.True((await Get<IUserService>().GetUserByPhonNumber(Customer)).Value.IsBanned);
        // A banned number can no longer ask for a sign-in code, so SendValidtion reports failure.
        Assert.False((await Get<IUserService>().SendValidtion(Customer, "Karim")).IsSucceeded);

        // The same button toggles, so a second click lifts the ban and the card shows the active
        // status again.
        cut.Find(".toggle-ban-btn").Click();
        WaitFor(cut, () => Assert.Contains("فعال", cut.Find(".user-card").TextContent));
    }

    [Fact]
    public async Task Only_the_admins_number_can_ban()
    {
        // The roles are swapped here: the admin number is only a registered user and the customer
        // is signed in, so the ban is refused and an .error message appears.
        await RequestCode(Admin);
        await SignIn(Customer);
        await AddBarber();
        var cut = FindUser(Admin);
        WaitFor(cut, () => _ = cut.Find(".toggle-ban-btn"));
        cut.Find(".toggle-ban-btn").Click();
        WaitFor(cut, () => Assert.NotEmpty(cut.Find(".error").TextContent));
        Assert.False((await Get<IUserService>().GetUserByPhonNumber(Admin)).Value.IsBanned);
    }

    [Fact]
    public async Task Sets_and_stops_a_barbers_break()
    {
        var barber = await AddBarber();
        var cut = OpenPanel();
        // Options are matched by the barber's id as a string.
        cut.Find(".barber-break-management select").Change(barber.Id.ToString());
        // The first datetime-local input is the start and the second is the end, giving a one-hour
        // break from 10:00 to 11:00.
        cut.FindAll("input[type=datetime-local]")[0].Change("2030-01-01T10:00:00");
        cut.FindAll("input[type=datetime-local]")[1].Change("2030-01-01T11:00:00");
        Button(cut, "تعيين الاستراحة").Click();
        WaitFor(cut, () => Assert.Contains("في استراحة", cut.Find(".break-details").TextContent));
        Assert.True((await Get<IBarberService>().GetBarberListAsync()).Value[0].IsInBreak);

        Button(cut, "إيقاف الاستراحة").Click();
        // Both time inputs returning shows the form is back in its no-break state.
        WaitFor(cut, () => Assert.Equal(2, cut.FindAll("input[type=datetime-local]").Count));
        Assert.False((await Get<IBarberService>().GetBarberListAsync()).Value[0].IsInBreak);
    }

    [Fact]
    public async Task A_break_needs_both_times_with_the_start_first()
    {
        var barber = await AddBarber();
        var cut = OpenPanel();
        cut.Find(".barber-break-management select").Change(barber.Id.ToString());
        Button(cut, "تعيين الاستراحة").Click();
        // The message is checked without a wait because, with no times set, the panel refuses
        // before making any call.
        Assert.Equal("يرجى تحديد وقت البداية والنهاية للاستراحة.", cut.Find(".info-message").TextContent);

        cut.FindAll("input[type=datetime-local]")[0].Change("2030-01-01T11:00:00");
        // Equal start and end times are refused too, so the start must be strictly earlier than
        // the end.
        cut.FindAll("input[type=datetime-local]")[1].Change("2030-01-01T11:00:00");
        Button(cut, "تعيين الاستراحة").Click();
        Assert.Equal("يجب أن يكون وقت البداية قبل وقت النهاية.", cut.Find(".info-message").TextContent);
        Assert.False((await Get<IBarberService>().GetBarberListAsync()).Value[0].IsInBreak);
    }
}

public class PastOrderMangmentTests : AppTest
{
    [Fact]
    public async Task Counts_and_totals_the_bookings_between_two_days()
    {
        await SignIn(Customer);
        var barber = await AddBarber();
        // Two bookings are made for tomorrow and one for three days later; only the second date
        // input is set, to tomorrow, and only the two bookings up to that day are shown.
        await Book(barber, Tomorrow.AddHours(9), Customer);
        await Book(barber, Tomorrow.AddHours(10), Customer);
        await Book(barber, Tomorrow.AddDays(3).AddHours(9), Customer);

        var cut = Render<PastOrderMangment>();
        Settle(cut);
        cut.FindAll("input[type=date]")[1].Change(Tomorrow.ToString("yyyy-MM-dd"));
        Button(cut, "عرض الحجوزات").Click();
        WaitFor(cut, () => Assert.Equal(2, cut.FindAll(".order-card").Count));
        var stats = cut.Find(".stats-container").TextContent;
        Assert.Contains("2", stats);
        // Book gives every booking a total of 80, so two bookings come to 160.
        Assert.Contains("160", stats);
    }
}
