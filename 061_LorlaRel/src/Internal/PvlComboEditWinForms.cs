/*
 * Provides an editable variant of the combo box: doCreate makes a DropDown-style ComboBox so the
 * user can type text as well as pick items, sets DrawMode to Normal and attaches no DrawItem
 * handler. Typed characters pass through doKeyPress to an optional key-press handler, which can
 * rewrite or cancel each character. Selection changes still reach the change handler through the
 * inherited doSelectedValueChanged and doChange. Four public methods switch the text and
 * background colors between an alarm look and system defaults.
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
	internal class PvlComboEditWinForms : PvlComboBoxWinForms , IGIS_PvlComboEdit
	{
		/// <summary>
		/// Init method of meta class.
		/// </summary>
		new public class MetaClass : PvlComboBoxWinForms.MetaClass
		{
			/// <summary>
			/// Single instance of MetaClass type.
			/// </summary>
			new public static readonly PvlComboEditWinForms.MetaClass Instance ;
			static MetaClass(  )
			{
				Instance = new PvlComboEditWinForms.MetaClass(  ) ;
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
				return typeof( PvlComboEditWinForms ) ;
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
			
				return new PvlComboEditWinForms(_context, _parent);
			}
		}

		/// <summary>
		/// Key handler stored by fset_OnKeyPress; while it is null every key passes unchanged.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent FOnKeyPress;
		
		internal override void doChange(object _sender)
		{
			base.doChange(_sender);
		}
		
		internal void doKeyPress(object _sender, System.Windows.Forms.KeyPressEventArgs _e)
		{
			if (FOnKeyPress != null)
			{
				char key = _e.KeyChar;
				// The handler gets the character by ref, and the value it leaves is written back
				// into KeyChar; turning 'a' into 'A' makes the box show 'A'. A returned '\0' marks
				// the key Handled so the ComboBox ignores it.
				FOnKeyPress(_sender, ref key);
				_e.KeyChar = key;
				if (key == '\0')
					_e.Handled = true;
			}
		}
		
		/// <summary>
		/// Does not call base.doCreate, so these settings are the whole setup of the native
		/// control.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
		{
			oControl = new ComboBox();
			(oControl as ComboBox).DrawMode = DrawMode.Normal;
			(oControl as ComboBox).IntegralHeight = false;
			(oControl as ComboBox).DropDownStyle = ComboBoxStyle.DropDown;
			(oControl as ComboBox).MaxDropDownItems = 5;
			(oControl as ComboBox).SelectedValueChanged += new System.EventHandler (doSelectedValueChanged);
			(oControl as ComboBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler(doKeyPress);
			(oControl as Control).Parent = _context.NativeParent as Control;
				
		}
		
		public override void ItemsAdd(string _item)
		{
			base.ItemsAdd(_item);
		}
		
		public override void ItemsClear()
		{
			(oControl as ComboBox).Items.Clear();
		}
		
		/// <summary>
		/// In DropDown style this is the typed text, which may match no item in the list.
		/// </summary>
		protected internal override string fget_Text()
		{
			string text;
			{
				text = (oControl as ComboBox).Text;
				return text;
			}
		}
		
		protected internal override void fset_Text(string _value)
		{
			{
				(oControl as ComboBox).Text = _value;
			}
		}
		
		/// <summary>
		/// The alarm colors are fixed RGB values. SetFontDefault and SetBackgroundDefault restore
		/// system colors, not whatever color was set before.
		/// </summary>
		public void SetFontAlarm()
		{
			(oControl as ComboBox).ForeColor = Color.FromArgb(198, 31, 31);
		}
		
		public void SetFontDefault()
		{
			(oControl as ComboBox).ForeColor = SystemColors.ControlText;
		}
		
		public void SetBackgroundAlarm()
		{
			(oControl as ComboBox).BackColor = Color.FromArgb(250, 224, 224);
		}
		
		public void SetBackgroundDefault()
		{
			(oControl as ComboBox).BackColor = SystemColors.Control;
		}
		
		/// <summary>
		/// Returns null until fset_OnKeyPress stores a handler.
		/// </summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent tmp_result ;
			{
				tmp_result = FOnKeyPress;
				return tmp_result ;
			}
		}

		public void fset_OnKeyPress( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent _value ) 
		{
			FOnKeyPress = _value;
		}
		
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}
		
		public PvlComboEditWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			: base(_context, _parent)
		{
		}
	}
}
