/*
 * Body that AdminCanselOrder posts to cancel one booking by id.
 */
namespace Domain.DataTransfareObject;

public class AdminCansleOrderDto
{
    public int OrderId { get; set; }
}
