/*
 * Dialog for editing the field maps that pair one entity type's properties with another's. The
 * constructor gathers mappable properties for both entities and copies the existing maps into an
 * observable collection that backs the grid. Controls are created lazily by their property getters
 * the first time the main panel is built. Once the form is shown, choosing a source property
 * filters the target list, and Add and Remove edit the collection and rebind the grid. Save
 * replaces every stored map whose receiver is the target entity's main table or custom-fields
 * table with the collection's contents.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

#endregion

namespace VELVATEC.Roadsoft.Core
{
    public class TypeToTypePropertyMapForm : RSLDCBaseForm
    {
        /// <summary>
        /// Besides supplying the mappable property lists, the two entities provide their type
        /// display names for the labels and grid headers and their entity sets for the maps and for
        /// Save.
        /// </summary>
        private readonly IDatabaseEntity _MapFromObject;
        private readonly IDatabaseEntity _MapToObject;
        private TableLayoutPanel _MainPanel;
        private Button _RemoveMappingButton;
        private Button _AddMappingButton;
        private DataGridView _MappingDataGridView;
        /// <summary>
        /// This empty collection is replaced in the constructor; the field holds the working set of
        /// maps that Save writes and TypePropertyMaps exposes.
        /// </summary>
        private readonly ObservableCollection<TypeToTypePropertyMap> _DataGridViewSource =
            new ObservableCollection<TypeToTypePropertyMap>();

        private readonly IEnumerable<PropertyDefinitionWrapper> _FromMappings;
        private readonly IEnumerable<PropertyDefinitionWrapper> _ToMappings;
        private ListBox _FromListBox;
        private Label _ToListBoxLabel;
        private Label _FromListBoxLabel;
        private ListBox _ToListBox;
        private FlowLayoutPanel _ExitButtonPanel;
        private Button _OkButton;
        private Button _CancelButton;

        public TypeToTypePropertyMapForm(IDatabaseEntity mapFromObject,
                                    IEnumerable<TypeToTypePropertyMap> mappings,
                                    IDatabaseEntity mapToObject)
        {
            _MapFromObject = mapFromObject;
            _MapToObject = mapToObject;
            Icon = Properties.Resources.ImportToDatabase_32x32_icon;
            Size = new Size(900, 700);
            Text = "Field Map";
            _FromMappings = mapFromObject.BuildMappablePropertyList();
            _ToMappings = mapToObject.BuildMappablePropertyList();
            Shown += TypeToTypePropertyMapForm_Shown;
            // This must run before the main panel is built on the next line, because the grid
            // binds to this field when the panel first creates it; in the other order the grid
            // would bind to the empty initial collection.
            _DataGridViewSource = new ObservableCollection<TypeToTypePropertyMap>(mappings);
            Controls.Add(MainPanel);
        }

        /// <summary>
        /// Like the other control getters, it builds its control once on first access and returns
        /// the cached one afterwards; building the panel here also creates every child control
        /// through their getters.
        /// </summary>
        private TableLayoutPanel MainPanel
        {
            get
            {
                if (_MainPanel == null)
                {
                    // Add(control, column, row) lays out four columns (30%, 30%, auto-sized, 40%)
                    // and three rows (a 45-pixel label row, a fill row and a 45-pixel button row):
                    // labels sit over the two lists, the Add button sits between the target list
                    // and the grid, Remove sits above the grid, and the exit buttons take the
                    // bottom row.
                    _MainPanel = new TableLayoutPanel
                                     {
                                         Dock = DockStyle.Fill,
                                         Controls = { { FromListBoxLabel, 0, 0 },
                                                      { FromListBox, 0, 1 },
                                                      { ToListBoxLabel, 1, 0 },
                                                      { ToListBox, 1, 1 },
                                                      { AddMappingButton, 2, 1 },
                                                      { MappingDataGridView, 3, 1 },
                                                      { RemoveMappingButton, 3, 0 },
                                                      { ExitButtonPanel, 0, 2 } },
                                         RowStyles = { new RowStyle(SizeType.Absolute, 45.0f),
                                                       new RowStyle(SizeType.Percent, 100.0f),
                                                       new RowStyle(SizeType.Absolute, 45.0f) },
                                         ColumnStyles = { new ColumnStyle(SizeType.Percent, 30.0f),
                                                          new ColumnStyle(SizeType.Percent, 30.0f),
                                                          new ColumnStyle(SizeType.AutoSize),
                                                          new ColumnStyle(SizeType.Percent, 40.0f)}
                                         };
                    // Spans all four columns so that the right-docked exit panel sits at the
                    // form's right edge.
                    _MainPanel.SetColumnSpan(ExitButtonPanel, 4);
                    
                }
                return _MainPanel;
            }
        }


        private Button RemoveMappingButton
        {
            get
            {
                if (_RemoveMappingButton == null)
                {
                    _RemoveMappingButton = new Button
                                               {
                                                   Dock = DockStyle.Fill,
                                                   Text = "Remove Mapping",
                                                       Image = Roadsoft.Shared.Properties.Resources.delete,
                                                       TextImageRelation = TextImageRelation.ImageBeforeText
                                               };
                    _RemoveMappingButton.Click += _RemoveMappingButton_Click;
                }
                return _RemoveMappingButton;
            }
        }

        private void _RemoveMappingButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (MappingDataGridView.SelectedRows.Count > 0)
                {
                    // MultiSelect is off, so at most one row is selected; its bound item is the
                    // same object as in the working collection because the grid's copies are built
                    // from that collection, so Remove matches it by reference.
                    var fromDbField = (TypeToTypePropertyMap)MappingDataGridView.SelectedRows[0].DataBoundItem;
                    _DataGridViewSource.Remove(fromDbField);
                    // A fresh copy is bound because the grid does not pick up changes to the
                    // collection it was given; rebinding redraws it from the current working set.
                    MappingDataGridView.DataSource = new ObservableCollection<TypeToTypePropertyMap>(_DataGridViewSource);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }
        private Button AddMappingButton
        {
            get
            {
                if (_AddMappingButton == null)
                {
                    _AddMappingButton = new Button
                                            {
                                                Dock = DockStyle.Fill,
                                                Text = "Add Mapping",
                                                Image = Roadsoft.Shared.Properties.Resources.add,
                                                TextImageRelation = TextImageRelation.ImageAboveText,
                                                AutoSize = true,
                                                AutoSizeMode = AutoSizeMode.GrowAndShrink

                                            };
                    _AddMappingButton.Click += _AddMappingButton_Click;
                    
                }
                return _AddMappingButton;
            }
        }
        
        void _AddMappingButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected in either list the cast gives null and reading IsCustom
                // throws, which the catch reports to the user.
                var fromField = (PropertyDefinitionWrapper)FromListBox.SelectedItem;
                var toField = (PropertyDefinitionWrapper)ToListBox.SelectedItem;
                // For a custom property the map is built against the custom-fields set, so its
                // recorded table is that set's table rather than the entity's main one; Save later
                // deletes by both table names.
                var fromDBset = fromField.IsCustom ? _MapFromObject.DBSet.CustomFieldHelper.CustomFieldsDBSet : _MapFromObject.DBSet;
                var toDBset = toField.IsCustom ? _MapToObject.DBSet.CustomFieldHelper.CustomFieldsDBSet : _MapToObject.DBSet;
                var mapping = new TypeToTypePropertyMap(fromDBset, fromField, toDBset , toField);

                // Each receiver display name may appear only once, so a second map to an
                // already-mapped target is skipped without notice, though the grid is still
                // rebound. Example: with Width mapped to Lane Width, mapping Length to Lane Width
                // adds nothing.
                if (!_DataGridViewSource.Any((pm) => pm.ReceiverDisplayName == mapping.ReceiverDisplayName))
                {
                    _DataGridViewSource.Add(mapping);
                }
                    MappingDataGridView.DataSource = new ObservableCollection<TypeToTypePropertyMap>(_DataGridViewSource);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        
        /// <summary>
        /// Exposes the live working collection, so reading it after the dialog closes gives the
        /// maps as last edited, whether or not Save was pressed.
        /// </summary>
        public IEnumerable<TypeToTypePropertyMap> TypePropertyMaps => _DataGridViewSource;

        private DataGridView MappingDataGridView
        {
            get
            {
                if (_MappingDataGridView == null)
                {
                    _MappingDataGridView = new DataGridView
                               {
                                   ShowEditingIcon = false,
                                   AllowUserToAddRows = false,
                                   AllowUserToDeleteRows = false,
                                   AutoGenerateColumns = false,
                                   RowHeadersVisible = false,
                                   ReadOnly = true,
                                   AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                                   ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                                   SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                                   MultiSelect = false,
                                   Dock = DockStyle.Fill,
                                   Columns = { new DataGridViewTextBoxColumn
                                                   {
                                                       DataPropertyName = "GiverDisplayName",
                                                       HeaderText = "From " + _MapFromObject.GetType().DisplayName(),
                                                       Name = "GiverDisplayName"
                                                   } ,
                                               

                                                new DataGridViewTextBoxColumn
                                                   {
                                                       DataPropertyName = "ReceiverDisplayName",
                                                       HeaderText = "To " + _MapToObject.GetType().DisplayName(),
                                                       AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                                                       Name = "ReceiverDisplayName"
                                                   }  },
                                   DataSource = _DataGridViewSource,
                               };
                }
                return _MappingDataGridView;
            }
        }

        
        
        
        private ListBox FromListBox
        {
            get
            {
                if (_FromListBox == null)
                {
                    _FromListBox = new ListBox
                                       {
                                           Dock = DockStyle.Fill
                                       };
                }
                return _FromListBox;
            }
        }

        private Label ToListBoxLabel
        {
            get
            {
                if (_ToListBoxLabel == null)
                {
                    _ToListBoxLabel = new Label
                                          {
                                              Text = _MapToObject.GetType().DisplayName(),
                                              AutoSize = true,
                                              Anchor = AnchorStyles.Bottom,
                                              Font = ModelAssociationForm.LabelFont
                                          };
                }
                return _ToListBoxLabel;
            }
        }

        private Label FromListBoxLabel
        {
            get
            {
                if (_FromListBoxLabel == null)
                {
                    _FromListBoxLabel = new Label
                                            {
                                                Text = _MapFromObject.GetType().DisplayName(),
                                                AutoSize = true,
                                                Anchor = AnchorStyles.Bottom,
                                                Font = ModelAssociationForm.LabelFont
                                            };
                }
                return _FromListBoxLabel;
            }
        }

        private ListBox ToListBox
        {
            get
            {
                if (_ToListBox == null)
                {
                    _ToListBox = new ListBox
                                     {
                                         Dock = DockStyle.Fill
                                     };
                }
                return _ToListBox;
            }
        }

        private FlowLayoutPanel ExitButtonPanel
        {
            get
            {
                if (_ExitButtonPanel == null)
                {
                    _ExitButtonPanel = new FlowLayoutPanel
                                           {
                                               AutoSizeMode = AutoSizeMode.GrowAndShrink,
                                               AutoSize = true,
                                               FlowDirection = FlowDirection.RightToLeft,
                                               Dock = DockStyle.Right,
                                               Controls = { CanceButton, OkButton },
                                               WrapContents = true,
                                               Padding = new Padding(0),
                                               Margin = new Padding(0)
                                           };
                }
                return _ExitButtonPanel;
            }
        }

        private Button OkButton
        {
            get
            {
                if (_OkButton == null)
                {
                    // The 75×40 minimum combined with auto-size lets the button grow for its text
                    // and image but never shrink below that size.
                    _OkButton = new Button
                                    {
                                        MinimumSize = new Size(75, 40),
                                        Text = "Save",
                                        Image = Roadsoft.Shared.Properties.Resources.accept,
                                        TextImageRelation =TextImageRelation.ImageBeforeText,
                                        AutoSize = true,
                                        AutoSizeMode = AutoSizeMode.GrowAndShrink
                                    };
                    _OkButton.Click += _OkButton_Click;
                }
                return _OkButton;
            }
        }

        private Button CanceButton
        {
            get
            {
                if (_CancelButton == null)
                {
                    _CancelButton = new Button
                                        {
                                            MinimumSize = new Size(75, 40),
                                            Text = "Cancel",
                                            TextImageRelation = TextImageRelation.ImageBeforeText,
                                            Image = Roadsoft.Shared.Properties.Resources.cancel,
                                        AutoSize = true,
                                        AutoSizeMode = AutoSizeMode.GrowAndShrink
                                        };
                    _CancelButton.Click += _CancelButton_Click;
                    
                }
                return _CancelButton;
            }
        }

        /// <summary>
        /// Nothing is written to the database on this path.
        /// </summary>
        void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        void _OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is set first so that the dialog reports OK once Close runs after the
                // database work.
                DialogResult = DialogResult.OK;
                // The schema and the two table names identify every stored map whose receiver is
                // this target entity, whether on its main table or its custom-fields table.
                var schema = _MapToObject.DBSet.EntityInitializer.Table.Schema;
                var table = _MapToObject.DBSet.EntityInitializer.Table.Name;
                var ctable = _MapToObject.DBSet.EntityInitializer.CustomFieldsInitializer.Table.Name;

                // Existing maps for the target are deleted before the working set is created, so
                // the maps for this target are replaced as a whole; maps removed in the dialog
                // leave the database this way rather than through their own Delete.
                NetworkApp.TypeMappingDBContext.TypeMappings.Delete<TypeToTypePropertyMap>(map => map.ReceiverSchema == schema && (map.ReceiverTable == table || map.ReceiverTable == ctable));

                NetworkApp.TypeMappingDBContext.TypeMappings.Create(_DataGridViewSource);

                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Binding waits until the form is shown. The From handler is subscribed before the From
        /// list's DataSource is set, so the selection made during binding can fill the To list
        /// right away.
        /// </summary>
        void TypeToTypePropertyMapForm_Shown(object sender, EventArgs e)
        {
            try
            {
                FromListBox.SelectedIndexChanged += FromListBox_SelectedIndexChanged;
                FromListBox.DataSource = new ObservableCollection<PropertyDefinitionWrapper>(_FromMappings);
                // Both lists show each property wrapper's DisplayName, while SelectedItem still
                // returns the wrapper itself, which the handlers and Add cast back.
                FromListBox.DisplayMember = "DisplayName";
                ToListBox.DisplayMember = "DisplayName";
                ToListBox.SelectedIndexChanged += ToListBox_SelectedIndexChanged;
                
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        void ToListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// An exception here, for example from WhereMappable, is shown to the user and leaves the
        /// To list as it was.
        /// </summary>
        void FromListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var fromProperty = (PropertyDefinitionWrapper)FromListBox.SelectedItem;
                // WhereMappable picks from the target properties using the chosen source property,
                // and the To list is rebound with each change of source.
                var mappings = _ToMappings.WhereMappable(fromProperty);
                ToListBox.DataSource = new ObservableCollection<PropertyDefinitionWrapper>(mappings);

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        
    }
}
