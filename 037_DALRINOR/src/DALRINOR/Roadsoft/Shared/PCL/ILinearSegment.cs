namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// An asset that lies along a PR between two milepoints, as a linear segment provider hands it out.
    /// </summary>
    public interface ILinearSegment
    {
    }

    /// <summary>
    /// An asset that sits at one milepoint of a PR, as a linear point provider hands it out.
    /// </summary>
    public interface ILinearPoint
    {
    }
}
