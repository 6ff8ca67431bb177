using ClientSide.Components.Client;
using Domain.DataTransfareObject;
using Domain.Models;

namespace ClientSide.Services.InterFace;

public interface IBarberSchedule
{
    Task<ServiceReturnModel<bool>> AddScheduleByDay(CreateBarberScheduleDto dto);
    Task<ServiceReturnModel<bool>> EditScheduleById(UpdateBarberScheduleDto dto);
    Task<ServiceReturnModel<bool>> RemoveScheduleByDay(int shiftId);
    /// <summary>
    /// The free slots of a barber on a date, each as long as the chosen services together.
    /// dayName is the English weekday; serviceIds are comma-separated, such as "5,8".
    /// </summary>
    Task<ServiceReturnModel<List<AvailableSlotModel>>> GetScheduleByDay(int barberId, string dayName, string serviceIds, DateTime date);
}
