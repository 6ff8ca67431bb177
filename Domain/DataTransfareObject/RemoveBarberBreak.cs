/*
 * Body of RemoveBarberBreak: the barber whose break is to end.
 */
namespace Domain.DataTransfareObject;

public class RemoveBarberBreak
{
    public int BarberId { get; set; }
}
