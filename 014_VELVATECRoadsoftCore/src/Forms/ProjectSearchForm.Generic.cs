/*
 * Lets the user pick a project from a filterable grid and hands the chosen entity to callbacks
 * supplied by the caller. The constructor stores the template entity, the project collection, the
 * mode and three callbacks, then adds a lazily built layout whose getters create the search
 * control, the grid and the buttons on first access. The search control and the grid are given the
 * same criteria applicator instance. The mode decides which buttons are visible and sets the title
 * and icon. Button clicks and the grid's edit request run OpenProject, CheckAndEditRelatedShapes,
 * ViewProjectFeaturesOnMap or DeleteProject, and each of these reads the grid's selected item and
 * casts it to IDatabaseEntity.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.ExceptionHandling.WinForms;
using VELVATEC.Roadsoft.Core.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared.Forms;

namespace VELVATEC.Roadsoft.Core.Forms
{
   /// <summary>
   /// TProject needs a parameterless constructor, and every selected item is cast to
   /// IDatabaseEntity at runtime, so an item type that does not implement it throws
   /// InvalidCastException when an action runs.
   /// </summary>
   public sealed class ProjectSearchForm<TProject> : ProjectSearchForm
      where TProject : new()
   {
      private readonly Action<IDatabaseEntity> _EditProjectDetails;
      private readonly ObservableCollection<TProject> _Entities;
      /// <summary>
      /// Passed only to the search-and-filter control, together with the entities.
      /// </summary>
      private readonly TProject _Entity;
      private readonly Mode _Mode;
      private readonly Action<IDatabaseEntity> _SelectAndDisplayShapes;
      private readonly Action<IDatabaseEntity> _UpdateAssociationsToCurrentSelection;
      private FlowLayoutPanel _BottomLeftButtons; //! Backing field for BottomLeftButtons.
      private FlowLayoutPanel _BottomRightButtons; //! Backing field for BottomRightButtons.
      private EntityCriteriaApplicator<Property> _CriteriaApplicator;
      private EntityCriteriaDisplayGrid<TProject> _DisplayGrid;
      private Button _EditRelatedShapesButton; //! Backing field for EditRelatedShapesButton.
      private TableLayoutPanel _MainPanel; //! Backing field for MainPanel.
      private Button _OpenEditButton; //! Backing field for OpenEditButton.
      private EntityCriteriaSearchAndFilterControl _SearchAndFilterControl;
      private Button _ViewOnMapButton; //! Backing field for ViewOnMapButton.
      private Button _DeleteButton;

      /// <summary>
      /// Which callback is invoked depends on the action. The map action calls
      /// selectAndDisplayShapes, Open/Edit calls editProjectDetails after it, and the
      /// related-assets action calls updateAssociationsToCurrentSelection and then closes the form.
      /// </summary>
      public ProjectSearchForm(TProject entity, ObservableCollection<TProject> entities, Mode mode, Action<IDatabaseEntity> selectAndDisplayShapes, Action<IDatabaseEntity> editProjectDetails, Action<IDatabaseEntity> updateAssociationsToCurrentSelection)
      {
         StartPosition = FormStartPosition.CenterParent;
         _Entity = entity;
         _Entities = entities;
         _Mode = mode;
         _SelectAndDisplayShapes = selectAndDisplayShapes;
         _EditProjectDetails = editProjectDetails;
         _UpdateAssociationsToCurrentSelection = updateAssociationsToCurrentSelection;
         HelpButton = true;
         Size = new System.Drawing.Size(1200, 600);
         Dock = DockStyle.Fill;
         MinimizeBox = false;
         // Reading MainPanel builds the whole lazy chain, so every button already sits in its
         // panel before the switch below changes its visibility.
         Controls.Add(MainPanel);
         // In EditShapeAssociations mode, Open/Edit and View On Map are hidden, leaving Edit
         // Project Related Assets and Delete Project. Reports keeps all four buttons and the
         // default title and icon. Any other value throws from the constructor.
         switch (mode)
         {
            case Mode.OpenEdit:
               EditRelatedShapesButton.Visible = false;
               Icon = Properties.Resources.vector_icon;
               Text = "Select Project";
               break;
            case Mode.EditShapeAssociations:
               OpenEditButton.Visible = false;
               ViewOnMapButton.Visible = false;
               Icon = Properties.Resources.chart_line_edit_icon;
               Text = "Select Project to Edit Project Shape Selection";
               break;
            case Mode.Reports:
               //everything doesn't change
               break;
            default:
               throw new ArgumentOutOfRangeException("mode", mode, null);
         }


      }

      /// <summary>
      /// Sits under the filter column and holds only View On Map.
      /// </summary>
      private FlowLayoutPanel BottomLeftButtons
      {
         get
         {
            return _BottomLeftButtons ??
                (_BottomLeftButtons = new FlowLayoutPanel
                {
                   Dock = DockStyle.Fill,
                   Controls = {ViewOnMapButton},
                   AutoSizeMode = AutoSizeMode.GrowAndShrink,
                   AutoSize = true
                });
         }
      }

      /// <summary>
      /// Because the flow is right to left, Open/Edit appears rightmost, with Edit Related Assets
      /// and then Delete to its left.
      /// </summary>
      private FlowLayoutPanel BottomRightButtons
      {
         get
         {
            return _BottomRightButtons ??
                (_BottomRightButtons = new FlowLayoutPanel
                {
                   FlowDirection = FlowDirection.RightToLeft,
                   Controls = {OpenEditButton, EditRelatedShapesButton,DeleteButton},
                   Dock = DockStyle.Fill,
                   AutoSizeMode = AutoSizeMode.GrowAndShrink,
                   AutoSize = true
                });
         }
      }

      /// <summary>
      /// Created once, so the grid and the search control receive the same instance.
      /// </summary>
      private EntityCriteriaApplicator<Property> CriteriaApplicator
      {
         get
         {
            if (_CriteriaApplicator == null)
            {
               _CriteriaApplicator = new EntityCriteriaApplicator<Property>();
            }
            return _CriteriaApplicator;
         }
      }

      private EntityCriteriaDisplayGrid<TProject> DisplayGrid
      {
         get
         {
            if (_DisplayGrid == null)
            {
               _DisplayGrid = new EntityCriteriaDisplayGrid<TProject>(_Entities, CriteriaApplicator)
               {
                  Dock = DockStyle.Fill
               };
               // Unlike the button handlers, this route into OpenProject has no try/catch around
               // it.
               _DisplayGrid.EditSelectionRequested += (sender, args) => OpenProject();
            }
            return _DisplayGrid;
         }
      }

      private Button EditRelatedShapesButton
      {
         get
         {
            if (_EditRelatedShapesButton == null)
            {
               _EditRelatedShapesButton = new Button
               {
                  TextImageRelation = TextImageRelation.ImageBeforeText,
                  Text = "Edit Project Related Assets",
                  AutoSizeMode = AutoSizeMode.GrowAndShrink,
                  AutoSize = true,
                  Image = Shared.Properties.Resources.accept
               };
               // Exceptions are shown through DisplayException instead of escaping the click
               // event.
               _EditRelatedShapesButton.Click += (sender, args) =>
               {
                  try
                  {
                     CheckAndEditRelatedShapes();
                  }
                  catch (Exception ex)
                  {
                     ex.DisplayException();
                  }
               };
            }
            return _EditRelatedShapesButton;
         }
      }

      private TableLayoutPanel MainPanel
      {
         get
         {
            // A 2x2 table in which Add takes the control, then the column, then the row. Columns
            // split 25/75 percent, so at the 1200 px form size the filters get roughly 300 px and
            // the grid roughly 900 px. Row 0 takes the full remaining height, and row 1 auto-sizes
            // to the button panels.
            return _MainPanel ??
                (_MainPanel =
                   new TableLayoutPanel
                   {
                      Dock = DockStyle.Fill,
                      ColumnStyles = {new ColumnStyle(SizeType.Percent, 25), new ColumnStyle(SizeType.Percent, 75)},
                      RowStyles = {new RowStyle(SizeType.Percent, 100), new RowStyle(SizeType.AutoSize)},
                      Controls =
                      {{SearchAndFilterControl, 0, 0}, {BottomLeftButtons, 0, 1}, {DisplayGrid, 1, 0}, {BottomRightButtons, 1, 1}},
                      AutoSize = true
                   });
         }
      }

      private Button DeleteButton
      {
         get
         {
            if (_DeleteButton == null)
            {
               _DeleteButton = new Button
                  {
                     TextImageRelation = TextImageRelation.ImageBeforeText,
                     Text = "Delete Project",
                     AutoSizeMode = AutoSizeMode.GrowAndShrink,
                     AutoSize = true,
                     Image = Shared.Properties.Resources.delete
                  };
               _DeleteButton.Click += (sender, args) =>
                  {
                     try
                     {
                        // Reads the field rather than the getter, which works because MainPanel
                        // already created the grid in the constructor. With no selection the click
                        // does nothing and shows no message.
                        if (_DisplayGrid.SelectedItem != null)
                        {
                           if (DialogResult.Yes == MessageBox.Show("Are you sure you want to delete this project?", "Delete Project?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                           {
                              DeleteProject();
                           }
                        }

                     }
                     catch (Exception ex)
                     {
                        ex.DisplayException();
                     }
                  };
            }
            return _DeleteButton;
         }
      }

      /// <summary>
      /// The database delete runs first. If it throws, the item stays in the collection and the
      /// click handler's catch shows the error. The item is then removed from the shared collection
      /// and the criteria are reapplied so the grid refreshes. Both later steps rely on
      /// SelectedItem still being the same item.
      /// </summary>
      private void DeleteProject()
      {
         ((IDatabaseEntity)_DisplayGrid.SelectedItem).Delete();
         _Entities.Remove(_DisplayGrid.SelectedItem);
         _DisplayGrid.ApplyCriteriaBuilder();
      }

      private Button OpenEditButton
      {
         get
         {
            if (_OpenEditButton == null)
            {
               _OpenEditButton = new Button
               {
                  TextImageRelation = TextImageRelation.ImageBeforeText,
                  Text = "Open/Edit",
                  AutoSizeMode = AutoSizeMode.GrowAndShrink,
                  AutoSize = true,
                  Image = Shared.Properties.Resources.accept
               };
               _OpenEditButton.Click += (sender, args) =>
               {
                  try
                  {
                     OpenProject();
                  }
                  catch (Exception ex)
                  {
                     ex.DisplayException();
                  }
               };
            }
            return _OpenEditButton;
         }
      }

      private EntityCriteriaSearchAndFilterControl SearchAndFilterControl
      {
         get
         {
            if (_SearchAndFilterControl == null)
            {
               // TakeWhile with an always-true predicate yields every item, and Select casts each
               // to object. The query is deferred, so it reflects _Entities at the time the
               // control enumerates it.
               var entities = _Entities.TakeWhile(project => true).Select(d => (object)d);
               _SearchAndFilterControl = new EntityCriteriaSearchAndFilterControl(_Entity, entities, CriteriaApplicator)
               {
                  Dock = DockStyle.Fill
               };
            }
            return _SearchAndFilterControl;
         }
      }

      private Button ViewOnMapButton
      {
         get
         {
            if (_ViewOnMapButton == null)
            {
               _ViewOnMapButton =
                  new Button
                  {
                     TextImageRelation = TextImageRelation.ImageBeforeText,
                     Text = "View On Map",
                     AutoSizeMode = AutoSizeMode.GrowAndShrink,
                     AutoSize = true,
                     Image = Shared.Properties.Resources.Zoom_to_Selection
                  };
               // No try/catch here, because ViewProjectFeaturesOnMap catches its own exceptions.
               _ViewOnMapButton.Click += (sender, args) => ViewProjectFeaturesOnMap();
            }
            return _ViewOnMapButton;
         }
      }

      /// <summary>
      /// With no selection it shows a prompt and returns. Answering No leaves the form open, while
      /// Yes runs the association callback and then closes the form.
      /// </summary>
      private void CheckAndEditRelatedShapes()
      {
         if (DisplayGrid.SelectedItem == null)
         {
            MessageBox.Show("No project is selected, please select a project.", "Select Project", MessageBoxButtons.OK);
            return;
         }

         var confirmationMessage = "Are you sure you want to change the project using the current selected assets?" + Environment.NewLine;
         var messageBoxCaption = "Edit Related Assets";
         if (MessageBox.Show(confirmationMessage, messageBoxCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
         {
            _UpdateAssociationsToCurrentSelection((IDatabaseEntity)DisplayGrid.SelectedItem);
            Close();
         }
      }

      /// <summary>
      /// Only OpenEdit mode shows shapes and then opens details. EditShapeAssociations and Reports
      /// both go through the confirm-and-update path.
      /// </summary>
      private void OpenProject()
      {
         if (_Mode == Mode.OpenEdit)
         {
            if (DisplayGrid.SelectedItem == null)
            {
               MessageBox.Show("No project is selected, please select a project.", "Select Project", MessageBoxButtons.OK);
            }
            else
            {
               // This call swallows its own exceptions, so the details callback below still runs
               // even if displaying shapes failed.
               ViewProjectFeaturesOnMap();
               _EditProjectDetails((IDatabaseEntity)DisplayGrid.SelectedItem);
            }
         }
         else
         {
            CheckAndEditRelatedShapes();
         }
      }

      /// <summary>
      /// Failures in the selection callback are caught and displayed here, so callers such as
      /// OpenProject continue normally afterwards.
      /// </summary>
      private void ViewProjectFeaturesOnMap()
      {
         try
         {
            if (DisplayGrid.SelectedItem == null)
            {
               MessageBox.Show("No project is selected, please select a project.", "Select Project", MessageBoxButtons.OK);
            }
            else
            {
               _SelectAndDisplayShapes((IDatabaseEntity)DisplayGrid.SelectedItem);
            }
         }
         catch (Exception ex)
         {
            ex.DisplayException();
         }
      }
   }
}
