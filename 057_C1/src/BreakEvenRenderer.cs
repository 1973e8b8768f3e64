/*
 * Draws a break-even chart from a BreakEvenModel. The margin SalesPrice − VariableCost gives the
 * break-even quantity FixedCost / margin, and a quantity range of 1.3 times that point sets where
 * every area and line ends. Render samples quantities and revenues with ComputeLine, fills the
 * profit, loss and safety-margin triangles, then strokes the lines, each only when the model
 * supplies its style. GetStyleByIndex, GetChartType, GetLabel and SeriesNames describe the same
 * nine series in one shared order.
 */
using System;
using System.Text;
using C1.Chart;

internal class BreakEvenRenderer
{
    private BreakEvenModel _breakEven;
    public BreakEvenRenderer(BreakEvenModel breakEven)
    {
        _breakEven = breakEven;
    }
    /// <summary>
    /// kind 0 returns revenues (quantity × SalesPrice) and kind 1 returns quantities; any other
    /// kind gives ten zeros.
    /// </summary>
    public double[] ComputeLine(int kind)
    {
        double margin = _breakEven.SalesPrice - _breakEven.VariableCost;
        // With no margin the break-even quantity would divide by zero, so null is returned and
        // Render draws nothing.
        if (margin == 0.0)
        {
            return null;
        }
        double breakEvenQuantity = _breakEven.FixedCost / margin;
        double maxQuantity = 1.3 * breakEvenQuantity;
        double[] tmp = new double[10];
        // There are ten samples at steps of maxQuantity / 10, so the last one is 0.9 ×
        // maxQuantity. For example, FixedCost 1000, SalesPrice 15 and VariableCost 5 give margin
        // 10, break-even 100 and maxQuantity 130, so quantities run 0, 13 … 117 and revenues 0,
        // 195 … 1755.
        for (int i = 0; i < 10; i++)
        {
            if (kind == 0)
            {
                tmp[i] = (double)i * maxQuantity / 10.0 * _breakEven.SalesPrice;
            }
            else if (kind == 1)
            {
                tmp[i] = (double)i * maxQuantity / 10.0;
            }
        }
        return tmp;
    }

