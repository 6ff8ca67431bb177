/*
 * Sends the user, sign-in and config calls to the booking API through ApiService.Send. Phone
 * numbers go into the path through Uri.EscapeDataString, so a + becomes %2B and a space becomes
 * %20. SendValidtion and CheckCode carry the name or code in the query string and send no body.
 */
using ClientSide.Models;
using ClientSide.Services.InterFace;
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Domain.Models;

namespace ClientSide.Services.Class;

public class UserService(HttpClient http) : ApiService(http), IUserService
{
    public Task<ServiceReturnModel<ConfigModel>> GetConfig() =>
        Send<ConfigModel>(HttpMethod.Get, "api/config");

    /// <summary>
    /// The ?? "" keeps EscapeDataString, which throws on null, from throwing; a null number asks
    /// for api/users/.
    /// </summary>
    public Task<ServiceReturnModel<UserModel>> GetUserByPhonNumber(string phoneNumber) =>
        Send<UserModel>(HttpMethod.Get, $"api/users/{Uri.EscapeDataString(phoneNumber ?? "")}");

    public Task<ServiceReturnModel<bool>> ToogleBan(ToogleBanDto dto) =>
        Send<bool>(HttpMethod.Post, "api/users/ban", dto);

    public Task<ServiceReturnModel<bool>> DeleteAccount(string phoneNumber) =>
        Send<bool>(HttpMethod.Delete, $"api/users/{Uri.EscapeDataString(phoneNumber)}");

    public Task<ServiceReturnModel<bool>> SendValidtion(string phoneNumber, string name) =>
        Send<bool>(HttpMethod.Post, $"api/users/{Uri.EscapeDataString(phoneNumber)}/code?name={Uri.EscapeDataString(name)}");

    public Task<ServiceReturnModel<bool>> CheckCode(string phoneNumber, string code) =>
        Send<bool>(HttpMethod.Post, $"api/users/{Uri.EscapeDataString(phoneNumber)}/check?code={Uri.EscapeDataString(code)}");
}
