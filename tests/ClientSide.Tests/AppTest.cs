using AngleSharp.Dom;
using ClientSide.Services;
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientSide.Tests;

/// <summary>
/// Renders the app's components with the services that Program.cs registers, talking to an
/// in-process booking API stand-in that starts empty for each test.
/// </summary>
public abstract class AppTest : BunitContext
{
    protected const string Admin = "0501111111";
    protected const string Customer = "0529999999";

    private readonly WebApplicationFactory<SalonApi.Program> api = new();

    protected AppTest()
    {
        Preferences.Clear();
        StaticValues.LangSelected = "ar";
        Services.AddClientServices(api.CreateClient());
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    protected T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>Has the app's services call the API through handler, when registered before any is used.</summary>
    protected void CallApiThrough(DelegatingHandler handler) => Services.AddSingleton(api.CreateDefaultClient(handler));
    protected AlertService Alert => Get<AlertService>();
    protected string Location => Get<NavigationManager>().Uri;
    protected static DateTime Tomorrow => new DateTimeService().IsraelNow().Date.AddDays(1);

    /// <summary>
    /// Waits for the assertion to pass and then for the renders that follow it to end, since a
    /// component renders again after each await, and a click on an older render is lost.
    /// </summary>
    protected static void WaitFor<T>(IRenderedComponent<T> cut, Action assertion, int seconds = 2) where T : IComponent
    {
        cut.WaitForAssertion(assertion, TimeSpan.FromSeconds(seconds));
        for (var count = -1; count != cut.RenderCount; Thread.Sleep(150)) count = cut.RenderCount;
    }

    protected static void Settle<T>(IRenderedComponent<T> cut) where T : IComponent => WaitFor(cut, () => { });

    protected static IElement Button<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("button").First(b => b.TextContent.Contains(text));

    /// <summary>Asks for a sign-in code and returns it, as the SMS would bring it.</summary>
    protected async Task<string> RequestCode(string phone, string name = "Karim")
    {
        await Get<IUserService>().SendValidtion(phone, name);
        return (await Get<IUserService>().GetUserByPhonNumber(phone)).Value.Code;
    }

    protected async Task SignIn(string phone)
    {
        await RequestCode(phone);
        Get<PhoneNumberService>().SavePhoneNumber(phone);
    }

    /// <summary>A barber with Haircut (30 min, 50) and Beard (15 min, 30), working tomorrow 09:00-12:00.</summary>
    protected async Task<BarberModel> AddBarber(string name = "Samir")
    {
        var barbers = Get<IBarberService>();
        await barbers.CreateBarber(new CreateBarberDto { Name = name });
        var id = (await barbers.GetBarberListAsync()).Value.Last().Id;
        await barbers.AddBarberService(new CreateServiceDto { BarberId = id, Title = "Haircut", Time = 30, Price = 50 });
        await barbers.AddBarberService(new CreateServiceDto { BarberId = id, Title = "Beard", Time = 15, Price = 30 });
        await Get<IBarberSchedule>().AddScheduleByDay(new CreateBarberScheduleDto
        {
            BarberId = id, DayName = Tomorrow.DayOfWeek.ToString(), StartHour = TimeSpan.FromHours(9), EndHour = TimeSpan.FromHours(12)
        });
        return (await barbers.GetBarberListAsync()).Value.Last();
    }

    protected async Task<bool> Book(BarberModel barber, DateTime from, string phone, int minutes = 45)
    {
        var result = await Get<IOrderService>().SetOrderAsync(new CreateOrderDto
        {
            BarberId = barber.Id, Date = from.Date, FromTime = from, ToTime = from.AddMinutes(minutes), TotalPrice = 80, PhonNumber = phone,
            Services = barber.Services.Select(s => new CreateOrderServiceDto { ServiceId = s.Id }).ToList()
        });
        return result.IsSucceeded;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) api.Dispose();
    }
}
