namespace C1.Win.C1Chart
{
    /// <summary>
    /// Shapes that can be used in association with light source effects, in the <see cref="C1.Win.C1Chart.LightStyle"/> property. 
    /// These are supported in the 3D chart types. 
    /// </summary>
    public enum LightShapeEnum
    {
	
    /// <summary>
    /// Traditional rectangle light source.
    /// </summary>
    Rectangle,
	
    /// <summary>
    /// Elliptical light source.
    /// </summary>
    Ellipse,
	
    /// <summary>
    /// Parallel light source from the edge of the chart, as if the sun was shining.
    /// </summary>
    Edge,
    }
}
