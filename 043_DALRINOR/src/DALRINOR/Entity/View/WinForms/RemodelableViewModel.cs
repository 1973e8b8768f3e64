/*
 * Lets a user reorder IRemodelable items shown in a DataGridView and toggle their visibility. The
 * constructor takes the items as an array, picks the first as the selection and listens to the
 * grid's SelectionChanged event, so clicking a row changes SelectedItem. MoveUp and MoveDown swap
 * the Index values of the selected item and its neighbouring row. They then rebind the grid sorted
 * by Index and select the moved item again, with _SelectedItemHushed silencing notifications
 * during the rebind. Index, Name and Visible pass through to the selected item, so they need a
 * selection.
 */
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Utils;
using System;

namespace DALRINOR.Entity.View.WinForms
{
    public class RemodelableViewModel : INotifyPropertyChanged
    {
        private readonly IEnumerable<IRemodelable> _Items;
        private readonly DataGridView _List;
        private IRemodelable _SelectedItem;
        /// <summary>
        /// While true, the SelectedItem setter still moves the IsSelected flag but raises no change
        /// events and does not refresh the commands; only the move methods set it, and only around
        /// the grid rebind.
        /// </summary>
        private bool _SelectedItemHushed;

        #region Public Properties

        public int Index { get { return SelectedItem.Index; } set { SelectedItem.Index = value; OnPropertyChanged("Index"); } }
        /// <summary>
        /// Sorted by Index on every read; the stored array keeps its construction order.
        /// </summary>
        public IEnumerable<IRemodelable> Items { get { return _Items.OrderBy(remodelable => remodelable.Index); } }
        public WinCommand MoveDown { get; private set; }
        public WinCommand MoveUp { get; private set; }
        public string Name { get { return SelectedItem.Name; } }
        /// <summary>
        /// Clears IsSelected on the old item before setting it on the new one, so selection changes
        /// made here leave a single item flagged.
        /// </summary>
        public IRemodelable SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (_SelectedItem != null)
                    _SelectedItem.IsSelected = false;
                _SelectedItem = value;
                if (_SelectedItem != null) _SelectedItem.IsSelected = true;
                if (!_SelectedItemHushed)
                {
                    OnPropertyChanged("SelectedItem");
                    OnPropertyChanged("Index");
                    OnPropertyChanged("Name");
                    OnPropertyChanged("Visible");
                    MoveUp.ChangeCanExecute();
                    MoveDown.ChangeCanExecute();
                }
            }
        }
        public WinCommand ToggleVisibilityCommand { get; private set; }
        public bool Visible { get { return SelectedItem.Visible; } set { SelectedItem.Visible = value; OnPropertyChanged("Visible"); } }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructor

        public RemodelableViewModel(IEnumerable<IRemodelable> items, DataGridView list)
        {
            foreach (var item in items)
            {
                item.IsSelected = false;
            }
            _List = list;
            _List.MultiSelect = false;
            // Reuses the array if one was passed, otherwise materializes the sequence once so
            // later reads see the same instances.
            var itemsA = items as IRemodelable[] ?? items.ToArray();
            _Items = itemsA;
            // The field is set directly because the setter would call ChangeCanExecute on MoveUp
            // and MoveDown, which are not yet created; the first item's IsSelected therefore stays
            // false.
            if (itemsA.Any())
                _SelectedItem = itemsA.First();


            MoveDown = new WinCommand(o =>
            {
                MoveSelectionDown();
            },
            o =>
            {
                // Enabled unless the selection holds the last position; with 4 items, Index 3
                // disables it. This assumes indices run from 0 to count minus 1.
                return !(SelectedItem.Index == Items.Count() - 1);
            });
            MoveUp = new WinCommand(o =>
            {
                MoveSelectionUp();
            },
            o =>
            {
                return SelectedItem.Index != 0;
            });

            ToggleVisibilityCommand = new WinCommand(o =>
            {
                Visible = !Visible;
            },
            o =>
            {
                return true;
            });
            // A row bound to something other than an IRemodelable yields a null selection; any
            // exception is shown to the user and not rethrown.
            _List.SelectionChanged += (sender, args) =>
            {
                try
                {
                    if (_List.SelectedRows.Count > 0)
                    {
                        SelectedItem = _List.SelectedRows[0].DataBoundItem as IRemodelable;
                    }
                }
                catch (Exception e)
                {
                    e.DisplayException();
                }
            };
        }
        #endregion

        #region Functions

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        private void MoveSelectionDown()
        {
            var current = _SelectedItem;
            // Finds the row bound to the selected item and then the row just below it; the
            // neighbour's Index drops and the current one rises, so Index 1 and 2 become 2 and 1.
            // This relies on grid row order matching Index order, and MoveDown's CanExecute keeps
            // it off the last item.
            var currentRow = _List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.DataBoundItem == current);
            (_List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.Index == currentRow.Index + 1).DataBoundItem as IRemodelable).Index--;
            current.Index++;
            MoveUp.ChangeCanExecute();
            MoveDown.ChangeCanExecute();
            OnPropertyChanged("Items");
            // Clearing the selection and rebinding fire SelectionChanged and may replace
            // SelectedItem silently. Selecting the moved item's row afterwards sets it back before
            // notifications resume.
            _SelectedItemHushed = true;
            _List.ClearSelection();
            _List.DataSource = Items.OrderBy(ir => ir.Index).ToList();
            currentRow = _List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.DataBoundItem == current);
            currentRow.Selected = true;
            _SelectedItemHushed = false;
        }
        private void MoveSelectionUp()
        {
            var current = _SelectedItem;
            var currentRow = _List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.DataBoundItem == current);
            (_List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.Index == currentRow.Index - 1).DataBoundItem as IRemodelable).Index++;
            current.Index--;
            MoveUp.ChangeCanExecute();
            MoveDown.ChangeCanExecute();
            OnPropertyChanged("Items");
            _SelectedItemHushed = true;
            _List.ClearSelection();
            _List.DataSource = Items.OrderBy(ir => ir.Index).ToList();
            currentRow = _List.Rows.Cast<DataGridViewRow>().First(dgvr => dgvr.DataBoundItem == current);
            currentRow.Selected = true;
            _SelectedItemHushed = false;
        }
        #endregion

    }
}
