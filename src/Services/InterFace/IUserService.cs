using ClientSide.Models;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.InterFace;

public interface IUserService
{
    Task<ServiceReturnModel<ConfigModel>> GetConfig();
    Task<ServiceReturnModel<UserModel>> GetUserByPhonNumber(string phoneNumber);
    Task<ServiceReturnModel<bool>> ToogleBan(ToogleBanDto dto);
    Task<ServiceReturnModel<bool>> DeleteAccount(string phoneNumber);
    /// <summary>Asks for a sign-in code to be sent to the phone, creating or renaming the user.</summary>
    Task<ServiceReturnModel<bool>> SendValidtion(string phoneNumber, string name);
    Task<ServiceReturnModel<bool>> CheckCode(string phoneNumber, string code);
}
