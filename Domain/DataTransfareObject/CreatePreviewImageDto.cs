namespace Domain.DataTransfareObject;

/// <summary>A new gallery image, as the form that is uploaded (its file field is "File").</summary>
public class CreatePreviewImageDto
{
    public MultipartFormDataContent File { get; set; }
}
