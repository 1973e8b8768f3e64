/*
 * Shows flat work-order rows in a C1FlexGrid and narrows them in two ways. Criteria from the
 * embedded search control are matched on work order ID, and a saved map filter picked through the
 * Filter button is matched on asset ID. Columns and the DeepPropertyRoot are built once when the
 * form is shown. Each filter then rebinds the grid to a new DeepSortableBindingList, built with
 * that root, over a subset of _WorkOrders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.Forms;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
  public partial class EntityMirrorWorkOrderControl<TShape, TWorkOrder> : RSLDCBaseForm
    where TShape : MirrorableShapeBaseModel<TShape>, new()
    where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
  {
    /// <summary>
    /// Only its runtime type is used, to build the grid columns.
    /// </summary>
    private readonly WorkOrderFlatModel<TShape, TWorkOrder> _EmptyModel;
    private readonly EntityMirrorFilterBuilder _FilterBuilder;
    private readonly EntityMirrorMapLayer _MapLayer;
    private readonly List<WorkOrderFlatModel<TShape, TWorkOrder>> _WorkOrders;
    private DeepSortableBindingList<WorkOrderFlatModel<TShape, TWorkOrder>> _BindingList;
    private EntityCriteriaApplicator<Property> _CriteriaApplicator;
    /// <summary>
    /// Set in the Shown handler; both filter paths pass it to each new binding list.
    /// </summary>
    private DeepPropertyRoot _Root;

    private EntityCriteriaSearchAndFilterControl _SearchAndFilterControl;

    public EntityMirrorWorkOrderControl(List<WorkOrderFlatModel<TShape, TWorkOrder>> workOrders,
      WorkOrderFlatModel<TShape, TWorkOrder> emptyModel, EntityMirrorMapLayer mapLayer,
      EntityMirrorFilterBuilder filterBuilder)
      : this()
    {
      _WorkOrders = workOrders;
      _EmptyModel = emptyModel;
      _MapLayer = mapLayer;
      _FilterBuilder = filterBuilder;

      // This must come after the field assignments, because the SearchAndFilterControl getter
      // reads _WorkOrders. this() has already built the panel it goes into.
      _MainPanel.Controls.Add(SearchAndFilterControl, 0, 1);

      Shown += EntityMirrorWorkOrderControl_Shown;
      _FilterButton.Click += _FilterButton_Click;
    }

    /// <summary>
    /// Builds only the designer controls; the fields stay null and no handlers are attached.
    /// </summary>
    public EntityMirrorWorkOrderControl()
    {
      InitializeComponent();
    }

    private EntityCriteriaApplicator<Property> CriteriaApplicator
    {
      get
      {
        // Created on first use and subscribed once, so each criteria change rebinds the grid
        // through ApplyCriteriaBuilder.
        if (_CriteriaApplicator == null)
        {
          _CriteriaApplicator = new EntityCriteriaApplicator<Property>();
          _CriteriaApplicator.CriteriaChanged += CriteriaBuilder_CriteriaChanged;
        }

        return _CriteriaApplicator;
      }
    }

    private EntityCriteriaSearchAndFilterControl SearchAndFilterControl
    {
      get
      {
        if (_SearchAndFilterControl == null)
        {
          // The filter control gets the work orders themselves, not the flat models, passed as
          // plain objects.
          var externalData = _WorkOrders.Select(wo => wo.WorkOrder).Select(d => (object)d);
          var workOrder = new TWorkOrder();
          workOrder.DatabaseStateInitialized();

           _SearchAndFilterControl =
              new EntityCriteriaSearchAndFilterControl(workOrder,
              externalData, CriteriaApplicator)
                  { Dock = DockStyle.Fill };
        }

        return _SearchAndFilterControl;
      }
    }

    public void ApplyCriteriaBuilder()
    {
      // Reads the field directly. It is filled when SearchAndFilterControl is first built in the
      // constructor.
      var filteredItems = _CriteriaApplicator.FilterItems(
        _WorkOrders.Select(wo => wo.WorkOrder));

      // Keeps each flat model whose work order ID is in the filtered set. For example, IDs 1, 2
      // and 3 with filtered {2} leave only the row for ID 2.
      _BindingList = new DeepSortableBindingList<WorkOrderFlatModel<TShape, TWorkOrder>>(_Root,
        _WorkOrders.Where(wo => filteredItems.Any(fwo => fwo.ID == wo.WorkOrder.ID)));
      _C1FlexGrid1.DataSource = _BindingList;
    }

    private void _FilterButton_Click(object sender, EventArgs e)
    {
      try
      {
        var filterID = FilterBuilderForm.GetFilterID(_MapLayer, this);
        // A zero ID leaves the current list unchanged.
        if (filterID != 0)
        {
          _FilterBuilder.Load(filterID);

          var dataTable = _FilterBuilder.RetrieveRecords();

          // Each row's ID column must hold an int; otherwise the cast throws and the catch block
          // shows the error.
          var ids = dataTable.Rows.Cast<DataRow>().Select(dr => (int) dr["ID"]).ToList();

          // These IDs are matched against the asset's ID, not the work order's.
          _BindingList = new DeepSortableBindingList<WorkOrderFlatModel<TShape, TWorkOrder>>(_Root,
            _WorkOrders.Where(wo => ids.Contains(wo.Asset.ID)));
          _C1FlexGrid1.DataSource = _BindingList;

          Trace.WriteLine("filterID: " + filterID);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    private void CriteriaBuilder_CriteriaChanged(object sender, EventArgs e)
    {
      ApplyCriteriaBuilder();
    }

    private void EntityMirrorWorkOrderControl_Shown(object sender, EventArgs e)
    {
      try
      {
        var root = _C1FlexGrid1.BindDeepTypes(_EmptyModel.GetType(), true);
        _Root = root;
        _BindingList = new DeepSortableBindingList<WorkOrderFlatModel<TShape, TWorkOrder>>(root, _WorkOrders);
        _C1FlexGrid1.DataSource = _BindingList;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }
  }
}
