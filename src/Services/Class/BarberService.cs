/*
 * Maps each barber, break and service operation to one booking API request through
 * ApiService.Send, so an HTTP or network failure comes back as a failed ServiceReturnModel, not an
 * exception. Creates and the break calls send their DTO as JSON by POST, and edits use PUT.
 * Deletes and GetServiceByID put the id in the path. Services live under api/services, apart from
 * the barbers.
 */
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.Class;

public class BarberService(HttpClient http) : ApiService(http), IBarberService
{
    public Task<ServiceReturnModel<List<BarberModel>>> GetBarberListAsync() =>
        Send<List<BarberModel>>(HttpMethod.Get, "api/barbers");

    public Task<ServiceReturnModel<bool>> SetBarberBreak(CreateBarberBreak dto) =>
        Send<bool>(HttpMethod.Post, "api/barbers/break", dto);

    /// <summary>
    /// Ending a break is a POST to its own path, not a DELETE, so the barber id travels in the JSON
    /// body.
    /// </summary>
    public Task<ServiceReturnModel<bool>> RemoveBarberBreak(RemoveBarberBreak dto) =>
        Send<bool>(HttpMethod.Post, "api/barbers/break/remove", dto);

    public Task<ServiceReturnModel<bool>> CreateBarber(CreateBarberDto dto) =>
        Send<bool>(HttpMethod.Post, "api/barbers", dto);

    public Task<ServiceReturnModel<bool>> EditBarber(UpdateBarberDto dto) =>
        Send<bool>(HttpMethod.Put, "api/barbers", dto);

    public Task<ServiceReturnModel<bool>> DeleteBarber(int id) =>
        Send<bool>(HttpMethod.Delete, $"api/barbers/{id}");

    public Task<ServiceReturnModel<bool>> AddBarberService(CreateServiceDto dto) =>
        Send<bool>(HttpMethod.Post, "api/services", dto);

    public Task<ServiceReturnModel<bool>> EditBarberService(UpdateServiceDto dto) =>
        Send<bool>(HttpMethod.Put, "api/services", dto);

    public Task<ServiceReturnModel<bool>> DeleteService(int id) =>
        Send<bool>(HttpMethod.Delete, $"api/services/{id}");

    public Task<ServiceReturnModel<ServiceModel>> GetServiceByID(int id) =>
        Send<ServiceModel>(HttpMethod.Get, $"api/services/{id}");
}