    public void Render(IRenderEngine engine)
    {
        IChart chart = _breakEven.Chart;
        IAxis axisX = chart.AxisX;
        IAxis axisY = chart.AxisY;
        double[] quantities = ComputeLine(1);
        double[] revenues = ComputeLine(0);
        if (quantities == null || revenues == null)
        {
            return;
        }
        double margin = _breakEven.SalesPrice - _breakEven.VariableCost;
        double breakEvenQuantity = _breakEven.FixedCost / margin;
        // This equals FixedCost + VariableCost × last quantity, the total cost at the right edge:
        // with the example numbers, 1000 + 1755 − 10 × 117 = 1585.
        double totalCostEnd = _breakEven.FixedCost + revenues[revenues.Length - 1] - margin * quantities[quantities.Length - 1];
        // The cast throws InvalidCastException when the model does not implement IStyleProvider.
        // GetStyle(null) is the default style, which colors the profit area.
        IStyleProvider styles = (IStyleProvider)_breakEven;
        _Style profitStyle = styles.GetStyle(null);
        if (profitStyle != null && profitStyle.Fill != null)
        {
            engine.SetFill(profitStyle.Fill);
            // The profit triangle lies right of break-even, between the revenue end (117, 1755),
            // the break-even point (100, 1500) and the total-cost end (117, 1585) in the example.
            engine.DrawPolygon(new double[] { axisX.Convert(quantities[quantities.Length - 1]), axisX.Convert(breakEvenQuantity), axisX.Convert(quantities[quantities.Length - 1]) }, new double[] { axisY.Convert(revenues[revenues.Length - 1]), axisY.Convert(breakEvenQuantity * _breakEven.SalesPrice), axisY.Convert(totalCostEnd) });
            engine.SetFill(null);
        }
        _Style lossStyle = styles.GetStyle("AltStyle");
        if (lossStyle != null && lossStyle.Fill != null)
        {
            engine.SetFill(lossStyle.Fill);
            // The loss triangle joins the origin, the break-even point and FixedCost on the left
            // edge, since quantities[0] is 0.
            engine.DrawPolygon(new double[] { axisX.Convert(quantities[0]), axisX.Convert(breakEvenQuantity), axisX.Convert(quantities[0]) }, new double[] { axisY.Convert(0.0), axisY.Convert(breakEvenQuantity * _breakEven.SalesPrice), axisY.Convert(_breakEven.FixedCost) });
            engine.SetFill(null);
        }
        _Style safetyMarginStyle = styles.GetStyle("SafetyMargin");
        _Style salesRevenueStyle = styles.GetStyle("SalesRevenue");
        _Style totalCostStyle = styles.GetStyle("TotalCost");
        _Style fixedCostStyle = styles.GetStyle("FixedCost");
        _Style variableCostStyle = styles.GetStyle("VariableCost");
        _Style marginalProfitStyle = styles.GetStyle("MarginalProfit");
        _Style breakEvenStyle = styles.GetStyle("BreakEven");
        // Areas are filled before any line is stroked, so the lines are drawn over them.
        if (safetyMarginStyle != null && safetyMarginStyle.Fill != null)
        {
            engine.SetFill(safetyMarginStyle.Fill);
            // The safety-margin triangle lies between the marginal-profit line and the FixedCost
            // level. That line reaches FixedCost exactly at the break-even quantity, because
            // margin × FixedCost / margin = FixedCost.
            engine.DrawPolygon(new double[] { axisX.Convert(quantities[quantities.Length - 1]), axisX.Convert(breakEvenQuantity), axisX.Convert(quantities[quantities.Length - 1]) }, new double[] { axisY.Convert(quantities[quantities.Length - 1] * (_breakEven.SalesPrice - _breakEven.VariableCost)), axisY.Convert(_breakEven.FixedCost), axisY.Convert(_breakEven.FixedCost) });
            engine.SetFill(null);
        }
        if (salesRevenueStyle != null)
        {
            ApplyLineStyle(engine, salesRevenueStyle);
            engine.DrawLine(axisX.Convert(0.0), axisY.Convert(0.0), axisX.Convert(quantities[quantities.Length - 1]), axisY.Convert(revenues[revenues.Length - 1]));
        }
        if (totalCostStyle != null)
        {
            ApplyLineStyle(engine, totalCostStyle);
            // Total cost rises from FixedCost at zero quantity to totalCostEnd and crosses the
            // revenue line at the break-even point.
            engine.DrawLine(axisX.Convert(quantities[0]), axisY.Convert(_breakEven.FixedCost), axisX.Convert(quantities[quantities.Length - 1]), axisY.Convert(totalCostEnd));
        }
        if (fixedCostStyle != null)
        {
            ApplyLineStyle(engine, fixedCostStyle);
            engine.DrawLine(axisX.Convert(quantities[0]), axisY.Convert(_breakEven.FixedCost), axisX.Convert(quantities[quantities.Length - 1]), axisY.Convert(_breakEven.FixedCost));
        }
        if (variableCostStyle != null)
        {
            ApplyLineStyle(engine, variableCostStyle);
            engine.DrawLine(axisX.Convert(quantities[0]), axisY.Convert(0.0), axisX.Convert(quantities[quantities.Length - 1]), axisY.Convert(quantities[quantities.Length - 1] * _breakEven.VariableCost));
        }
        if (marginalProfitStyle != null)
        {
            ApplyLineStyle(engine, marginalProfitStyle);
            engine.DrawLine(axisX.Convert(quantities[0]), axisY.Convert(0.0), axisX.Convert(quantities[quantities.Length - 1]), axisY.Convert(quantities[quantities.Length - 1] * (_breakEven.SalesPrice - _breakEven.VariableCost)));
        }
        if (breakEvenStyle != null)
        {
            ApplyLineStyle(engine, breakEvenStyle);
            // Two guide lines mark the break-even point: a vertical drop to the x axis and a
            // horizontal line back to the y axis at the break-even revenue.
            engine.DrawLine(axisX.Convert(breakEvenQuantity), axisY.Convert(0.0), axisX.Convert(breakEvenQuantity), axisY.Convert(breakEvenQuantity * _breakEven.SalesPrice));
            engine.DrawLine(axisX.Convert(0.0), axisY.Convert(breakEvenQuantity * _breakEven.SalesPrice), axisX.Convert(breakEvenQuantity), axisY.Convert(breakEvenQuantity * _breakEven.SalesPrice));
        }
    }

