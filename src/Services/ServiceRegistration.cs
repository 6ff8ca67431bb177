/*
 * Registers the single HttpClient as a singleton shared by every API service, and the rest as
 * scoped. Each scope, a circuit in Blazor Server, therefore gets its own alert, language and API
 * objects. Program calls it once with the client whose BaseAddress is ApiBaseAddress.
 */
using ClientSide.Services.Class;
using ClientSide.Services.InterFace;

namespace ClientSide.Services;

public static class ServiceRegistration
{
    /// <summary>The app's services, calling the booking API through api.</summary>
    public static IServiceCollection AddClientServices(this IServiceCollection services, HttpClient api)
    {
        services.AddSingleton(api);
        services.AddScoped<IUserService, UserService>();
        services.AddScoped<IBarberService, BarberService>();
        services.AddScoped<IBarberSchedule, BarberScheduleService>();
        services.AddScoped<IOrderService, OrderService>();
        services.AddScoped<IImageService, ImageService>();
        services.AddScoped<LocalizationService>();
        services.AddScoped<AlertService>();
        services.AddScoped<PhoneNumberService>();
        services.AddScoped<DateTimeService>();
        return services;
    }
}
