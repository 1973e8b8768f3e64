using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.Chart.Localization;
using Microsoft.CSharp;
using Microsoft.CSharp.RuntimeBinder;

namespace C1.Chart
{
    /// <summary>
    /// Represent a node item of a hierarchical item tree
    /// </summary>
    internal class TreeItem
    {
        //contructor
        public TreeItem()
        {
            // Items starts as an empty list, so HasItems and the RootIndex and IsSelected setters
            // can walk children of a fresh node without a null check.
            Items = new List<TreeItem>();
            OriginalFlatItems = new List<object>();
        }

        private bool _isSelected;
        private int _rootIndex;

        public string Name { get; set; }
        public double Value { get; set; }
        public List<TreeItem> Items { get; set; }
        public string NameField { get; set; }
        public TreeItem ParentItem { get; set; }
        public int RootIndex
        {
            get { return _rootIndex; }
            set
            {
                _rootIndex = value;
                // Each child's own setter repeats this step, so the value reaches every
                // descendant, not just direct children.
                Items.ForEach(val => val.RootIndex = _rootIndex);
            }
        }
        public int Index { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Selection spreads downward only when set to true; setting false clears this node
                // alone and leaves descendants selected.
                if (_isSelected)
                {
                    Items.ForEach(val => val.IsSelected = true);
                }
            }
        }
        public bool HasItems
        {
            get { return Items.Any(); }
        }
        //contain original item associates with node in tree
        public object OriginalItem { get; set; }
        //contain all original items associated with the node
        //used when flat items are grouped by several name fields, in this
        //case many OriginalFlatItems are associated with 1 TreeItem node
        public List<object> OriginalFlatItems { get; set; }
    }
}
