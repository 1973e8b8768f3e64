using System.Drawing;

namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// Provides access to basic properties and functionality for chart objects.
	/// </summary>
	public interface iChartRect
	{
		/// <summary>
		/// Provides access to chart objects location.
		/// </summary>
		Point Location { get; set; }

		/// <summary>
		/// Provides access to size of the chart expressed as a Size structure. 
		/// </summary>
		Size Size { get; set; }

		/// <summary>
		/// Provides access to text displayed by the chart object. 
		/// </summary>
		string Text { get; set; }

		/// <summary>
		/// Represents scaling factors of chart objects.
		/// </summary>
		SizeF DrawFactor { get; }

		/// <summary>
		/// Provides access to the visiblity status of chart objects. 
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Invalidates chart object's entire surface and causes it to be redrawn.
		/// </summary>
		void Invalidate();

		/// <summary>
		/// Invalidates the specified region of the control (adds it to the control's update region, which is the area that will be repainted at the next paint operation), and causes a paint message to be sent to the control.
		/// </summary>
		/// <param name="r">A Rectangle structure that represents the region to invalidate.</param>
		void Invalidate(Rectangle r);

		/// <summary>
		/// Draws a chart object using the give graphics device.
		/// </summary>
		/// <param name="g">The graphics device for drawing.</param>
		/// <param name="r">A bounding rectangle to render the chart object into.</param>
		void Draw(Graphics g, Rectangle r);
	}

	/// <summary>
	/// Represents the method that handles drawing events for C1Chart.
	/// </summary>
	public delegate void baseChartRectEventHandler(object sender, baseChartRectEventArgs e);
}
