/*
 * Body of AddBarberService: a new service with its barber, title, Time and price.
 */
namespace Domain.DataTransfareObject;

public class CreateServiceDto
{
    public int BarberId { get; set; }
    public string Title { get; set; }
    public int Time { get; set; }
    public double Price { get; set; }
}
