namespace Domain.DataTransfareObject;

public class GetElementsLimtedDto
{
    /// <summary>Start and End are indexes of the first and last item, both included.</summary>
    public int Start { get; set; }
    public int End { get; set; }
    public int BarberId { get; set; }
    public DateTime date { get; set; }
}
