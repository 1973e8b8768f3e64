using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// Shows a list of items in a ListView, one row per item (Tag = the item, Name = keyMember, Text = textMember,
    /// check box = checkedMember) in the group named for the item's groupMember value (defaultGroup when that
    /// value has no name). The rows follow the list's changes (when it is an IBindingList), and checking a row
    /// writes checkedMember back to its item.
    /// </summary>
    public class ListViewBinder<TGroup, TItem> : IDisposable
    {
        private ListView _ListView;
        private readonly IDictionary<TGroup, string> _GroupNames;
        private readonly IEnumerable<TItem> _Items;
        private readonly string _GroupMember, _KeyMember, _TextMember, _CheckedMember;
        private readonly TGroup _DefaultGroup;
        private readonly Dictionary<TGroup, ListViewGroup> _Groups = new Dictionary<TGroup, ListViewGroup>();
        private bool _Filling;

        public ListViewBinder(ListView listView, IDictionary<TGroup, string> groupNames, IEnumerable<TItem> items, string groupMember,
            string keyMember, string textMember, string checkedMember, TGroup defaultGroup)
        {
            _ListView = listView ?? throw new ArgumentNullException(nameof(listView));
            _GroupNames = groupNames ?? new Dictionary<TGroup, string>();
            _Items = items ?? throw new ArgumentNullException(nameof(items));
            _GroupMember = groupMember;
            _KeyMember = keyMember;
            _TextMember = textMember;
            _CheckedMember = checkedMember;
            _DefaultGroup = defaultGroup;

            foreach (var pair in _GroupNames)
            {
                var group = new ListViewGroup(Convert.ToString(pair.Key), pair.Value);
                _Groups[pair.Key] = group;
            }
            _ListView.ItemChecked += ListView_ItemChecked;
            if (_Items is IBindingList bindingList)
            {
                bindingList.ListChanged += Items_ListChanged;
            }
            Fill();
        }

        private void Fill()
        {
            _Filling = true;
            _ListView.BeginUpdate();
            try
            {
                _ListView.Items.Clear();
                _ListView.Groups.Clear();
                foreach (var group in _Groups.Values)
                {
                    _ListView.Groups.Add(group);
                }
                foreach (var item in _Items)
                {
                    var row = new ListViewItem(Convert.ToString(Read(item, _TextMember))) { Name = Convert.ToString(Read(item, _KeyMember)), Tag = item };
                    var checkedValue = Read(item, _CheckedMember);
                    row.Checked = checkedValue is bool b && b;
                    var key = Read(item, _GroupMember) is TGroup g && _Groups.ContainsKey(g) ? g : _DefaultGroup;
                    if (_Groups.TryGetValue(key, out var listGroup))
                    {
                        row.Group = listGroup;
                    }
                    _ListView.Items.Add(row);
                }
            }
            finally
            {
                _ListView.EndUpdate();
                _Filling = false;
            }
        }

        private static object Read(TItem item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return null;
            var property = TypeDescriptor.GetProperties(item)[member];
            return property?.GetValue(item);
        }

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_ListView == null) return;
            Action update = Fill;
            var changed = e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 ? _Items.ElementAtOrDefault(e.NewIndex) : default(TItem);
            if (changed != null)
            {
                update = () => Refresh(changed);
            }
            if (_ListView.InvokeRequired)
            {
                _ListView.BeginInvoke(update);
            }
            else
            {
                update();
            }
        }

        /// <summary>Rewrites the text and check box of the row of one item.</summary>
        private void Refresh(TItem item)
        {
            var row = _ListView?.Items.Cast<ListViewItem>().FirstOrDefault(r => Equals(r.Tag, item));
            if (row == null)
            {
                Fill();
                return;
            }
            _Filling = true;
            try
            {
                row.Text = Convert.ToString(Read(item, _TextMember));
                row.Checked = Read(item, _CheckedMember) is bool b && b;
            }
            finally
            {
                _Filling = false;
            }
        }

        private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_Filling || !(e.Item.Tag is TItem item) || string.IsNullOrEmpty(_CheckedMember)) return;
            var property = TypeDescriptor.GetProperties(item)[_CheckedMember];
            if (property != null && !property.IsReadOnly && !Equals(property.GetValue(item), e.Item.Checked))
            {
                property.SetValue(item, e.Item.Checked);
            }
        }

        public void Dispose()
        {
            if (_ListView == null) return;
            _ListView.ItemChecked -= ListView_ItemChecked;
            if (_Items is IBindingList bindingList)
            {
                bindingList.ListChanged -= Items_ListChanged;
            }
            _ListView = null;
        }
    }
}
