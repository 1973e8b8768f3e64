namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The conditional-visibility classes of the Act 51 label layer (the CondVis values a shape
    /// carries); 1 shows at every scale.
    /// </summary>
    public enum Act51
    {
        Town = 2,
        County = 3,
        CuityLimits = 4,
        State = 5
    }
}
