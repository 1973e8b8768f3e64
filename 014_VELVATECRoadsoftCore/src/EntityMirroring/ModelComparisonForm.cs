/*
 * Shows a borderless, top-most pop-up that sets two read-only property grids side by side, the
 * left one bound to the object before an edit and the right one to the object after it, with
 * buttons to keep the original or apply the changes. The constructor builds one view model from
 * the filter type, hides its expandable-list properties and binds both grids to that same model.
 * The grids and buttons are created lazily by their properties on first access. Each button sets
 * DialogResult and then raises Finalized, so callers subscribe to that event and read DialogResult
 * to learn the choice.
 */
using System;
using System.Drawing;

using C1.Win;

using DALRINOR.Common;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.SmartPropertyGrid;

using System.Windows.Forms;


namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public partial class ModelComparisonForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
	{
		#region Instance Variables (7)

		/// <summary>
		/// UpdateAfterEdit rebinds the right-hand grid to this same reference, so changes made to
		/// this object after construction appear once that method is called.
		/// </summary>
		private readonly object _AfterEdit;

		private readonly object _BeforeEdit;

		private readonly LocatedAt _LocatedAt;

		private readonly System.Type _ObjectPropertyGridFilter;

		private readonly RelativelyLocated _RelativelyLocated;

		private readonly Control _RelativeToControl;

		/// <summary>
		/// Kept so UpdateAfterEdit can rebind with the same model, including the visibility changes
		/// made in the constructor, without building it again from the filter type.
		/// </summary>
		private readonly DALRINOR.Common.PCL.DynamicPropertyListBase _ViewModel;

		#endregion Instance Variables

		#region Instance Variables

		private VisualHint.SmartPropertyGrid.PropertyGrid _AfterGrid;

		private System.Windows.Forms.Button _ApplyButton;

		private VisualHint.SmartPropertyGrid.PropertyGrid _BeforeGrid;

		private System.Windows.Forms.Button _KeepButton;

		#endregion Instance Variables


		#region Constructors (1)

		private ModelComparisonForm(Control relativeToControl, RelativelyLocated relativelyLocated, LocatedAt locatedAt, System.Type objectPropertyGridFilter, object beforeEdit, object afterEdit)
		{
			_RelativeToControl = relativeToControl;
			_RelativelyLocated = relativelyLocated;
			_LocatedAt = locatedAt;
			_ObjectPropertyGridFilter = objectPropertyGridFilter;
			_BeforeEdit = beforeEdit;
			_AfterEdit = afterEdit;
			TopMost = true;
			FormBorderStyle = FormBorderStyle.None;
			CloseButtonVisible = false;
			ShowInTaskbar = false;
			// The model is built from the filter type, not from either object, so both grids list
			// the same properties in the same layout and differ only in the values shown.
			var viewModel = _ObjectPropertyGridFilter.BuildModelForView(false, "", "");

			// Because both grids share this one model instance, hiding expandable-list properties
			// here removes them from both sides at once.
			foreach (PropertyMetaData propMetaData in (PropertyListBase)viewModel)
			{
				if (propMetaData.Editor == DALRINOR.Common.Extensions.PCL.ViewType.ExpandableList) propMetaData.Visible = false;
			}
			_ViewModel = viewModel;

			// The before object is bound only here; only the after grid is ever rebuilt.
			BeforeGrid.BuildFromModel(viewModel, beforeEdit, true);
			AfterGrid.BuildFromModel(viewModel, afterEdit, true);
			
			Size = new Size(500, 400);
			StartPosition = FormStartPosition.CenterParent;
			// The first row takes all the height left over and the second is a fixed 70 pixels,
			// enough for the 65-pixel buttons. The two columns split the width evenly. The
			// Controls entries are (control, column, row), so the before grid and Keep button sit
			// on the left and the after grid and Apply button on the right.
			var panel = new TableLayoutPanel
			{
				RowStyles = { new RowStyle(SizeType.Percent, 100), new RowStyle(SizeType.Absolute, 70) },
				ColumnStyles = { new ColumnStyle(SizeType.Percent, 50), new ColumnStyle(SizeType.Percent, 50) },
				Controls = { { BeforeGrid, 0, 0 }, { AfterGrid, 1, 0 }, { KeepButton, 0, 1 }, { ApplyButton, 1, 1 } },
				Dock = DockStyle.Fill
			};
			Controls.Add(panel);
		}

		#endregion Constructors

		#region Properties (4)

		private VisualHint.SmartPropertyGrid.PropertyGrid AfterGrid
		{
			get
			{
				// The first access comes from the constructor's BuildFromModel call, so the grid
				// exists before it is added to the layout.
				if (_AfterGrid == null)
				{
					_AfterGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
					_AfterGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
					_AfterGrid.Dock = DockStyle.Fill;
				}
				return _AfterGrid;
			}
		}

		private Button ApplyButton
		{
			get
			{
				if (_ApplyButton == null)
				{
					_ApplyButton = new Button
					{
						Text = "Apply Changes",
						Anchor = AnchorStyles.Top | AnchorStyles.Right,
						Height = 65
						
					};
					// Any exception thrown by a Finalized subscriber is caught and shown to the
					// user, not passed on to the click dispatch.
					_ApplyButton.Click += (sender, args) =>
							{
								try
								{
									DialogResult = DialogResult.OK;
									OnFinalized();
								}
								catch (Exception e)
								{
									CommonUtils.DisplayException(e);
								}
							};
				}
				return _ApplyButton;
			}
		}

		private VisualHint.SmartPropertyGrid.PropertyGrid BeforeGrid
		{
			get
			{
				if (_BeforeGrid == null)
				{
					_BeforeGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
					_BeforeGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
					_BeforeGrid.Dock = DockStyle.Fill;
				}
				return _BeforeGrid;
			}
		}

		private Button KeepButton
		{
			get
			{
				if (_KeepButton == null)
				{
					_KeepButton = new Button
					{
						Text = "Keep Original",
						Anchor = AnchorStyles.Top | AnchorStyles.Right,
						Height = 65
						
					};
					// Same flow as the Apply button, but with Cancel, so subscribers tell the two
					// choices apart only by DialogResult.
					_KeepButton.Click += (sender, args) =>
							{
								try
								{
									DialogResult = DialogResult.Cancel;
									OnFinalized();
								}
								catch (Exception e)
								{
									CommonUtils.DisplayException(e);
								}
							};
				}
				return _KeepButton;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Calculates the position
		/// </summary>
		/// <param name="relativeToPosition"></param>
		/// <param name="relativeToSize"></param>
		/// <param name="parentPosition"></param>
		/// <param name="relativelyLocated"></param>
		/// <param name="locatedAt"></param>
		/// <param name="currentFormWidth"></param>
		/// <param name="currentFormHeight"></param>
		/// <returns></returns>
		private static Point CalculatePosition(Point relativeToPosition, Size relativeToSize, Point parentPosition, RelativelyLocated relativelyLocated, LocatedAt locatedAt, int currentFormWidth, int currentFormHeight)
		{
			// Within aligns an edge of the form with the same edge of the control. For example, a
			// control at (100,200) sized 300x100 and a form sized 500x400 give top 200, middle
			// 200+(100-400)/2=50, bottom 200+100-400=-100, left 100, center 100+(300-500)/2=0 and
			// right 100+300-500=-100. Integer division drops any odd pixel.
			var relativeToTop = relativeToPosition.Y;
			var relativeToMiddle = relativeToPosition.Y + (relativeToSize.Height - currentFormHeight) / 2;
			var relativeToBottom = relativeToPosition.Y + relativeToSize.Height - currentFormHeight;
			var relativeToLeft = relativeToPosition.X;
			var relativeToCenter = relativeToPosition.X + (relativeToSize.Width - currentFormWidth) / 2;
			var relativeToRight = relativeToPosition.X + relativeToSize.Width - currentFormWidth;

			// Without moves the form past the control's edge. With the same numbers, top is
			// 200-400=-200, so the form's bottom meets the control's top. Bottom is -100+400=300,
			// the control's bottom edge. Left is 100-500=-400 and right is -100+500=500, the
			// control's right edge. Middle and center stay as in Within.
			var windowsTop = relativeToTop - currentFormHeight;
			var windowsMiddle = relativeToMiddle;
			var windowsBottom = relativeToBottom + currentFormHeight;
			var windowsLeft = relativeToLeft - currentFormWidth;
			var windowsCenter = relativeToCenter;
			var windowsRight = relativeToRight + currentFormWidth;

			switch (relativelyLocated)
			{
				case RelativelyLocated.Within:
					switch (locatedAt)
					{
						case LocatedAt.TopLeft: return new Point(relativeToLeft, relativeToTop);
						case LocatedAt.TopCenter: return new Point(relativeToCenter, relativeToTop);
						case LocatedAt.TopRight: return new Point(relativeToRight, relativeToTop);
						case LocatedAt.MiddleLeft: return new Point(relativeToLeft, relativeToMiddle);
						case LocatedAt.MiddleCenter: return new Point(relativeToCenter, relativeToMiddle);
						case LocatedAt.MiddleRight: return new Point(relativeToRight, relativeToMiddle);
						case LocatedAt.BottomLeft: return new Point(relativeToLeft, relativeToBottom);
						case LocatedAt.BottomCenter: return new Point(relativeToCenter, relativeToBottom);
						case LocatedAt.BottomRight: return new Point(relativeToRight, relativeToBottom);
						default:
							// Only the nine defined LocatedAt values are handled; any other value,
							// such as a cast integer, throws.
							throw new ArgumentOutOfRangeException(nameof(locatedAt), locatedAt, null);
					}
				case RelativelyLocated.Without:
					switch (locatedAt)
					{
						case LocatedAt.TopLeft: return new Point(windowsLeft, windowsTop);
						case LocatedAt.TopCenter: return new Point(windowsCenter, windowsTop);
						case LocatedAt.TopRight: return new Point(windowsRight, windowsTop);
						case LocatedAt.MiddleLeft: return new Point(windowsLeft, windowsMiddle);
						case LocatedAt.MiddleCenter: return new Point(windowsCenter, windowsMiddle);
						case LocatedAt.MiddleRight: return new Point(windowsRight, windowsMiddle);
						case LocatedAt.BottomLeft: return new Point(windowsLeft, windowsBottom);
						case LocatedAt.BottomCenter: return new Point(windowsCenter, windowsBottom);
						case LocatedAt.BottomRight: return new Point(windowsRight, windowsBottom);
						default:
							throw new ArgumentOutOfRangeException(nameof(locatedAt), locatedAt, null);
					}
				default:
					throw new ArgumentOutOfRangeException(nameof(relativelyLocated), relativelyLocated, null);
			}
		}

		/// <summary>
		/// Calculates the position of the window.
		/// </summary>
		/// <param name="relativeToControl">the control to position the window against</param>
		/// <param name="relativelyLocated">whether to create the window within or off the control</param>
		/// <param name="locatedAt">where on the control to locate</param>
		/// <param name="currentFormWidth">the width of the new window</param>
		/// <param name="currentFormHeight">the height of the new window</param>
		/// <returns>the location to place the window</returns>
		private static Point CalculatePosition(Control relativeToControl, RelativelyLocated relativelyLocated, LocatedAt locatedAt, int currentFormWidth, int currentFormHeight)
		{
			var relativeToSize = relativeToControl.Size;
			// Location is relative to the parent, so it is converted through the parent to get
			// screen coordinates; a control with no parent fails here.
			var relativeToPosition = relativeToControl.Parent.PointToScreen(relativeToControl.Location);
			var parentPosition = CoreUtils.GetViewManager().HostingForm.PointToScreen(CoreUtils.GetViewManager().HostingForm.Location);

			return CalculatePosition(relativeToPosition, relativeToSize, parentPosition, relativelyLocated, locatedAt, currentFormWidth, currentFormHeight);
		}

		/// <summary>
		/// Displays the comparison
		/// </summary>
		/// <param name="relativeTo"></param>
		/// <param name="relativelyLocated"></param>
		/// <param name="locatedAt"></param>
		/// <param name="objectPropertyGridFilter"></param>
		/// <param name="beforeEdit"></param>
		/// <param name="afterEdit"></param>
		/// <returns></returns>
		public static ModelComparisonForm Show(Control relativeTo, RelativelyLocated relativelyLocated, LocatedAt locatedAt, System.Type objectPropertyGridFilter, object beforeEdit, object afterEdit)
		{
			var frm = new ModelComparisonForm(relativeTo, relativelyLocated, locatedAt, objectPropertyGridFilter, beforeEdit, afterEdit);
			// The control is passed as owner, and the window is then centered on that owner once
			// it is visible.
			frm.Show(relativeTo);
			frm.CenterToParent();
			return frm;
		}

		
		#endregion Methods

		#region Other

		public void UpdateAfterEdit()
		{
			// Clearing first stops rows from the earlier build from staying beside the rebuilt
			// ones.
			AfterGrid.Clear();
			AfterGrid.BuildFromModel(_ViewModel, _AfterEdit, true);
		}

		protected virtual void OnFinalized()
		{
			// The null-conditional call lets the buttons work with no subscriber. It runs after
			// DialogResult is set, so handlers can read the choice.
			Finalized?.Invoke(this, System.EventArgs.Empty);
		}
		#endregion Other

		#region Events

		/// <summary>
		/// Raised from both buttons; this is the only notification the form gives of the user's
		/// decision.
		/// </summary>
		public event System.EventHandler Finalized;

		#endregion Events
	}
}
