/*
 * Lets the user pick a retro control group from a combo box, see the signs in that group in a grid
 * filled by a stored procedure, check or uncheck those signs, push the checked ones to the map as
 * a selection, add or remove signs, and create, edit or delete groups. The constructor fills the
 * combo box. Picking a group stores it in _RetroControlGroup and reloads _SignsInGroupDataTable,
 * and binding that table triggers the grid's DataSourceChanged handler, which hides the ID columns
 * and locks every column but the checkbox. The added IsSelected column holds the check state that
 * the menu handlers, Apply Selection and Remove all read. A group must be stored before any
 * reload, because the reload reads its ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Sign
{
   public class ControlGroupManagerForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
   {

      #region Member Variables

      /// <summary>
      /// Group whose signs are shown. It is set by the combo selection or after a group is added,
      /// and cleared after a delete, so handlers that act on a group test it for null first.
      /// </summary>
      private VELVATEC.Roadsoft.Sign.PCL.OM.RetroControlGroup _RetroControlGroup;
      /// <summary>
      /// Gives access to the current map view, its sign layer and module requests.
      /// </summary>
      private ViewManager _ViewManager;
      /// <summary>
      /// Taken once from the global user info and passed to RetroGroupSelectForm when signs are
      /// added.
      /// </summary>
      private Guid _SessionID;
      /// <summary>
      /// Rows of the current group, replaced by a new table on every reload. It stays null until a
      /// group is first picked, and the check-menu handlers test for that.
      /// </summary>
      private DataTable _SignsInGroupDataTable;

      #endregion

      #region Constructor

      public ControlGroupManagerForm( ViewManager viewManager )
      {
         InitializeComponent();

         this._GroupAddToolStripButton.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.chart_organisation_add;
         this._GroupDeleteToolStripButton.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.chart_organisation_delete;
         this._GroupEditToolStripButton.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.chart_organisation_edit;
         this._ApplySelectionButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
         this._AddButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
         this._RemoveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;

         // Grid defaults are applied before any data is bound, so the DataSourceChanged handler's
         // settings come after them.
         DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults( _SignsInGroupDataGridView );

         _ViewManager = viewManager;
         _SessionID = CoreUtils.GlobalUserInfo.SessionID;

         // No group is selected yet, so the grid stays empty until the user picks one.
         PopulateControlList();
      }

      #endregion

      #region Control Event Handlers

      void _ControlGroupSelectionComboBox_SelectedIndexChanged( object sender, EventArgs e )
      {
         // The combo box only ever receives RetroControlGroup objects from PopulateControlList,
         // which is what makes this cast hold.
         _RetroControlGroup = (RetroControlGroup)_ControlGroupSelectionComboBox.SelectedItem;
         PopulateSignsInGroupDataTable();
      }

      private void _SignsInGroupDataGridView_DataSourceChanged( object sender, EventArgs e )
      {
         // When nothing is bound there are no columns to set up.
         if( _SignsInGroupDataGridView.Columns.Count <= 0 )
            return;

         try
         {
            foreach( DataGridViewColumn column in _SignsInGroupDataGridView.Columns )
            {
               // The match is on header text, case-insensitive, so it depends on the column names
               // the stored procedure returns.
               if( column.HeaderText.Equals( "SupportID", StringComparison.OrdinalIgnoreCase ) ||
                     column.HeaderText.Equals( "ControlGroupID", StringComparison.OrdinalIgnoreCase ) ||
                     column.HeaderText.Equals( "UID", StringComparison.OrdinalIgnoreCase ) ||
                     column.HeaderText.Equals( "SignID", StringComparison.OrdinalIgnoreCase ) )
               {
                  column.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                  column.Visible = false;
               }
               if( column.HeaderText.Equals( "BlanketGroupID", StringComparison.OrdinalIgnoreCase ) ||
                     column.HeaderText.Equals( "RetroID", StringComparison.OrdinalIgnoreCase ) )
               {
                  column.Visible = false;
               }
               // Only the checkbox column stays editable. The grid as a whole is then marked
               // editable below, so user edits can reach nothing but the check state.
               if( column.Name.Equals( "selectedColumn", StringComparison.OrdinalIgnoreCase ) )
               {
                  column.ReadOnly = false;
               }
               else
               {
                  column.ReadOnly = true;
               }
            }

            // Sizing runs after the hiding, so it fits only the columns left visible.
            _SignsInGroupDataGridView.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.DisplayedCells );

            _SignsInGroupDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _SignsInGroupDataGridView.ReadOnly = false;

         }
         catch( Exception ex )
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException( ex, this );
         }
      }

      /// <summary>
      /// Writes straight to the table rows. Because the checkbox column is bound to IsSelected, the
      /// grid shows the change.
      /// </summary>
      private void _CheckAllToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _SignsInGroupDataTable == null )
            return;

         foreach( DataRow row in _SignsInGroupDataTable.Rows )
         {
            row["IsSelected"] = true;
         }
      }

      /// <summary>
      /// Works on the rows highlighted in the grid (full-row selection) and writes through the
      /// bound cell, so the value lands in IsSelected. The null test keeps it from acting when no
      /// group has been loaded.
      /// </summary>
      private void _CheckHighlightedToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _SignsInGroupDataTable == null )
            return;

         foreach( DataGridViewRow row in _SignsInGroupDataGridView.SelectedRows )
         {
            row.Cells["selectedColumn"].Value = true;
         }
      }

      private void _UnCheckAllToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _SignsInGroupDataTable == null )
            return;

         foreach( DataRow row in _SignsInGroupDataTable.Rows )
         {
            row["IsSelected"] = false;
         }
      }

      private void _UnCheckHighlightedSignsToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _SignsInGroupDataTable == null )
            return;

         foreach( DataGridViewRow row in _SignsInGroupDataGridView.SelectedRows )
         {
            row.Cells["selectedColumn"].Value = false;
         }
      }

      private void _SignsInGroupDataGridView_MouseClick( object sender, MouseEventArgs e )
      {
         // Only a right-click opens the check menu, which is shown at the cursor's screen
         // position.
         if( e.Button != MouseButtons.Right )
            return;

         _CheckContextMenuStrip.Show( Cursor.Position );
      }

      private void _SignsInGroupDataGridView_CellContentDoubleClick( object sender, DataGridViewCellEventArgs e )
      {
         // The bounds check against the table's row count skips header clicks (row -1) and stale
         // indexes.
         if( _SignsInGroupDataTable != null && e.RowIndex >= 0 && e.RowIndex < _SignsInGroupDataTable.Rows.Count )
         {
            // DataBoundItem returns the table row behind the grid row, so SupportID comes from the
            // right record even if the grid order differs from the table. The value is parsed from
            // its string form.
            VELVATEC.Roadsoft.Sign.PCL.OM.Support support = new PCL.OM.Support( int.Parse( ((DataRowView)_SignsInGroupDataGridView.Rows[e.RowIndex].DataBoundItem).Row["SupportID"].ToString() ) );
            VELVATEC.Roadsoft.Core.ModuleInfo motInfo = new VELVATEC.Roadsoft.Core.ModuleInfo( support.ID, support.PRNo );

            // If the active layer is not the sign layer, the Support is built but nothing is
            // selected and no module is requested.
            if( _ViewManager.CurrentView.ActiveLayer.RSLayerType == DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sign )
            {
               ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.ActiveLayer).ClearSelections();
               ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.ActiveLayer).SelectShape( support.UID );
               _ViewManager.RequestModule( this, DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign, motInfo );
            }
         }
      }

      /// <summary>
      /// Gathers the distinct UIDs of checked rows. For example, three checked rows with UIDs 5, 5
      /// and 9 give the list [5, 9]. Nothing is done when no group has been loaded.
      /// </summary>
      private void _ApplySelectionToMap_Click( object sender, EventArgs e )
      {
         if( _SignsInGroupDataTable != null )
         {
            List<int> sUIDs = new List<int>();

            foreach( DataRow row in _SignsInGroupDataTable.Rows )
            {
               // The cast holds for loaded rows because the reload sets IsSelected to true on
               // every row.
               if( (bool)row["IsSelected"] )
               {
                  int sUID = Int32.Parse( row["UID"].ToString() );

                  if( !sUIDs.Contains( sUID ) )
                  {
                     sUIDs.Add( sUID );
                  }
               }
            }

            // The shapes are selected and the view zoomed only when at least one UID was found.
            // Otherwise the user is told to check signs.
            if( sUIDs.Count > 0 )
            {
               ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sign]).SelectShapes( sUIDs, true );
               ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sign]).ZoomToSelection( 50 );
            }
            else
            {
               MessageBox.Show( this, "Please select Sign(s) to Apply to the Map.", "Select Sign", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
         }
      }

      /// <summary>
      /// Opens the filter builder on the sign layer, then reads that layer's selection once the
      /// call returns. At least one selected UID is needed before the group selection dialog opens.
      /// </summary>
      private void _fromCriteriaToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _RetroControlGroup == null )
         {
            MessageBox.Show( this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information );
            return;
         }

         BuiltinMapLayer layer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sign];
         _ViewManager.ShowFilterBuilder( layer );

         if( layer.SelectedUIDs.Count() == 0 )
         {
            MessageBox.Show( this, "You must have at least one Sign selected on the map.", "Add Signs to Group", MessageBoxButtons.OK, MessageBoxIcon.Stop );
            return;
         }

         // The grid reloads only if the dialog returns OK, so a cancel leaves the current rows
         // unchanged.
         using( RetroGroupSelectForm form = new RetroGroupSelectForm( _RetroControlGroup, _SessionID, VELVATEC.Roadsoft.Sign.PCL.OM.RetroGroupType.Sign ) )
         {
            if( form.ShowDialog( this ) == DialogResult.OK )
               PopulateSignsInGroupDataTable();
         }
      }

      private void _RemoveToolStripButton_Click( object sender, EventArgs e )
      {
         if( _RetroControlGroup == null )
         {
            MessageBox.Show( this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information );
            return;
         }

         // Answering No cancels before any row is touched.
         if( MessageBox.Show( "Remove the checked signs from Group?", "Remove Signs?", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
            return;

         // Each checked row is removed in its own transaction through
         // RemoveSelectedSignsFromGroup. The table is read here but not changed, and the reload
         // that follows replaces it and updates the count label.
         foreach( DataRow row in _SignsInGroupDataTable.Rows )
         {
            if( (bool)row["IsSelected"] )
            {
               int retroID = (int)row["RetroID"];
               RemoveSelectedSignsFromGroup( retroID );
            }
         }

         PopulateSignsInGroupDataTable();
      }

      private void _GenerateWOToolStripButton_Click( object sender, EventArgs e )
      {
         try
         {
            if( _RetroControlGroup == null )
            {
               MessageBox.Show( this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information );
               return;
            }

            throw new NotImplementedException( "Generate Sign Work Orders not implemented!" );
         }
         catch( Exception ex )
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException( ex, this );
         }
      }

      /// <summary>
      /// Same flow as adding from criteria, but it uses whatever is already selected on the map's
      /// sign layer, with no filter builder.
      /// </summary>
      private void fromSelectionToolStripMenuItem_Click( object sender, EventArgs e )
      {
         if( _RetroControlGroup == null )
         {
            MessageBox.Show( this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information );
            return;
         }

         BuiltinMapLayer layer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sign];

         if( layer.SelectedUIDs.Count() == 0 )
         {
            MessageBox.Show( this, "You must have at least one Sign selected on the map.", "Add Signs to Group", MessageBoxButtons.OK, MessageBoxIcon.Stop );
            return;
         }

         using( RetroGroupSelectForm form = new RetroGroupSelectForm( _RetroControlGroup, _SessionID, VELVATEC.Roadsoft.Sign.PCL.OM.RetroGroupType.Sign ) )
         {
            if( form.ShowDialog( this ) == DialogResult.OK )
               PopulateSignsInGroupDataTable();
         }
      }

      private void _AddButton_Click( object sender, EventArgs e )
      {
         // Offers the From Criteria and From Selection menu items at the cursor.
         _AddSignsContextMenuStrip.Show( Cursor.Position );
      }


      private void _GroupEditToolStripButton_Click( object sender, EventArgs e )
      {
         if( _RetroControlGroup == null )
         {
            MessageBox.Show( this, "Please select a Group to edit.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information );
            return;
         }

         // BeginEdit is called before the modal edit form opens. The list is then rebuilt so a
         // changed description shows in the combo box.
         _RetroControlGroup.BeginEdit();
         RetroGroupForm form = new RetroGroupForm( RetroGroupFormLoad.ControlEdit, _RetroControlGroup );
         form.ShowDialog();

         _ControlGroupSelectionComboBox.SelectedText = _RetroControlGroup.Description;
         PopulateControlList();
      }

      private void _GroupAddToolStripButton_Click( object sender, EventArgs e )
      {
         using( RetroGroupForm form = new RetroGroupForm( RetroGroupFormLoad.ControlAdd ) )
         {
            // Only an OK result that also returns a group leads to any change.
            if( form.ShowDialog( this ) == DialogResult.OK && form.ControlGroup != null )
            {
               _RetroControlGroup = form.ControlGroup;
               PopulateControlList();
               // The rebuilt list is searched by ID rather than by reference. Setting SelectedItem
               // then fires the selection handler, which stores the list's instance and loads its
               // signs.
               RetroControlGroup addedGroup = _ControlGroupSelectionComboBox.Items.Cast<RetroControlGroup>().FirstOrDefault( g => g.ID == _RetroControlGroup.ID );
               if( addedGroup != null )
                  _ControlGroupSelectionComboBox.SelectedItem = addedGroup;
            }
         }
      }

      private void _GroupDeleteToolStripButton_Click( object sender, EventArgs e )
      {

         // An ID of 0 or less counts as no usable group, which matches the filter in
         // PopulateControlList.
         if( _RetroControlGroup != null && _RetroControlGroup.ID > 0 )
         {
            // A group reported as in use is refused before the user is even asked to confirm.
            if( _RetroControlGroup.IsGroupUsed() )
            {
               MessageBox.Show( "This Retro Control Group is currently in use and unable to be deleted.", "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning );
               return;
            }

            if( MessageBox.Show( this, "Delete the selected Retro Control Group:\n\n" + _RetroControlGroup.Description, "Delete Control Group?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.Yes )
            {
               // The field is cleared and the list rebuilt only when Delete reports success.
               if( _RetroControlGroup.Delete() )
               {
                  _RetroControlGroup = null;
                  PopulateControlList();
               }
            }
         }
         else
         {
            MessageBox.Show( this, "Select a Control group to delete.", "Delete Control Group", MessageBoxButtons.OK, MessageBoxIcon.Warning );
         }
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Calls SIGN_RemoveSignFromControlGroup with the given RetroID inside a transaction. A
      /// SqlException is shown to the user, while other exceptions pass on to the caller.
      /// </summary>
      private void RemoveSelectedSignsFromGroup( int retroID )
      {
         try
         {
            DALRINOR.Common.DB.PCL.DALBase.ExecuteDbTransaction( ( transaction ) =>
            {
               VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery( transaction, "SIGN_RemoveSignFromControlGroup",
                   "@RetroID", retroID );
            }, CoreUtils.GlobalUserInfo.ConnectionInfo );
         }
         catch( System.Data.SqlClient.SqlException ex )
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException( ex, this );
         }
      }

      private void PopulateSignsInGroupDataTable()
      {
         DALRINOR.Common.DB.PCL.DALBase.ExecuteDbTransaction( ( transaction ) =>
         {
            using( var cmd = transaction.CreateCommand() )
            {
               cmd.CommandText = "SIGN_ListSignsGroupManager";
               cmd.CommandType = CommandType.StoredProcedure;

               cmd.AddParameterWithValue( "@GroupID", _RetroControlGroup.ID );
               cmd.AddParameterWithValue( "@IsBlanket", 0 );

               _SignsInGroupDataTable = new System.Data.DataTable();
               _SignsInGroupDataTable.Load( cmd.ExecuteReader() );
            }

            // The column is added after Load, so it never comes from the database. The checkbox
            // column's DataPropertyName binds to it.
            _SignsInGroupDataTable.Columns.Add( "IsSelected", typeof( bool ) );
            foreach( DataRow row in _SignsInGroupDataTable.Rows )
            {
               row["IsSelected"] = true;
            }

            // Keying on SignID requires unique, non-null SignID values in the result, or setting
            // the key throws.
            _SignsInGroupDataTable.PrimaryKey = new DataColumn[] { _SignsInGroupDataTable.Columns["SignID"] };

         }, CoreUtils.GlobalUserInfo.ConnectionInfo );

         // Binding happens after the transaction completes and fires the DataSourceChanged setup.
         // For example, 12 rows give the label "12 Signs in Group".
         _SignsInGroupDataGridView.DataSource = _SignsInGroupDataTable;
         _NumberOfSignsLabel.Text = _SignsInGroupDataTable.Rows.Count.ToString() + " Signs in Group";
      }


      /// <summary>
      /// Clears and refills the combo box from GetRetroControlGroups, listing only groups with an
      /// ID above 0 and showing each by Description.
      /// </summary>
      private void PopulateControlList()
      {
         _ControlGroupSelectionComboBox.Items.Clear();
         _ControlGroupSelectionComboBox.DisplayMember = "Description";
         _ControlGroupSelectionComboBox.ValueMember = "ID";

         foreach( RetroControlGroup controlGroup in RetroControlGroup.GetRetroControlGroups() )
         {
            if( controlGroup.ID > 0 )
               _ControlGroupSelectionComboBox.Items.Add( controlGroup );
         }
      }


      #endregion

      #region Control Layout

      /// <summary>
      /// Holds the components created with this container, such as the context menus and tooltip,
      /// so Dispose can free them.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Builds the layout and wires every event. The Uncheck Highlighted Supports item runs
      /// _UnCheckHighlightedSignsToolStripMenuItem_Click, the Remove button runs
      /// _RemoveToolStripButton_Click, and the button and toolbar images are set afterwards in the
      /// constructor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlGroupManagerForm));
         this.label2 = new System.Windows.Forms.Label();
         this._GroupToolStrip = new System.Windows.Forms.ToolStrip();
         this._GroupAddToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._GroupDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._GroupEditToolStripButton = new System.Windows.Forms.ToolStripButton();
         this.label1 = new System.Windows.Forms.Label();
         this._ControlGroupSelectionComboBox = new System.Windows.Forms.ComboBox();
         this._SignsInGroupDataGridView = new System.Windows.Forms.DataGridView();
         this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
         this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._NumberOfSignsLabel = new System.Windows.Forms.Label();
         this._AddSignsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.FromCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._FromSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._ApplySelectionButton = new System.Windows.Forms.Button();
         this._AddButton = new System.Windows.Forms.Button();
         this._RemoveButton = new System.Windows.Forms.Button();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
         this._GroupToolStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._SignsInGroupDataGridView)).BeginInit();
         this._CheckContextMenuStrip.SuspendLayout();
         this._AddSignsContextMenuStrip.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label2.Location = new System.Drawing.Point(2, 37);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(94, 13);
         this.label2.TabIndex = 17;
         this.label2.Text = "Signs in Group:";
         // 
         // _GroupToolStrip
         // 
         this._GroupToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._GroupToolStrip.Dock = System.Windows.Forms.DockStyle.None;
         this._GroupToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this._GroupToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._GroupAddToolStripButton,
            this._GroupDeleteToolStripButton,
            this._GroupEditToolStripButton});
         this._GroupToolStrip.Location = new System.Drawing.Point(791, 6);
         this._GroupToolStrip.Name = "_GroupToolStrip";
         this._GroupToolStrip.Size = new System.Drawing.Size(72, 25);
         this._GroupToolStrip.TabIndex = 16;
         // 
         // _GroupAddToolStripButton
         // 
         this._GroupAddToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._GroupAddToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._GroupAddToolStripButton.Name = "_GroupAddToolStripButton";
         this._GroupAddToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._GroupAddToolStripButton.Text = "toolStripButton1";
         this._GroupAddToolStripButton.ToolTipText = "Create a new Control Group";
         this._GroupAddToolStripButton.Click += new System.EventHandler(this._GroupAddToolStripButton_Click);
         // 
         // _GroupDeleteToolStripButton
         // 
         this._GroupDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._GroupDeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._GroupDeleteToolStripButton.Name = "_GroupDeleteToolStripButton";
         this._GroupDeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._GroupDeleteToolStripButton.Text = "toolStripButton2";
         this._GroupDeleteToolStripButton.ToolTipText = "Delete the Current Control Group";
         this._GroupDeleteToolStripButton.Click += new System.EventHandler(this._GroupDeleteToolStripButton_Click);
         // 
         // _GroupEditToolStripButton
         // 
         this._GroupEditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._GroupEditToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._GroupEditToolStripButton.Name = "_GroupEditToolStripButton";
         this._GroupEditToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._GroupEditToolStripButton.Text = "toolStripButton3";
         this._GroupEditToolStripButton.ToolTipText = "Edit the current Control Group information";
         this._GroupEditToolStripButton.Click += new System.EventHandler(this._GroupEditToolStripButton_Click);
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.Location = new System.Drawing.Point(2, 9);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(89, 13);
         this.label1.TabIndex = 13;
         this.label1.Text = "Control Group:";
         // 
         // _ControlGroupSelectionComboBox
         // 
         this._ControlGroupSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._ControlGroupSelectionComboBox.FormattingEnabled = true;
         this._ControlGroupSelectionComboBox.Location = new System.Drawing.Point(91, 6);
         this._ControlGroupSelectionComboBox.Name = "_ControlGroupSelectionComboBox";
         this._ControlGroupSelectionComboBox.Size = new System.Drawing.Size(697, 21);
         this._ControlGroupSelectionComboBox.TabIndex = 12;
         this._ControlGroupSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this._ControlGroupSelectionComboBox_SelectedIndexChanged);
         // 
         // _SignsInGroupDataGridView
         // 
         this._SignsInGroupDataGridView.AllowUserToAddRows = false;
         this._SignsInGroupDataGridView.AllowUserToDeleteRows = false;
         this._SignsInGroupDataGridView.AllowUserToResizeRows = false;
         this._SignsInGroupDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this._SignsInGroupDataGridView.ColumnHeadersHeight = 21;
         this._SignsInGroupDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
         this._SignsInGroupDataGridView.Location = new System.Drawing.Point(5, 53);
         this._SignsInGroupDataGridView.Name = "_SignsInGroupDataGridView";
         this._SignsInGroupDataGridView.RowHeadersVisible = false;
         this._SignsInGroupDataGridView.RowHeadersWidth = 21;
         this._SignsInGroupDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
         this._SignsInGroupDataGridView.RowTemplate.Height = 21;
         this._SignsInGroupDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
         this._SignsInGroupDataGridView.Size = new System.Drawing.Size(858, 434);
         this._SignsInGroupDataGridView.TabIndex = 27;
         this._SignsInGroupDataGridView.DataSourceChanged += new System.EventHandler(this._SignsInGroupDataGridView_DataSourceChanged);
         this._SignsInGroupDataGridView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SignsInGroupDataGridView_CellContentDoubleClick);
         this._SignsInGroupDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SignsInGroupDataGridView_MouseClick);
         // 
         // selectedColumn
         // 
         this.selectedColumn.DataPropertyName = "IsSelected";
         this.selectedColumn.FalseValue = "false";
         this.selectedColumn.Frozen = true;
         this.selectedColumn.HeaderText = "";
         this.selectedColumn.Name = "selectedColumn";
         this.selectedColumn.TrueValue = "true";
         this.selectedColumn.Width = 20;
         // 
         // _CheckContextMenuStrip
         // 
         this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
         this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
         this._CheckContextMenuStrip.Size = new System.Drawing.Size(239, 98);
         // 
         // _CheckAllToolStripMenuItem
         // 
         this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
         this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
         this._CheckAllToolStripMenuItem.Text = "Check All";
         this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
         // 
         // _UnCheckAllToolStripMenuItem
         // 
         this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
         this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
         this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
         this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(235, 6);
         // 
         // _CheckHighlightedToolStripMenuItem
         // 
         this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
         this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
         this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Supports";
         this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
         // 
         // _UnCheckHighlightedSupportsToolStripMenuItem
         // 
         this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
         this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
         this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Supports";
         this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignsToolStripMenuItem_Click);
         // 
         // _NumberOfSignsLabel
         // 
         this._NumberOfSignsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this._NumberOfSignsLabel.AutoSize = true;
         this._NumberOfSignsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this._NumberOfSignsLabel.Location = new System.Drawing.Point(2, 490);
         this._NumberOfSignsLabel.Name = "_NumberOfSignsLabel";
         this._NumberOfSignsLabel.Size = new System.Drawing.Size(101, 13);
         this._NumberOfSignsLabel.TabIndex = 29;
         this._NumberOfSignsLabel.Text = "0 Signs in Group";
         // 
         // _AddSignsContextMenuStrip
         // 
         this._AddSignsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FromCriteriaToolStripMenuItem,
            this._FromSelectionToolStripMenuItem});
         this._AddSignsContextMenuStrip.Name = "_CheckContextMenuStrip";
         this._AddSignsContextMenuStrip.Size = new System.Drawing.Size(154, 48);
         // 
         // FromCriteriaToolStripMenuItem
         // 
         this.FromCriteriaToolStripMenuItem.Name = "FromCriteriaToolStripMenuItem";
         this.FromCriteriaToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
         this.FromCriteriaToolStripMenuItem.Text = "From Criteria";
         this.FromCriteriaToolStripMenuItem.Click += new System.EventHandler(this._fromCriteriaToolStripMenuItem_Click);
         // 
         // _FromSelectionToolStripMenuItem
         // 
         this._FromSelectionToolStripMenuItem.Name = "_FromSelectionToolStripMenuItem";
         this._FromSelectionToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
         this._FromSelectionToolStripMenuItem.Text = "From Selection";
         this._FromSelectionToolStripMenuItem.Click += new System.EventHandler(this.fromSelectionToolStripMenuItem_Click);
         // 
         // _ApplySelectionButton
         // 
         this._ApplySelectionButton.AutoSize = true;
         this._ApplySelectionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._ApplySelectionButton.Location = new System.Drawing.Point(196, 3);
         this._ApplySelectionButton.Name = "_ApplySelectionButton";
         this._ApplySelectionButton.Size = new System.Drawing.Size(106, 25);
         this._ApplySelectionButton.TabIndex = 33;
         this._ApplySelectionButton.Text = "Apply Selection";
         this._ApplySelectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._ToolTip.SetToolTip(this._ApplySelectionButton, "Apply checked signs as a selection on the map");
         this._ApplySelectionButton.UseVisualStyleBackColor = true;
         this._ApplySelectionButton.Click += new System.EventHandler(this._ApplySelectionToMap_Click);
         // 
         // _AddButton
         // 
         this._AddButton.AutoSize = true;
         this._AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._AddButton.Location = new System.Drawing.Point(308, 3);
         this._AddButton.Name = "_AddButton";
         this._AddButton.Size = new System.Drawing.Size(81, 25);
         this._AddButton.TabIndex = 32;
         this._AddButton.Text = "Add Signs";
         this._AddButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._ToolTip.SetToolTip(this._AddButton, "Add additional signs to the Group");
         this._AddButton.UseVisualStyleBackColor = true;
         this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
         // 
         // _RemoveButton
         // 
         this._RemoveButton.AutoSize = true;
         this._RemoveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._RemoveButton.Location = new System.Drawing.Point(395, 3);
         this._RemoveButton.Name = "_RemoveButton";
         this._RemoveButton.Size = new System.Drawing.Size(73, 25);
         this._RemoveButton.TabIndex = 31;
         this._RemoveButton.Text = "Remove";
         this._RemoveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._RemoveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._ToolTip.SetToolTip(this._RemoveButton, "Remove checked signs from the Group");
         this._RemoveButton.UseVisualStyleBackColor = true;
         this._RemoveButton.Click += new System.EventHandler(this._RemoveToolStripButton_Click);
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.flowLayoutPanel1.Controls.Add(this._RemoveButton);
         this.flowLayoutPanel1.Controls.Add(this._AddButton);
         this.flowLayoutPanel1.Controls.Add(this._ApplySelectionButton);
         this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
         this.flowLayoutPanel1.Location = new System.Drawing.Point(392, 493);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         this.flowLayoutPanel1.Size = new System.Drawing.Size(471, 31);
         this.flowLayoutPanel1.TabIndex = 14;
         this.flowLayoutPanel1.TabStop = true;
         // 
         // ControlGroupManagerForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(870, 529);
         this.Controls.Add(this._NumberOfSignsLabel);
         this.Controls.Add(this._SignsInGroupDataGridView);
         this.Controls.Add(this.label2);
         this.Controls.Add(this._GroupToolStrip);
         this.Controls.Add(this.flowLayoutPanel1);
         this.Controls.Add(this.label1);
         this.Controls.Add(this._ControlGroupSelectionComboBox);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "ControlGroupManagerForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Retro Control Group Manager";
         this._GroupToolStrip.ResumeLayout(false);
         this._GroupToolStrip.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._SignsInGroupDataGridView)).EndInit();
         this._CheckContextMenuStrip.ResumeLayout(false);
         this._AddSignsContextMenuStrip.ResumeLayout(false);
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.ToolStrip _GroupToolStrip;
      private System.Windows.Forms.ToolStripButton _GroupAddToolStripButton;
      private System.Windows.Forms.ToolStripButton _GroupDeleteToolStripButton;
      private System.Windows.Forms.ToolStripButton _GroupEditToolStripButton;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.ComboBox _ControlGroupSelectionComboBox;
      private System.Windows.Forms.DataGridView _SignsInGroupDataGridView;
      /// <summary>
      /// Checkbox column bound to IsSelected. Its name "selectedColumn" is what the
      /// DataSourceChanged handler and the highlighted-row handlers look up.
      /// </summary>
      private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
      private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
      private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
      private System.Windows.Forms.Label _NumberOfSignsLabel;
      private System.Windows.Forms.ContextMenuStrip _AddSignsContextMenuStrip;
      /// <summary>
      /// Runs _fromCriteriaToolStripMenuItem_Click, which opens the filter builder before adding
      /// signs.
      /// </summary>
      private System.Windows.Forms.ToolStripMenuItem FromCriteriaToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem _FromSelectionToolStripMenuItem;
      private System.Windows.Forms.Button _ApplySelectionButton;
      private System.Windows.Forms.Button _AddButton;
      private System.Windows.Forms.Button _RemoveButton;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private System.Windows.Forms.ToolTip _ToolTip;

      #endregion
   }
}
