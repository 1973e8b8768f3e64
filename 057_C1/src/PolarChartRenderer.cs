/// <summary>
/// Lays out a chart in polar form and maps data points onto it. Layout must run first: it removes
/// the legend area and centers the circle in what is left. It sets the radius to half the smaller
/// side, less the axis annotation size, records whether X values are numbers, and places the Y axis
/// along the radius pointing up from the center. Convert then uses that center and radius. It turns
/// Y into a distance from the center and X into an angle through ToAngle, which reads direction and
/// start angle from the chart viewed as a radar chart.
/// </summary>
internal class PolarChartRenderer : C1.Chart.ChartRenderer
{
    public PolarChartRenderer(C1.Chart.IChart chart): base(chart)
    {
    }
    private C1.Chart._Point center;
    public C1.Chart._Point Center
    {
        get
        {
            return this.center;
        }
    }
    private double radius;
    public double Radius
    {
        get
        {
            return this.radius;
        }
    }
    private bool hasNumericX;
    public bool HasNumericX
    {
        get
        {
            return this.hasNumericX;
        }
    }
    public override void Layout(C1.Chart.IRenderEngine engine,C1.Chart._Rect rect,C1.Chart._Size size)
    {
        System.Collections.Generic.List<object> xItems = this._chart.GetXItems();
        // Only the first X item is checked; when it is a double, ToAngle reads every X as degrees
        // instead of as a category position.
        this.hasNumericX = xItems != null && xItems.Count > 0 && xItems[0] is double;
        if (this._chart.Legend.Position != C1.Chart.Position.None)
        {
            // The legend is measured first so the circle fits in the reduced rectangle.
            rect = this.MeasureLegend(engine,this._chart.Legend,rect);
        }
        this.center = new C1.Chart._Point(rect.Left + 0.5 * rect.Width,rect.Top + 0.5 * rect.Height);
        // For example, a 400 by 300 rectangle gives radius 150.
        this.radius = 0.5 * System.Math.Min(rect.Width,rect.Height);
        double axisYHeight = this._chart.AxisY.GetHeight(engine,this.radius);
        this._chart.AxisX.GetHeight(engine,this.radius);
        // Adds 8 units of padding; for example, annotation height 12 gives 20, and radius 150
        // becomes 130. A radius no larger than this is kept unchanged.
        double annoHeight = System.Math.Max(this._chart.AxisX.AnnoSize.Height,this._chart.AxisY.AnnoSize.Height) + 8;
        if (this.radius > annoHeight)
        {
            this.radius -= annoHeight;
        }
        // The first rectangle is a strip axisYHeight wide to the left of the center, running from
        // the top of the circle down to the center; the second is the square above and to the
        // right of the center.
        this._chart.AxisY.Layout(new C1.Chart._Rect(this.center.X - axisYHeight,this.center.Y - this.radius,this.radius,axisYHeight),new C1.Chart._Rect(this.center.X,this.center.Y - this.radius,this.radius,this.radius));
    }
    internal override void RenderAxes(C1.Chart.IRenderEngine engine,System.Collections.Generic.IList<C1.Chart.IAxis> axes)
    {
        // Both axes draw themselves in polar form; the cast throws if the chart does not implement
        // IRadarChart.
        this._chart.AxisX.RenderPolar(engine,(C1.Chart.IRadarChart)this._chart);
        this._chart.AxisY.RenderPolar(engine,(C1.Chart.IRadarChart)this._chart);
    }
    public override C1.Chart._Point Convert(C1.Chart._Point point,C1.Chart.IAxis axisX,C1.Chart.IAxis axisY)
    {
        // Distance grows linearly from 0 at the axis minimum to the radius at the maximum; with
        // min 0, max 10 and radius 130, a Y of 5 lies 65 from the center.
        double distance = this.Radius * (point.Y - axisY.GetMin()) / (axisY.GetMax() - axisY.GetMin());
        double angle = this.ToAngle(point.X);
        return new C1.Chart._Point(this.Center.X + (distance) * System.Math.Cos(angle),this.Center.Y + (distance) * System.Math.Sin(angle));
    }
    public double ToAngle(double value)
    {
        C1.Chart.IRadarChart radarChart = this.RadarChart;
        C1.Chart.IAxis axis = radarChart.AxisX;
        // Category positions divide by the category count (max minus min plus 1), so the last one
        // stops one step short of a full turn; with min 0 and max 4, each step is 72 degrees.
        double angle = this.HasNumericX ? value * 0.017453292519943295 : 6.283185307179586 * (value - axis.GetMin()) / (axis.GetMax() - axis.GetMin() + 1);
        if (radarChart.Reversed)
        {
            angle = - angle;
        }
        // Subtracting a quarter turn puts angle 0 straight up in screen coordinates, where y grows
        // downward; StartAngle, in degrees, rotates it clockwise from there.
        angle -= 1.5707963267948966 - radarChart.StartAngle * 0.017453292519943295;
        return angle;
    }
    protected override C1.Chart.Plotters.IPlotter GetPlotter(C1.Chart.ISeries series = null)
    {
        // The series' own chart type takes precedence; a null series, or one without a type, falls
        // back to the chart's type.
        System.Nullable<C1.Chart.ChartType> chartType;
        if (series == null)
        {
                chartType = new System.Nullable<C1.Chart.ChartType>();
        }
        else
        {
                chartType = series.ChartType;
        }
        
        if (!chartType.HasValue)
        {
                chartType = this.RadarChart.ChartType;
        }
        
        return this.GetPlotter(chartType.Value);
    }
    protected C1.Chart.IRadarChart RadarChart
    {
        get
        {
            // Null when the chart is not an IRadarChart.
            return this._chart as C1.Chart.IRadarChart;
        }
    }
}
