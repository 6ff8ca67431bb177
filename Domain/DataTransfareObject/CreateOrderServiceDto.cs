/*
 * One chosen service of a CreateOrderDto, given by its id.
 */
namespace Domain.DataTransfareObject;

public class CreateOrderServiceDto
{
    public int ServiceId { get; set; }
}
