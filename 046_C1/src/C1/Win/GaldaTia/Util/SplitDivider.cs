namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// edges of the split
	/// </summary>
	[
	System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))
	]
	public class SplitDivider
	{
		/// <summary>
		/// delegate handling SplitDividerChanged events
		/// </summary>
		internal delegate void SplitDividerChangedHandler(object sender, GridControlBase e);

		/// <summary>
		/// raised when the split divider has changed
		/// </summary>
		internal event SplitDividerChangedHandler SplitDividerChanged2;

		/// <summary>
		/// raise the split changed event
		/// </summary>
		internal void RaiseChanged(SplitDividerChange aSplitDividerEvent)
		{
			// One args instance is reused for every event; its Kind is overwritten on each raise.
			if (SplitDividerChanged2 != null)
			{
				changeArgs.Kind = aSplitDividerEvent;
				SplitDividerChanged2(this, changeArgs);
			}
		}

		/// <summary>
		/// the split divider eventargs
		/// </summary>
		internal class GridControlBase : System.EventArgs
		{
			
			/// <summary>
			/// change to the width or border styles
			/// </summary>
			internal SplitDividerChange Kind;

			/// <summary>
			/// create a new split divider event 
			/// with the specified divider change type
			/// </summary>
			internal GridControlBase(SplitDividerChange aSplitDividerEvent)
			{
				Kind = aSplitDividerEvent;
			}

			/// <summary>
			/// indicate changes to the width or border style of the split
			/// </summary>
			public SplitDividerChange ChangeKind
			{
				get {return Kind;}
			}
		}

		/// <summary>
		/// works to flag the type of change to the split
		/// </summary>
		internal enum SplitDividerChange : int
		{
			WidthChange = 0,
			BorderChange = 1,
		}

		private int width = 5;
		private System.Windows.Forms.Border3DStyle borderStyle = System.Windows.Forms.Border3DStyle.Sunken;
		/// <summary>
		/// Shared event args; its initial kind is replaced whenever an event is raised.
		/// </summary>
		private GridControlBase changeArgs = new GridControlBase(SplitDivider.SplitDividerChange.WidthChange);

		/// <summary>
		/// create a new split divider
		/// </summary>
		public SplitDivider()
		{
		}

		/// <summary>
		/// the width of the split (default = 5)
		/// </summary>
		[
		System.ComponentModel.DefaultValue(5)
		]
		public int Width
		{
			get {return width;}
			set 
			{
				// Events are raised only on a real change of value.
				if (width != value)
				{
					width = value;
					RaiseChanged(SplitDivider.SplitDividerChange.WidthChange);
				}
			}
		}

		/// <summary>
		/// the border style of the split divider. use a
		/// border style of none to have no border draw
		/// (default = Sunken)
		/// </summary>
		[
		System.ComponentModel.DefaultValue(System.Windows.Forms.Border3DStyle.Sunken)
		]
		public System.Windows.Forms.Border3DStyle Border3DStyle
		{
			get {return borderStyle;}
			set
			{
				if (borderStyle != value)
				{
					borderStyle = value;
					RaiseChanged(SplitDivider.SplitDividerChange.BorderChange);
				}
			}
		}
	}
}
