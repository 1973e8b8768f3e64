/*
 * Base for multi-edit handlers that apply one set of values to every segment selected in the
 * current session. BindForEditing is the entry point: it unhooks any previous property grid,
 * stores the grids, then has the subclass build its properties and hook its events, in that order.
 * PopulateSegmentsView binds whatever LoadBindingSource returns and relabels the shared columns.
 * OnPropertyChanged raises PropertyChanged and sets DataChanged, which subclass Save methods check
 * before writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    internal abstract class MultiEditBase : INotifyPropertyChanged
    {
        private bool _DataChanged;
        private PropertyGrid _PropertyGrid;
        private DataGridView _Grid;
        private int _SelectedPR;
        private readonly Guid _SessionID;
        private List<KeyValuePair<int, int>> _SubsurfaceToSurface;

        /// <summary>
        /// Each instance captures the session ID and loads ROAD_zlk_SurfaceSubType, pairing the
        /// first column as key with the second as value. int.Parse throws on a null or non-numeric
        /// cell, and in that case the DataTable is not disposed.
        /// </summary>
        protected MultiEditBase()
        {
            _SessionID = CoreUtils.GlobalUserInfo.SessionID;
            DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                @"
                        SELECT * 
                        FROM [dbo].[ROAD_zlk_SurfaceSubType]");

            _SubsurfaceToSurface = new List<KeyValuePair<int, int>>();
            foreach (DataRow dr in dt.Rows)
            {
                SubsurfaceToSurface.Add(new KeyValuePair<int, int>(int.Parse(dr[0].ToString()),
                    int.Parse(dr[1].ToString())));
            }
            dt.Dispose();
        }

        #region Properties

        public bool DataChanged
        {
            get { return _DataChanged; }
        }

        public DataGridView Grid
        {
            get { return _Grid; }
        }

        public int SelectedPR
        {
            get { return _SelectedPR; }
            set { _SelectedPR = value; }
        }
        protected PropertyGrid PropertyGrid
        {
            get { return _PropertyGrid; }
        }

        protected Guid SessionID
        {
            get { return _SessionID; }
        }

        protected List<KeyValuePair<int, int>> SubsurfaceToSurface
        {
            get { return _SubsurfaceToSurface; }
        }

        #endregion
        public virtual bool RequiredFieldsFilled( out string message, out string caption )
        {
            message = "";
            caption = "";
            return (true);
        }

        #region Public Methods

        /// <summary>
        /// Events are removed from the old grid before the field is overwritten, because the
        /// reference is lost after that. The properties must be built before events are bound.
        /// </summary>
        public void BindForEditing ( PropertyGrid propertyGrid, DataGridView grid )
        {
            if ( _PropertyGrid != null )
            {
                UnBindPropertyGridEvents ( );
            }
            _PropertyGrid = propertyGrid;
            _Grid = grid;
            BindPropertyGridForEditing ( );
            BindPropertyGridEvents ( );
        }

        protected virtual void BindPropertyGridEvents ( ) { }

        protected abstract void BindPropertyGridForEditing ( );

        public virtual bool CanEdit ( out string message )
        {
            message = "";
            return true;
        }

        protected DataView ExecuteMultiEditSelectStoredProcedure ( string multiEditSelectStoredProcedureName )
        {
            return new DataView ( DALUtils.Procs.GetDataTable ( CoreUtils.GlobalUserInfo.ConnectionInfo,
                multiEditSelectStoredProcedureName,
                "@SessionID", _SessionID ) );
        }

        public virtual bool IsValid ( out string message )
        {
            return CanEdit ( out message );
        }

        /// <summary>
        /// The result must contain ID, ToDesc and FromDesc columns, because their column settings
        /// are applied right after binding.
        /// </summary>
        public virtual void PopulateSegmentsView ( DataGridView dataGridView )
        {
            dataGridView.DataSource = LoadBindingSource ( );
            dataGridView.Columns["ID"].Visible = false;
            dataGridView.Columns["ToDesc"].HeaderText = "To";
            dataGridView.Columns["FromDesc"].HeaderText = "From";
        }

        public abstract void PreloadMultiEditValues ( );

        protected void Save ( string multiEditUpdateProcedureName, object[] parms )
        {
            DALUtils.Procs.ExecuteNonQuery ( CoreUtils.GlobalUserInfo.ConnectionInfo,
                multiEditUpdateProcedureName, parms );
        }

        public abstract bool Save ( );

        public virtual void UnBindPropertyGridEvents ( ) { }

        #endregion

        #region INotifyPropertyChanged event

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DataChanged is set even when no handler is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged ( string propertyName )
        {
            PropertyChanged?.Invoke ( this, new PropertyChangedEventArgs ( propertyName ) );
            _DataChanged = true;
        }

        #endregion

        #region Events

        public event ScheduledMaintenaceDeletedEventHandler ScheduledMaintenanceDeleted;

        protected virtual void OnScheduledMaintenanceDeleted ( )
        {
            ScheduledMaintenaceDeletedEventHandler handler = ScheduledMaintenanceDeleted;
            handler?.Invoke ( this, null );
        }

        public delegate void ScheduledMaintenaceDeletedEventHandler ( object sender, EventArgs e );

        #endregion

        protected abstract BindingSource LoadBindingSource ( );
    }
}
