/*
 * Provides a drop-down property-grid editor for [Flags] enums. FlagsEnumEditor first checks that
 * the edited value is a flags enum, then hosts FlagsEnumEditorControl in the editor service's
 * drop-down and returns the new value only when the control reports Ok. The control turns the enum
 * into a ulong bit mask and builds a tree in which each nonzero member sits under the nearest
 * earlier member whose bits strictly contain its own. Clicking a state image or pressing Space
 * toggles that member's bits in the mask, then re-derives every node's checked, unchecked or
 * partial state from the mask.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;


namespace C1.Util
{
	/// <summary>
	/// _value is the mask being edited and _enumType the type used to turn it back into an enum;
	/// Value must be set before the control is shown, because its setter builds the tree.
	/// </summary>
	internal class FlagsEnumEditorControl :
		UserControl
	{
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		private IWindowsFormsEditorService _edSvc;
		private ulong _value;
		private System.Type _enumType;
		private EnumValueDescCollection _enumValues;
		/// <summary>
		/// Init sets this to true, so only the Cancel button makes it false.
		/// </summary>
		private bool _ok;

		public FlagsEnumEditorControl(IWindowsFormsEditorService edSvc)
		{
			this._edSvc = edSvc;
			InitializeComponent();
		}


		/// <summary>
		/// Walks the tree depth-first and recomputes each node from _value; the cast assumes every
		/// node in the tree view is an EnumTreeNode.
		/// </summary>
		private void UpdateNodesCheckState(TreeNodeCollection nodes)
		{
			foreach (EnumTreeNode node in nodes)
			{
				node.UpdateCheckState();
				UpdateNodesCheckState(node.Nodes);
			}
		}

		/// <summary>
		/// The collection is sorted with zero values first and then by descending bit count, so any
		/// value that strictly contains this one's bits appears earlier; the inner loop takes the
		/// nearest such entry as parent. Example: Read=1, Write=2, ReadWrite=3 sort as ReadWrite,
		/// Read, Write; Read finds ReadWrite at j=0 since 1&amp;3==1 and 1!=3, so it becomes
		/// ReadWrite's child.
		/// </summary>
		private void Init()
		{
			_ok = true;
			this._enumValues = new EnumValueDescCollection(this._enumType);
			EnumTreeNode[] nodes = new EnumTreeNode[this._enumValues.Count];
			for (int i = 0; i < this._enumValues.Count; i++)
			{
				EnumValueDesc evdcur = this._enumValues[i];
				// Zero members get no node and leave nodes[i] null; a zero value never passes the
				// containment test below, so a null slot is never picked as parent.
				if (evdcur.Value != 0)	// skip zero-valued enums
				{
					EnumTreeNode newNode = new EnumTreeNode(evdcur);
					TreeNode parentNode = null;
					for (int j = i - 1; j >= 0; j--)
					{
						// Strict containment: every bit of this value is in the earlier value, and
						// the two differ, so aliases with equal values do not nest under each
						// other.
						if ((evdcur.Value & this._enumValues[j].Value) == evdcur.Value && evdcur.Value != this._enumValues[j].Value)
						{
							parentNode = nodes[j];
							break;
						}
					}
					if (parentNode == null)
					{
						this.treeView.Nodes.Add(newNode);
					}
					else
					{
						parentNode.Nodes.Add(newNode);
					}
					nodes[i] = newNode;
				}
			}
			// States are set only after the nodes are added, because UpdateCheckState reaches the
			// control through the node's TreeView.Parent. Only the top-level nodes are expanded.
			UpdateNodesCheckState(treeView.Nodes);
			foreach (TreeNode n in treeView.Nodes)
                n.Expand();
			treeView.Focus();
		}

		public object Value
		{
			// Enum.ToObject rebuilds a value of the original enum type from the mask.
			get { return System.Enum.ToObject(this._enumType, this._value); }
			set
			{
				if (value == null)
				{
					throw new System.ArgumentException();
				}
				this._enumType = value.GetType();
				this._value = ToBitMask(value);
				Init();
			}
		}

		/// <summary>
		/// Signed underlying types are first cast to the unsigned type of the same width, so
		/// negative values do not sign-extend into the upper bits. Example: an sbyte value of -1
		/// becomes 0xFF (255), not all 64 bits set; unsigned types go straight through
		/// Convert.ToUInt64.
		/// </summary>
		private static ulong ToBitMask(object enumValue)
		{
			switch (Convert.GetTypeCode(enumValue))
			{
				case TypeCode.SByte: return unchecked((byte)Convert.ToSByte(enumValue));
				case TypeCode.Int16: return unchecked((ushort)Convert.ToInt16(enumValue));
				case TypeCode.Int32: return unchecked((uint)Convert.ToInt32(enumValue));
				case TypeCode.Int64: return unchecked((ulong)Convert.ToInt64(enumValue));
				default: return Convert.ToUInt64(enumValue);
			}
		}

		public bool Ok
		{
			get
			{
				return _ok;
			}
		}

		/// <summary>
		/// State image indexes 0, 1 and 2 in imageList line up with the unchecked, checked and
		/// partial cases in EnumTreeNode.CheckState.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlagsEnumEditorControl));
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.treeView.HideSelection = false;
			this.treeView.Location = new System.Drawing.Point(4, 4);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(220, 220);
			this.treeView.Sorted = true;
			this.treeView.StateImageList = this.imageList;
			this.treeView.TabIndex = 0;
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
			this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Unchecked.bmp");
			this.imageList.Images.SetKeyName(1, "Grayed.bmp");
			this.imageList.Images.SetKeyName(2, "Grayed2.bmp");
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(68, 230);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.bOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(149, 230);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// FlagsEnumEditorControl
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.treeView);
			this.Name = "FlagsEnumEditorControl";
			this.Size = new System.Drawing.Size(227, 256);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only clicks on a node's state image toggle it. A checked node clears all of its bits
		/// from the mask; an unchecked or partial node sets all of them. Example: with mask 1,
		/// clicking the partial ReadWrite(3) node gives 1|3 = 3, and the full refresh then marks
		/// Write as checked too.
		/// </summary>
		private void treeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeViewHitTestInfo hit = treeView.HitTest(e.X, e.Y);
			if (hit == null || hit.Node == null || hit.Location != TreeViewHitTestLocations.StateImage)
			{
				return;	// click outside the state image
			}
			EnumTreeNode node = (EnumTreeNode)hit.Node;
            if (node.CheckState == CheckState.Checked)
			{
				node.CheckState = CheckState.Unchecked;
				_value &= ~node.EnumValue.Value;
			}
			else
			{
				node.CheckState = CheckState.Checked;
				_value |= node.EnumValue.Value;
			}
			UpdateNodesCheckState(treeView.Nodes);
		}

		/// <summary>
		/// Space applies the same toggle to the selected node; Handled is set even when no node is
		/// selected.
		/// </summary>
		private void treeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				e.Handled = true;
				EnumTreeNode node = treeView.SelectedNode as EnumTreeNode;
				if (node == null) return;
				if (node.CheckState == CheckState.Checked)
				{
					node.CheckState = CheckState.Unchecked;
					_value &= ~node.EnumValue.Value;
				}
				else
				{
					node.CheckState = CheckState.Checked;
					_value |= node.EnumValue.Value;
				}
				UpdateNodesCheckState(treeView.Nodes);
			}
		}

		/// <summary>
		/// CloseDropDown ends the DropDownControl call in FlagsEnumEditor.EditValue, which then
		/// reads Ok.
		/// </summary>
		private void bOk_Click(object sender, System.EventArgs e)
		{
			_ok = true;
			_edSvc.CloseDropDown();
		}

		private void bCancel_Click(object sender, System.EventArgs e)
		{
			_ok = false;
			_edSvc.CloseDropDown();
		}

		#region Private stuff

		/// <summary>
		/// Caches a member's mask and its count of set bits. The loop shifts right until the value
		/// is zero; for example 6 (binary 110) gives BitCount 2.
		/// </summary>
		private class EnumValueDesc
		{
			private EnumValueDescCollection _owner;
			private object _enumValue;
			private ulong _value;
			private int _bitCount;

			public EnumValueDesc(EnumValueDescCollection owner, object enumValue)
			{
				this._owner = owner;
				this._enumValue = enumValue;
				this._value = ToBitMask(this._enumValue);
				this._bitCount = 0;
				for (ulong val = this._value; val != 0; val >>= 1)
					if ((val & 0x1) != 0) this._bitCount++;
			}

			public EnumValueDescCollection Owner
			{
				get { return this._owner; }
			}
			public System.Type EnumType
			{
				get { return _owner != null ? _owner.EnumType : null; }
			}
			public int BitCount
			{
				get { return this._bitCount; }
			}
			public object EnumValue
			{
				get { return this._enumValue; }
			}
			public ulong Value
			{
				get { return this._value; }
			}
		}

		/// <summary>
		/// Holds one descriptor for each member from Enum.GetValues. A member is skipped only when
		/// its field's first attribute is a BrowsableAttribute with Browsable set to false. The
		/// list is then sorted for the tree builder.
		/// </summary>
		private class EnumValueDescCollection :
			CollectionBase
		{
			private class Comparer :
				IComparer
			{
				/// <summary>
				/// Orders zero-bit values first and then values with more bits before values with
				/// fewer. Equal counts compare as 0, and the order between them is not fixed.
				/// </summary>
				int IComparer.Compare(object x, object y)
				{
					EnumValueDesc xx = (EnumValueDesc)x;
					EnumValueDesc yy = (EnumValueDesc)y;
					if (xx.BitCount == yy.BitCount) return 0;
					if (xx.BitCount == 0 && yy.BitCount != 0) return -1;	// xx == 0 lowest
					if (yy.BitCount == 0 && xx.BitCount != 0) return +1;	// yy == 0 lowest
					return yy.BitCount - xx.BitCount;
				}
				public static Comparer Instance = new Comparer();
			}
			private System.Type _enumType;
			public EnumValueDescCollection(System.Type enumType)
			{
				this._enumType = enumType;
				System.Array vals = System.Enum.GetValues(enumType);
				foreach (object enumValue in vals)
				{
					string name = enumValue.ToString();
					object[] attrs = this.EnumType.GetField(name).GetCustomAttributes(typeof(BrowsableAttribute), false);
					if (attrs == null || attrs.Length == 0 || !(attrs[0] is System.ComponentModel.BrowsableAttribute) ||
						((BrowsableAttribute)attrs[0]).Browsable)
					{
						InnerList.Add(new EnumValueDesc(this, enumValue));
					}
				}
				InnerList.Sort(Comparer.Instance);
			}

			public System.Type EnumType
			{
				get
				{
					return this._enumType;
				}
			}

			public EnumValueDesc this[int index]
			{
				get { return (EnumValueDesc)InnerList[index]; }
			}
		}

		private class EnumTreeNode :
			System.Windows.Forms.TreeNode
		{
			public EnumValueDesc EnumValue;

			public EnumTreeNode(EnumValueDesc enumValue)
			{
				this.EnumValue = enumValue;
				this.Text = System.Enum.GetName(enumValue.EnumType, enumValue.EnumValue);
			}

			/// <summary>
			/// No shared bits with the mask gives Unchecked, all bits gives Checked, and some bits
			/// gives Indeterminate. Example: node 3 with mask 1 gives 3&amp;1 = 1, which is neither
			/// 0 nor 3, so Indeterminate.
			/// </summary>
			public void UpdateCheckState()
			{
				if ((EnumValue.Value & Editor._value) == 0)
				{
					CheckState = CheckState.Unchecked;
				}
				else if ((EnumValue.Value & Editor._value) == EnumValue.Value)
				{
					CheckState = CheckState.Checked;
				}
				else CheckState = CheckState.Indeterminate;
			}

            /// <summary>
            /// This is null until the node is in a tree view hosted directly by the control.
            /// </summary>
            public FlagsEnumEditorControl Editor => TreeView.Parent as FlagsEnumEditorControl;
            /// <summary>
            /// The state is stored only in StateImageIndex: 0 is Unchecked, 1 is Checked, and any
            /// other index, including the default -1, reads as Indeterminate.
            /// </summary>
            public CheckState CheckState
			{
				get
				{
					switch (StateImageIndex)
					{
						case 0:
							return CheckState.Unchecked;
						case 1:
							return CheckState.Checked;
						default:
							return CheckState.Indeterminate;
					}
				}
				set
				{
					switch (value)
					{
						case CheckState.Unchecked:
							StateImageIndex = 0;
							break;
						case CheckState.Checked:
							StateImageIndex = 1;
							break;
						default:
							StateImageIndex = 2;
							break;
					}
				}
			}
		}
		#endregion
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class FlagsEnumEditor :
		System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}

		public override bool IsDropDownResizable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the incoming value unchanged if the context, provider or editor service is
		/// missing, if the value is not an enum, or if it has no FlagsAttribute. Otherwise
		/// DropDownControl blocks until the control calls CloseDropDown, and the edited value is
		/// returned only when Ok is set.
		/// </summary>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			if (context == (System.ComponentModel.ITypeDescriptorContext)null || provider == (System.IServiceProvider)null || value == null)
				return value;

			System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;
			if (edSvc == null)
				return value;

			System.Type type = value.GetType();
			if (!type.IsEnum)
				return value;

			AttributeCollection attrs = TypeDescriptor.GetAttributes(type);
			int i = 0;
			// Linear scan; ending with i equal to Count means no FlagsAttribute was found.
			for (; i < attrs.Count && !(attrs[i] is System.FlagsAttribute); ++i) { }
			if (i >= attrs.Count)
				return value;

			using (FlagsEnumEditorControl editorForm = new FlagsEnumEditorControl(edSvc))
			{
				editorForm.Value = value;
				edSvc.DropDownControl(editorForm);
				if (editorForm.Ok)
					return editorForm.Value;
				else return value;
			}
		}
	}
}
