/*
 * A barber as GetBarberListAsync returns it, with its break, services and weekly shifts; both
 * lists start empty rather than null.
 */
namespace Domain.DatabaseModels;

public class BarberModel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public bool IsInBreak { get; set; }
    public DateTime StartBreak { get; set; }
    public DateTime EndBreak { get; set; }
    public List<ServiceModel> Services { get; set; } = new();
    public List<BarberScheduleModel> BarberSchedules { get; set; } = new();
}
