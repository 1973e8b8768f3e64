using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.PavementMark.TempObjectsFromRS
{
    /// <summary>A route (PR) the linear markings run along: its number and full name.</summary>
    public class PR
    {
        public PR(int prNo, string name)
        {
            PRNo = prNo;
            Name = name;
        }

        public int PRNo { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A sortable, bindable list of routes.</summary>
    public class PRSortableBindingList : SortableBindingList<PR>
    {
    }
}
