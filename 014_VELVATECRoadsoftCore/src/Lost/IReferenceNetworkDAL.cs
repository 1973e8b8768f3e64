namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Data access of a network that points are referenced along (see MapPointEdit.ReferenceNetwork);
    /// none of its members is called yet.
    /// </summary>
    public interface IReferenceNetworkDAL
    {
    }
}
