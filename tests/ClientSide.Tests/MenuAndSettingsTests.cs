/*
 * Renders the client's menu, layout, settings and about-us components through the shared AppTest
 * base and checks their markup, navigation and effects on shared services. Each test signs in or
 * seeds data where it needs to, renders a component, clicks elements found by CSS selector, then
 * asserts on markup, the static language choice, the stored phone number, the alert message and
 * the current location. WaitFor retries an assertion until asynchronous rendering catches up.
 */
using ClientSide.Components.Layout;
using ClientSide.Components.Pages;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Microsoft.AspNetCore.Components;

namespace ClientSide.Tests;

public class NavMenuTests : AppTest
{
    /// <summary>
    /// Collects every anchor's href in document order, so the expected arrays check both which
    /// links appear and their order.
    /// </summary>
    private static string[] Links(IRenderedComponent<NavMenu> cut) =>
        cut.FindAll("a").Select(a => a.GetAttribute("href")!).ToArray();

    [Fact]
    public void Signed_out_it_offers_sign_in()
    {
        var cut = Render<NavMenu>();
        // With nobody signed in, the menu offers the phone sign-in route and no settings link.
        Assert.Equal(["/", "/aboutus", "/PhonAuth"], Links(cut));
    }

    [Theory]
    [InlineData(Admin, new[] { "/", "/aboutus", "/admin", "/Settings" })]
    [InlineData(Customer, new[] { "/", "/aboutus", "/Settings" })]
    public async Task The_admin_link_is_only_for_the_admins_number(string phone, string[] links)
    {
        await SignIn(phone);
        var cut = Render<NavMenu>();
        // WaitFor is needed because the signed-in links appear only after the component's
        // asynchronous load, so an immediate assert could still see the signed-out list.
        WaitFor(cut, () => Assert.Equal(links, Links(cut)));
        Assert.Contains(phone, cut.Find(".welcome-text").TextContent);
    }

    [Fact]
    public void Switches_between_Arabic_and_Hebrew()
    {
        var cut = Render<NavMenu>();
        // The first click switches from the default Arabic to Hebrew; the first anchor's text
        // shows the labels re-rendered, and Location staying at the base URI shows the toggle does
        // not navigate.
        cut.Find(".language-toggle").Click();
        Assert.Equal("he", StaticValues.LangSelected);
        Assert.Equal("ראשי", cut.Find("a").TextContent);
        Assert.Equal(Get<NavigationManager>().BaseUri, Location);

        cut.Find(".language-toggle").Click();
        Assert.Equal("ar", StaticValues.LangSelected);
        Assert.Equal("الرئيسية", cut.Find("a").TextContent);
    }

    [Fact]
    public void The_toggle_opens_and_closes_the_menu()
    {
        var cut = Render<NavMenu>();
        cut.Find(".menu-toggle").Click();
        Assert.Contains("active", cut.Find(".navbar-links").ClassList);
        cut.Find(".menu-toggle").Click();
        Assert.DoesNotContain("active", cut.Find(".navbar-links").ClassList);
    }

    [Fact]
    public void The_layout_shows_the_alert_until_it_is_clicked()
    {
        // Body gets plain content so the layout has a page to render; the alert is raised after
        // rendering, so the check waits for the re-render.
        var cut = Render<MainLayout>(p => p.Add(x => x.Body, b => b.AddContent(0, "page")));
        Alert.ShowAlert("تم الحجز بنجاح", AlertType.Success);
        WaitFor(cut, () => Assert.Equal("تم الحجز بنجاح", cut.Find(".alert.alert-success").TextContent));
        cut.Find(".alert").Click();
        Assert.Empty(cut.FindAll(".alert"));
    }
}

public class SettingsTests : AppTest
{
    [Fact]
    public async Task Deletes_the_account_on_the_second_tap()
    {
        await SignIn(Customer);
        var cut = Render<Settings>();
        // The first tap only arms the deletion: the user still exists and the phone is still
        // stored.
        cut.Find(".setting-item.danger").Click();
        Assert.True((await Get<IUserService>().GetUserByPhonNumber(Customer)).IsSucceeded);
        Assert.Equal(Customer, Get<PhoneNumberService>().GetPhoneNumber());

        cut.Find(".setting-item.danger").Click();
        // The second tap deletes the account, and the phone is cleared asynchronously, so it is
        // awaited before the lookup is expected to fail.
        WaitFor(cut, () => Assert.Null(Get<PhoneNumberService>().GetPhoneNumber()));
        Assert.False((await Get<IUserService>().GetUserByPhonNumber(Customer)).IsSucceeded);
        Assert.Equal(Get<LocalizationService>()["DeleteSuccess"], Alert.Message);
        Assert.Equal(Get<NavigationManager>().BaseUri, Location);
    }

    [Fact]
    public async Task Log_out_forgets_the_phone()
    {
        await SignIn(Customer);
        var cut = Render<Settings>();
        // Index 1 is taken to be the log-out item, so reordering the settings items breaks this
        // test.
        cut.FindAll(".setting-item")[1].Click();
        Assert.Null(Get<PhoneNumberService>().GetPhoneNumber());
        Assert.Equal(Get<LocalizationService>()["LogoutSuccess"], Alert.Message);
        Assert.Equal(Get<NavigationManager>().BaseUri, Location);
    }
}

public class AboutUsTests : AppTest
{
    [Fact]
    public async Task Shows_the_barbers_weekly_hours_and_the_videos()
    {
        var barber = await AddBarber();
        foreach (byte b in new byte[] { 24, 25 })
        {
            // The two uploads differ only in their last byte, 24 and then 25, so they give
            // different data URIs and the carousel change can be seen.
            var form = new MultipartFormDataContent { { new ByteArrayContent([0, 0, 0, b]), "file", "v.mp4" } };
            form.First().Headers.ContentType = new("video/mp4");
            await Get<IImageService>().AddVideo(form);
        }
        // The video that each playVideo call finds on the page.
        IRenderedComponent<AboutUs>? cut = null;
        var played = new List<string?>();
        // The handler reads cut when JavaScript is called, not when it is set up, so each entry
        // records the source present at that moment and proves playVideo runs after the source is
        // swapped.
        JSInterop.SetupVoid("playVideo", _ => { played.Add(cut?.FindAll("#autoVideo source").FirstOrDefault()?.GetAttribute("src")); return true; }).SetVoidResult();

        cut = Render<AboutUs>();
        // Barber cards appear only after the asynchronous load.
        WaitFor(cut, () => _ = cut.Find(".barber-card"));
        cut.Find(".barber-card").Click();
        var row = cut.Find(".schedule-table tbody tr").TextContent;
        Assert.Contains("09:00", row);
        Assert.Contains("12:00", row);
        var first = cut.Find("#autoVideo source").GetAttribute("src");
        Assert.StartsWith("data:video/mp4;base64,", first);
        WaitFor(cut, () => Assert.Equal(first, played.LastOrDefault()));
        cut.Find(".arrow.right").Click();
        var second = cut.Find("#autoVideo source").GetAttribute("src");
        // The right arrow must show the other video, which the distinct upload bytes make
        // detectable.
        Assert.NotEqual(first, second);
        WaitFor(cut, () => Assert.Equal(second, played.LastOrDefault()));

        cut.Find(".waze-button").Click();
        // A null message means clicking the map button raised no alert.
        Assert.Null(Alert.Message);
    }
}
