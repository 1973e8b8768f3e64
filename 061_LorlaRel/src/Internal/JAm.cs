/*
 * Wraps WinForms controls behind the PVL base classes: a radio button, a check box, a yes/no
 * message box, an open-file dialog, a tree view with its nodes, a panel, a hidden pages panel and
 * a group box. Each control's constructor registers the wrapper with the context's controlHost,
 * stores the native object in oControl, usually parents it to the context's oParent, and calls
 * initControl. Property getters and setters read and write the native object through
 * NativeControl. Native events are passed back to the PVL callbacks with the wrapper as sender.
 * Tree nodes keep a two-way link: each wrapper holds its native TreeNode, and the TreeNode's Tag
 * holds the wrapper, which the tree uses to report its selection.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using PVL = LorlaRel.RENNORIX.PVL;
using RENNORIX = LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Radio button whose checked state and caption live on the native RadioButton, while its PVL
    /// group is kept only in the wrapper field oGroup.
    /// </summary>
    internal class WinFormsRadioButton : PVL.DRAROVEL_PvlRadioButton
    {
      public WinFormsRadioButton(PvlContextWinForms _parent) : base(_parent)
      {
        // Registration with the host comes before the native control exists; oControl is assigned
        // on the next line, so anything that reads NativeControl must come after it.
        _parent.controlHost.AddControl(this);
        // The size is taken once from PreferredSize for the text set just below; later caption or
        // font changes update Text or Font but leave Size as set here.
        this.oControl = new System.Windows.Forms.RadioButton();
        (this.NativeControl as System.Windows.Forms.RadioButton).Text = "for height calculations";
        (this.NativeControl as System.Windows.Forms.RadioButton).Size = (this.NativeControl as System.Windows.Forms.RadioButton).PreferredSize;
        (this.NativeControl as System.Windows.Forms.RadioButton).Click += new System.EventHandler(this.doClickHandler);
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
        // initControl runs last, after the native control exists, is sized, has its Click handler
        // and is parented.
        this.initControl();
      }

      protected internal override bool fget_Checked (  )
      {
        bool result ;
        result = (this.NativeControl as System.Windows.Forms.RadioButton).Checked;
        return result;
      }

      protected internal override void fset_Checked ( bool _value )
      {
        (this.NativeControl as System.Windows.Forms.RadioButton).Checked = _value;
      }

      /// <summary>
      /// Group is stored and returned as given. In WinForms, radio buttons exclude each other by
      /// sharing a parent container, and neither group accessor changes the native parent.
      /// </summary>
      protected internal override PVL.DRAROVEL_PvlRadioButtonGroup fget_Group (  )
      {
        PVL.DRAROVEL_PvlRadioButtonGroup result ;
        result = this.oGroup;
        return result;
      }

      protected internal override void fset_Group ( PVL.DRAROVEL_PvlRadioButtonGroup _value )
      {
        this.oGroup = _value ;
        return ;
      }

      protected internal override string fget_Caption (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.RadioButton).Text;
        return result;
      }

      protected internal override void fset_Caption ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.RadioButton).Text = _value;
      }

      protected internal override int fget_FontSize (  )
      {
        int result ;
        // WinForms gives the size as a float; RTL RoundS rounds it and the cast turns it into the
        // whole-number size PVL uses, so a native font of fractional size is reported as a whole
        // number.
        result = (int)LorlaRel.RTL.__Global.RoundS((double)((this.NativeControl as System.Windows.Forms.RadioButton).Font.Size));
        return result;
      }

      /// <summary>
      /// A Font object cannot be changed in place, so a new one is built with the current name and
      /// style and only the size replaced; the Font constructor takes the size in points by
      /// default.
      /// </summary>
      protected internal override void fset_FontSize ( int _value )
      {
        (this.NativeControl as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font((this.NativeControl as System.Windows.Forms.RadioButton).Font.Name, (float)(_value), (this.NativeControl as System.Windows.Forms.RadioButton).Font.Style);
      }

      protected internal override RENNORIX.DRAROVEL_FontStyle fget_FontStyle (  )
      {
        RENNORIX.DRAROVEL_FontStyle result;
        // Starts from no flags (0) and ORs in one PVL flag for each System.Drawing style bit that
        // is set: 1 Bold, 2 Italic, 4 Underline, 8 Strikeout.
        RENNORIX.DRAROVEL_FontStyle Ltmp0 = ((RENNORIX.DRAROVEL_FontStyle)0);
        result = Ltmp0;
        RENNORIX.DRAROVEL_FontStyle Ltmp1;
        // Example: a native style of Bold|Underline (1 + 4 = 5) passes this test and the one for
        // 4, fails those for 2 and 8, and returns Bold | Underline.
        if ((1 & (int)((this.NativeControl as System.Windows.Forms.RadioButton).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Bold;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((2 & (int)((this.NativeControl as System.Windows.Forms.RadioButton).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Italic;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((4 & (int)((this.NativeControl as System.Windows.Forms.RadioButton).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Underline;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((8 & (int)((this.NativeControl as System.Windows.Forms.RadioButton).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.StrikeOut;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }
        RENNORIX.DRAROVEL_FontStyle LResult7 = result;
        return LResult7;
      }

      protected internal override void fset_FontStyle ( RENNORIX.DRAROVEL_FontStyle _value )
      {
        // Tests bits 1, 2, 4 and 8 of the PVL value and adds the same weight to the native style.
        // Each bit is added at most once, so the sum equals a bitwise OR. Example: bits 2 and 8
        // set give 0 + 2 + 8 = 10, Italic|Strikeout. Other bits of _value are ignored.
        System.Drawing.FontStyle LStyle = System.Drawing.FontStyle.Regular;
        if ((1 & (int)_value) != 0)
        {
          LStyle = LStyle + 1;
        }

        if ((2 & (int)_value) != 0)
        {
          LStyle = LStyle + 2;
        }

        if ((4 & (int)_value) != 0)
        {
          LStyle = LStyle + 4;
        }

        if ((8 & (int)_value) != 0)
        {
          LStyle = LStyle + 8;
        }

        (this.NativeControl as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font((this.NativeControl as System.Windows.Forms.RadioButton).Font.Name, (this.NativeControl as System.Windows.Forms.RadioButton).Font.Size, LStyle);
      }

      protected internal override string fget_FontFamily (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.RadioButton).Font.Name;
        return result;
      }

      /// <summary>
      /// Builds a new Font with the given family name, keeping the current size and style.
      /// </summary>
      protected internal override void fset_FontFamily ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.RadioButton).Font = new System.Drawing.Font(_value, (this.NativeControl as System.Windows.Forms.RadioButton).Font.Size, (this.NativeControl as System.Windows.Forms.RadioButton).Font.Style);
      }

      /// <summary>
      /// Native Focus returns false without focusing when the control cannot take focus; that
      /// result is dropped here.
      /// </summary>
      public override void SetFocus (  )
      {
        (this.NativeControl as System.Windows.Forms.RadioButton).Focus();
      }

      /// <summary>
      /// Listeners receive the wrapper, not the native sender; Sender is ignored, and nothing
      /// happens when no FOnClick is assigned.
      /// </summary>
      internal void doClick ( object Sender )
      {
        if (this.FOnClick != null)
        {
          this.FOnClick.Invoke(this);
        }
      }

      #pragma warning disable 169
      /// <summary>
      /// Adapts the EventHandler signature of the native Click to doClick, dropping the EventArgs.
      /// </summary>
      internal void doClickHandler ( object Sender, System.EventArgs e )
      {
        Internal.WinFormsRadioButton __self = this;
        __self.doClick( Sender );
      }
      #pragma warning restore 169
    }


    /// <summary>
    /// Check box built and handled like the radio button above, with the same caption, font and
    /// click routing but no group.
    /// </summary>
    internal class WinFormsCheckBox : PVL.DRAROVEL_PvlCheckBox
    {
      public WinFormsCheckBox(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        // As with the radio button, the size comes once from PreferredSize for the text set below.
        this.oControl = new System.Windows.Forms.CheckBox();
        (this.NativeControl as System.Windows.Forms.CheckBox).Text = "for height calculations";
        (this.NativeControl as System.Windows.Forms.CheckBox).Size = (this.NativeControl as System.Windows.Forms.CheckBox).PreferredSize;
        (this.NativeControl as System.Windows.Forms.CheckBox).Click += new System.EventHandler(this.doClickHandler);
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
        this.initControl();
      }

      protected internal override bool fget_Checked (  )
      {
        bool result ;
        result = (this.NativeControl as System.Windows.Forms.CheckBox).Checked;
        return result;
      }

      protected internal override void fset_Checked ( bool _value )
      {
        (this.NativeControl as System.Windows.Forms.CheckBox).Checked = _value;
      }

      protected internal override string fget_Caption (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.CheckBox).Text;
        return result;
      }

      protected internal override void fset_Caption ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.CheckBox).Text = _value;
      }

      protected internal override int fget_FontSize (  )
      {
        int result ;
        result = (int)LorlaRel.RTL.__Global.RoundS((double)((this.NativeControl as System.Windows.Forms.CheckBox).Font.Size));
        return result;
      }

      protected internal override void fset_FontSize ( int _value )
      {
        (this.NativeControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font((this.NativeControl as System.Windows.Forms.CheckBox).Font.Name, (float)(_value), (this.NativeControl as System.Windows.Forms.CheckBox).Font.Style);
      }

      protected internal override RENNORIX.DRAROVEL_FontStyle fget_FontStyle (  )
      {
        RENNORIX.DRAROVEL_FontStyle result;
        RENNORIX.DRAROVEL_FontStyle Ltmp0 = ((RENNORIX.DRAROVEL_FontStyle)0);
        result = Ltmp0;
        RENNORIX.DRAROVEL_FontStyle Ltmp1;
        if ((1 & (int)((this.NativeControl as System.Windows.Forms.CheckBox).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Bold;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((2 & (int)((this.NativeControl as System.Windows.Forms.CheckBox).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Italic;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((4 & (int)((this.NativeControl as System.Windows.Forms.CheckBox).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.Underline;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }

        if ((8 & (int)((this.NativeControl as System.Windows.Forms.CheckBox).Font.Style)) != 0)
        {
          Ltmp0 = RENNORIX.DRAROVEL_FontStyle.StrikeOut;
          Ltmp1 = ((RENNORIX.DRAROVEL_FontStyle)(result) | (RENNORIX.DRAROVEL_FontStyle)(Ltmp0));;
          result = Ltmp1;
        }
        RENNORIX.DRAROVEL_FontStyle LResult7 = result;
        return LResult7;
      }

      protected internal override void fset_FontStyle ( RENNORIX.DRAROVEL_FontStyle _value )
      {
        System.Drawing.FontStyle LStyle = System.Drawing.FontStyle.Regular;
        if ((1 & (int)_value) != 0)
        {
          LStyle = LStyle + 1;
        }

        if ((2 & (int)_value) != 0)
        {
          LStyle = LStyle + 2;
        }

        if ((4 & (int)_value) != 0)
        {
          LStyle = LStyle + 4;
        }

        if ((8 & (int)_value) != 0)
        {
          LStyle = LStyle + 8;
        }

        (this.NativeControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font((this.NativeControl as System.Windows.Forms.CheckBox).Font.Name, (this.NativeControl as System.Windows.Forms.CheckBox).Font.Size, LStyle);
      }

      protected internal override string fget_FontFamily (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.CheckBox).Font.Name;
        return result;
      }

      protected internal override void fset_FontFamily ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font(_value, (this.NativeControl as System.Windows.Forms.CheckBox).Font.Size, (this.NativeControl as System.Windows.Forms.CheckBox).Font.Style);
      }

      public override void SetFocus (  )
      {
        (this.NativeControl as System.Windows.Forms.CheckBox).Focus();
      }

      /// <summary>
      /// Returns its argument unchanged, with no conversion.
      /// </summary>
      internal string prepareValue ( string _val )
      {
        string result;
        result = _val;
        return result;
      }

      /// <summary>
      /// Invokes FOnClick with the wrapper as sender, and only when one is assigned.
      /// </summary>
      internal void doClick ( object Sender )
      {
        if (this.FOnClick != null)
        {
          this.FOnClick.Invoke(this);
        }
      }

      #pragma warning disable 169
      internal void doClickHandler ( object Sender, System.EventArgs e )
      {
        Internal.WinFormsCheckBox __self = this;
        __self.doClick( Sender );
      }
      #pragma warning restore 169
    }


    /// <summary>
    /// Yes/no question box. No native control is created, so oControl is not assigned and nothing
    /// is parented.
    /// </summary>
    internal class WinFormsOptionDialog : PVL.DRAROVEL_PvlOptionDialog
    {
      public WinFormsOptionDialog(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        this.initControl();
      }

      public override PVL.DRAROVEL_PvlModalResult Execute (  )
      {
        PVL.DRAROVEL_PvlModalResult result;
        // The message text is AdGX, and the caption is the resource string
        // GIS_RS_DLG_QUESTION_CAPTION. The box is modal and has only Yes and No buttons; Yes maps
        // to Yes, and every other result maps to No.
        if (System.Windows.Forms.MessageBox.Show(this.AdGX, RENNORIX.__Global._rsrc(RENNORIX.__Global.GIS_RS_DLG_QUESTION_CAPTION), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
          result = PVL.DRAROVEL_PvlModalResult.Yes;
        } else {
          result = PVL.DRAROVEL_PvlModalResult.No;
        }
        return result;
      }

      /// <summary>
      /// Empty because a MessageBox exists only while Execute runs.
      /// </summary>
      public override void SetFocus (  )
      {
      }
    }


    /// <summary>
    /// Open-file dialog; FWNDDesktop holds the context's oParent as the owner window passed to
    /// ShowDialog.
    /// </summary>
    internal class WinFormsOpenDialog : PVL.DRAROVEL_PvlOpenDialog
    {
      private System.Windows.Forms.Control FWNDDesktop;
      public WinFormsOpenDialog(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        this.oControl = new System.Windows.Forms.OpenFileDialog();
        // If oParent is not a Control, the cast gives null and ShowDialog receives a null owner.
        this.FWNDDesktop = _parent.oParent as System.Windows.Forms.Control;
        this.initControl();
      }

      protected internal override string fget_Filter (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.OpenFileDialog).Filter;
        return result;
      }

      /// <summary>
      /// Filter uses OpenFileDialog's pairs of description and pattern separated by '|', e.g. "Text
      /// files|*.txt|All files|*.*"; the native setter throws ArgumentException for a string with
      /// an odd number of parts.
      /// </summary>
      protected internal override void fset_Filter ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.OpenFileDialog).Filter = _value;
      }

      /// <summary>
      /// Read after Execute returns OK, this is the full path the user chose; set before Execute,
      /// it pre-fills the name box.
      /// </summary>
      protected internal override string fget_FileName (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.OpenFileDialog).FileName;
        return result;
      }

      protected internal override void fset_FileName ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.OpenFileDialog).FileName = _value;
      }

      public override void SetFocus (  )
      {
      }

      /// <summary>
      /// Only OK maps to OK; cancelling, closing the dialog or any other result maps to Cancel.
      /// </summary>
      public override PVL.DRAROVEL_PvlModalResult Execute (  )
      {
        PVL.DRAROVEL_PvlModalResult result;
        if ((this.NativeControl as System.Windows.Forms.OpenFileDialog).ShowDialog((System.Windows.Forms.IWin32Window)this.FWNDDesktop as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK) {
          result = PVL.DRAROVEL_PvlModalResult.OK;
        } else {
          result = PVL.DRAROVEL_PvlModalResult.Cancel;
        }
        return result;
      }
    }


    /// <summary>
    /// Tree node wrapper. The root created by WinFormsTree is never given a native TreeNode here,
    /// and that null NativeControl makes child operations fall back to the TreeView's top-level
    /// Nodes.
    /// </summary>
    internal class WinFormsTreeNode : PVL.DRAROVEL_PvlTreeNode
    {
      /// <summary>
      /// Factory singleton through which the PVL layer creates nodes of this type; Instance is its
      /// only object here, and GetMetaClass returns it.
      /// </summary>
      public class MetaClass : PVL.DRAROVEL_PvlTreeNode.MetaClass
      {
        public static readonly Internal.WinFormsTreeNode.MetaClass Instance = new Internal.WinFormsTreeNode.MetaClass();
        protected internal MetaClass() {}
        /// <summary>
        /// Overload that also passes the owning tree, as WinFormsTree does for its root; the
        /// override below does not set oTreeControl.
        /// </summary>
        public object @new(PVL.DRAROVEL_PvlTreeNode _parent, Internal.WinFormsTree _tree) {return new WinFormsTreeNode( _parent, _tree);}
        public override object @new(PVL.DRAROVEL_PvlTreeNode _parent) {return new WinFormsTreeNode( _parent);}
        public override System.Type ActualType () { return typeof(Internal.WinFormsTreeNode); }
      } // endclass MetaClass

      private bool FExpanded;
      public WinFormsTreeNode(PVL.DRAROVEL_PvlTreeNode _parent, Internal.WinFormsTree _tree) : base(_parent)
      {
        // Only the root gets the tree passed in; nodes built through CreateNode pass only their
        // parent.
        this.oTreeControl = _tree;
      }

      public WinFormsTreeNode(PVL.DRAROVEL_PvlTreeNode _parent) : base(_parent)
      {
      }

      /// <summary>
      /// Removes the native TreeNode and the PVL link first, then runs the base teardown; for a
      /// node with no native TreeNode, RemoveNode returns at once.
      /// </summary>
      protected internal override void doDestroy (  )
      {
        this.RemoveNode();
        base.doDestroy();
      }

      /// <summary>
      /// Builds the wrapper and registers it with addNodeInternal. It then creates the native
      /// TreeNode and places it at _index under this node's TreeNode, or under the TreeView when
      /// this node has none.
      /// </summary>
      public override PVL.DRAROVEL_PvlTreeNode CreateNode ( string _caption, int _index )
      {
        Internal.WinFormsTreeNode __self = this;
        PVL.DRAROVEL_PvlTreeNode result = new Internal.WinFormsTreeNode( (PVL.DRAROVEL_PvlTreeNode)this);
        result.Caption = _caption;
        this.addNodeInternal((PVL.DRAROVEL_PvlTreeNode)result);
        System.Windows.Forms.TreeNode LNode = new System.Windows.Forms.TreeNode ();
        LNode.Text = result.Caption;
        // The TreeView is looked up through the new child's TreeControl, after addNodeInternal has
        // run.
        System.Windows.Forms.TreeView LTree = (System.Windows.Forms.TreeView)(result.TreeControl.NativeControl as System.Windows.Forms.TreeView);
        // Count is read after addNodeInternal, and an index at or beyond Count - 1 appends.
        // Example: with Count 4 here, _index 3 or 9 appends, while _index 1 inserts before the
        // native child at position 1.
        if (_index >= __self.Count - 1) {
          if (this.NativeControl != null) {
            (this.NativeControl as System.Windows.Forms.TreeNode).Nodes.Add(LNode);
          } else {
            LTree.Nodes.Add(LNode);
          }
        } else {
          if (this.NativeControl != null) {
            (this.NativeControl as System.Windows.Forms.TreeNode).Nodes.Insert(_index, LNode);
          } else {
            LTree.Nodes.Insert(_index, LNode);
          }
        }
        // Completes the two-way link: NativeControl leads from wrapper to TreeNode, and Tag leads
        // from TreeNode back to wrapper, which fget_Selected on the tree reads.
        result.NativeControl = LNode;
        (result.NativeControl as System.Windows.Forms.TreeNode).Tag = result;
        return result;
      }

      /// <summary>
      /// Detaches both sides: the PVL parent link through removeNodeInternal, then the native node
      /// from its TreeView. The TreeNode object itself survives, which MoveNode relies on.
      /// </summary>
      public override void RemoveNode (  )
      {
        Internal.WinFormsTreeNode __self = this;
        // A node without a native TreeNode, such as the root, has nothing to detach and keeps its
        // PVL links.
        if (this.NativeControl == null) {
          return;
        }
        this.removeNodeInternal();
        (__self.NativeControl as System.Windows.Forms.TreeNode).Remove();
      }

      /// <summary>
      /// Detaches the node, switches oParent, relinks it on the PVL side, then reinserts the same
      /// native TreeNode, so its native children and Tag move with it.
      /// </summary>
      public override void MoveNode ( PVL.DRAROVEL_PvlTreeNode _toparent, int _index )
      {
        Internal.WinFormsTreeNode __self = this;
        this.RemoveNode();
        this.oParent = _toparent;
        this.addNodeToParentInternal();
        System.Windows.Forms.TreeView LTree = (System.Windows.Forms.TreeView)(__self.TreeControl.NativeControl as System.Windows.Forms.TreeView);
        System.Windows.Forms.TreeNode LNode = (System.Windows.Forms.TreeNode)(__self.NativeControl as System.Windows.Forms.TreeNode);
        // Count is read after addNodeToParentInternal, and an index at or past it appends.
        // Example: target Count 2 with _index 2 appends, while _index 0 inserts first.
        if (_index >= _toparent.Count) {
          if (_toparent.NativeControl != null) {
            (_toparent.NativeControl as System.Windows.Forms.TreeNode).Nodes.Add(LNode);
          } else {
            LTree.Nodes.Add(LNode);
          }
        } else {
          // A target without a native TreeNode, such as the root, means the top-level Nodes of the
          // TreeView.
          if ((_toparent.NativeControl as System.Windows.Forms.TreeNode) != null) {
            (_toparent.NativeControl as System.Windows.Forms.TreeNode).Nodes.Insert(_index, LNode);
          } else {
            LTree.Nodes.Insert(_index, LNode);
          }
        }
      }

      /// <summary>
      /// Reads the native state, so an expand or collapse done by the user shows here.
      /// </summary>
      protected internal override bool fget_Expanded (  )
      {
        bool result ;
        result = (this.NativeControl as System.Windows.Forms.TreeNode).IsExpanded;
        return result;
      }

      protected internal override void fset_Expanded ( bool _value )
      {
        // Guarded because the root has no TreeNode; setting Expanded on it does nothing.
        if (this.NativeControl != null)
        {
          if (_value)
          {
            (this.NativeControl as System.Windows.Forms.TreeNode).Expand();
          }
          else
          {
            (this.NativeControl as System.Windows.Forms.TreeNode).Collapse();
          }
        }
      }

      public override PVL.DRAROVEL_PvlTreeNode.MetaClass GetMetaClass (  )
      {
        return Internal.WinFormsTreeNode.MetaClass.Instance;
      }
    }


    /// <summary>
    /// Tree view wrapper. PVL nodes mirror the native TreeNodes, and the native events become the
    /// PVL double-click and select-change callbacks.
    /// </summary>
    internal class WinFormsTree : PVL.DRAROVEL_PvlTree
    {
      /// <summary>
      /// Double-click callback, invoked with the tree as sender.
      /// </summary>
      protected PVL.DRAROVEL_PvlEvent FOnNodeDblClick;

      public WinFormsTree(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        // The native events are wired before initControl. HideSelection false keeps the chosen
        // node highlighted when the tree loses focus.
        this.oControl = new System.Windows.Forms.TreeView();
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
        (this.NativeControl as System.Windows.Forms.TreeView).DoubleClick += new System.EventHandler(this.doClickHandler);
        (this.NativeControl as System.Windows.Forms.TreeView).AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.doAfterSelect);
        (this.NativeControl as System.Windows.Forms.TreeView).HideSelection = false;
        // The root wrapper gets the tree but no native TreeNode, so its children become top-level
        // nodes of the TreeView and its caption never appears in a TreeNode.
        this.oRoot = new Internal.WinFormsTreeNode(null, this);
        this.oRoot.Caption = "ROOT";
        this.initControl();
      }

      protected internal override void doDestroy (  )
      {
        // FreeObject takes an object by reference, so the root goes through an object temporary,
        // and whatever is left there is written back to oRoot before the base teardown.
        object V0_0;
        V0_0 = this.oRoot;
        LorlaRel.RTL.__Global.FreeObject(ref V0_0);
        this.oRoot = (PVL.DRAROVEL_PvlTreeNode)(V0_0);
        base.doDestroy();
      }

      protected internal override PVL.DRAROVEL_PvlTreeNode fget_Selected (  )
      {
        PVL.DRAROVEL_PvlTreeNode result ;
        // The selected TreeNode's Tag holds the wrapper set by CreateNode; with no native
        // selection the result is null.
        result = (this.NativeControl as System.Windows.Forms.TreeView).SelectedNode != null ? (PVL.DRAROVEL_PvlTreeNode)((PVL.DRAROVEL_PvlTreeNode)(this.NativeControl as System.Windows.Forms.TreeView).SelectedNode.Tag) : null;
        return result;
      }

      /// <summary>
      /// Focus comes first, then the native selection. A non-null node raises the select-change
      /// callback through AfterSelect and doAfterSelect.
      /// </summary>
      protected internal override void fset_Selected ( PVL.DRAROVEL_PvlTreeNode _value )
      {
        (this.NativeControl as System.Windows.Forms.TreeView).Focus();
        (this.NativeControl as System.Windows.Forms.TreeView).SelectedNode = _value != null ? _value.NativeControl as System.Windows.Forms.TreeNode : null;
        // For null, the callback is raised here directly rather than through AfterSelect.
        if ((_value == null) && (this.FOnSelectChange != null))
        {
          this.FOnSelectChange.Invoke(this);
        }
      }

      /// <summary>
      /// The node is not passed; the Selected getter gives the chosen node.
      /// </summary>
      public void doNodeDblClick ( object Sender )
      {
        if (this.FOnNodeDblClick != null)
        {
          this.FOnNodeDblClick.Invoke(this);
        }
      }

      #pragma warning disable 169
      /// <summary>
      /// Every native DoubleClick on the tree raises FOnNodeDblClick through this handler.
      /// </summary>
      public void doClickHandler ( object Sender, System.EventArgs e )
      {
        Internal.WinFormsTree __self = this;
        __self.doNodeDblClick( Sender );
      }
      #pragma warning restore 169

      /// <summary>
      /// Raised after each native selection change, whether by the user or by code; the tree, not
      /// the node, is passed as sender.
      /// </summary>
      public void doAfterSelect ( object Sender, System.Windows.Forms.TreeViewEventArgs e )
      {
        if (this.FOnSelectChange != null)
        {
          this.FOnSelectChange.Invoke(this);
        }
      }

      /// <summary>
      /// Empty; fset_Selected focuses the TreeView itself.
      /// </summary>
      public override void SetFocus (  )
      {
      }
    }

    /// <summary>
    /// Panel container with no border at first; components are placed in it by reparenting their
    /// native controls.
    /// </summary>
    internal class WinFormsPanel : PVL.DRAROVEL_PvlPanel
    {
      public WinFormsPanel(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        this.oControl = new System.Windows.Forms.Panel();
        (this.NativeControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
        this.initControl();
      }

      protected internal override bool fget_Scrollable (  )
      {
        bool result ;
        result = (this.NativeControl as System.Windows.Forms.Panel).AutoScroll;
        return result;
      }

      protected internal override void fset_Scrollable ( bool _value )
      {
        (this.NativeControl as System.Windows.Forms.Panel).AutoScroll = _value;
      }

      /// <summary>
      /// Only FixedSingle counts as a border, so Fixed3D also reads as false.
      /// </summary>
      protected internal override bool fget_Border (  )
      {
        bool result ;
        result = (this.NativeControl as System.Windows.Forms.Panel).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle;
        return result;
      }

      protected internal override void fset_Border ( bool _value )
      {
        if (_value)
        {
          (this.NativeControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
        else
        {
          (this.NativeControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
        }
      }

      /// <summary>
      /// Reparents the child's native control to this panel. List views and list boxes are also
      /// sized once to the panel's current width and height, and later panel resizes are not passed
      /// on to them.
      /// </summary>
      public override void AddComponent ( PVL.DRAROVEL_PvlControl _component )
      {
        (_component.NativeControl as System.Windows.Forms.Control).Parent = this.NativeControl as System.Windows.Forms.Control;
        if ((_component.NativeControl as System.Windows.Forms.ListView) != null || (_component.NativeControl as System.Windows.Forms.ListBox) != null) {
          (_component.NativeControl as System.Windows.Forms.Control).Width = (this.NativeControl as System.Windows.Forms.Panel).Width;
          (_component.NativeControl as System.Windows.Forms.Control).Height = (this.NativeControl as System.Windows.Forms.Panel).Height;
        }
      }

      /// <summary>
      /// Controls.Clear detaches the native children without disposing them, and PVL wrappers are
      /// not touched here.
      /// </summary>
      public override void RemoveAllComponents (  )
      {
        (this.NativeControl as System.Windows.Forms.Panel).Controls.Clear();
      }

      public override void SetFocus (  )
      {
        (this.NativeControl as System.Windows.Forms.Panel).Focus();
      }
    }

    /// <summary>
    /// Pages container backed by a borderless Panel that starts hidden; nothing in this class shows
    /// it.
    /// </summary>
    internal class WinFormsPages : PVL.DRAROVEL_PvlPages
    {
      public WinFormsPages(PvlContextWinForms _parent) : base(_parent)
      {
        _parent.controlHost.AddControl(this);
        this.oControl = new System.Windows.Forms.Panel();
        (this.NativeControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
        (this.NativeControl as System.Windows.Forms.Control).Visible = false;
        this.initControl();
      }
    }

    /// <summary>
    /// Group box that moves its first component down when a title is set, so the component sits
    /// below the title.
    /// </summary>
    internal class WinFormsGroupBox : PVL.DRAROVEL_PvlGroupBox
    {
      /// <summary>
      /// Stays true until the first add made while the title is non-empty; an add with an empty
      /// title leaves it set.
      /// </summary>
      private bool FFirstAdd;
      public WinFormsGroupBox(PvlContextWinForms _parent) : base(_parent)
      {
        this.FFirstAdd = true;
        _parent.controlHost.AddControl(this);
        this.oControl = new System.Windows.Forms.GroupBox();
        // Unlike the other controls, initControl runs here before the native control is parented.
        this.initControl();
        (this.NativeControl as System.Windows.Forms.Control).Parent = _parent.oParent as System.Windows.Forms.Control;
      }

      protected internal override string fget_Title (  )
      {
        string result ;
        result = (this.NativeControl as System.Windows.Forms.GroupBox).Text;
        return result;
      }

      protected internal override void fset_Title ( string _value )
      {
        (this.NativeControl as System.Windows.Forms.GroupBox).Text = _value;
      }

      public override void SetFocus (  )
      {
        (this.NativeControl as System.Windows.Forms.GroupBox).Focus();
      }

      public override void AddComponent ( PVL.DRAROVEL_PvlControl _component )
      {
        // The offset is applied once, and only when the title is non-empty at that moment.
        // Example: a child at Y 10 with VMargin 8 moves to Y 18, while a later child keeps its own
        // Y.
        if (this.FFirstAdd && !LorlaRel.RTL.__Global.IsStringEmpty((this.NativeControl as System.Windows.Forms.GroupBox).Text)) {
          System.Windows.Forms.Control LControl = _component.NativeControl as System.Windows.Forms.Control;
          System.Drawing.Point loc = LControl.Location;
          loc.Y = (_component.NativeControl as System.Windows.Forms.Control).Location.Y + this.oContext.VMargin;
          LControl.Location = loc;
          this.FFirstAdd = false;
        }

        (_component.NativeControl as System.Windows.Forms.Control).Parent = this.NativeControl as System.Windows.Forms.Control;
      }
    }
}
