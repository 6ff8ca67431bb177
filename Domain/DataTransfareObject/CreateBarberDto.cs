/*
 * Body of CreateBarber: the name of the barber to add.
 */
namespace Domain.DataTransfareObject;

public class CreateBarberDto
{
    public string Name { get; set; }
}
