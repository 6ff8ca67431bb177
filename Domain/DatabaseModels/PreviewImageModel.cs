namespace Domain.DatabaseModels;

/// <summary>A gallery image or video, kept as a data URL.</summary>
public class PreviewImageModel
{
    public int Id { get; set; }
    public string Base64Url { get; set; }
    public bool IsVideo { get; set; }
}
