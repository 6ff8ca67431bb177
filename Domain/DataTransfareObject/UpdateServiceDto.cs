/*
 * Body of EditBarberService: a service picked by Id, with its new values.
 */
namespace Domain.DataTransfareObject;

public class UpdateServiceDto
{
    public int Id { get; set; }
    public string Title { get; set; }
    public int Time { get; set; }
    public double Price { get; set; }
}