    /// <summary>
    /// Only the stroke and its thickness are applied. A zero or negative StrokeThickness becomes 3,
    /// so a style without a thickness still draws a visible line.
    /// </summary>
    private void ApplyLineStyle(IRenderEngine engine, _Style style)
    {
        engine.SetStroke(style.Stroke);
        engine.SetStrokeThickness((style.StrokeThickness > 0.0 ? style.StrokeThickness : 3.0));
    }

    public int GetStyleCount()
    {
        // This matches the nine cases of GetStyleByIndex and the nine names in SeriesNames.
        return 9;
    }

    /// <summary>
    /// Name is read as a comma list with one trimmed label per index, so "Profit, Loss" gives
    /// "Loss" for 1 and null for 2. A name without commas is returned for every index, and an empty
    /// name gives null.
    /// </summary>
    public string GetLabel(int i)
    {
        string str = null;
        if (!string.IsNullOrEmpty(_breakEven.Name))
        {
            if (_breakEven.Name.IndexOf(",") >= 0)
            {
                string[] strArray = _breakEven.Name.Split(new char[] { ',' });
                if (strArray != null && strArray.Length - 1 >= i)
                {
                    str = strArray[i].Trim();
                }
            }
            else
            {
                str = _breakEven.Name;
            }
        }
        return str;
    }
    public _Style GetStyleByIndex(int i)
    {
        IStyleProvider styles = (IStyleProvider)_breakEven;
        // Cases follow the SeriesNames order, with the default and "AltStyle" styles for the
        // profit and loss areas; any index outside 0 to 8 gives null.
        switch (i)
        {
            case 0:
                {
                    return styles.GetStyle(null);
                }
            case 1:
                {
                    return styles.GetStyle("AltStyle");
                }
            case 2:
                {
                    return styles.GetStyle("SafetyMargin");
                }
            case 3:
                {
                    return styles.GetStyle("SalesRevenue");
                }
            case 4:
                {
                    return styles.GetStyle("TotalCost");
                }
            case 5:
                {
                    return styles.GetStyle("FixedCost");
                }
            case 6:
                {
                    return styles.GetStyle("VariableCost");
                }
            case 7:
                {
                    return styles.GetStyle("MarginalProfit");
                }
            case 8:
                {
                    return styles.GetStyle("BreakEven");
                }
            default:
                {
                    return null;
                }
        }
    }

    public ChartType GetChartType(int i)
    {
        // Indices below 3 are the three filled areas, and every other index is a line.
        if (i < 3)
        {
            return ChartType.Area;
        }
        return ChartType.Line;
    }

    /// <summary>
    /// The names follow the same order as GetStyleByIndex, and the color fields below follow that
    /// order too.
    /// </summary>
    public static string SeriesNames = "Profit Area,Loss Area,Safety Margin,Sales Revenue,Total Cost,Fixed Cost,Variable Cost,Marginal Profit,Break Even";
    public static int ProfitAreaColor = -16744448;
    public static int LossAreaColor = -2130771968;
    public static int SafetyMarginColor = -7278960;
    public static int SalesRevenueColor = -16777077;
    public static int TotalCostColor = -65536;
    public static int FixedCostColor = -8355712;
    public static int VariableCostColor = -5658199;
    public static int MarginalProfitColor = -16751616;
    public static int BreakEvenColor = -5192482;
}
