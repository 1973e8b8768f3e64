/*
 * Builds a bordered button laid out as a column. The top row holds the primary text docked left,
 * the middle is a square icon area scaled from 94 units, and a secondary text line sits below.
 * Derived buttons fill the two texts through PrimaryText and SecondaryText, and they may add
 * elements to ContentPanel or swap the icon inside IconColumn.
 */
using C1.Framework;
using System.Drawing;
using System.Windows.Forms;

	class IconTextButton : ButtonElement
	{
		#region CONSTANTS
		const int _iconWidth = 94;
		#endregion
		#region FIELDS
		readonly TextElement _txtSize;
		readonly TextElement _txtLabel;
		#endregion
		#region CONSTRUCTORS
		internal IconTextButton() : base()
		{
			_txtSize = new TextElement();
			ContentPanel = new DockPanel();
			ContentPanel.AddChild(_txtSize, DockStyle.Left);

			// This is a placeholder icon. Replacing Icon alone doesn't change what is shown, since
			// the element displayed is the one added to IconColumn.
			Icon = IconElement.CreateElement(IconSetView.NoneIcon);
			IconColumn = new ColumnPanel()
			{
				Style = new Style()
				{
					HorizontalAlignment = Alignment.CenterTop,
					VerticalAlignment = Alignment.CenterTop
				},
				Size = ScaleToDeviceDPI(new System.Drawing.Size(_iconWidth, _iconWidth))
			};
			IconColumn.Children.Add(Icon);

			_txtLabel = new TextElement();

			ColumnPanel mainPanel = new ColumnPanel()
			{
				Style = new Style() { HorizontalAlignment = Alignment.LeftTop }
			};
			mainPanel.Children.Add(ContentPanel);
			mainPanel.Children.Add(IconColumn);
			mainPanel.Children.Add(_txtLabel);

			// Styles are applied only after both text elements exist, because SetStyle writes to
			// _txtSize and _txtLabel.
			SetStyle();

			Children.Add(mainPanel);
		}
		#endregion
		#region PROPERTIES
		protected IconElement Icon { get; set; }
		protected ColumnPanel IconColumn { get; }
		protected DockPanel ContentPanel { get; }
		protected string PrimaryText { get => _txtSize.Text; set => _txtSize.Text = value; }
		protected string SecondaryText { get => _txtLabel.Text; set => _txtLabel.Text = value; }
		#endregion
		#region METHODS
		void SetStyle()
		{
			Style = new Style()
			{
				Border = 1,
				BorderColor = Color.FromArgb(0x85, 0x91, 0xA2),
				Margins = 2,
				HorizontalAlignment = Alignment.LeftTop,
				//#419706 Usability: Highlights in icons that have transparent borders - Hot.Border and Pressed.Border added
				Hot = new Style()
				{
					Margins = 2,
					Border = 1,
					BorderColor = Color.FromArgb(0x0, 0x96, 0xCC),
					HorizontalAlignment = Alignment.LeftTop
				},
				Pressed = new Style()
				{
					Margins = 2,
					Border = 1,
					BorderColor = Color.FromArgb(0x0, 0x66, 0xD7),
					HorizontalAlignment = Alignment.LeftTop
				}
			};

			_txtSize.Style = new Style()
			{
				Margins = new Thickness(5, 4),
				VerticalAlignment = Alignment.CenterTop
			};

			// The label gets a Clone of the primary text's style instead of the same Style
			// instance.
			_txtLabel.Style = _txtSize.Style.Clone();
		}
		#endregion
	}
