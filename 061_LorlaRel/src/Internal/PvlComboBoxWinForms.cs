/*
 * Presents a Windows Forms ComboBox as a non-editable drop-down list behind the IGIS_PvlComboBox
 * interface. doCreate builds the native ComboBox in oControl, sets its list style and row count,
 * hooks its selection and item-drawing events, and attaches it to the context's native parent.
 * Each interface member is an explicit implementation that forwards to a protected internal method
 * of the same name. Members that read or write the ComboBox need doCreate to have run first.
 * Selection changes, whether from the user or from fset_ItemIndex, reach the oOnChange handler
 * through doChange.
 */
namespace Internal
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using LorlaRel.RENNORIX.PVL;


	internal class PvlComboBoxWinForms:LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms
,LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox

	{
		public class MetaClass:LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
			public static readonly MetaClass Instance;
			protected internal MetaClass(
			): base()
			{
			}
			static MetaClass(
			) 
			{
				Instance = new MetaClass();
			}
			public override Type ActualType() {
				return typeof(PvlComboBoxWinForms);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent) {
				return new PvlComboBoxWinForms(_context, _parent);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent, 
				object _proxy) {
				return new PvlComboBoxWinForms(_context, _parent, _proxy);
			}

		}

		/// <summary>
		/// Handler invoked by doChange; when it is null, selection changes are ignored.
		/// </summary>
		protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent oOnChange;
		/// <summary>
		/// Opaque value kept only for fget_Tag and fset_Tag; nothing else in this class reads it.
		/// </summary>
		protected IntPtr oTag;
		protected internal override 
		void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a)
		{
			// DropDownList makes the box non-editable, so its text always comes from the list.
			// MaxDropDownItems starts at five visible rows, which fset_DropDownCount can change
			// later.
			oControl = new ComboBox();

			(oControl as ComboBox).IntegralHeight = false;
			(oControl as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
			(oControl as ComboBox).MaxDropDownItems = 5;
			(oControl as ComboBox).SelectedValueChanged += new
				EventHandler(doSelectedValueChanged);
			(oControl as ComboBox).DrawItem += new
				DrawItemEventHandler(doDrawItem);

			(oControl as Control).Parent = a.NativeParent as Control;
		}

		/// <summary>
		/// The argument is ignored: handlers always receive oParent, the owning PVL object, not the
		/// native control.
		/// </summary>
		internal virtual void doChange(object a) {
			if (oOnChange != null)
				oOnChange((object)oParent as object);
		}

		internal void doSelectedValueChanged(object a, EventArgs b) {
			doChange((object)oParent as object);
		}

		/// <summary>
		/// Paints one list row. Index is -1 when there is no item to draw, so only the background
		/// and focus rectangle are painted. A selected row is filled with the system highlight
		/// colour, any other row with its back colour, and the text is drawn in the foreground
		/// colour, centred vertically.
		/// </summary>
		internal void doDrawItem(object a, DrawItemEventArgs b) {
			 b.DrawBackground();

			if ( b.Index >= 0 )
			{
				System.Drawing.Graphics g = b.Graphics;
				System.Drawing.SolidBrush sb;

				if ((DrawItemState.Selected & b.State) == DrawItemState.Selected)
					sb = new System.Drawing.SolidBrush( SystemColors.Highlight );
				else
					sb = new System.Drawing.SolidBrush( b.BackColor );

				using( sb ) {
					using( System.Drawing.SolidBrush tb = new System.Drawing.SolidBrush( b.ForeColor ) ) {


						StringFormat sf = new StringFormat();
						sf.LineAlignment = StringAlignment.Center;

						g.FillRectangle( sb, b.Bounds);
						// The text comes from ToString on the stored item; items added through
						// ItemsAdd are strings.
						g.DrawString((oControl as ComboBox).Items[b.Index].ToString(),
							b.Font, tb, b.Bounds, sf);
					}
				}
			}

			 b.DrawFocusRectangle();

		}

		/// <summary>
		/// Like every explicit interface member below, this only forwards to the protected internal
		/// method of the same name.
		/// </summary>
		int LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_ItemsCount() {
			return this.fget_ItemsCount();
		}

		protected internal int fget_ItemsCount() {

			int result = (oControl as ComboBox).Items.Count;
			return result;
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_Item( int 
			p0) {
			return this.fget_Item( p0);
		}

		protected internal string fget_Item( int a
		) {

			// An index outside 0..Count-1 makes the Items collection throw
			// ArgumentOutOfRangeException.
			string result = (oControl as ComboBox).Items[a].ToString();
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_ItemIndex() {
			return this.fget_ItemIndex();
		}

		protected internal int fget_ItemIndex() {

			// -1 means no item is selected.
			int result = (oControl as ComboBox).SelectedIndex;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_ItemIndex( int 
			p0) {
			this.fset_ItemIndex( p0);
		}

		protected internal void fset_ItemIndex( int a
		) {
			(oControl as ComboBox).SelectedIndex = a;
			// doChange runs even when the index did not change, so assigning the current index
			// still notifies oOnChange.
			doChange(this);
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_Text() {
			return this.fget_Text();
		}

		protected internal virtual string fget_Text() {

		    // In DropDownList style this is the selected item's text, or empty when nothing is
		    // selected.
		    string result = (oControl as ComboBox).Text;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_Text(string 
			p0) {
			this.fset_Text(p0);
		}

		protected internal virtual void fset_Text(string a) 
		{		
			// A text already in the list only moves the selection. Otherwise it overwrites the
			// selected item's text in place. With no selection (index -1) nothing changes.
			// Replacing an item resets the selection, which is why the old index is saved and
			// restored.
			if ((oControl as ComboBox).Items.IndexOf(a) >= 0 )
				(oControl as ComboBox).SelectedIndex = (oControl as ComboBox).Items.IndexOf(a);
			else {
				// With items A, B, C and B selected, setting "X" gives A, X, C with index 1 still
				// selected, while setting "C" just selects index 2.
				int ind = (oControl as ComboBox).SelectedIndex;
				if ( ind >= 0 ) {
					(oControl as ComboBox).Items[(oControl as ComboBox).SelectedIndex] = a;
					(oControl as ComboBox).SelectedIndex = ind;
				}
			}
		}
			
		int LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_FontSize() {
			return this.fget_FontSize();
		}

		protected internal int fget_FontSize() {

		    // Font.Size is a float, so a size such as 8.25 is returned as a whole number by
		    // RoundS.
		    int result = LorlaRel.RTL.__Global.RoundS((oControl as ComboBox).Font.Size);
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_FontSize(int 
			p0) {
			this.fset_FontSize(p0);
		}

		/// <summary>
		/// Only the size changes: the new Font keeps the current family name and style.
		/// </summary>
		protected internal void fset_FontSize(int a) 
		{		
			(oControl as ComboBox).Font = new Font((oControl as ComboBox).Font.Name,
				(float) a,
				(oControl as ComboBox).Font.Style);
		}

		LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_FontStyle() {
			return this.fget_FontStyle();
		}

		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle() {
			LorlaRel.RENNORIX.DRAROVEL_FontStyle result = default(LorlaRel.RENNORIX.DRAROVEL_FontStyle);

			// Masks 1, 2, 4 and 8 are the System.Drawing.FontStyle bits for Bold, Italic,
			// Underline and Strikeout, and each set bit is mapped to a named DRAROVEL_FontStyle
			// member.
			if ( (1 & (int)(oControl as ComboBox).Font.Style) > 0 )
				result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;

			if ((2 & (int)(oControl as ComboBox).Font.Style) > 0 )
				result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;

			if ((4 & (int)(oControl as ComboBox).Font.Style) > 0 )
				result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;

			if ((8 & (int)(oControl as ComboBox).Font.Style) > 0 )
				result |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_FontStyle(
			LorlaRel.RENNORIX.DRAROVEL_FontStyle p0) {
			this.fset_FontStyle(p0);
		}

		protected internal void fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle a
		) 
		{
			System.Drawing.FontStyle v = System.Drawing.FontStyle.Regular;
			// This tests the raw bits 1, 2, 4 and 8 of a and adds each one at most once, so Bold
			// plus Italic gives v = 3, that is Bold | Italic.
			if ( (1 & (int)a) > 0 )
				v += 1;
			if ( (2 & (int)a) > 0 )
				v += 2;
			if ( (4 & (int)a) > 0 )
				v += 4;
			if ( (8 & (int)a) > 0 )
				v += 8;

			(oControl as ComboBox).Font = new System.Drawing.Font((oControl as ComboBox).Font.Name,
                	(oControl as ComboBox).Font.Size,v);
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_FontFamily() {
			return this.fget_FontFamily();
		}

		protected internal string fget_FontFamily() {

		    string result = (oControl as ComboBox).Font.Name;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_FontFamily(string 
			p0) {
			this.fset_FontFamily(p0);
		}

		protected internal void fset_FontFamily(string a) 
		{		
			(oControl as ComboBox).Font = new Font(a,
				(oControl as ComboBox).Font.Size,
				(oControl as ComboBox).Font.Style);
		}

		nint LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_Tag() {
			return this.fget_Tag();
		}

		protected internal nint fget_Tag() {

		    nint result = oTag;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_Tag(nint 
			p0) {
			this.fset_Tag(p0);
		}

		protected internal void fset_Tag(nint a) 
		{		
			oTag = a;
		}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_Sorted() {
			return this.fget_Sorted();
		}

		protected internal bool fget_Sorted() {

		    // When true, the ComboBox keeps its items in sorted order, so indices from IndexOf and
		    // fget_ItemIndex follow that order.
		    bool result = (oControl as ComboBox).Sorted;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_Sorted(bool 
			p0) {
			this.fset_Sorted(p0);
		}

		protected internal void fset_Sorted(bool a) 
		{		
			(oControl as ComboBox).Sorted = a;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_DropDownCount() {
			return this.fget_DropDownCount();
		}

		protected internal int fget_DropDownCount() {

		    // Windows Forms accepts only 1 to 100 rows here and throws ArgumentOutOfRangeException
		    // for other values.
		    int result = (oControl as ComboBox).MaxDropDownItems;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_DropDownCount(int 
			p0) {
			this.fset_DropDownCount(p0);
		}

		protected internal void fset_DropDownCount(int a) 
		{		
			(oControl as ComboBox).MaxDropDownItems = a;
		}
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fget_OnChange() {
			return this.fget_OnChange();
		}

		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange() {

		    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = oOnChange;
			return result;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlComboBox.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent 
			p0) {
			this.fset_OnChange(p0);
		}

		protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent a) 
		{		
			oOnChange = a;
		}

		/// <summary>
		/// The base class sets the control's height first. The item height is then derived as a *
		/// PPIFix / 1.5, so a = 30 with PPIFix 1 gives 20. Non-positive heights leave ItemHeight
		/// unchanged.
		/// </summary>
		protected internal override void fset_Height(int a)
		{
			base.fset_Height(a);
			if ( a > 0)
				(oControl as ComboBox).ItemHeight = (int)LorlaRel.RTL.__Global.RoundS(a * oContext.PPIFix / 1.5);
		}

		/// <summary>
		/// Suspends repainting while many items are added; each call needs a matching EndUpdate.
		/// </summary>
		public void BeginUpdate() {
			(oControl as System.Windows.Forms.ComboBox).BeginUpdate();
		}

		public void EndUpdate() {
			(oControl as System.Windows.Forms.ComboBox).EndUpdate();
		}

		/// <summary>
		/// Removing all items also leaves no item selected.
		/// </summary>
		public virtual void ItemsClear() {
			(oControl as System.Windows.Forms.ComboBox).Items.Clear();
		}

		public virtual void ItemsAdd(string a) {
			(oControl as System.Windows.Forms.ComboBox).Items.Add(a);
		}

		/// <summary>
		/// Uses Equals on the stored items, so string matching is exact and case-sensitive; returns
		/// -1 when the text is absent.
		/// </summary>
		public int IndexOf(string a) {
			int result = (oControl as System.Windows.Forms.ComboBox).Items.IndexOf(a);
			return result;
		}

		public override void SetFocus() {
			(oControl as System.Windows.Forms.Control).Focus();
		}

		/// <summary>
		/// Returns the shared MetaClass singleton, not a new object.
		/// </summary>
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return MetaClass.Instance;
		}

		public PvlComboBoxWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a, LorlaRel.RENNORIX.PVL.IGIS_PvlBase b) : base(a, b)
		{
	 }

		/// <summary>
		/// The third argument is the proxy object that MetaClass.@new passes through to the base
		/// constructor.
		/// </summary>
		public PvlComboBoxWinForms(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext a, LorlaRel.RENNORIX.PVL.IGIS_PvlBase b, object c) : base(a, b, c)
		{
	 }
	}
}
