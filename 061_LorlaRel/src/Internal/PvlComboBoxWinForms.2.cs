/*
 * Wraps a WinForms ComboBox as a PVL combo box whose items, selection, font, sort order and
 * drop-down length are read and written through paired fget_/fset_ methods. The singleton
 * MetaClass builds instances through @new. doCreate makes the native ComboBox as a pick-only
 * drop-down list and parents it to the context's native control. Every accessor reaches the native
 * control through oControl, so doCreate must have run before any of them is called. Selection
 * changes from the ComboBox or from fset_ItemIndex flow through doChange to the FOnChange handler
 * stored by fset_OnChange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlComboBoxWinForms : DRAROVEL_PvlControlWinForms , IGIS_PvlComboBox
	{
		/// <summary>
		/// Init method of meta class.
		/// </summary>
		new public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
		{
			/// <summary>
			/// Single instance of MetaClass type.
			/// </summary>
			public static readonly PvlComboBoxWinForms.MetaClass Instance ;
			/// <summary>
			/// The static constructor fills Instance once, before any static member of MetaClass is
			/// first used, so every caller shares the same object.
			/// </summary>
			static MetaClass(  )
			{
				Instance = new PvlComboBoxWinForms.MetaClass(  ) ;
			}

			/// <summary>
			/// Constuctor. Use Instance for single instance.
			/// </summary>
			protected internal MetaClass(  ) : base(  )
			{
			}

			/// <summary>
			/// Get actual type.
			/// </summary>
			/// <returns>
			/// type of object
			/// </returns>
			public override global::System.Type ActualType(  )
			{
				return typeof( PvlComboBoxWinForms ) ;
			}

			/// <summary>
			/// Create new instance.
			/// </summary>
			/// <param name="_context">
			/// context of existing PVL</param>
			/// <param name="_parent">
			/// parent object of new control</param>
			/// <returns>
			/// a new instance of type</returns>
			public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
			{
			
				// Returns a fresh control bound to the given context and parent; GetMetaClass on
				// that control returns Instance.
				return new PvlComboBoxWinForms(_context, _parent);
			}
		}

		/// <summary>
		/// Change handler set by fset_OnChange; while it is null, selection changes are not
		/// reported.
		/// </summary>
		protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnChange;
		
		/// <summary>
		/// DropDownList lets the user pick only listed items, and IntegralHeight false stops the
		/// list being shrunk to whole rows. MaxDropDownItems starts at 5, which fget_DropDownCount
		/// reports back. The two event hooks route selection changes to doSelectedValueChanged and
		/// row painting to doDrawItem.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
		{
			oControl = new ComboBox();
			(oControl as ComboBox).IntegralHeight = false;
			(oControl as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
			(oControl as ComboBox).MaxDropDownItems = 5;
			(oControl as ComboBox).SelectedValueChanged += new System.EventHandler (doSelectedValueChanged);
			(oControl as ComboBox).DrawItem += new System.Windows.Forms.DrawItemEventHandler(doDrawItem);
			(oControl as Control).Parent = _context.NativeParent as Control;
				
		}
		
		/// <summary>
		/// Raises FOnChange with oParent as the sender. The _sender argument is not used here, so
		/// calls passing this or oParent reach the handler the same way.
		/// </summary>
		internal virtual void doChange(object _sender)
		{
			if (FOnChange != null)
			{
				FOnChange.Invoke(oParent as object);
			}
		}
		
		internal void doSelectedValueChanged(object _sender, System.EventArgs _e)
		{
			// Forwards each SelectedValueChanged of the native ComboBox into doChange.
			doChange(oParent as object);
		}

		/// <summary>
		/// Native-sized value kept only on this wrapper; the ComboBox's own Tag property is not
		/// touched.
		/// </summary>
		protected nint FTag;
		
		protected internal int fget_ItemsCount()
		{
			int count;
			{
				count = (oControl as ComboBox).Items.Count;
				return count;
			}
		}
		
		/// <summary>
		/// Explicit IGIS_PvlComboBox members like this one only forward to the protected internal
		/// methods, so overriding a virtual one also changes what interface callers get.
		/// </summary>
		int IGIS_PvlComboBox.fget_ItemsCount()
		{
			return this.fget_ItemsCount() ;
		}
		
		protected internal string fget_Item(int _index)
		{
			string tmp_result ;
			{
				// An _index outside 0..Count-1 makes the collection indexer throw
				// ArgumentOutOfRangeException; each item is returned as its ToString text.
				tmp_result = (oControl as ComboBox).Items[ _index ].ToString(  );
				return tmp_result ;
			}
		}
		
		string IGIS_PvlComboBox.fget_Item(int p0)
		{
			return this.fget_Item( p0 ) ;
		}
		
		protected internal int fget_ItemIndex()
		{
			int index;
			{
				// SelectedIndex is -1 while nothing is selected, as in a freshly created list.
				index = (oControl as ComboBox).SelectedIndex;
				return index;
			}
		}
		
		int IGIS_PvlComboBox.fget_ItemIndex()
		{
			return this.fget_ItemIndex() ;
		}
		
		protected internal void fset_ItemIndex(int _value)
		{
			(oControl as ComboBox).SelectedIndex = _value;
			// After SelectedIndex is written, doChange is called directly, so setting the index
			// from code also reaches FOnChange.
			doChange(this);
		}
		
		void IGIS_PvlComboBox.fset_ItemIndex(int p0)
		{
			this.fset_ItemIndex( p0 ) ;
		}
		
		protected internal virtual string fget_Text()
		{
			string text;
			{
				text = (oControl as ComboBox).Text;
				return text;
			}
		}
		
		string IGIS_PvlComboBox.fget_Text()
		{
			return this.fget_Text() ;
		}
		
		protected internal virtual void fset_Text(string _value)
		{
			{
				(oControl as ComboBox).Text = _value;
			}
		}
		
		void IGIS_PvlComboBox.fset_Text(string p0)
		{
			this.fset_Text( p0 ) ;
		}
		
		protected internal int fget_FontSize()
		{
			int size;
			{
				// Font.Size is a float in points; it goes through __Global.RoundS and is cast to
				// int, so a fractional size is not returned exactly.
				size = (int)LorlaRel.RTL.__Global.RoundS((oControl as ComboBox).Font.Size);
				return size;
			}
		}
		
		int IGIS_PvlComboBox.fget_FontSize()
		{
			return this.fget_FontSize() ;
		}
		
		/// <summary>
		/// Font objects cannot be changed in place, so each font setter builds a new Font from the
		/// current name, size and style with one of them replaced.
		/// </summary>
		protected internal void fset_FontSize(int _value)
		{
			(oControl as ComboBox).Font = new Font((oControl as ComboBox).Font.Name, (float)_value, (oControl as ComboBox).Font.Style);
		}
		
		void IGIS_PvlComboBox.fset_FontSize(int p0)
		{
			this.fset_FontSize( p0 ) ;
		}
		
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle()
		{
			LorlaRel.RENNORIX.DRAROVEL_FontStyle style;
			// Starts from the zero value and ORs in one DRAROVEL_FontStyle flag for each set bit
			// of the native FontStyle, where 1, 2, 4 and 8 are Bold, Italic, Underline and
			// Strikeout; a native Bold | Underline (5) yields Bold | Underline.
			LorlaRel.RENNORIX.DRAROVEL_FontStyle flag = (LorlaRel.RENNORIX.DRAROVEL_FontStyle) 0;
			style = flag;
			LorlaRel.RENNORIX.DRAROVEL_FontStyle combined;
			if ((1 & (int)(oControl as ComboBox).Font.Style) != 0)
			{
				flag = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
				combined = style | flag;
				style = combined;
			}
			if ((2 & (int)(oControl as ComboBox).Font.Style) != 0)
			{
				flag = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
				combined = style | flag;
				style = combined;
			}
			if ((4 & (int)(oControl as ComboBox).Font.Style) != 0)
			{
				flag = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
				combined = style | flag;
				style = combined;
			}
			if ((8 & (int)(oControl as ComboBox).Font.Style) != 0)
			{
				flag = LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
				combined = style | flag;
				style = combined;
			}
			LorlaRel.RENNORIX.DRAROVEL_FontStyle result = style;
			return result;
		}
		
		LorlaRel.RENNORIX.DRAROVEL_FontStyle IGIS_PvlComboBox.fget_FontStyle()
		{
			return this.fget_FontStyle() ;
		}
		
		protected internal void fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle _value)
		{
			// Tests bits 1, 2, 4 and 8 of _value's integer and adds the same amounts to Regular
			// (0), so a value whose integer is 6 gives Italic | Underline; higher bits are
			// dropped.
			System.Drawing.FontStyle style = FontStyle.Regular;
			if ((1 & (int)_value) != 0)
			{
				style = (System.Drawing.FontStyle)((int)style + 1);
			}
			if ((2 & (int)_value) != 0)
			{
				style = (System.Drawing.FontStyle)((int)style + 2);
			}
			if ((4 & (int)_value) != 0)
			{
				style = (System.Drawing.FontStyle)((int)style + 4);
			}
			if ((8 & (int)_value) != 0)
			{
				style = (System.Drawing.FontStyle)((int)style + 8);
			}
			(oControl as ComboBox).Font = new Font((oControl as ComboBox).Font.Name, (oControl as ComboBox).Font.Size, style);
		}
		
		void IGIS_PvlComboBox.fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle p0)
		{
			this.fset_FontStyle( p0 ) ;
		}
		
		protected internal string fget_FontFamily()
		{
			string family;
			{
				family = (oControl as ComboBox).Font.Name;
				return family;
			}
		}
		
		string IGIS_PvlComboBox.fget_FontFamily()
		{
			return this.fget_FontFamily() ;
		}
		
		protected internal void fset_FontFamily(string _value)
		{
			{
				(oControl as ComboBox).Font = new Font(_value, (oControl as ComboBox).Font.Size, (oControl as ComboBox).Font.Style);
			}
		}
		
		void IGIS_PvlComboBox.fset_FontFamily(string p0)
		{
			this.fset_FontFamily( p0 ) ;
		}
		
		/// <summary>
		/// Returns whatever fset_Tag last stored, or zero if it was never called.
		/// </summary>
		protected internal nint fget_Tag()
		{
			nint tag;
			{
				tag = FTag;
				return tag;
			}
		}
		
		nint IGIS_PvlComboBox.fget_Tag()
		{
			return this.fget_Tag() ;
		}
		
		protected internal void fset_Tag(nint _value)
		{
			{
				FTag = _value;
			}
		}
		
		void IGIS_PvlComboBox.fset_Tag(nint p0)
		{
			this.fset_Tag( p0 ) ;
		}
		
		protected internal bool fget_Sorted()
		{
			bool sorted;
			{
				sorted = (oControl as ComboBox).Sorted;
				return sorted;
			}
		}
		
		bool IGIS_PvlComboBox.fget_Sorted()
		{
			return this.fget_Sorted() ;
		}
		
		/// <summary>
		/// With Sorted on, the ComboBox keeps Items in alphabetical order, so the index of an item
		/// can differ from the order of ItemsAdd calls.
		/// </summary>
		protected internal void fset_Sorted(bool _value)
		{
			{
				(oControl as ComboBox).Sorted = _value;
			}
		}
		
		void IGIS_PvlComboBox.fset_Sorted(bool p0)
		{
			this.fset_Sorted( p0 ) ;
		}
		
		/// <summary>
		/// Reports MaxDropDownItems, which is 5 after doCreate until fset_DropDownCount changes it.
		/// </summary>
		protected internal int fget_DropDownCount()
		{
			int count;
			{
				count = (oControl as ComboBox).MaxDropDownItems;
				return count;
			}
		}
		
		int IGIS_PvlComboBox.fget_DropDownCount()
		{
			return this.fget_DropDownCount() ;
		}
		
		/// <summary>
		/// The ComboBox accepts only 1 to 100 here and throws ArgumentOutOfRangeException for other
		/// values.
		/// </summary>
		protected internal void fset_DropDownCount(int _value)
		{
			(oControl as ComboBox).MaxDropDownItems = _value;
		}
		
		void IGIS_PvlComboBox.fset_DropDownCount(int p0)
		{
			this.fset_DropDownCount( p0 ) ;
		}
		
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent tmp_result ;
			{
				tmp_result = FOnChange;
				return tmp_result ;
			}
		}
		
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent IGIS_PvlComboBox.fget_OnChange()
		{
			return this.fget_OnChange() ;
		}
		
		protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
		{
			FOnChange = _value;
		}
		
		void IGIS_PvlComboBox.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent p0)
		{
			this.fset_OnChange( p0 ) ;
		}
		
		/// <summary>
		/// Sets the control height in the base, then derives the row height from it as
		/// RoundS(_value * oContext.PPIFix / 1.5): 30 with a PPIFix of 1 gives 20. A zero or
		/// negative height leaves ItemHeight unchanged.
		/// </summary>
		protected internal override void fset_Height(int _value)
		{
			base.fset_Height(_value);
			if (_value > 0)
			{
				(oControl as ComboBox).ItemHeight = (int)LorlaRel.RTL.__Global.RoundS(_value * oContext.PPIFix / 1.5);
			}
		}
		
		/// <summary>
		/// Suspends painting until the matching EndUpdate, so many ItemsAdd calls do not redraw one
		/// by one; the two calls should be paired.
		/// </summary>
		public void BeginUpdate()
		{
			(oControl as ComboBox).BeginUpdate();
		}
		
		public void EndUpdate()
		{
			(oControl as ComboBox).EndUpdate();
		}
		
		/// <summary>
		/// Virtual so the editable subclass can supply its own clearing.
		/// </summary>
		public virtual void ItemsClear()
		{
			(oControl as ComboBox).Items.Clear();
		}
		
		/// <summary>
		/// Items are added as plain strings; with Sorted on they go to their sorted place rather
		/// than the end.
		/// </summary>
		public virtual void ItemsAdd(string _item)
		{
			(oControl as ComboBox).Items.Add(_item);
		}
		
		/// <summary>
		/// Returns -1 when _item is not in the list.
		/// </summary>
		public int IndexOf(string _item)
		{
			int index;
			{
				index = (oControl as ComboBox).Items.IndexOf(_item);
				return index;
			}
		}
		
		/// <summary>
		/// Paints one row: a selected row is filled with the system highlight color and others with
		/// the row's BackColor, then the item text is drawn vertically centred in the row bounds in
		/// the foreground color.
		/// </summary>
		internal void doDrawItem(object _sender, System.Windows.Forms.DrawItemEventArgs _e)
		{
			_e.DrawBackground();
			// Index is -1 when there is no item to paint, such as an empty edit area; then only
			// the background and focus rectangle are drawn.
			if (_e.Index >= 0)
			{
				System.Drawing.StringFormat format;
				System.Drawing.Graphics graphics = _e.Graphics;
				System.Drawing.SolidBrush backBrush;
				System.Drawing.SolidBrush foreBrush;
				if ((_e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					backBrush = new System.Drawing.SolidBrush(SystemColors.Highlight);
				}
				else
				{
					backBrush = new System.Drawing.SolidBrush(_e.BackColor);
				}
				
				// The nested try/finally blocks dispose both brushes even if filling or drawing
				// throws.
				try
				{
					foreBrush = new System.Drawing.SolidBrush(_e.ForeColor);
					
					try
					{
						format = new System.Drawing.StringFormat();
						format.LineAlignment = System.Drawing.StringAlignment.Center;
						graphics.FillRectangle(backBrush, _e.Bounds);
						graphics.DrawString((oControl as ComboBox).Items[_e.Index].ToString(), _e.Font, foreBrush, _e.Bounds, format);
					}
					finally
					{
						(foreBrush as System.IDisposable)?.Dispose();
					}
				}
				finally
				{
					(backBrush as System.IDisposable)?.Dispose();
				}
			}
			
			// Drawn on every call, including when Index is -1.
			_e.DrawFocusRectangle();
		}
		
		public override void SetFocus()
		{
			(oControl as ComboBox).Focus();
		}
		
		/// <summary>
		/// Every instance returns the shared singleton, so type information comes from one
		/// MetaClass object.
		/// </summary>
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}
		
		public PvlComboBoxWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			: base(_context, _parent)
		{
		}
	}
}
