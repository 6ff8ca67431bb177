namespace Domain.DatabaseModels;

public class ServiceModel
{
    public int Id { get; set; }
    public string Title { get; set; }
    /// <summary>Length of the service in minutes.</summary>
    public int Time { get; set; }
    public double Price { get; set; }
}
