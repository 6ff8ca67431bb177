namespace Domain.DatabaseModels;

/// <summary>One shift of a barber on a weekday, named in English ("Sunday").</summary>
public class BarberScheduleModel
{
    public int Id { get; set; }
    public string DayName { get; set; }
    public TimeSpan StartHour { get; set; }
    public TimeSpan EndHour { get; set; }
}
