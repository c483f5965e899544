/// <summary>
/// A plain data holder that pairs a numeric Id with a code and a description.
/// </summary>
public class ScanNumber
{
    public double Id { get; set; }

    public string Code { get; set; }

    public string Desc { get; set; }
}
