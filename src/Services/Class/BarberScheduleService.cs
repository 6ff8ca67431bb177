/*
 * Sends the weekly-shift calls to the booking API through ApiService.Send: add and edit send the
 * DTO as JSON, and removal deletes by shift id in the path. GetScheduleByDay builds its query with
 * invariant culture. For barber 3, Sunday and services "5,8", it asks
 * api/schedules/3/Sunday?services=5%2C8&date= followed by the day as yyyy-MM-dd.
 */
using ClientSide.Components.Client;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.Models;

namespace ClientSide.Services.Class;

public class BarberScheduleService(HttpClient http) : ApiService(http), IBarberSchedule
{
    public Task<ServiceReturnModel<bool>> AddScheduleByDay(CreateBarberScheduleDto dto) =>
        Send<bool>(HttpMethod.Post, "api/schedules", dto);

    public Task<ServiceReturnModel<bool>> EditScheduleById(UpdateBarberScheduleDto dto) =>
        Send<bool>(HttpMethod.Put, "api/schedules", dto);

    public Task<ServiceReturnModel<bool>> RemoveScheduleByDay(int shiftId) =>
        Send<bool>(HttpMethod.Delete, $"api/schedules/{shiftId}");

    public Task<ServiceReturnModel<List<AvailableSlotModel>>> GetScheduleByDay(int barberId, string dayName, string serviceIds, DateTime date) =>
        Send<List<AvailableSlotModel>>(HttpMethod.Get, FormattableString.Invariant(
            $"api/schedules/{barberId}/{dayName}?services={Uri.EscapeDataString(serviceIds)}&date={date:yyyy-MM-dd}"));
}
