/*
 * Provides the multi-edit for routine maintenance records. A grid manager is built around one new
 * RoutineMaintenance that the user edits, the rows to change come from a stored procedure into the
 * binding source, and Save applies that single object to every loaded row's ID. The manager must
 * be created in BindPropertyGridForEditing before the other overrides run, because they all
 * dereference it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    internal class RoutineMaintenanceMultiEdit : MultiEditBase
    {
        private readonly BindingSource _BindingSource = new BindingSource();
        private RoutineMaintenancePropertyGridManager _RoutineMaintenancePropertyGridManager;

        public RoutineMaintenanceMultiEdit()
        {
        }

        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();
            _RoutineMaintenancePropertyGridManager.BindPropertyGridEvents();
        }

        protected override void BindPropertyGridForEditing()
        {
            // Each call replaces the manager and subscribes to the new instance, so edits collect
            // in that object until Save.
            _RoutineMaintenancePropertyGridManager = new RoutineMaintenancePropertyGridManager(PropertyGrid,
                new RoutineMaintenance(), false);
            _RoutineMaintenancePropertyGridManager.RoutineMaintenance.PropertyChanged +=
                RoutineMaintenance_PropertyChanged;
        }

        public override bool CanEdit(out string message)
        {
            return _RoutineMaintenancePropertyGridManager.IsEditable(out message);
        }

        public override bool IsValid(out string message)
        {
            return _RoutineMaintenancePropertyGridManager.IsValid(out message);
        }

        protected override BindingSource LoadBindingSource()
        {
            // Save casts this DataSource to DataView, so the procedure's result must be one.
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("ROAD_MultiEditSelect_RoutineMaintenance");
            return _BindingSource;
        }

        public override void PreloadMultiEditValues()
        {
            //not used here
        }

        public override bool Save()
        {
            var result = true;

            try
            {
                // ToTable copies only the rows visible in the view, e.g. visible IDs 4 and 9 give
                // [4, 9]. A null or non-int ID throws here.
                var ids = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"])
                    .ToList();
                RoutineMaintenance.Save(_RoutineMaintenancePropertyGridManager.RoutineMaintenance, ids);
            }
            catch (Exception e)
            {
                // Failures are logged and returned as false rather than rethrown.
                Trace.WriteLine(e.ToString());
                result = false;
            }


            return result;
        }

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();
            _RoutineMaintenancePropertyGridManager.UnBindPropertyGridEvents();
        }

        private void RoutineMaintenance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the edited object's changes as this control's own notifications.
            OnPropertyChanged(e.PropertyName);
        }
    }
}
