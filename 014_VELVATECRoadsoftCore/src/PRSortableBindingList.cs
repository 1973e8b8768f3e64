/*
 * Sortable binding list of PR records with a lookup that returns the first item whose PRNo equals
 * the given number, or null when none does.
 */
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core;

public class PRSortableBindingList : SortableBindingList<PR>
{
  public PRSortableBindingList()
  { }

  public PRSortableBindingList(IList<PR> items)
    : base(items) { }

  public PR GetByPR(int prno) => this.FirstOrDefault(pr => pr.PRNo.Equals(prno));

  public bool Contains(int prno) =>
    this.Any(pr => pr.Equals(prno));
}
