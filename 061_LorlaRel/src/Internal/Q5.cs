/*
 * WinForms implementations of three framework controls: a tree, its nodes, and a list of SVG
 * symbol previews. PvlTreeWinForms wraps a TreeView and reports native selection changes through
 * FOnSelectChange. PvlTreeNodeWinForms objects create, move and detach native TreeNodes for
 * framework tree nodes, placing children of a node that has no native node at the TreeView's top
 * level. Each native TreeNode stores its framework node in Tag, which lets a native selection be
 * mapped back to a DRAROVEL_PvlTreeNode. PvlSVGListWinForms shows library symbols as large icons
 * and fills and clears its ListView items and ImageList together, so item image indexes stay
 * valid. Each class exposes a MetaClass singleton that the framework uses to create instances.
 */
namespace Internal
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// TreeView-backed tree control. Every native TreeNode it holds carries its DRAROVEL_PvlTreeNode in
    /// Tag, and FRoot is a framework-only node that has no native control.
    /// </summary>
    internal class PvlTreeWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlTree
    {
        /// <summary>
        /// Selection change event handler.
        /// </summary>
        protected DRAROVEL_PvlEvent FOnSelectChange;
        /// <summary>
        /// Root node
        /// </summary>
        DRAROVEL_PvlTreeNode FRoot;

        /// <summary>
        /// Creates the TreeView, parents it to the context's native parent, and hooks AfterSelect
        /// so native selection changes reach FOnSelectChange through doAfterSelect. Turning
        /// HideSelection off keeps the selected node highlighted when the tree loses focus.
        /// </summary>
        protected internal override void doCreate(DRAROVEL_PvlContext context)
        {
            oControl = new System.Windows.Forms.TreeView();
            (oControl as System.Windows.Forms.Control).Parent = context.NativeParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.TreeView).AfterSelect += new System.Windows.Forms.TreeViewEventHandler(doAfterSelect);
            (oControl as System.Windows.Forms.TreeView).HideSelection = false;
        }

        protected internal override void doDestroy()
        {
            // The root is freed through the runtime helper, which takes the reference by ref, and
            // the result is written back to FRoot; this happens before the base class tears down
            // the native control.
            object __o = (object)FRoot; LorlaRel.RTL.__Global.FreeObject(ref __o); FRoot = (DRAROVEL_PvlTreeNode)__o;
            base.doDestroy();
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlTreeNode fget_Root()
        {
            // Null until CreateRoot has run.
            var result = FRoot;
            return result;
        }
        DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Root()
        {
            return fget_Root();
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlTreeNode fget_Selected()
        {
            DRAROVEL_PvlTreeNode result;
            // Relies on every native node in this TreeView having been added by doCreateNode,
            // which stores the framework node in Tag; the Tag is cast straight back without
            // checking.
            if ((oControl as System.Windows.Forms.TreeView).SelectedNode != null)
            {
                result = (DRAROVEL_PvlTreeNode)((oControl as System.Windows.Forms.TreeView).SelectedNode.Tag);
            }
            else
            {
                result = null;
            }
            return result;
        }
        DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Selected()
        {
            return fget_Selected();
        }

        /// <inheritdoc/>
        protected internal int fget_SelectedIndex()
        {
            // Index is the position among siblings, not across the whole tree. For example, the
            // second child of any parent gives 1, the same as the second top-level node. The
            // result is -1 when nothing is selected.
            int result;
            if ((oControl as System.Windows.Forms.TreeView).SelectedNode != null)
            {
                result = (oControl as System.Windows.Forms.TreeView).SelectedNode.Index;
            }
            else
            {
                result = -1;
            }
            return result;
        }

        /// <inheritdoc/>
        protected internal void fset_Selected(
            DRAROVEL_PvlTreeNode value
        )
        {
            (oControl as System.Windows.Forms.TreeView).Focus();
            (oControl as System.Windows.Forms.TreeView).SelectedNode = value == null ? null : value.NativeControl as TreeNode;
            // Focus is given first, then the native selection is set; the root or any node without
            // a native node maps to a null native selection. For a real node the handler is left
            // to the AfterSelect path through doAfterSelect, so it is called directly here only
            // when the value is null.
            if (value == null && FOnSelectChange != null)
                FOnSelectChange(this);
        }
        void IGIS_PvlTree.fset_Selected(DRAROVEL_PvlTreeNode value)
        {
            fset_Selected(value);
        }

        /// <inheritdoc/>
        protected internal bool fget_ReadOnly()
        {
            var result = true;
            return result;
        }

        /// <inheritdoc/>
        protected internal void fset_ReadOnly(
            bool value
        )
        {

        }

        bool IGIS_PvlTree.fget_ReadOnly()
        {
            return fget_ReadOnly();
        }

        void IGIS_PvlTree.fset_ReadOnly(bool value)
        {
            fset_ReadOnly(value);
        }

        /// <inheritdoc/>
        protected internal void fset_OnSelectChange(
            DRAROVEL_PvlEvent value
        )
        {
            // Stored as given; a null value silences notifications, because both call sites check
            // for null before invoking it.
            FOnSelectChange = value;
        }

        void IGIS_PvlTree.fset_OnSelectChange(
            DRAROVEL_PvlEvent value
        )
        {
            fset_OnSelectChange(value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnSelectChange()
        {
            var result = FOnSelectChange;
            return result;
        }
        DRAROVEL_PvlEvent IGIS_PvlTree.fget_OnSelectChange()
        {
            return fget_OnSelectChange();
        }

        /// <inheritdoc/>
        public void CreateRoot()
        {
            // Only the first call creates the root; later calls keep the existing root and
            // everything under it. The root is bound to oParent cast with as, so it gets null if
            // the parent is not a DRAROVEL_PvlTree. No native node is attached here, so
            // doCreateNode places the root's children at the TreeView's top level.
            if (FRoot == null)
            {
                FRoot = new DRAROVEL_PvlTreeNode((object)oParent as DRAROVEL_PvlTree);
                FRoot.Caption = "ROOT";
            }
        }

        internal void doAfterSelect(
            object sender,
            TreeViewEventArgs e
            )
        {
            // Fired after each native selection change with this tree as sender. The event args
            // are not passed on, so a handler reads the new node through fget_Selected.
            if (FOnSelectChange != null) FOnSelectChange(this);
        }

        /// <inheritdoc/>
        public override void SetFocus()
        {
            base.SetFocus();
        }

        /// <summary>
        /// Returns the shared descriptor of this class rather than a new object.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="context">
        /// context for GDIDrawContext
        /// </param>
        /// <param name="parent">
        /// parent object
        /// </param>
        public PvlTreeWinForms(
            DRAROVEL_PvlContext context,
            IGIS_PvlBase parent
        ) : base(context, parent)
        {
        }

        public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
                public static readonly MetaClass Instance;

                protected internal MetaClass() { }

                static MetaClass()
                {
                    Instance = new MetaClass();
                }

                public override Type ActualType() { return typeof(PvlTreeWinForms); }

                public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                { return new PvlTreeWinForms(_context, _parent); }

        }
    }

    /// <summary>
    /// Platform side of one framework tree node. Its native TreeNode lives in oControl, which is
    /// null until fset_NativeControl assigns it, and a null oControl is what makes doCreateNode
    /// place children at the TreeView's top level. doCreateNode and doMoveNode use this object's
    /// native node as the parent of the node they handle.
    /// </summary>
    internal class PvlTreeNodeWinForms
        : DRAROVEL_PvlBaseWinForms, IGIS_PvlTreeNode
    {
        private bool FExpanded;
        /// <summary>
        /// Kept on the framework side so a caption can be set before any native node exists.
        /// </summary>
        private string FCaption;

        public PvlTreeNodeWinForms(
            DRAROVEL_PvlContext context,
            IGIS_PvlBase parent
        )
            : base(context, parent)
        {
            // Starts without a native node; one is attached later through fset_NativeControl.
            oControl = null;
        }

        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        protected internal int fget_Index()
        {
            // Position among siblings, read from the native node, so a native node must already be
            // attached; the root never has one.
            var result = (oControl as System.Windows.Forms.TreeNode).Index;
            return result;
        }

        protected internal string fget_Caption()
        {
            var result = FCaption;
            return result;
        }
        string IGIS_PvlTreeNode.fget_Caption()
        {
            return fget_Caption();
        }

        protected internal void fset_Caption(
            String value
        )
        {
            FCaption = value;
            // Without a native node only FCaption changes. doCreateNode later copies the framework
            // node's caption into the new TreeNode's text.
            if (oControl != null)
                (oControl as System.Windows.Forms.TreeNode).Text = value;
        }

        void IGIS_PvlTreeNode.fset_Caption(String value)
        {
            fset_Caption(value);
        }

        protected internal override object fget_NativeControl()
        {
            object result = oControl;
            return result;
        }

        protected internal void fset_NativeControl(
            object value
        )
        {
            // Only replaces the stored reference; nothing is added to or removed from the native
            // tree here.
            oControl = value;
        }
        void IGIS_PvlTreeNode.fset_NativeControl(object value)
        {
            fset_NativeControl(value);
        }

        protected internal DRAROVEL_PvlTreeNode fget_Parent()
        {
            DRAROVEL_PvlTreeNode result = default(DRAROVEL_PvlTreeNode);
            return result;
        }
        DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Parent()
        {
            return fget_Parent();
        }

        protected internal DRAROVEL_PvlTreeNode fget_Node(
            int _index
        )
        {
            DRAROVEL_PvlTreeNode result = default(DRAROVEL_PvlTreeNode);
            return result;
        }
        DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Node(int index)
        {
            return fget_Node(index);
        }

        /// <summary>
        /// Builds a native TreeNode for _node and puts it under this object's native node, or at
        /// the TreeView's top level when this object has none. The TreeView is reached through the
        /// child's TreeControl, not through this object. After placement the two are linked both
        /// ways, with NativeControl pointing at the TreeNode and Tag pointing back, which
        /// fget_Selected depends on.
        /// </summary>
        public void doCreateNode(
            DRAROVEL_PvlTreeNode _node,
            string _fmx,
            int _index
        )
        {
            System.Windows.Forms.TreeView tree = (_node.TreeControl.NativeControl as System.Windows.Forms.TreeView);
            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();

            // The text is taken from the caption at creation time; later changes go through
            // fset_Caption.
            node.Text = _node.Caption;
            // An index at or past the last slot appends instead of inserting; for example with
            // two native children, index 2 or 5 appends and index 1 inserts before the second one.
            // Count is read from the native collection, which does not yet hold the node being added.
            if (_index >= (oControl != null ? (oControl as System.Windows.Forms.TreeNode).Nodes.Count : tree.Nodes.Count))
            {
                if (oControl != null)
                    (oControl as System.Windows.Forms.TreeNode).Nodes.Add(node);
                else
                    tree.Nodes.Add(node);
            }
            else
            {
                if (oControl != null)
                    (oControl as System.Windows.Forms.TreeNode).Nodes.Insert(_index, node);
                else
                    tree.Nodes.Insert(_index, node);
            }

            // The link is made only after the node is in the native collection, so the framework
            // node never refers to a TreeNode that is not yet in the tree.
            _node.NativeControl = node;
            (_node.NativeControl as System.Windows.Forms.TreeNode).Tag = _node;
        }

        /// <summary>
        /// Detaches the native node, with its children, from wherever it sits. Neither the
        /// framework node nor its native node is freed here, and NativeControl keeps pointing at
        /// the detached TreeNode.
        /// </summary>
        public void doDeleteNode(
            DRAROVEL_PvlTreeNode _node
        )
        {
            (_node.NativeControl as System.Windows.Forms.TreeNode).Remove();
        }

        /// <summary>
        /// Takes the node's native node out of the tree (WinForms carries its child nodes with it);
        /// the node keeps its native node, so it can be inserted again.
        /// </summary>
        public void doRemoveNode(
            DRAROVEL_PvlTreeNode _node
        )
        {
            (_node.NativeControl as System.Windows.Forms.TreeNode).Remove();
        }

        /// <summary>
        /// Moves _item to position _index among _targetNode's native children, or among the
        /// top-level nodes when _targetNode has no native node. BeginUpdate and EndUpdate bracket
        /// the removal and insertion so the TreeView repaints once. _index counts positions after
        /// the removal. For example, moving C to index 0 among top-level A, B, C leaves A, B after
        /// removal and then gives C, A, B.
        /// </summary>
        public void doMoveNode(
            DRAROVEL_PvlTreeNode _item,
            DRAROVEL_PvlTreeNode _targetNode,
            int _index
        )
        {
            System.Windows.Forms.TreeView tree = (_item.TreeControl.NativeControl as System.Windows.Forms.TreeView);
            tree.BeginUpdate();
            System.Windows.Forms.TreeNode node = (_item.NativeControl as System.Windows.Forms.TreeNode);

            if (_targetNode.NativeControl != null)
            {
                (_targetNode.NativeControl as System.Windows.Forms.TreeNode).Nodes.Remove(node);
                (_targetNode.NativeControl as System.Windows.Forms.TreeNode).Nodes.Insert(_index, node);
            }
            else
            {
                // At the top level only a node already there is moved; a node under another native
                // parent is left where it is.
                if (tree.Nodes.Contains(node))
                {
                    tree.Nodes.Remove(node);
                    tree.Nodes.Insert(_index, node);
                }
            }

            tree.EndUpdate();
        }
        protected internal bool fget_Expanded()
        {
            // Read live from the native node, so a native node must be attached. FExpanded is not
            // consulted.
            var result = (oControl as System.Windows.Forms.TreeNode).IsExpanded;
            return result;
        }
        bool IGIS_PvlTreeNode.fget_Expanded()
        {
            return fget_Expanded();
        }

        protected internal void fset_Expanded(
            bool value
        )
        {
            // Acts directly on the native node; nothing is recorded on the framework side.
            if (value == true)
                (oControl as System.Windows.Forms.TreeNode).Expand();
            else
                (oControl as System.Windows.Forms.TreeNode).Collapse();
        }
        void IGIS_PvlTreeNode.fset_Expanded(bool value)
        {
            fset_Expanded(value);
        }

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Same factory pattern as the tree's MetaClass, producing PvlTreeNodeWinForms objects.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlBaseWinForms.MetaClass
        {
            public static readonly MetaClass Instance;
            protected internal MetaClass() { }
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            public override Type ActualType() { return typeof(PvlTreeNodeWinForms); }
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                return new PvlTreeNodeWinForms(_context, _parent);
            }
        }

    }
    /// <summary>
    /// Lists SVG symbols as large-icon ListView items. Each item's Name is the symbol name, its
    /// Text is the library caption, and its image index points at a preview in FImageList. The
    /// list-box members read item Names, so they return symbol names, not captions.
    /// </summary>
    internal class PvlSVGListWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlSVGList
    {
        /// <summary>
        /// SVG GIS library.
        /// </summary>
        private DRAROVEL_SymbolLibrarySVG FSVGLibrary;
        /// <summary>
        /// SVG file list.
        /// </summary>
        private TStringList FSVGList;
        /// <summary>
        /// SVG image list.
        /// </summary>
        private ImageList FImageList;
        /// <summary>
        /// Foreground color.
        /// </summary>
        private DRAROVEL_Color FForegroundColor;
        /// <summary>
        /// Background color.
        /// </summary>
        private DRAROVEL_Color FBackgroundColor;
        /// <summary>
        /// On change event handler.
        /// </summary>
        private DRAROVEL_PvlEvent FOnChange;

        /// <summary>
        /// The ListView allows only one selected item. The library is opened before any preview is
        /// requested, and the image cells are square, with a side of 64 × CanvasScale × GUIScale
        /// rounded. For example, CanvasScale 1.5 and GUIScale 1 give 96 pixels.
        /// </summary>
        protected internal override void doCreate(
            DRAROVEL_PvlContext context
        )
        {
            var self = this;
            oControl = new System.Windows.Forms.ListView();
            (oControl as System.Windows.Forms.ListView).BorderStyle = BorderStyle.None;
            (oControl as System.Windows.Forms.ListView).MultiSelect = false;

            FSVGLibrary = DRAROVEL_SymbolLibrarySVG.Handle;
            FSVGLibrary.OpenForBrowsing();

            FImageList = new ImageList();
            var size = FImageList.ImageSize;
            // ImageSize returns a Size value, so each dimension is set on a copy that is then
            // assigned back. Re-reading it before setting the width keeps the height just stored.
            size.Height = LorlaRel.RTL.__Global.RoundS(64 * oContext.CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale);
            FImageList.ImageSize = size;
            size = FImageList.ImageSize;
            size.Width = LorlaRel.RTL.__Global.RoundS(64 * oContext.CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale);
            FImageList.ImageSize = size;

            (oControl as System.Windows.Forms.Control).Parent = context.NativeParent as System.Windows.Forms.Control;
            (oControl as System.Windows.Forms.ListView).LargeImageList = FImageList;
            (oControl as System.Windows.Forms.ListView).View = System.Windows.Forms.View.LargeIcon;
            (oControl as System.Windows.Forms.ListView).Width = fget_Width();
            (oControl as System.Windows.Forms.ListView).Height = fget_Height();
            // Colors are set last, after the control and image list exist.
            self.initColors();
        }
        protected internal override void doDestroy()
        {
            {
                // The ListView and the ImageList it shows are freed here, before base.doDestroy
                // runs.
                object __o = (object)oControl; LorlaRel.RTL.__Global.FreeObject(ref __o); oControl = (object)__o;
            }
            {
                object __o = (object)FImageList; LorlaRel.RTL.__Global.FreeObject(ref __o); FImageList = (ImageList)__o;
            }
            base.doDestroy();
        }

        internal void initColors()
        {
            // Both colors are taken from the current system colors and converted to framework
            // color values.
            FForegroundColor = LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.WindowText);
            FBackgroundColor = LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.Window);
        }

        protected internal TList<string> fget_ItemList()
        {
            TList<string> result = new TList<string>();
            // Walks the items in display order and collects their Names, which are symbol names;
            // an empty list gives an empty result.
            for (int i = 0, __stop = (oControl as System.Windows.Forms.ListView).Items.Count - 1; i <= __stop; i++)
            {
                result.Add((oControl as System.Windows.Forms.ListView).Items[i].Name);
            }
            return result;
        }
        TList<string> IGIS_PvlListBox.fget_ItemList()
        {
            return fget_ItemList();
        }

        protected internal int fget_ItemsCount()
        {
            var result = (oControl as System.Windows.Forms.ListView).Items.Count;
            return result;
        }
        int IGIS_PvlListBox.fget_ItemsCount()
        {
            return fget_ItemsCount();
        }

        protected internal string fget_Item(
            int _index
        )
        {
            string result = default(string);
            // A negative index yields null instead of raising. Any other index goes straight to
            // the ListView indexer.
            if (_index >= 0)
                result = (oControl as System.Windows.Forms.ListView).Items[_index].Name;
            return result;
        }

        string IGIS_PvlListBox.fget_Item(int index)
        {
            return fget_Item(index);
        }

        protected internal TList<string> fget_SelectedItems()
        {
            TList<string> result = default(TList<string>);
            return result;
        }
        TList<string> IGIS_PvlListBox.fget_SelectedItems()
        {
            return fget_SelectedItems();
        }

        protected internal bool fget_Multiselect()
        {
            bool result = default(bool);
            return result;
        }
        bool IGIS_PvlListBox.fget_Multiselect()
        {
            return fget_Multiselect();
        }

        protected internal void fset_Multiselect(
            bool value
        )
        {

        }

        void IGIS_PvlListBox.fset_Multiselect(bool value)
        {
            fset_Multiselect(value);
        }

        protected internal bool fget_Selected(
            int _index
        )
        {
            bool result = default(bool);
            return result;
        }
        bool IGIS_PvlListBox.fget_Selected(int index)
        {
            return fget_Selected(index);
        }
        protected internal void fset_Selected(
            int _index,
            bool value
        )
        {

        }

        void IGIS_PvlListBox.fset_Selected(int index, bool value)
        {
            fset_Selected(index, value);
        }

        protected internal int fget_ItemIndex()
        {
            var result = -1;
            // MultiSelect is off, so the first selected item is the only one; the result is -1
            // when nothing is selected.
            if ((oControl as System.Windows.Forms.ListView).SelectedItems.Count > 0)
                result = (oControl as System.Windows.Forms.ListView).SelectedItems[0].Index;
            return result;
        }
        int IGIS_PvlListBox.fget_ItemIndex()
        {
            return fget_ItemIndex();
        }
        protected internal void fset_ItemIndex(
            int value
        )
        {
            (oControl as System.Windows.Forms.ListView).Items[value].Selected = true;
            (oControl as System.Windows.Forms.ListView).FocusedItem = (oControl as System.Windows.Forms.ListView).Items[value];
        }
        void IGIS_PvlListBox.fset_ItemIndex(int value)
        {
            fset_ItemIndex(value);
        }

        /// <inheritdoc/>
        public void BeginUpdate()
        {
            (oControl as System.Windows.Forms.ListView).BeginUpdate();
        }

        /// <inheritdoc/>
        public void EndUpdate()
        {
            (oControl as System.Windows.Forms.ListView).EndUpdate();
        }

        /// <inheritdoc/>
        public void ItemsClear()
        {
            (oControl as System.Windows.Forms.ListView).Items.Clear();
            // Images are cleared with the items, so the next ItemsAdd gets image index 0 and the
            // two lists stay aligned.
            FImageList.Images.Clear();

            // Refresh runs before the scale values are read for the new image size.
            oContext.Refresh();
            // Unlike doCreate, this size also includes PPIFix. For example, CanvasScale 1, PPIFix
            // 1.25 and GUIScale 1 give 80 pixels.
            var isize = LorlaRel.RTL.__Global.RoundS(64 * oContext.CanvasScale * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale);

            System.Drawing.Size size = FImageList.ImageSize;
            size.Height = LorlaRel.RTL.__Global.RoundS(isize);
            FImageList.ImageSize = size;
            size = FImageList.ImageSize;
            size.Width = LorlaRel.RTL.__Global.RoundS(isize);
            FImageList.ImageSize = size;
        }

        /// <inheritdoc/>
        public void ItemsAdd(string symbolName)
        {
            oContext.Refresh();
            // The preview is rendered at the context PPI and the current cell height, so it fits
            // the ImageList without rescaling.
            var bmp = (FSVGLibrary.GetPreview(symbolName, oContext.PPI, FImageList.ImageSize.Height).NativeBitmap as System.Drawing.Bitmap);
            // The image is appended before the item, so Images.Count - 1 is its index. The symbol
            // name is passed as the item key, which becomes the item's Name.
            FImageList.Images.Add(bmp);
            FImageList.Images[FImageList.Images.Count - 1].ToString();
            (oControl as System.Windows.Forms.ListView).Items.Add(symbolName, FSVGLibrary.GetCaption(symbolName), FImageList.Images.Count - 1);
        }

        /// <inheritdoc/>
        public override void SetFocus()
        {
            (oControl as System.Windows.Forms.ListView).Focus();
        }

        /// <inheritdoc/>
        public DRAROVEL_PvlEvent fget_OnChange()
        {
            var result = FOnChange;
            return result;
        }

        /// <inheritdoc/>
        public void fset_OnChange(DRAROVEL_PvlEvent value)
        {
            FOnChange = value;
        }

        /// <inheritdoc/>
        protected internal override void DoRedraw()
        {

        }

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="context">
        /// context for GDIDrawContext
        /// </param>
        /// <param name="parent">
        /// parent object
        /// </param>
        public PvlSVGListWinForms(
            DRAROVEL_PvlContext context,
            IGIS_PvlBase parent
        ) : base(context, parent)
        {
        }

        /// <summary>
        /// Same factory pattern, producing PvlSVGListWinForms objects.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
                public static readonly MetaClass Instance;

                protected internal MetaClass() { }

                static MetaClass()
                {
                    Instance = new MetaClass();
                }

                public override Type ActualType() { return typeof(PvlSVGListWinForms); }

                public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                { return new PvlSVGListWinForms(_context, _parent); }

        }

    }

}
