/*
 * Body of ToogleBan, carrying LocalPhonNumber and BanPhonNumber as strings.
 */
namespace Domain.DataTransfareObject;

public class ToogleBanDto
{
    public string LocalPhonNumber { get; set; }
    public string BanPhonNumber { get; set; }
}
