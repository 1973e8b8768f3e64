/*
 * Turns keyboard and mouse events on Area.Chart2 into view changes. Each handler wraps the event
 * in an InputContext tagged with a DisplayMode, MapCollection resolves it to the first matching
 * ActionEnum, and PerformAction dispatches to rotate, translate, scale, zoom, reset or axis
 * selection. The handlers share drag state: BeginModify sets Dragging and the DragStart anchor,
 * each move step applies the delta since DragStart and then moves the anchor, and EndModify clears
 * the drag. Zoom works in two phases: UpdateZoom records a clamped rectangle that
 * DrawZoomRectangle paints, and CompleteZoom applies it once a different action arrives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DInteraction
	{
		#region Public Fields

		internal EventMapCollection EventMaps   // EN: Gets the event map of the control.
		{
			get { return MapCollection; }
		}

		#endregion Public Fields

		#region Internal and Protected Fields

		internal Chart3DArea Area;
		internal Chart3DView View;
		/// <summary>
		/// Only UpdateZoom sets ZoomUpdate and only CompleteZoom sets None, so this field records
		/// whether a zoom rectangle is pending.
		/// </summary>
		internal ActionEnum CurrentAction = ActionEnum.Rotate;
		internal Point DragStart = new Point(0, 0); // EN: PreviousPoint
		internal Point DragCurrent = new Point(0, 0); // EN: CurrentPoint
		/// <summary>
		/// Taken only from KeyDown and KeyUp, so mouse events are matched against the modifier
		/// state of the last key event seen.
		/// </summary>
		internal Keys Modifiers;   // EN: ModifierKeys
		/// <summary>
		/// Axis constraint passed to ComputeRotationFromDrag while rotating.
		/// </summary>
		internal AxisTypeEnum AxisMode;   // EN: Current3DActionAxis
		internal bool Dragging = false;
		internal Pen SelectionPen;
		/// <summary>
		/// Order matters here: ResolveAction returns the first match, so registration order decides
		/// which map wins when several match.
		/// </summary>
		internal EventMapCollection MapCollection = new EventMapCollection();   // EN: The event map of the control

		#endregion Internal and Protected Fields

		#region Constructors

		internal Chart3DInteraction(Chart3DArea chart, Chart3DView view)
		{
			Area = chart;
			View = view;

			SelectionPen = new Pen(Color.Black);
			SelectionPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

			RegisterDefaultMaps();
		}

		#endregion Constructors

		#region Internal Methods

		internal bool IsDragging
		{
			get { return Dragging; }
		}

		internal AxisTypeEnum CurrentAxis   // EN: ie. Current3DActionAxis
		{
			get { return AxisMode; }
		}

		#endregion

		#region Private Methods

		private void OnKeyDown(object sender, KeyEventArgs e)   // EN: responds to KeyDown event for 3D Control, sets modifier keys
		{
			this.Modifiers = e.Modifiers;
		}
		private void OnKeyUp(object sender, KeyEventArgs e)   // EN: responds to KeyUp event for 3D Control, sets modifier keys
		{
			this.Modifiers = e.Modifiers;
		}
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			ActionEnum action = this.MapCollection.ResolveAction(new InputContext(DisplayMode.Custom, e, this.Modifiers), this.Dragging);
			if (action != ActionEnum.None) this.PerformAction(action, e);
		}
		private void OnMouseDown(object sender, MouseEventArgs e)	// EN: On Chart.MouseDown
		{
			// Presses use DisplayMode.Default and releases in OnMouseUp use DisplayMode.Expanded,
			// which are the kinds MouseDownEventMap and MouseUpEventMap carry.
			ActionEnum action = this.MapCollection.ResolveAction(new InputContext(DisplayMode.Default, e, this.Modifiers), this.Dragging);
			if (action != ActionEnum.None) this.PerformAction(action, e);
		}
		private void OnMouseUp(object sender, MouseEventArgs e)	// EN: On Chart.MouseUp
		{
			ActionEnum action = this.MapCollection.ResolveAction(new InputContext(DisplayMode.Expanded, e, this.Modifiers), this.Dragging);
			if (action != ActionEnum.None) this.PerformAction(action, e);
		}
		private void OnMouseMove(object sender, MouseEventArgs e)	// EN: On Chart.MouseMove
		{
			// DragCurrent is updated before resolving, so a BeginModify triggered by a non-mouse
			// event, and the zoom code, see the latest pointer position.
			this.DragCurrent.X = e.X; this.DragCurrent.Y = e.Y;
			ActionEnum action = this.MapCollection.ResolveAction(new InputContext(DisplayMode.Compact, e, this.Modifiers), this.Dragging);
			if (action != ActionEnum.None)
			{
				this.PerformAction(action, e);
			}
			else
			{
				// A move that matches no map ends any drag in progress; EndModify does nothing
				// when no drag is active.
				this.EndModify(e);
			}
		}

		/// <summary>
		/// Each call with true adds one more subscription to every handler. Removal with freshly
		/// created delegates works because delegate equality compares target and method, so calls
		/// with true and false must be paired.
		/// </summary>
		internal void HookEvents(bool connect)
		{
			if (connect)
			{
				Area.Chart2.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
				Area.Chart2.KeyDown += new KeyEventHandler(this.OnKeyDown);
				Area.Chart2.KeyUp += new KeyEventHandler(this.OnKeyUp);

				Area.Chart2.MouseDown += new MouseEventHandler(this.OnMouseDown);
				Area.Chart2.MouseUp += new MouseEventHandler(this.OnMouseUp);
				Area.Chart2.MouseMove += new MouseEventHandler(this.OnMouseMove);
			}
			else
			{
				Area.Chart2.KeyPress -= new KeyPressEventHandler(this.OnKeyPress);
				Area.Chart2.KeyDown -= new KeyEventHandler(this.OnKeyDown);
				Area.Chart2.KeyUp -= new KeyEventHandler(this.OnKeyUp);

				Area.Chart2.MouseDown -= new MouseEventHandler(this.OnMouseDown);
				Area.Chart2.MouseUp -= new MouseEventHandler(this.OnMouseUp);
				Area.Chart2.MouseMove -= new MouseEventHandler(this.OnMouseMove);
			}
		}

		internal void DrawZoomRectangle(Graphics dc)
		{
			if (this.CurrentAction == ActionEnum.ZoomUpdate)
			{
				// Normalizes the rectangle so its size is never negative: start (50,40) and
				// current (20,70) give left 20, top 40 and a 30 by 30 rectangle.
				int left = Math.Min(this.DragStart.X, this.DragCurrent.X);
				int top = Math.Min(this.DragStart.Y, this.DragCurrent.Y);
				dc.DrawRectangle(this.SelectionPen, left, top, Math.Abs(this.DragCurrent.X - this.DragStart.X), Math.Abs(this.DragCurrent.Y - this.DragStart.Y));
			}
		}

		private void PerformAction(ActionEnum action, EventArgs e)
		{
			// Input is ignored while the chart is in design or wizard mode, so a pending zoom is
			// not completed either.
			if (Area.Chart.IsInDesignOrWizard) return;

			// Complete a pending zoom once another action arrives
			if (this.CurrentAction == ActionEnum.ZoomUpdate && action != ActionEnum.ZoomUpdate) this.CompleteZoom();

			// switch to appropriate action
			switch (action)
			{
				// The pending-zoom check above runs before this switch. On ModifyEnd the zoom
				// therefore uses DragCurrent as UpdateZoom last clamped it, before EndModify
				// overwrites it with the release point.
				case ActionEnum.ModifyStart:
					BeginModify(e); break;
				case ActionEnum.ModifyEnd:
					EndModify(e); break;

				case ActionEnum.Rotate:
					this.RotateView(e); break;
				case ActionEnum.Reset:
					this.ResetView(); break;
				case ActionEnum.SetAxisNone:
					this.SetAxis(AxisTypeEnum.None); break;
				case ActionEnum.SetAxisX:
					this.SetAxis(AxisTypeEnum.AxisX); break;
				case ActionEnum.SetAxisY:
					this.SetAxis(AxisTypeEnum.AxisY); break;
				case ActionEnum.SetAxisZ:
					this.SetAxis(AxisTypeEnum.AxisZ); break;

				case ActionEnum.Translate:
					this.TranslateView(e); break;
				case ActionEnum.Scale:
					this.ScaleView(e); break;
				case ActionEnum.ZoomUpdate:
					this.UpdateZoom(e); break;
				default: return;
			}
		}

		private void BeginModify(EventArgs e) // EN: This function does not do anything about Graphics, so it does not need to have Graphics being passed in
		{
			MouseEventArgs mea = null;

			if (e is MouseEventArgs)
				mea = (MouseEventArgs)e;

			// Ignored while already dragging; ResolveAction also skips ModifyStart during a drag.
			// When the trigger is not a mouse event, the drag is anchored at the last move
			// position.
			if (!this.Dragging)
			{
				this.Dragging = true;
				if (mea != null)
				{
					this.DragStart.X = mea.X; this.DragStart.Y = mea.Y; // EN: to synchronize previous point and current point
				}
				else
				{
					this.DragStart.X = this.DragCurrent.X; this.DragStart.Y = this.DragCurrent.Y; // EN: to synchronize previous point and current point
				}

				// Because AxisMode is cleared here, an axis key constrains rotation only when it
				// is pressed after the drag has started.
				this.AxisMode = AxisTypeEnum.None;

				Area.Invalidate();
			}
		}

		private void EndModify(EventArgs e)
		{
			MouseEventArgs mea = null;

			if (e is MouseEventArgs)
				mea = (MouseEventArgs)e;

			if (this.Dragging)
			{
				if (mea != null)
				{
					this.DragCurrent.X = mea.X; this.DragCurrent.Y = mea.Y;
				}
				this.Dragging = false;
				this.AxisMode = AxisTypeEnum.None;
				// The chart is marked dirty only when no preview method is set, but it is
				// invalidated either way.
				if (Area.View.PreviewMethod == PreviewMethodEnum.None)
				{
					Area.Chart2.IsDirty = true;
				}
				Area.Chart2.Invalidate();
			}
		}

		private void RotateView(EventArgs e)
		{
			if (this.Dragging)
			{
				MouseEventArgs mea = null;

				if (e is MouseEventArgs)
					mea = (MouseEventArgs)e;

				if (mea != null)
				{
					float rotX = 0, rotY = 0, rotZ = 0;
					float dx, dy;
					// Rotation is incremental: the delta is measured from DragStart, which moves
					// to the pointer after each applied step, so every move applies only the
					// motion since the previous one. A zero delta is skipped.
					dx = mea.X - this.DragStart.X;
					dy = mea.Y - this.DragStart.Y;
					if (dx != 0 || dy != 0)
					{
						View.ComputeRotationFromDrag(dx, dy, this.AxisMode, ref rotX, ref rotY, ref rotZ);
						View.ApplyRotation(new RotateEventArgs(rotX, rotY, rotZ));
						this.DragStart.X = mea.X; this.DragStart.Y = mea.Y;
					}
				}
			}
		}

		private void SetAxis(AxisTypeEnum axis)
		{
			this.AxisMode = axis;
		}

		private void ResetView()
		{
			View.ResetTransformation();
		}

		private void TranslateView(EventArgs e)
		{
			if (this.Dragging)
			{
				MouseEventArgs mea = null;

				if (e is MouseEventArgs)
					mea = (MouseEventArgs)e;

				if (mea != null)
				{
					float dx = mea.X - this.DragStart.X;
					float dy = mea.Y - this.DragStart.Y;
					// The shift falls by the drag distance as a fraction of the element size: a
					// 50-pixel drag to the right with ElementWidth 500 lowers the horizontal shift
					// by 0.1.
					View.ApplyRotationVector(new ViewportPosition(View.ViewportHorizontalShift - (float)dx / Area.ElementWidth, View.ViewportVerticalShift - (float)dy / Area.ElementHeight, View.ViewportScale));

					this.DragStart.X = mea.X; this.DragStart.Y = mea.Y;
				}
			}
		}

		private void ScaleView(EventArgs e)
		{
			if (this.Dragging)
			{
				MouseEventArgs mea = null;

				if (e is MouseEventArgs)
					mea = (MouseEventArgs)e;

				if (mea != null)
				{
					float dy = mea.Y - this.DragStart.Y;

					// Scaling is exponential in the vertical drag: moving up by one ElementHeight
					// (dy = -ElementHeight) multiplies the scale by 10, and moving down by the
					// same amount divides it by 10.
					float newScale = (float)(Math.Pow(10, -dy / Area.ElementHeight) * View.ViewportScale);
					RectangleF bbSource = View.renderRect;

					// rectangle is the visible window at the old scale and rectangle1 the window
					// at the new scale. Adding half the width difference to X keeps the horizontal
					// centre, while Y is offset by half the height difference with the opposite
					// sign. The result is then turned back into relative shifts.
					RectangleF rectangle = new RectangleF(bbSource.X, bbSource.Y, bbSource.Width, bbSource.Height);
					rectangle.X += (float)(rectangle.Width * View.ViewportHorizontalShift);
					rectangle.Y += (float)(rectangle.Height * View.ViewportVerticalShift);
					rectangle.Width /= (float)View.ViewportScale;
					rectangle.Height /= (float)View.ViewportScale;

					RectangleF rectangle1 = new RectangleF(bbSource.X, bbSource.Y, bbSource.Width, bbSource.Height);
					rectangle1.X += (float)(rectangle1.Width * View.ViewportHorizontalShift);
					rectangle1.Y += (float)(rectangle1.Height * View.ViewportVerticalShift);
					rectangle1.Width /= newScale;
					rectangle1.Height /= newScale;
					rectangle1.X += (rectangle.Width - rectangle1.Width) / 2;
					rectangle1.Y -= (rectangle.Height - rectangle1.Height) / 2;

					// Shifts are expressed as fractions of renderRect, the units ViewportPosition
					// carries.
					float hShift = (rectangle1.X - bbSource.X) / (float)bbSource.Width;
					float vShift = (rectangle1.Y - bbSource.Y) / (float)bbSource.Height;

					View.ApplyRotationVector(new ViewportPosition(hShift, vShift, newScale));

					this.DragStart.X = mea.X; this.DragStart.Y = mea.Y;
				}
			}
		}

		private void UpdateZoom(EventArgs e)
		{
			if (this.Dragging)
			{
				MouseEventArgs mea = null;

				if (e is MouseEventArgs)
					mea = (MouseEventArgs)e;

				if (mea != null)
				{
					this.DragCurrent.X = mea.X; this.DragCurrent.Y = mea.Y;
					// Clamps the corner into the area: X to [LeftEdge, RightEdge - 1] and Y to
					// [TopEdge, BottomEdge - 1], which excludes the right and bottom edges
					// themselves.
					if (this.DragCurrent.X > Area.RightEdge - 1)
					{
						this.DragCurrent.X = Area.RightEdge - 1;
					}
					if (this.DragCurrent.X < Area.LeftEdge)
					{
						this.DragCurrent.X = Area.LeftEdge;
					}
					if (this.DragCurrent.Y < Area.TopEdge)
					{
						this.DragCurrent.Y = Area.TopEdge;
					}
					if (this.DragCurrent.Y > Area.BottomEdge - 1)
					{
						this.DragCurrent.Y = Area.BottomEdge - 1;
					}
					// Invalidating lets DrawZoomRectangle paint the updated rectangle; the zoom
					// itself waits for CompleteZoom.
					this.CurrentAction = ActionEnum.ZoomUpdate;

					Area.Invalidate();
				}
			}
		}

		private void CompleteZoom()
		{
			if (this.CurrentAction != ActionEnum.ZoomUpdate) return;

			// Cleared before the zero-size check, so a click without movement leaves zoom mode
			// without changing the view.
			this.CurrentAction = ActionEnum.None; // EN: Set the current action to nothing
			if (this.DragCurrent.X == this.DragStart.X && this.DragCurrent.Y == this.DragStart.Y) return;

			System.Drawing.Drawing2D.Matrix shortMatrix = this.View.inverseScreenMatrix;
			RectangleF rectangle = RectangleF.Empty;
			Rectangle rect = Rectangle.Empty;

			rect.X = Math.Min(DragStart.X, DragCurrent.X);
			rect.Y = Math.Min(DragStart.Y, DragCurrent.Y);
			// Width and Height first hold the far corner, then become sizes once the near corner
			// is subtracted.
			rect.Width = Math.Max(this.DragStart.X, this.DragCurrent.X);
			rect.Height = Math.Max(this.DragStart.Y, this.DragCurrent.Y);
			rect.Width -= rect.X;
			rect.Height -= rect.Y;
			// Maps the screen rectangle using only the scale elements (0 and 3) and the
			// translation (4 and 5) of the inverse screen matrix. The Y origin is taken from the
			// rectangle's bottom edge.
			rectangle.X = rect.X * shortMatrix.Elements[0] + shortMatrix.Elements[4];
			rectangle.Y = shortMatrix.Elements[5] + (rect.Y + rect.Height) * shortMatrix.Elements[3];
			rectangle.Width = rect.Width * shortMatrix.Elements[0];
			rectangle.Height = rect.Height * shortMatrix.Elements[3];

			float widthProportion = (View.renderRect.Width) / rectangle.Width;
			float heightProportion = (View.renderRect.Height) / rectangle.Height;
			// The smaller ratio keeps the whole selection visible: a renderRect of 200 by 100 and
			// a mapped selection of 50 by 50 give ratios 4 and 2, so the scale is 2.
			float scaleSingle = Math.Min(widthProportion, heightProportion);
			float hShift = (rectangle.X - View.renderRect.X) / View.renderRect.Width;
			float vShift = (rectangle.Y - View.renderRect.Y) / View.renderRect.Height;

			View.ApplyRotationVector(new ViewportPosition(hShift, vShift, scaleSingle));

			this.DragStart.X = this.DragCurrent.X; this.DragStart.Y = this.DragCurrent.Y;
		}

		/// <summary>
		/// Called from the constructor; calling it again appends duplicate maps instead of
		/// replacing them. The key maps store upper-case letters and are not case sensitive, so
		/// lower-case presses match too.
		/// </summary>
		internal void RegisterDefaultMaps()
		{
			this.MapCollection.AddMap(new MouseDownEventMap(MouseButtons.Left, ActionEnum.ModifyStart));
			this.MapCollection.AddMap(new MouseUpEventMap(MouseButtons.Left, ActionEnum.ModifyEnd));
			this.MapCollection.AddMap(new MouseMoveEventMap(Keys.None, ActionEnum.Rotate));
			this.MapCollection.AddMap(new MouseMoveEventMap(Keys.Shift, ActionEnum.Translate));
			this.MapCollection.AddMap(new MouseMoveEventMap(Keys.Control, ActionEnum.Scale));
			this.MapCollection.AddMap(new MouseMoveEventMap(Keys.Alt, ActionEnum.ZoomUpdate));
			this.MapCollection.AddMap(new KeyPressEventMap('R', ActionEnum.Reset));
			this.MapCollection.AddMap(new KeyPressEventMap('X', ActionEnum.SetAxisX));
			this.MapCollection.AddMap(new KeyPressEventMap('Y', ActionEnum.SetAxisY));
			this.MapCollection.AddMap(new KeyPressEventMap('Z', ActionEnum.SetAxisZ));
			this.MapCollection.AddMap(new KeyPressEventMap('N', ActionEnum.SetAxisNone));
		}

		#endregion Private Methods
	}

	/// <summary>
	/// Handles the rotation of the chart view.
	/// </summary>
	public delegate void RotateEventHandler(object sender, RotateEventArgs e);

	/// <summary>
	/// Carries per-axis rotation increments; the parameterless constructor leaves all three at
	/// zero.
	/// </summary>
	public class RotateEventArgs : EventArgs
	{
		private float rotationX;
		private float rotationY;
		private float rotationZ;

		public float RotationX { get { return this.rotationX; } }
		public float RotationY { get { return this.rotationY; } }
		public float RotationZ { get { return this.rotationZ; } }

		public RotateEventArgs() { }

		public RotateEventArgs(float x, float y, float z)
		{
			this.rotationX = x;
			this.rotationY = y;
			this.rotationZ = z;
		}
	}

}
