/*
 * Body of EditScheduleById: a shift picked by Id, with its new day and hours.
 */
namespace Domain.DataTransfareObject;

public class UpdateBarberScheduleDto
{
    public int Id { get; set; }
    public string DayName { get; set; }
    public TimeSpan StartHour { get; set; }
    public TimeSpan EndHour { get; set; }
}
