// Stand-in for the salon's booking API server, which is not part of the app and can't be had
// here: an ASP.NET Core app on http://localhost:5080 that keeps users, barbers, bookings and
// gallery files in memory, one endpoint for each call of the app's service classes. Every answer
// is a ServiceReturnModel. The SMS gateway's stand-in writes each sign-in code to the console.
using System.Globalization;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace SalonApi;

public class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // The app uploads videos of up to 100 MB.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Limits.MaxRequestBodySize = 100 * 1024 * 1024);
        var app = builder.Build();
        var adminPhone = app.Configuration["AdminPhonNumber"];
        var store = new Store();

        // One request at a time, so the in-memory lists need no locks of their own.
        var gate = new SemaphoreSlim(1);
        app.Use(async (context, next) =>
        {
            await gate.WaitAsync();
            try { await next(); }
            finally { gate.Release(); }
        });

        // ----- users and sign-in -----
        app.MapGet("/api/config", () => Ok(new { AdminPhonNumber = adminPhone }));

        app.MapGet("/api/users/{phone}", (string phone) =>
            store.User(phone) is { } user ? Ok(user) : Fail<UserModel>("المستخدم غير موجود"));

        app.MapPost("/api/users/ban", (ToogleBanDto dto) =>
        {
            if (dto.LocalPhonNumber != adminPhone) return Fail<bool>("هذه العملية للمدير فقط");
            if (store.User(dto.BanPhonNumber) is not { } user) return Fail<bool>("المستخدم غير موجود");
            user.IsBanned = !user.IsBanned;
            return Ok(true);
        });

        app.MapDelete("/api/users/{phone}", (string phone) =>
        {
            if (store.User(phone) is not { } user) return Fail<bool>("المستخدم غير موجود");
            store.Users.Remove(user);
            store.Bookings.RemoveAll(b => b.Order.User == user);
            return Ok(true);
        });

        app.MapPost("/api/users/{phone}/code", (string phone, string name) =>
        {
            var user = store.User(phone);
            if (user?.IsBanned == true) return Fail<bool>("هذا الرقم محظور");
            if (user == null) store.Users.Add(user = new UserModel { PhoneNumber = phone });
            user.Name = name;
            user.Code = Random.Shared.Next(1000, 10000).ToString(CultureInfo.InvariantCulture);
            Console.WriteLine($"{phone}: {user.Code}");
            return Ok(true);
        });

        app.MapPost("/api/users/{phone}/check", (string phone, string code) =>
            store.User(phone) is { Code: not null } user && user.Code == code ? Ok(true) : Fail<bool>("الرمز غير صحيح"));

        // ----- barbers, services, shifts and breaks -----
        app.MapGet("/api/barbers", () => Ok(store.Barbers));

        app.MapPost("/api/barbers", (CreateBarberDto dto) =>
        {
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail<bool>("الاسم فارغ");
            store.Barbers.Add(new BarberModel { Id = store.NextId(), Name = dto.Name });
            return Ok(true);
        });

        app.MapPut("/api/barbers", (UpdateBarberDto dto) =>
        {
            if (store.Barber(dto.Id) is not { } barber) return Fail<bool>("الحلاق غير موجود");
            barber.Name = dto.Name;
            return Ok(true);
        });

        app.MapDelete("/api/barbers/{id:int}", (int id) =>
            store.Barbers.RemoveAll(b => b.Id == id) > 0 ? Ok(true) : Fail<bool>("الحلاق غير موجود"));

        app.MapPost("/api/barbers/break", (CreateBarberBreak dto) =>
        {
            if (store.Barber(dto.BarberId) is not { } barber) return Fail<bool>("الحلاق غير موجود");
            if (dto.StartBreak >= dto.EndBreak) return Fail<bool>("يجب أن يكون وقت البداية قبل وقت النهاية.");
            barber.IsInBreak = true;
            barber.StartBreak = dto.StartBreak;
            barber.EndBreak = dto.EndBreak;
            return Ok(true);
        });

        app.MapPost("/api/barbers/break/remove", (RemoveBarberBreak dto) =>
        {
            if (store.Barber(dto.BarberId) is not { } barber) return Fail<bool>("الحلاق غير موجود");
            barber.IsInBreak = false;
            return Ok(true);
        });

        app.MapPost("/api/services", (CreateServiceDto dto) =>
        {
            if (store.Barber(dto.BarberId) is not { } barber) return Fail<bool>("الحلاق غير موجود");
            barber.Services.Add(new ServiceModel { Id = store.NextId(), Title = dto.Title, Time = dto.Time, Price = dto.Price });
            return Ok(true);
        });

        app.MapPut("/api/services", (UpdateServiceDto dto) =>
        {
            if (store.Service(dto.Id) is not { } service) return Fail<bool>("الخدمة غير موجودة");
            service.Title = dto.Title;
            service.Time = dto.Time;
            service.Price = dto.Price;
            return Ok(true);
        });

        app.MapDelete("/api/services/{id:int}", (int id) =>
            store.Barbers.Sum(b => b.Services.RemoveAll(s => s.Id == id)) > 0 ? Ok(true) : Fail<bool>("الخدمة غير موجودة"));

        app.MapGet("/api/services/{id:int}", (int id) =>
            store.Service(id) is { } service ? Ok(service) : Fail<ServiceModel>("الخدمة غير موجودة"));

        app.MapPost("/api/schedules", (CreateBarberScheduleDto dto) =>
        {
            if (store.Barber(dto.BarberId) is not { } barber) return Fail<bool>("الحلاق غير موجود");
            barber.BarberSchedules.Add(new BarberScheduleModel { Id = store.NextId(), DayName = dto.DayName, StartHour = dto.StartHour, EndHour = dto.EndHour });
            return Ok(true);
        });

        app.MapPut("/api/schedules", (UpdateBarberScheduleDto dto) =>
        {
            if (store.Barbers.SelectMany(b => b.BarberSchedules).FirstOrDefault(s => s.Id == dto.Id) is not { } shift)
                return Fail<bool>("الشفت غير موجود");
            shift.DayName = dto.DayName;
            shift.StartHour = dto.StartHour;
            shift.EndHour = dto.EndHour;
            return Ok(true);
        });

        app.MapDelete("/api/schedules/{id:int}", (int id) =>
            store.Barbers.Sum(b => b.BarberSchedules.RemoveAll(s => s.Id == id)) > 0 ? Ok(true) : Fail<bool>("الشفت غير موجود"));

        // The free slots: back to back from each shift's start, each as long as the chosen
        // services together, ending by the shift's end; none that overlaps a booking, the
        // barber's break, or, today, has already begun.
        app.MapGet("/api/schedules/{barberId:int}/{day}", (int barberId, string day, string services, DateTime date) =>
        {
            if (store.Barber(barberId) is not { } barber) return Fail<List<object>>("الحلاق غير موجود");
            var ids = services.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            var length = TimeSpan.FromMinutes(barber.Services.Where(s => ids.Contains(s.Id)).Sum(s => s.Time));
            var now = IsraelNow();
            var slots = new List<object>();
            if (length <= TimeSpan.Zero) return Ok(slots);
            foreach (var shift in barber.BarberSchedules.Where(s => s.DayName == day).OrderBy(s => s.StartHour))
            {
                for (var start = date.Date + shift.StartHour; start + length <= date.Date + shift.EndHour; start += length)
                {
                    var end = start + length;
                    if (start <= now) continue;
                    if (store.Overlaps(barberId, start, end)) continue;
                    if (barber.IsInBreak && barber.StartBreak < end && start < barber.EndBreak) continue;
                    slots.Add(new { Start = start.ToString("HH:mm", CultureInfo.InvariantCulture), End = end.ToString("HH:mm", CultureInfo.InvariantCulture) });
                }
            }
            return Ok(slots);
        });

        // ----- bookings -----
        app.MapPost("/api/orders", (CreateOrderDto dto) =>
        {
            if (store.User(dto.PhonNumber) is not { } user) return Fail<bool>("المستخدم غير موجود، يرجى تسجيل الدخول");
            if (user.IsBanned) return Fail<bool>("تم حظر هذا الرقم من الحجز");
            if (store.Barber(dto.BarberId) is null) return Fail<bool>("الحلاق غير موجود");
            var day = dto.Date.Date;
            var from = day + dto.FromTime.TimeOfDay;
            var to = day + dto.ToTime.TimeOfDay;
            if (store.Overlaps(dto.BarberId, from, to)) return Fail<bool>("هذا الموعد محجوز، يرجى اختيار وقت آخر");
            store.Bookings.Add(new Booking(dto.BarberId, new OrderModel
            {
                Id = store.NextId(),
                Date = day,
                FromTime = from,
                ToTime = to,
                TotalPrice = dto.TotalPrice,
                User = user,
                OrderServices = dto.Services.Select(s => new OrderServiceModel { ServiceId = s.ServiceId }).ToList()
            }));
            return Ok(true);
        });

        app.MapGet("/api/orders/last/{phone}", (string phone) =>
        {
            var now = IsraelNow();
            return Ok(store.Bookings.Select(b => b.Order)
                .Where(o => o.User.PhoneNumber == phone && o.FromTime > now)
                .OrderBy(o => o.FromTime).FirstOrDefault());
        });

        app.MapDelete("/api/orders/{id:int}", (int id) => CancelOrder(store, id));
        app.MapPost("/api/orders/admin-cancel", (AdminCansleOrderDto dto) => CancelOrder(store, dto.OrderId));

        app.MapPost("/api/orders/limited", (GetElementsLimtedDto dto) =>
            Ok(store.Bookings.Where(b => b.BarberId == dto.BarberId && b.Order.Date == dto.date.Date)
                .Select(b => b.Order).OrderBy(o => o.FromTime)
                .Skip(dto.Start).Take(dto.End - dto.Start + 1).ToList()));

        app.MapGet("/api/orders/past", (DateTime from, DateTime to) =>
            Ok(store.Bookings.Select(b => b.Order).Where(o => o.Date >= from.Date && o.Date <= to.Date)
                .OrderBy(o => o.FromTime).ToList()));

        // ----- gallery -----
        app.MapGet("/api/images", () => Ok(store.Gallery.Where(g => !g.IsVideo).ToList()));
        app.MapGet("/api/videos", () => Ok(store.Gallery.Where(g => g.IsVideo).ToList()));
        app.MapPost("/api/images", (HttpRequest request) => AddToGallery(store, request, "File", false));
        app.MapPost("/api/videos", (HttpRequest request) => AddToGallery(store, request, "file", true));
        app.MapDelete("/api/images/{id:int}", (int id) => RemoveFromGallery(store, id, false));
        app.MapDelete("/api/videos/{id:int}", (int id) => RemoveFromGallery(store, id, true));

        app.Run();
    }

    private static ServiceReturnModel<T> Ok<T>(T value) => ServiceReturnModel<T>.Success(value);

    private static ServiceReturnModel<T> Fail<T>(string comment) => ServiceReturnModel<T>.Fail(comment);

    private static DateTime IsraelNow() =>
        TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Asia/Jerusalem");

    private static ServiceReturnModel<bool> CancelOrder(Store store, int id) =>
        store.Bookings.RemoveAll(b => b.Order.Id == id) > 0 ? Ok(true) : Fail<bool>("الحجز غير موجود");

    private static async Task<ServiceReturnModel<bool>> AddToGallery(Store store, HttpRequest request, string field, bool isVideo)
    {
        var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files.GetFile(field) : null;
        if (file == null) return Fail<bool>("لم يتم إرسال ملف");
        using var data = new MemoryStream();
        await file.CopyToAsync(data);
        store.Gallery.Add(new PreviewImageModel
        {
            Id = store.NextId(),
            Base64Url = $"data:{file.ContentType};base64,{Convert.ToBase64String(data.ToArray())}",
            IsVideo = isVideo
        });
        return Ok(true);
    }

    private static ServiceReturnModel<bool> RemoveFromGallery(Store store, int id, bool isVideo) =>
        store.Gallery.RemoveAll(g => g.Id == id && g.IsVideo == isVideo) > 0 ? Ok(true) : Fail<bool>("الملف غير موجود");
}

/// <summary>A booking and the barber it is with.</summary>
public record Booking(int BarberId, OrderModel Order);

/// <summary>The server's data, kept in memory for the life of the process.</summary>
public class Store
{
    private int lastId;
    public List<UserModel> Users { get; } = new();
    public List<BarberModel> Barbers { get; } = new();
    public List<Booking> Bookings { get; } = new();
    public List<PreviewImageModel> Gallery { get; } = new();

    public int NextId() => ++lastId;
    public UserModel User(string phone) => Users.FirstOrDefault(u => u.PhoneNumber == phone);
    public BarberModel Barber(int id) => Barbers.FirstOrDefault(b => b.Id == id);
    public ServiceModel Service(int id) => Barbers.SelectMany(b => b.Services).FirstOrDefault(s => s.Id == id);

    /// <summary>Whether the barber has a booking that overlaps from..to.</summary>
    public bool Overlaps(int barberId, DateTime from, DateTime to) =>
        Bookings.Any(b => b.BarberId == barberId && b.Order.FromTime < to && from < b.Order.ToTime);
}
