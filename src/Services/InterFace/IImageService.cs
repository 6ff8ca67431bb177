/*
 * The gallery calls, with images and videos kept apart, each with a list, an add and a remove;
 * AddImage takes a DTO, while AddVideo takes the form itself.
 */
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.InterFace;

public interface IImageService
{
    Task<ServiceReturnModel<List<PreviewImageModel>>> GetImages();
    Task<ServiceReturnModel<List<PreviewImageModel>>> GetVideos();
    Task<ServiceReturnModel<bool>> AddImage(CreatePreviewImageDto dto);
    Task<ServiceReturnModel<bool>> RemoveImage(int id);
    /// <summary>Uploads a video; the form's file field is "file".</summary>
    Task<ServiceReturnModel<bool>> AddVideo(MultipartFormDataContent content);
    Task<ServiceReturnModel<bool>> DeleteVideo(int id);
}
