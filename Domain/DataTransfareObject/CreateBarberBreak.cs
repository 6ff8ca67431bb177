/*
 * Body of SetBarberBreak: the barber and the break's start and end.
 */
namespace Domain.DataTransfareObject;

public class CreateBarberBreak
{
    public int BarberId { get; set; }
    public DateTime StartBreak { get; set; }
    public DateTime EndBreak { get; set; }
}
