/*
 * Supplies the design-time overlay for a chart: a status line, primary and secondary toolbars, and
 * tooltips for toolbar items. The chart is taken from the designer's Control when a designer is
 * set, and from the chart reference otherwise. Cursor, coordinate, size and graphics access go
 * through virtual methods that default to that chart, so derived classes can use another surface.
 * Repaints go through InvalidateNotFireChanged. The nested ToolTipHelper polls the cursor with its
 * own timer and draws the tip straight onto the chart.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel;
using System.Drawing.Printing;

namespace C1.Win.C1Chart3DBase.Designer
{
	[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
	]
	public class BaseDesignerUI: IDisposable
	{
		protected const int PopupTime = 1000;

		#region ** fields
		/// <summary>
		/// PaintStatusBar draws nothing while this is empty.
		/// </summary>
		protected string				m_statusText = "";
		protected System.Windows.Forms.Timer	m_timer = new System.Windows.Forms.Timer();
		internal ToolTipHelper			ToolTip;
		protected ControlDesigner		m_basedesigner;
		protected baseChart			m_basechart;
		protected bool					IsInteracting = false;
		protected bool					m_dragging = false;
		protected bool					m_drawUI = true;
		protected bool					m_btn_visible = false;
		protected bool					m_updateGallery = true;
		internal Toolbar				PrimaryToolbar;
		internal Toolbar				SecondaryToolbar;
		protected bool					m_runtime = false;
		protected bool					m_editing_text = false;
		private System.Drawing.Point	m_lastpt = System.Drawing.Point.Empty;
		#endregion

		#region ** protected
		protected baseChartRect			m_selection;
		protected baseChartRect Selection
		{
			get { return m_selection; }
		}

		protected baseChartRect			m_crect;
		/// <summary>
		/// When a designer is set, its Control is cast and the stored m_basechart is ignored, so a
		/// control that is not a baseChart yields null rather than the fallback.
		/// </summary>
		baseChart baseChart
		{
			get
			{
				if(m_basedesigner != null)
					return m_basedesigner.Control as baseChart;
				else
					return m_basechart;
			}
		}
		protected baseChartRect			m_rect;
		protected string StatusText
		{
			get
			{
				return m_statusText;
			}
			set
			{
				m_statusText = value;
			}
		}
		#endregion

		#region ** ctor &  dtor
		/// <summary>
		/// ToolTip is set to null after disposal so a second Dispose call skips it.
		/// </summary>
		public virtual void Dispose()
		{
			m_timer.Dispose();
			if(ToolTip != null)
			{
				ToolTip.Dispose();
				ToolTip = null;
			}
		}
		#endregion


		protected bool			m_isweb = false;
		/// <summary>
		/// Converts the screen mouse position into the chart's client coordinates, which is the
		/// space that the toolbar bounds and item hit rectangles use.
		/// </summary>
		protected virtual System.Drawing.Point GetCursorPosition()
		{
			System.Drawing.Point point = Control.MousePosition;
			return baseChart.PointToClient(point);
		}
		protected virtual System.Drawing.Rectangle RectangleToScreen(System.Drawing.Rectangle r)
		{
			return baseChart.RectangleToScreen(r);
		}
		protected virtual System.Drawing.Point PointToScreen(System.Drawing.Point pt)
		{
			return baseChart.PointToScreen(pt);
		}
		protected virtual System.Drawing.Size GetSize()
		{
			return baseChart.Size;
		}
		protected virtual Graphics CreateGraphics()
		{
			return baseChart.CreateGraphics();
		}
		/// <summary>
		/// Sets isRaisingChartChanged on the chart for the duration of Invalidate and clears it
		/// afterwards, so the flag is reset even if Invalidate throws, because that exception is
		/// swallowed; does nothing when there is no chart.
		/// </summary>
		protected virtual void InvalidateNotFireChanged()
		{
			baseChart customControl = baseChart;
			if(customControl != null)
			{
				customControl.isRaisingChartChanged = true;
				try
				{
					customControl.Invalidate();
				}
				catch
				{
				}
				customControl.isRaisingChartChanged = false;
			}
		}

		#region ** Timer
		/// <summary>
		/// The timer is stopped first, so each tick acts once; buttons are shown only when the user
		/// is not interacting and not dragging, although dragging is ignored in web mode.
		/// </summary>
		protected virtual void timer_Tick(object sender,System.EventArgs e)
		{
			m_timer.Stop();
			if(!IsInteracting && (!m_dragging || m_isweb))
			{
				m_btn_visible = true;
				InvalidateNotFireChanged();
			}
		}
		#endregion

		#region ** toolbar
		/// <summary>
		/// Starts at index 1, so the first primary item keeps its own visibility; PrimaryToolbar
		/// must already exist.
		/// </summary>
		protected void ShowToolbar(bool show)
		{
			for(int i=1;i<PrimaryToolbar.Items.Count;i++)
				PrimaryToolbar.Items[i].IsVisible = show;
			this.InvalidateNotFireChanged();
		}
		#endregion

		#region Paint StatusBar
		/// <summary>
		/// Draws nothing for an empty status text; otherwise it draws a boxed label in the
		/// bottom-left corner of the chart.
		/// </summary>
		protected void PaintStatusBar(Graphics g)
		{
				if(m_statusText.Length > 0)
				{
					Font font = System.Windows.Forms.Control.DefaultFont;
					StringFormat st = new StringFormat();
					st.Alignment =StringAlignment.Center;
					st.LineAlignment =StringAlignment.Center;
					SizeF sz = g.MeasureString(m_statusText,font,PointF.Empty,st);

					// Example: text measuring 80x13 becomes 82x15, and with a chart height of 200
					// the box sits at (2, 182).
					sz.Width += 2; sz.Height += 2;
					Rectangle rectTxt = new Rectangle(
						2,GetSize().Height-(int)sz.Height-3,
						(int)sz.Width,(int)sz.Height);
			
					// Alpha 192 lets the chart show through the window-colored background.
					SolidBrush brush = new SolidBrush(Color.FromArgb(192,SystemColors.Window));
				
					NumericHelpers.DrawRoundedRectangle(g,brush,SystemPens.Highlight,rectTxt,2);
					brush.Dispose();

					g.DrawString(m_statusText,font,SystemBrushes.ControlText,rectTxt,st);

					st.Dispose();
				}
			
		}
		#endregion

		#region ToolbarItems' tooltips
		/// <summary>
		/// The primary toolbar wins: if the point lies in its bounds, its answer is returned even
		/// when empty, and the secondary toolbar is not checked.
		/// </summary>
		protected virtual string GetToolTipText(int x,int y)
		{
			string tip = "";
			if(PrimaryToolbar != null)
			{
				if(PrimaryToolbar.Bounds.Contains(x,y))
				{
					tip = PrimaryToolbar.ItemTextAt(x,y);
					return tip;
				}
			}
			if(SecondaryToolbar != null)
			{
				if(SecondaryToolbar.Bounds.Contains(x,y))
				{
					tip = SecondaryToolbar.ItemTextAt(x,y);
				}
			}
			return tip;
		}
		#endregion

		#region Place Dialog according to form size & last position
	
		#region Place Dialog
		/// <summary>
		/// Uses the last stored position if it is set; otherwise it uses the chart's top-right
		/// client corner in screen coordinates. With no chart and no stored position, the form's
		/// placement is left alone.
		/// </summary>
		protected void PlaceDialog(System.Windows.Forms.Form frm)
		{
			System.Drawing.Point pt = m_lastpt;
			if(pt.IsEmpty && baseChart != null)
			{
				pt = new System.Drawing.Point(GetSize().Width,0); 
				//客户区坐标转化为屏幕坐标
				pt = PointToScreen(pt);
			}
			// Manual start position is required, or Windows ignores Location; the helper then
			// pulls the form back into the working area.
			if(!pt.IsEmpty)
			{
				frm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
				frm.Location = pt;
				NumericHelpers.KeepFormInWorkingArea(baseChart, frm);
			}
		}
		#endregion

		#endregion	

		#region GetHitTest
		/// <summary>
		/// Default reports no hit; derived classes override it.
		/// </summary>
		public virtual bool GetHitTest(System.Drawing.Point point)
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Runs a two-phase timer: after the show delay it draws the tip if the cursor still points
		/// at an item with the same text, then it switches to the display interval and erases the
		/// tip on the next tick.
		/// </summary>
		internal class ToolTipHelper : IDisposable
		{
			#region ** fields
			private System.Windows.Forms.Timer	m_timer;
			private bool		m_showed = false;
			private baseChart	m_baseChart;
			private BaseDesignerUI	m_basedesigner;
			/// <summary>
			/// Timer intervals in milliseconds: delay before showing, then time the tip stays up.
			/// </summary>
			private const int	showTime = 500;
			private const int	displayTime = 5000;
			private string		m_tip = "";

			#endregion

			#region ** ctor &  dtor

			public ToolTipHelper(BaseDesignerUI designer)
			{
				m_basedesigner = designer;

				m_timer = new System.Windows.Forms.Timer();
				m_timer.Interval = showTime;
				m_timer.Tick += new EventHandler(timer_Tick);
			}

			public void Dispose()
			{
				if(m_timer != null)
					m_timer.Dispose();
			}
		
			#endregion

			#region ** method

			#region timer's method
			private void timer_Tick(object sender,System.EventArgs e)
			{
				// The chart is looked up on every tick, and the timer stops when there is none.
				m_baseChart = m_basedesigner.baseChart;
				if(m_baseChart == null) 
				{
					m_timer.Stop();
					return;
				}
				// Second phase: the tip was drawn directly onto the chart, so invalidating the
				// chart is what erases it.
				if(m_showed)
				{
					m_basedesigner.InvalidateNotFireChanged();
					m_showed = false;
					m_timer.Stop();
				}
				else
				{
					Point pt = m_basedesigner.GetCursorPosition();
					// An empty tip never shows, and moving onto an item with different text
					// cancels the pending tip.
					if(m_basedesigner.GetToolTipText(pt.X,pt.Y) == m_tip && m_tip.Length > 0)
					{
						m_showed = true;

						Graphics g = m_basedesigner.CreateGraphics();
						Font font = System.Windows.Forms.Control.DefaultFont;
						SizeF tipSize = g.MeasureString(m_tip,font);
						// The tip starts three quarters of a cursor height below the pointer and
						// gains 2 pixels of margin on each side.
						RectangleF rect = new RectangleF(pt.X,pt.Y+3*Cursor.Current.Size.Height/4,tipSize.Width,tipSize.Height);
						rect.Inflate(2, 2);

						if(!m_basedesigner.m_isweb)
						{
							// Example: chart width 400 and tip right edge 420 gives an offset of
							// -23, so the right edge moves to 397; in the lower half of the chart
							// the tip moves above the cursor instead.
							if(rect.Right+1 > m_baseChart.Width)
								rect.Offset(m_baseChart.Width-rect.Right-3,0);
							if(rect.Top > m_baseChart.Height/2)
								rect.Offset(0,-6*Cursor.Current.Size.Height/4);
						}
						else
						{
							// Web mode measures against GetSize rather than the control's own
							// width and height.
							System.Drawing.Rectangle r = new System.Drawing.Rectangle(System.Drawing.Point.Empty, m_basedesigner.GetSize());
							if(rect.Right+1 > r.Width)
								rect.Offset(r.Width-rect.Right-3,0);
							if(rect.Top > r.Height/2)
								rect.Offset(0,-6*Cursor.Current.Size.Height/4);
						}

						NumericHelpers.DrawRoundedRectangle(g,SystemBrushes.Info, SystemPens.InfoText, rect,3);
						StringFormat st = new StringFormat();
						st.Alignment =StringAlignment.Center;
						st.LineAlignment =StringAlignment.Center;
						g.DrawString(m_tip, font, SystemBrushes.InfoText, rect, st);

						st.Dispose();
						g.Dispose();

						// Switching to the display interval makes the next tick the erase phase.
						m_timer.Interval = displayTime;
						m_timer.Start();
					}
				}
			}
			#endregion

			#endregion

			#region ** public method
			public string ToolTipText
			{
				get
				{
					return m_tip;
				}
				set
				{
					// Only a change of text restarts the cycle: any tip on screen is erased, and
					// the show delay starts again.
					if(m_tip != value)
					{
						m_timer.Stop();
						m_tip = value;
						if(m_showed)
						{
							m_showed = false;
							m_basedesigner.InvalidateNotFireChanged();
						}
						m_timer.Interval = showTime;
						m_timer.Start();
					}
				}
			}
		
			#endregion
		}
	}
}
