using System.Net.Http.Json;
using Domain.Models;

namespace ClientSide.Services.Class;

/// <summary>
/// Base of the service classes: sends a request to the booking API and reads the
/// ServiceReturnModel it answers with. A request that fails on the way comes back as a failed
/// result whose Comment says why, never as an exception, because the pages don't catch.
/// </summary>
public abstract class ApiService(HttpClient http)
{
    protected async Task<ServiceReturnModel<T>> Send<T>(HttpMethod method, string url, object? body = null)
    {
        try
        {
            using var request = new HttpRequestMessage(method, url)
            {
                Content = body is null ? null : body as HttpContent ?? JsonContent.Create(body)
            };
            using var response = await http.SendAsync(request);
            if (!response.IsSuccessStatusCode)
                return ServiceReturnModel<T>.Fail($"{(int)response.StatusCode} {response.ReasonPhrase}");
            return await response.Content.ReadFromJsonAsync<ServiceReturnModel<T>>()
                ?? ServiceReturnModel<T>.Fail("empty answer");
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            return ServiceReturnModel<T>.Fail(ex.Message);
        }
    }
}
