/*
 * Body of EditBarber: the barber's Id and its new name.
 */
namespace Domain.DataTransfareObject;

public class UpdateBarberDto
{
    public int Id { get; set; }
    public string Name { get; set; }
}
