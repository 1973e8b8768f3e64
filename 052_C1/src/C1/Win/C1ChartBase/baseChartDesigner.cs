/*
 * Provides design-time support for a chart control. It paints a dashed inset outline on the design
 * surface when the chart has no border, and builds the smart-tag action list once from a hook that
 * subclasses override. It also offers helpers that raise component-change notifications and that
 * show dialogs through the host's UI service when the site provides one. The action collection is
 * cached on first access, so CreateActionList runs at most once per designer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// The Programmatic design for the C1Chart3D user control.
	/// </summary>
	public class baseChartDesigner : ControlDesigner
	{
		#region ** constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		protected baseChartDesigner() : base()
		{
		}

		#endregion

		#region ** methods

        /// <summary>
        /// Raises a changing and then a changed notification with no member, so the host treats the
        /// whole component as modified. Any exception from the host is swallowed, so callers
        /// continue whether or not the notification went through.
        /// </summary>
        protected void TryRaiseComponentChanged()
        {
            try
            {
                RaiseComponentChanging(null);
                RaiseComponentChanged(null, null, null);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tests whether the host accepts a change by raising only the changing notification. An
        /// exception means false. The matching changed notification is not raised here.
        /// </summary>
        internal bool CanRaiseComponentChanging()
        {
            bool canRaise = true;
            try
            {
                RaiseComponentChanging(null);
            }
            catch
            {
                canRaise = false;
            }
            return canRaise;
        }

        private void DrawInset(Graphics g)
        {
            Color color;

            Control ctrl = this.Control;
            Rectangle rect = ctrl.ClientRectangle;

            // Dark backgrounds (brightness below 0.5) get a lighter outline and light backgrounds
            // a darker one, so the dashed frame stays visible against either.
            if (ctrl.BackColor.GetBrightness() < 0.5)
                color = ControlPaint.Light(ctrl.BackColor);
            else
                color = ControlPaint.Dark(ctrl.BackColor);

            Pen penInset = new Pen(color);

            penInset.DashStyle = DashStyle.Dash;

            // DrawRectangle covers one pixel more than the rectangle's width and height. Shrinking
            // by one keeps the right and bottom edges inside the client area. For example, a
            // 200x100 client draws from x 0 to 199.
            rect.Width--;
            rect.Height--;
            g.DrawRectangle(penInset, rect);

            penInset.Dispose();
        }

		/// <summary>
		/// Called by the design environment to paint adornments for the control.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			// The inset is drawn only when the chart style has no border. The base adornments are
			// painted afterwards in every case.
			if (((baseChart)Component).Style.Border.BorderStyle == BorderStyleEnum.None)
				DrawInset(pe.Graphics);
			base.OnPaintAdornments(pe);
		}

		#endregion

		#region ** ActionLists

		/// <summary>
		/// Programmatic action list.
		/// </summary>
		protected virtual DesignerActionList CreateActionList() { return null; }

		// The DesignerActionListCollection.
		private DesignerActionListCollection _actionLists;

		/// <summary>
		/// Populates the smart tag action lists for the designer.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Built once on first access and cached. Later reads return the same collection
				// without calling CreateActionList again.
				if (_actionLists == null)
				{
					_actionLists = new DesignerActionListCollection();
					_actionLists.Add(CreateActionList());
				}
				return _actionLists;
			}
		}

		#endregion

        // shows the dialog through IUIService when the designer's site provides it
        internal static DialogResult ShowDialogFor(object designer, Form form)
        {
            // Falls back to a plain modal ShowDialog when the argument is not a designer, has no
            // sited component, or its site offers no IUIService.
            if (designer is IDesigner)
            {
                IDesigner designer2 = designer as IDesigner;
                if (designer2.Component != null && designer2.Component.Site != null)
                {
                    IUIService iu = (IUIService)designer2.Component.Site.GetService(typeof(IUIService));
                    if (iu != null)
                    {
                        return iu.ShowDialog(form);
                    }
                }
            }
            return form.ShowDialog();
        }

    }
}
