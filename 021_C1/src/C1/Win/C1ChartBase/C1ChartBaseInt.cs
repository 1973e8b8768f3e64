using System.Drawing;

namespace C1.Win.C1ChartBase
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing.Imaging;
	/// <summary>
	/// Serves as the base for all areas of the chart including: <see cref="C1ChartTitle"/>, <see cref="C1Legend"/>,
	/// <see cref="C1ChartArea"/>, and <see cref="C1ChartContainer"/>.
	/// </summary>
	/// <seealso cref="C1Chart.C1Legend">C1Chart.C1Legend Property</seealso>
	/// <seealso cref="C1Chart.ChartArea" >C1Chart.ChartArea Property</seealso>
	/// <seealso cref="C1Chart.ChartTitle">C1Chart.ChartTitle Property</seealso>
	[System.ComponentModel.TypeConverter(typeof(c1ChartTypeConverter))]
	public abstract class baseChartArea : baseChartRect
	{
		internal baseChartArea(baseChartStyle a, iChartRect b) : base(a, b) {
			if(this.StyleReference != null) {
				// Areas align their content to the top by default.
				this.StyleReference.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
			}
			this.m_compass = CompassEnum.West;
			this.m_visible = true;
			// Hit index used by this area; the base constructor may set another value.
			this.hitIndex = 5;
			if(this.m_ChartStyle != null) {
				this.m_ChartStyle.setAsDefaultStyle();
			}
		}

		internal Style2 GetEntry(string name) {
			return this.m_ChartStyle.GetStyleNode().GetSheet().CreateStyle(name, this.m_ChartStyle.GetStyleNode());
		}

		/// <summary>
		/// Performs the automatic positioning of the area.
		/// </summary>
		/// <param name="g">A <see cref="Graphics"/> object.</param>
		/// <param name="r">The initial area available for positioning.</param>
		/// <remarks>
		/// The best size and position of the area need to be calculated by an automatic positioning routine.
		/// </remarks>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public override void AutoPosition(Graphics g, Rectangle r)
		{
			// Positive default values are scaled by DrawFactor; negative ones mean automatic and
			// are resolved against r below.
			int w = this.SizeDefault.Width;
			int h = this.SizeDefault.Height;
			int x = this.LocationDefault.X;
			int y = this.LocationDefault.Y;
			if(x > 0) {
				x = (int)(x * this.DrawFactor.Width);
			}
			if(w > 0) {
				w = (int)(w * this.DrawFactor.Width);
			}
			if(y > 0) {
				y = (int)(y * this.DrawFactor.Height);
			}
			if(h > 0) {
				h = (int)(h * this.DrawFactor.Height);
			}
			// The margin is computed once from the available size and used on both sides, so an
			// automatic size is r minus twice the margin; e.g. width 400 and margin 10 give 380.
			int margin = this.ComputeMargin(r.Width, r.Height);
			if((w < 0) || (h < 0))
			{
				if(w < 0) {
					w = r.Width - 2 * margin;
				}
				if(h < 0) {
					h = r.Height - 2 * margin;
				}
			}
			if((x < 0) || (y < 0))
			{
				if(x < 0) {
					x = r.Left + margin;
				}
				if(y < 0) {
					y = r.Top + margin;
				}
			}
			// A default of zero is neither scaled nor replaced, so it stays zero.
			m_location.X = x;
			m_location.Y = y;
			m_size.Width = w;
			m_size.Height = h;

		}

	}//end of baseChartArea 

	/// <summary>
	/// The base class for most <see cref="C1ChartBase"/>-based designer.
	/// </summary>
	public class baseChartDesigner : ControlDesigner
	{
		/// <summary>
		/// Creates a new instance of the <see cref="baseChartDesigner"/> class.
		/// </summary>
		protected baseChartDesigner()
			: base()
		{
		}

		/// <summary>
		/// Tries to raise "ComponentChanged" event.
		/// </summary>
		protected void TryRaiseComponentChanged()
		{
			// Changing and changed are raised back to back; any failure, such as a canceled
			// checkout, is ignored.
			try
			{
				this.RaiseComponentChanging(null);
				this.RaiseComponentChanged(null, null, null);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns false when the designer host refuses the change, so callers can skip the edit.
		/// </summary>
		internal bool CanChangeComponent()
		{
			bool flag = true;
			try
			{
				this.RaiseComponentChanging(null);
			}
			catch
			{
				flag = false;
			}
			return flag;
		}

		private void DrawDesignBorder(Graphics graphics)
		{
			Color color;
			Control control = this.Control;
			Rectangle clientRectangle = control.ClientRectangle;
			// The border is lightened on dark backgrounds and darkened on light ones so it stays
			// visible.
			if (control.BackColor.GetBrightness() < 0.5)
			{
				color = ControlPaint.Light(control.BackColor);
			}
			else
			{
				color = ControlPaint.Dark(control.BackColor);
			}
			Pen pen = new Pen(color);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			// Width and height shrink by one because DrawRectangle paints one pixel past its
			// bounds.
			clientRectangle.Width--;
			clientRectangle.Height--;
			graphics.DrawRectangle(pen, clientRectangle);
			pen.Dispose();
		}

		/// <summary>
		/// Overridden to paint the border specified.
		/// </summary>
		/// <param name="pe"><see cref="PaintEventArgs"/>.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			// The dashed design border is drawn only when the chart has no border of its own, so
			// the control stays visible on the design surface.
			if (((baseChart) this.Component).Style.Border.BorderStyle == BorderStyleEnum.None)
			{
				this.DrawDesignBorder(pe.Graphics);
			}
			base.OnPaintAdornments(pe);
		}


		private DesignerActionListCollection designerActionLists;

		/// <summary>
		/// Overridden to provide smart tag action list.
		/// </summary>
		protected virtual DesignerActionList CreateActionList()
		{
			// Derived designers override this; with the base null, the collection holds a null
			// entry.
			return null;
		}

		/// <summary>
		/// Gets the designer action list collection.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Built once and cached, so CreateActionList is called once per designer.
				if (designerActionLists == null)
				{
					this.designerActionLists = new DesignerActionListCollection();
					this.designerActionLists.Add(this.CreateActionList());
				}
				return this.designerActionLists;
			}
		}

		internal static DialogResult ShowDesignerDialog(object designerObject, Form form) {
			IDesigner designer = designerObject as IDesigner;
			// Dialogs go through the host IUIService when the component is sited, so they are
			// parented to the designer; otherwise they are shown modally on their own.
			if(((designer != null) && (designer.Component != null)) && (designer.Component.Site != null)) {
				IUIService service = (IUIService)designer.Component.Site.GetService(typeof(IUIService));
				if(service != null) {
					return service.ShowDialog(form);
				}
			}
			return form.ShowDialog();
		}

	}
}
