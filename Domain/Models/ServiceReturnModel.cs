namespace Domain.Models;

/// <summary>
/// What every call to the booking API returns: whether it worked, its value, and why not.
/// </summary>
public class ServiceReturnModel<T>
{
    public bool IsSucceeded { get; set; }
    public T Value { get; set; }
    public string Comment { get; set; }

    public static ServiceReturnModel<T> Success(T value) => new() { IsSucceeded = true, Value = value };

    public static ServiceReturnModel<T> Fail(string comment) => new() { IsSucceeded = false, Comment = comment };
}
