/*
 * A user found by phone number, with a name, Code and IsBanned flag.
 */
namespace Domain.DatabaseModels;

public class UserModel
{
    public string PhoneNumber { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public bool IsBanned { get; set; }
}
