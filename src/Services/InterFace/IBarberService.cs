/*
 * The barber, break and service calls that ServiceRegistration binds to BarberService, one booking
 * API request each. Every method returns a ServiceReturnModel, so a caller reads IsSucceeded, then
 * Value or Comment.
 */
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.InterFace;

public interface IBarberService
{
    Task<ServiceReturnModel<List<BarberModel>>> GetBarberListAsync();
    Task<ServiceReturnModel<bool>> SetBarberBreak(CreateBarberBreak dto);
    Task<ServiceReturnModel<bool>> RemoveBarberBreak(RemoveBarberBreak dto);
    Task<ServiceReturnModel<bool>> CreateBarber(CreateBarberDto dto);
    Task<ServiceReturnModel<bool>> EditBarber(UpdateBarberDto dto);
    Task<ServiceReturnModel<bool>> DeleteBarber(int id);
    Task<ServiceReturnModel<bool>> AddBarberService(CreateServiceDto dto);
    Task<ServiceReturnModel<bool>> EditBarberService(UpdateServiceDto dto);
    Task<ServiceReturnModel<bool>> DeleteService(int id);
    Task<ServiceReturnModel<ServiceModel>> GetServiceByID(int id);
}
