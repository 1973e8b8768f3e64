/*
 * Lets the user filter entities through a search box and a smart property grid of criteria. The
 * constructor builds the layout of label, search box and grid, fills the grid from an
 * EntityCriteriaBuilder created from the template entity, and then subscribes to grid changes.
 * Each edit of the search text, a grid value or a grid entry's enabled state copies the grid state
 * into the builder. The builder is then passed to the criteria applicator, which does the
 * filtering.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Core.Forms
{
    /// <summary>
    ///     Control that allows users to construct Sql like statements in an smart property grid using an EntityCriteriaBuilder
    /// </summary>
    public class EntityCriteriaSearchAndFilterControl : Control
    {
        /// <summary>
        /// Receives the search string and the configured builder on every change.
        /// </summary>
        private readonly IEntityCriteriaApplicator<Property> _CriteriaHandler;
        private readonly object _Entity;
        /// <summary>
        /// Used only during population, to set the starting From/To bounds of range criteria to the
        /// minimum and maximum across these entities.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<object> _Entities;
        /// <summary>
        /// Recreated on each PopulateSmartPropertyGrid call, so it always matches the grid's
        /// current entries.
        /// </summary>
        private EntityCriteriaBuilder<Property> _CriteriaBuilder;
        private Label _Label;
        private TableLayoutPanel _MainPanel;
        private SearchTextBox _SearchTextBox;
        private PropertyGrid _SmartPropertyGrid;

        public EntityCriteriaSearchAndFilterControl(object entity, System.Collections.Generic.IEnumerable<object> entities, IEntityCriteriaApplicator<Property> criteriaBuilder)
        {
            _Entity = entity;
            this._Entities = entities;
            _CriteriaHandler = criteriaBuilder;

            // Reading MainPanel creates the label, search box and grid, so the grid exists before
            // it is populated below.
            Controls.Add(MainPanel);

            PopulateSmartPropertyGrid();
            // Subscribing after population keeps these handlers from running while the grid is
            // still being filled.
            SmartPropertyGrid.PropertyEnabled += SmartPropertyGrid_PropertyEnabled;
            SmartPropertyGrid.PropertyChanged += SmartPropertyGrid_PropertyChanged;
        }

        private Label Label
        {
            get
            {
                if (_Label == null)
                {
                    _Label = new Label { Text = "Filters", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.BottomLeft };
                }

                return _Label;
            }
        }

        private TableLayoutPanel MainPanel
        {
            get
            {
                if (_MainPanel == null)
                {
                    // The label and search box take only the height they need, and the grid fills
                    // the remaining space below them.
                    _MainPanel = new TableLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        RowStyles =
                        {
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.Percent, 100f)
                        },
                        Controls =
                        {
                            {Label, 0, 0},
                            {SearchTextBox, 0, 1},
                            {SmartPropertyGrid, 0, 2}
                        }
                    };
                }
                return _MainPanel;
            }
        }

        private SearchTextBox SearchTextBox
        {
            get
            {
                if (_SearchTextBox == null)
                {
                    _SearchTextBox = new SearchTextBox { Dock = DockStyle.Fill };
                    _SearchTextBox.TextChanged += SearchTextBox_TextChanged;
                }

                return _SearchTextBox;
            }
        }

        private PropertyGrid SmartPropertyGrid
        {
            get
            {
                if (_SmartPropertyGrid == null)
                {
                    _SmartPropertyGrid = new PropertyGrid();
                    _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
                }

                return _SmartPropertyGrid;
            }
        }

        private void PopulateSmartPropertyGrid()
        {
            _CriteriaBuilder = EntityCriteriaBuilder<Property>.Initialize(_Entity);
            SmartPropertyGrid.Clear();
            _CriteriaBuilder.PopulateSmartPropertyGrid(SmartPropertyGrid, _Entity, _Entities);

            string searchDescription = "Search for ";
            // Hidden criteria get no grid entry; instead their names are listed in the search box
            // prompt.
            var labels = _CriteriaBuilder.CriteriaItems
                    .Where(cbi => cbi.DisplayType == EntityCriteriaDisplayType.Hidden).ToList();
            // Names are joined with commas and the last one is prefixed with "or": hidden criteria
            // Name, Number and Route give "Search for Name, Number, or Route".
            foreach (var label in labels)
            {
                var prop = label.PropertyMetaData;
                if (label != labels.Last())
                {
                    searchDescription += prop.Name + ", ";
                }
                else
                {
                    searchDescription += "or " + prop.Name;
                }
            }
            SearchTextBox.SearchPrompt = searchDescription;
        }

        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The search text is handed over first, so the same pass applies both the text and
                // the grid criteria.
                _CriteriaHandler.SearchString =  _SearchTextBox.Text;
                // ApplyUserConfiguration must run before ApplyCriteria so that the builder holds
                // the grid's current enabled entries and values.
                _CriteriaBuilder.ApplyUserConfiguration(SmartPropertyGrid);
                _CriteriaHandler.ApplyCriteria(_CriteriaBuilder);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // A changed value in the grid is copied into the builder and applied straight
                // away.
                _CriteriaBuilder.ApplyUserConfiguration(SmartPropertyGrid);
                _CriteriaHandler.ApplyCriteria(_CriteriaBuilder);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void SmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            try
            {
                // Enabling or disabling an entry switches its criterion on or off through the same
                // path.
                _CriteriaBuilder.ApplyUserConfiguration(SmartPropertyGrid);
                _CriteriaHandler.ApplyCriteria(_CriteriaBuilder);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }
    }
}
