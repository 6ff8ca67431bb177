/*
 * Reads and changes the gallery through the booking API, with images and videos each under their
 * own path. Both uploads post multipart form content unchanged, since ApiService.Send passes an
 * HttpContent body through rather than turning it into JSON.
 */
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.Class;

public class ImageService(HttpClient http) : ApiService(http), IImageService
{
    public Task<ServiceReturnModel<List<PreviewImageModel>>> GetImages() =>
        Send<List<PreviewImageModel>>(HttpMethod.Get, "api/images");

    public Task<ServiceReturnModel<List<PreviewImageModel>>> GetVideos() =>
        Send<List<PreviewImageModel>>(HttpMethod.Get, "api/videos");

    /// <summary>
    /// Sends dto.File, not the DTO, so the server sees only the form.
    /// </summary>
    public Task<ServiceReturnModel<bool>> AddImage(CreatePreviewImageDto dto) =>
        Send<bool>(HttpMethod.Post, "api/images", dto.File);

    public Task<ServiceReturnModel<bool>> RemoveImage(int id) =>
        Send<bool>(HttpMethod.Delete, $"api/images/{id}");

    public Task<ServiceReturnModel<bool>> AddVideo(MultipartFormDataContent content) =>
        Send<bool>(HttpMethod.Post, "api/videos", content);

    public Task<ServiceReturnModel<bool>> DeleteVideo(int id) =>
        Send<bool>(HttpMethod.Delete, $"api/videos/{id}");
}
