using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.Roadsoft.PavementMark.TempObjectsFromRS
{
    /// <summary>A sortable, bindable list of routes.</summary>
    public class PRSortableBindingList : SortableBindingList<PR>
    {
    }
}
