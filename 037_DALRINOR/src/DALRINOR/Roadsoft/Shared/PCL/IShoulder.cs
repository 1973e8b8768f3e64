namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>One shoulder of a road segment: its type (a code of the shoulder type lookup) and its width.</summary>
    public interface IShoulder
    {
        byte TypeID { get; set; }
        decimal Width { get; set; }
    }
}
