/*
 * Kinds of report (inventory, sub inventory, activity and print screen), numbered 0 to 3.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public enum ReportFamily
    {
        InventoryReport = 0,
        SubInventoryReport = 1,
        ActivityReport = 2,
        PrintScreenReport = 3
    }
}
