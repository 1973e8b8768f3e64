namespace LorlaRel.IFC.Reader
{
    /// <summary>
    /// Handle of an IFC reader of the native ttkIFCReader library, filled by
    /// DRAROVEL_IfcWrapper.ifc_initialize and passed to every later call.
    /// </summary>
    public class DRAROVEL_IfcReader
    {
    }
}
