/*
 * Models one axis (X, Y or Z) of a 3D chart. It keeps the axis range, tick units, grid flags and
 * annotation settings, recomputes the scale from the chart data, and draws the axis edges, tick
 * marks, labels and title. Attach binds the axis to the chart, view and area, picks this axis's
 * cube-edge table and subscribes to data changes so that NotifyChanges, and through it
 * UpdateScale, runs again. Property setters call NotifyChanges or UpdateScale, which write min,
 * max and the units back into the view through SetAxisRange. Drawing runs DrawGridLines, then
 * DrawAnno per chosen edge, then DrawAnnotations, then AnnoMarks or MajorMarks, then
 * DrawGridAcross. The fields ind, newPos, attachLine and gridLine are written by DrawGridLines and
 * read further down that chain, so the non-near DrawGridLines pass must come first.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1Chart3D
{
    /// <summary>
    /// Chart3DAxis define axis X, Y and Z methods and annotation
    /// </summary>
    public class Chart3DAxis : INotifyChanges
    {
        /// <summary>
        /// Each auto flag lets UpdateScale recompute its value from the data. Setting the matching
        /// Max, Min, UnitMajor or UnitMinor property clears it.
        /// </summary>
        private bool autoMax = true;
        private bool autoMin = true;
        private bool autoMajor = true;
        private bool autoMinor = true;
        /// <summary>
        /// Grid-lines object for this axis, created or re-pointed at this axis at the end of
        /// Attach.
        /// </summary>
        private Chart3DGridLines majorGrid;
        /// <summary>
        /// Spacing of labelled ticks drawn by AnnoMarks, and of unlabelled ticks drawn by
        /// MajorMarks. UnitMajor keeps unitMinor at or below unitMajor.
        /// </summary>
        private double unitMajor;
        private double unitMinor;

        /// <summary>
        /// Backing field shared by AnnoRotated and Vertical. When true, labels are turned 90
        /// degrees and measured by width instead of height.
        /// </summary>
        private bool anno_rotated = false;

        /// <summary>
        /// Axis range; starts at -1 to +1 until UpdateScale replaces it with data-driven or user
        /// values.
        /// </summary>
        private double max = +1;
        private double min = -1;

        /// <summary>
        /// When a flag is set, each labelled tick draws a line across to another box edge. The
        /// setter refuses the flag that names this axis's own direction.
        /// </summary>
        private bool gridX = false;
        private bool gridY = false;
        private bool gridZ = false;

        // Axis Text
        private string text = "";
        /// <summary>
        /// Holds the annotation format and format string and turns axis values into label text
        /// through getAnnoFormatString.
        /// </summary>
        private C1.Win.C1Chart3DBase.baseChartAnnotation basea = new C1.Win.C1Chart3DBase.baseChartAnnotation();

        /// <summary>
        /// Line style for the cross grid lines; Attach creates it when null, so
        /// ShouldSerializeGridStyle and HasDefaultSettings expect Attach to have run.
        /// </summary>
        private Chart3DLineStyle gridMajor = null;

        /// <summary>
        /// logAnno is the order of magnitude of the range and sets the rounding step for auto min
        /// and max. logDiff comes from the per-label step, is clamped to 0..14, and gives AnnoMarks
        /// its rounding digits.
        /// </summary>
        private int logAnno = 1;
        private int logDiff = 1;
        /// <summary>
        /// Gap between an edge and its labels, in the scaled frame units used by DrawAnno. Attach
        /// sets titleMargin to 1.2 times this value, which is 0.06 with the default.
        /// </summary>
        private float anno_margin = 0.05f;
        private float titleMargin = 0;
        /// <summary>
        /// Set only by Attach. NotifyChanges does nothing while area3D is null, and UpdateScale
        /// returns early while chart3D is null.
        /// </summary>
        private C1Chart3D chart3D;
        private Chart3DView view3D;
        private Chart3DArea area3D;

        /// <summary>
        /// Must be set before Attach, because Attach picks the edge table by it.
        /// </summary>
        private AxisTypeEnum axisType;
        /// <summary>
        /// Controls which of the two annotated edges gets tick marks and text (see positionIsNew).
        /// </summary>
        private AnnoPositionEnum annoPos = AnnoPositionEnum.Both;

        /// <summary>
        /// Four pairs of cube-vertex indices. Each pair (number[i], number[i+1]) is one edge that
        /// DrawGridLines and DrawAnno draw for this axis. Attach fills it per axis type.
        /// </summary>
        int[] number = new int[8];

        private bool anno_visible = true;

        /// <summary>
        /// The same collection is exposed as both Labels and ValueLabels. It is only drawn when
        /// annoMethod is ValueLabels.
        /// </summary>
        private Chart3DAxisLabelsCollection annoLabelList = new Chart3DAxisLabelsCollection();
        private AnnotationMethodEnum annoMethod = AnnotationMethodEnum.Values;

        /// <summary>
        /// Used for frame rotations in DrawAnno and the text rotation in DrawAnnotations.
        /// </summary>
        const double pi = 3.141592653589793;
        const double halfPi = 1.5707963267948966;

        /// <summary>
        /// attachLine holds the number[] offsets of the two edges that get annotations. gridLine[0]
        /// holds the offset of the edge touching the farthest vertex; DrawGridAcross takes one
        /// coordinate of its cross lines from that edge.
        /// </summary>
        int[] attachLine = new int[2];
        int[] gridLine = new int[2];

        /// <summary>
        /// Offset in number[] of the edge currently being annotated. DrawGridAcross reads it for
        /// the other coordinate of the cross-line end point.
        /// </summary>
        int ind;

        /// <summary>
        /// Whether the current edge gets tick marks, labels and title. DrawGridLines sets it from
        /// positionIsNew before each DrawAnno call.
        /// </summary>
        bool newPos = true;

        internal Chart3DAxis()
        { }

        /// <summary>
        /// Binds the axis to a chart and area, and may run again on an existing axis. Existing
        /// styles and collections are kept and only re-owned, then the scale is recomputed with the
        /// new view.
        /// </summary>
        internal void Attach(C1Chart3D ch, Chart3DArea ar)
        {
            this.chart3D = ch;
            this.view3D = ar.View;
            this.area3D = ar;

            // Picks the four edges for this axis type; any other axis type leaves the table as it
            // was.
            switch (axisType)
            {
                case AxisTypeEnum.AxisX:
                    number[0] = 0;
                    number[1] = 7;
                    number[2] = 3;
                    number[3] = 4;
                    number[4] = 2;
                    number[5] = 5;
                    number[6] = 1;
                    number[7] = 6;
                    break;
                case AxisTypeEnum.AxisY:
                    number[0] = 0;
                    number[1] = 3;
                    number[2] = 1;
                    number[3] = 2;
                    number[4] = 5;
                    number[5] = 6;
                    number[6] = 4;
                    number[7] = 7;
                    break;
                case AxisTypeEnum.AxisZ:
                    number[0] = 0;
                    number[1] = 1;
                    number[2] = 2;
                    number[3] = 3;
                    number[4] = 4;
                    number[5] = 5;
                    number[6] = 6;
                    number[7] = 7;
                    break;
            }
            // Every change to the chart groups now runs NotifyChanges, so an auto range follows
            // the data.
            chart3D.ChartGroups.GroupsChanged += new ValueChangedHandler(ChartDataChangedHandler);
            // An existing line style keeps its settings and is only pointed at this axis.
            if (gridMajor == null)
            {
                gridMajor = new Chart3DLineStyle();
            }
            else
            {
                gridMajor.SetOwner(this);
            }

            // The field initializer normally creates the collection, so usually only its Owner is
            // reset here.
            if (annoLabelList == null)
            {
                annoLabelList = new Chart3DAxisLabelsCollection(this);
            }
            else
            {
                annoLabelList.Owner = this;
            }

            titleMargin = 1.2f * anno_margin;

            // Runs before the grid-lines object is set up. It needs chart3D and view3D, which were
            // assigned above.
            UpdateScale();

            if (majorGrid == null)
            {
                majorGrid = new Chart3DGridLines(this);
            }
            else
            {
                majorGrid.SetAxis(this);
            }
        }

        /// <summary>
        /// The axis type is stored first because Attach reads it to choose the edge table.
        /// </summary>
        internal Chart3DAxis(C1Chart3D ch, Chart3DArea ar, AxisTypeEnum ax)
        {
            axisType = ax;
            Attach(ch, ar);
        }

        /// <summary>
        /// The event arguments are ignored; any group change triggers a full rescale and repaint.
        /// </summary>
        private void ChartDataChangedHandler(object sender, ChartGroupEventArgs e)
        {
            NotifyChanges();
        }

        /// <summary>
        /// string method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Debugging and designer text; an axis whose type is none of the three returns
            // "Unknown axis".
            if (axisType == AxisTypeEnum.AxisX)
            {
                return "X-axis";
            }
            else if (axisType == AxisTypeEnum.AxisY)
            {
                return "Y-axis";
            }
            else if (axisType == AxisTypeEnum.AxisZ)
            {
                return "Z-axis";
            }
            else
            {
                return "Unknown axis";
            }
        }

        /// <summary>
        /// Returns false for the two 2D views named by the other two axes: YZ for X, XZ for Y and
        /// XY for Z. DrawGridLines then skips this axis entirely.
        /// </summary>
        private bool OKView(View3DEnum view)
        {
            if (AxisType == AxisTypeEnum.AxisX)
            {
                if (view == View3DEnum.YZ_2D_Neg || view == View3DEnum.YZ_2D_Pos)
                {
                    return false;
                }
            }
            if (AxisType == AxisTypeEnum.AxisY)
            {
                if (view == View3DEnum.XZ_2D_Neg || view == View3DEnum.XZ_2D_Pos)
                {
                    return false;
                }
            }
            if (AxisType == AxisTypeEnum.AxisZ)
            {
                if (view == View3DEnum.XY_2D_Neg || view == View3DEnum.XY_2D_Pos)
                {
                    return false;
                }            
            }
            return true;
        }

        /// <summary>
        /// Called in two passes. With nearOnly true it draws only the edges that touch the view's
        /// nearest vertex. With nearOnly false it draws the edges that touch the farthest vertex
        /// and annotates the two edges that touch neither.
        /// </summary>
        internal void DrawGridLines(Graphics g, bool nearOnly)
        {
            // Hidden axes and views that exclude this axis draw nothing.
            if (!Visible || !OKView(view3D.View3D))
                return;
            // Without a data set in the first chart group nothing is drawn, not even the box
            // edges.
            if (chart3D.ChartGroups[0].ChartData.Set == null)
                return;

            // The view's shared pen is recolored and resized here. The width is divided by the
            // transform's x scale so the line stays about one device unit wide; at scale 200 it
            // becomes 0.005.
            Pen axisPen = view3D.pen;
            axisPen.Color = view3D.ForeColor;
            axisPen.Width = 1.0f / g.Transform.Elements[0];

            // Counts the annotation edges found so far and is used as the write index into
            // attachLine.
            int k = 0; 
            for (int i = 0; i < number.Length; i += 2)
            {
                // Edges touching the nearest vertex are handled only in the nearOnly pass. They
                // are never annotated.
                if (number[i] == view3D.nearestVertexIndex || number[i + 1] == view3D.nearestVertexIndex)
                {
                    if (nearOnly) 
                        g.DrawLine(axisPen,
                            (float)view3D.projectedVertices[number[i]].X, (float)view3D.projectedVertices[number[i]].Y,
                           (float)view3D.projectedVertices[number[i + 1]].X, (float)view3D.projectedVertices[number[i + 1]].Y);
                }
                else if (!nearOnly)
                {
                    // Edges touching neither extreme vertex are remembered for annotation, not
                    // drawn here; DrawAnno draws them itself.
                    if (number[i] != view3D.farthestVertexIndex && number[i + 1] != view3D.farthestVertexIndex)
                    {
                        attachLine[k] = i;
                        k++;
                    }
                    else
                    {
                        // Remembers the edge through the farthest vertex so DrawGridAcross can aim
                        // cross lines at it.
                        gridLine[0] = i;
                        g.DrawLine(axisPen,
                            (float)view3D.projectedVertices[number[i]].X, (float)view3D.projectedVertices[number[i]].Y,
                           (float)view3D.projectedVertices[number[i + 1]].X, (float)view3D.projectedVertices[number[i + 1]].Y);
                    }
                }
            }

            if (!nearOnly)
            {
                // Both annotation edges go through DrawAnno. ind and newPos are set right before
                // each call because MajorMarks, AnnoMarks and DrawGridAcross read them.
                ind = attachLine[0];
                newPos = positionIsNew(attachLine[0], attachLine[1]);

                DrawAnno(g, axisPen, number[attachLine[0]], number[attachLine[0] + 1]);

                ind = attachLine[1];
                // For Near and Far the second edge takes the opposite answer, so exactly one edge
                // gets marks. Both keeps true for both edges, and None keeps false for both.
                if (annoPos == AnnoPositionEnum.Far || annoPos == AnnoPositionEnum.Near)
                    newPos = !newPos;
                DrawAnno(g, axisPen, number[attachLine[1]], number[attachLine[1] + 1]);
            }
        }

        /// <summary>
        /// Decides whether the first edge at offset ind1 is the marked one, compared with the edge
        /// at ind2. Both returns true and None returns false before any geometry is done.
        /// </summary>
        private bool positionIsNew(int ind1, int ind2)
        {
            if (annoPos == AnnoPositionEnum.Both)
                return true;

            if (annoPos == AnnoPositionEnum.None)
                return false;

            // The midpoints of the two edges are moved into view space, where their screen order
            // can be compared.
            Vector4 curr = new Vector4(); //current center
            curr.Set((view3D.cubeVertices[number[ind1]].X + view3D.cubeVertices[number[ind1 + 1]].X) * 0.5, 
                (view3D.cubeVertices[number[ind1]].Y + view3D.cubeVertices[number[ind1 + 1]].Y) * 0.5, 
                (view3D.cubeVertices[number[ind1]].Z + view3D.cubeVertices[number[ind1 + 1]].Z) * 0.5);
            
            Vector4 curr2 = new Vector4(); //possible center
            curr2.Set((view3D.cubeVertices[number[ind2]].X + view3D.cubeVertices[number[ind2 + 1]].X) * 0.5, 
                (view3D.cubeVertices[number[ind2]].Y + view3D.cubeVertices[number[ind2 + 1]].Y) * 0.5, 
                (view3D.cubeVertices[number[ind2]].Z + view3D.cubeVertices[number[ind2 + 1]].Z) * 0.5);

            curr.Transform(view3D.viewTransform);
            curr2.Transform(view3D.viewTransform);

            bool poss = false;

            // In an axis-aligned view the edge further left wins. If both have the same X within
            // 1e-5, the one with larger Y wins. Otherwise the edge with larger view Z wins. For
            // example, centers at X 0.2 and 0.7 pick the first edge.
            if (view3D.IsAxisAligned())
            {
                if (Math.Abs(curr.X - curr2.X) < 0.00001)
                {
                    if (curr.Y > curr2.Y)
                        poss = true;
                }
                else
                    if (curr.X < curr2.X)
                        poss = true;
            }
            else
                if (curr.Z > curr2.Z)
                    poss = true;


            // Far takes the opposite of the Near choice.
            if (annoPos == AnnoPositionEnum.Far)
                poss = !poss;
            return poss;
        }

        /// <summary>
        /// Draws the enabled cross grid lines from the tick point posV to a point at the same axis
        /// value on another edge. The end point takes the axis coordinate xcoord, one coordinate
        /// from the first vertex of the gridLine[0] edge and the remaining one from the first
        /// vertex of the current edge ind. It is then moved to view space.
        /// </summary>
        private void DrawGridAcross(Graphics g, double xcoord, Vector4 posV)
        {
            Vector4 cen = new Vector4();
            // Only the two axis types allowed for this flag set cen. The GridX setter refuses the
            // flag on the X axis itself.
            if (gridX)
            {
                if (axisType == AxisTypeEnum.AxisY)
                    cen.Set(view3D.cubeVertices[number[gridLine[0]]].X, xcoord, view3D.cubeVertices[number[ind]].Z);
                if (axisType == AxisTypeEnum.AxisZ)
                    cen.Set(view3D.cubeVertices[number[gridLine[0]]].X, view3D.cubeVertices[number[ind]].Y, xcoord);
                cen.Transform(view3D.viewTransform);

                Chart3DArea.DrawLineSegment(g, gridMajor, posV.X, posV.Y, cen.X, cen.Y);
            }
            if (gridY)
            {
                if (axisType == AxisTypeEnum.AxisX)
                    cen.Set(xcoord, view3D.cubeVertices[number[gridLine[0]]].Y, view3D.cubeVertices[number[ind]].Z);
                if (axisType == AxisTypeEnum.AxisZ)
                    cen.Set(view3D.cubeVertices[number[ind]].X, view3D.cubeVertices[number[gridLine[0]]].Y, xcoord);
                cen.Transform(view3D.viewTransform);
                Chart3DArea.DrawLineSegment(g, gridMajor, posV.X, posV.Y, cen.X, cen.Y);
            }
            if (gridZ)
            {
                if (axisType == AxisTypeEnum.AxisX)
                    cen.Set(xcoord, view3D.cubeVertices[number[ind]].Y, view3D.cubeVertices[number[gridLine[0]]].Z);
                if (axisType == AxisTypeEnum.AxisY)
                    cen.Set(view3D.cubeVertices[number[ind]].X, xcoord, view3D.cubeVertices[number[gridLine[0]]].Z);
                cen.Transform(view3D.viewTransform);
                Chart3DArea.DrawLineSegment(g, gridMajor, posV.X, posV.Y, cen.X, cen.Y);
            }
        }

        /// <summary>
        /// Tick length. It is anno_margin, divided by the view scale perpendicular to the axis when
        /// that scale exceeds 1. For example, the X axis with YScale 2 and the default margin gives
        /// 0.025. The Z axis uses the larger of XScale and YScale.
        /// </summary>
        private float lineOff
        {
            get
            {
                if (axisType == AxisTypeEnum.AxisX)
                {
                    if (view3D.YScale <= 1)
                        return anno_margin;
                    else
                        return (float)(anno_margin / view3D.YScale);
                }
                else if (axisType == AxisTypeEnum.AxisY)
                {
                    if (view3D.XScale <= 1)
                        return anno_margin;
                    else
                        return (float)(anno_margin / view3D.XScale);
                }
                else if (axisType == AxisTypeEnum.AxisZ)
                {
                    // The Z axis divides only when either scale is above 1. Scales at or below 1
                    // leave the margin unchanged.
                    if (view3D.XScale <= 1 && view3D.YScale <= 1)
                        return anno_margin;
                    else
                        return (float)(anno_margin / Math.Max(view3D.XScale, view3D.YScale));
                }
                // Reached only for an axis type that is none of the three.
                return anno_margin;
            }
        }


        internal AxisTypeEnum AxisType
        {
            get
            {
                return axisType;
            }
            set
            {
                axisType = value;
            }
        }

        /// <summary>
        /// Draws one tick without text or grid at axis value offset; DrawAnnotations uses it for
        /// the unitMinor steps. It does nothing unless this edge is the marked one.
        /// </summary>
        private void MajorMarks(Graphics g, Pen axisPen, Matrix4 transform, bool title, bool ydir, bool flip, double offset)
        {
            if (!newPos) return;

            // The value is placed on this axis's coordinate and sent through the cube transform.
            // Only that one transformed coordinate is kept and becomes the x position along the
            // frame built in DrawAnno.
            Vector4 pos = new Vector4(0f, 0f, 0f);

            if (axisType == AxisTypeEnum.AxisX)
            {
                pos.X = offset;
            }
            else if (axisType == AxisTypeEnum.AxisY)
            {
                pos.Y = offset;
            }
            else
            {
                pos.Z = offset;
            }

            pos.Transform(view3D.cubeTransform);

            double coord;
            if (axisType == AxisTypeEnum.AxisX)
            {
                coord = pos.X;
            }
            else if (axisType == AxisTypeEnum.AxisY)
            {
                coord = pos.Y;
            }
            else
            {
                coord = pos.Z;
            }

            // When DrawAnno turned the frame 180 degrees about Z, the frame x runs backwards, so
            // the coordinate is negated to keep ticks on their values.
            if (flip)
                coord = -coord;
            pos.X = coord;
            pos.Y = 0;
            pos.Z = 0;
            pos.W = 1;

            Vector4 endP;

            // With title true the tick points to negative frame y, the same side DrawAnno moved
            // the title to. Otherwise it points to positive y.
            if (title)
            {
                endP = new Vector4(coord, -lineOff, 0d);
            }
            else
            {
                endP = new Vector4(coord, lineOff, 0d);
            }

            pos.Transform(transform);
            endP.Transform(transform);

            g.DrawLine(axisPen, (float)pos.X, (float)pos.Y, (float)endP.X, (float)endP.Y);
        }

        /// <summary>
        /// The three date formats switch off numeric rounding in AnnoMarks and use date rounding
        /// and steps in UpdateScale.
        /// </summary>
        private bool isDateAxis
        {
            get
            {
                return AnnoFormat.Equals(FormatEnum.DateHours24) ||
                    AnnoFormat.Equals(FormatEnum.DateHours12) ||
                    AnnoFormat.Equals(FormatEnum.DateManual);
            }
        }

        /// <summary>
        /// Draws one labelled tick at axis value offset. It computes the label text from the raw
        /// value, converts the value into the frame x coordinate as MajorMarks does, and draws
        /// cross grid lines. The tick and text are drawn only on the marked edge. A non-empty fName
        /// is used as the label instead of the formatted value.
        /// </summary>
        private void AnnoMarks(Graphics g, Pen axisPen, Matrix4 transform, Matrix4 textTransform, 
            bool title, bool ydir, bool flip, double offset, string fName)
        {
            Vector4 pos = new Vector4(0f, 0f, 0f);

            if (axisType == AxisTypeEnum.AxisX)
            {
                pos.X = offset;
            }
            else if (axisType == AxisTypeEnum.AxisY)
            {
                pos.Y = offset;
            }
            else
            {
                pos.Z = offset;
            }

            pos.Transform(view3D.cubeTransform);

            double coord;
            // Numeric values are rounded to logDiff + 1 decimals before formatting, so accumulated
            // step error does not reach the label. With logDiff 1, 0.30000000000000004 prints from
            // 0.3.
            if (isDateAxis)
                coord = offset;
            else
                coord = Math.Round(offset, logDiff + 1);

            string tempstr;
            if (fName == string.Empty)
                tempstr = basea.getAnnoFormatString(coord);
            else
                tempstr = fName;

            // From here on coord no longer holds the axis value; it holds the position along the
            // frame's x axis.
            if (axisType == AxisTypeEnum.AxisX)
            {
                coord = pos.X;
            }
            else if (axisType == AxisTypeEnum.AxisY)
            {
                coord = pos.Y;
            }
            else
            {
                coord = pos.Z;
            }

            if (flip)
                coord = -coord;
            pos.X = coord;
            pos.Y = 0;
            pos.Z = 0;
            pos.W = 1;

            Vector4 endP;
            if (title)
            {
                endP = new Vector4(coord, -lineOff, 0d);
            }
            else
            {
                endP = new Vector4(coord, lineOff, 0d);
            }

            pos.Transform(transform);
            endP.Transform(transform);

            // No cross lines at min or max; those positions lie on the box edges themselves. Cross
            // lines are drawn on both edges, even when newPos is false.
            if (offset != min && offset != max)
            {
                if (flip)
                    DrawGridAcross(g, -coord, pos);
                else
                    DrawGridAcross(g, coord, pos);
            }

            if (!newPos)
                return;

            g.DrawLine(axisPen, (float)pos.X, (float)pos.Y, (float)endP.X, (float)endP.Y);

            // For rotated text the frame coordinate becomes the text's vertical position. ydir is
            // paired with the +90 degree text rotation, so the value is negated to match. X and Y
            // positions are then multiplied by the matching view scale.
            if (anno_rotated && ydir)
                coord = -coord;

            if (axisType == AxisTypeEnum.AxisX && anno_rotated)
                coord *= view3D.XScale;
            else if (axisType == AxisTypeEnum.AxisY && anno_rotated)
                coord *= view3D.YScale;

            //now draw the string
            SizeF strSize = view3D.MeasureScaledText(g, tempstr, view3D.AxisFont);

            double ix, iy;

            float x, y;
            // Rotated labels sit beside the tick, on the left (-width - margin) or right (+margin)
            // depending on ydir and title. The vertical argument is passed in multiples of the
            // text height, which is why each one is divided by strSize.Height.
            if (anno_rotated)
            {
                view3D.GetScaleFactors(textTransform, out ix, out iy);

                // Extra shift taken from the text transform's x scale ix. With ix 1 the factor (1
                // - 1/ix) is 0 and no shift is added.
                x = (float)(-((0.5f * strSize.Width) + titleMargin) * (1 - (1 / ix)));
                y = (float)(coord - (strSize.Height / 2));

                if (ydir)
                {
                    if (title)
                    {
                        view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                            textTransform, -strSize.Width - titleMargin - x, y / strSize.Height);
                    }
                    else
                    {
                        view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                            textTransform, titleMargin + x, y / strSize.Height);
                    }
                }
                else
                {
                    if (title)
                    {
                        view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                            textTransform, titleMargin + x, y / strSize.Height);
                    }
                    else
                    {
                        view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                            textTransform, -strSize.Width - titleMargin - x, y / strSize.Height);
                    }
                }
            }
            else
            {
                // Unrotated labels are centered on the tick and placed one margin below or above
                // it, depending on title.
                x = (float)(coord - (strSize.Width / 2));
                if (title)
                {
                    view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                        textTransform, x, (-strSize.Height - titleMargin) / strSize.Height);
                }
                else
                {
                    view3D.DrawTextAtPoint(g, tempstr, view3D.AxisFont, axisPen.Color,
                        textTransform, x, titleMargin / strSize.Height);
                }
            }
        }

        /// <summary>
        /// Builds the text transform, turned 90 degrees for rotated labels, and walks the ticks for
        /// the current annotation method. Each tick goes to AnnoMarks, and minor steps go to
        /// MajorMarks. It is called once per annotated edge by DrawAnno.
        /// </summary>
        private void DrawAnnotations(Graphics g, Pen axisPen, Matrix4 rotation, Matrix4 transform,
            bool title, bool ydir, bool flip)
        {
            Matrix4 textTransform;
            if (anno_rotated)
            {
                textTransform = new Matrix4(rotation);
                if (ydir)
                    textTransform.RotateAxis(AxisTypeEnum.AxisZ, halfPi);
                else
                    textTransform.RotateAxis(AxisTypeEnum.AxisZ, -halfPi);
            }
            else
            {
                textTransform = rotation;
            }

            // A zero or negative major unit is replaced by the full range, giving one label at the
            // first multiple at or above min. The field itself is overwritten.
            if (unitMajor <= 0)
                unitMajor = max - min;

            switch (annoMethod)
            {
                // Data labels only work with a grid data set: Y uses the row labels and X the
                // column labels, each placed at that row's or column's data value. Labels outside
                // the range or with empty text are skipped. The AnnoMethod setter never allows
                // this for Z.
                case AnnotationMethodEnum.DataLabels:
                    {
                        Chart3DData chartData = chart3D.ChartGroups[0].ChartData;

                        Chart3DDataSetGrid grid = null;
                        if (chartData.Set is Chart3DDataSetGrid)
                            grid = (Chart3DDataSetGrid)chartData.Set;

                        if (grid != null)
                        {
                            if (axisType == AxisTypeEnum.AxisY)
                            {
                                foreach (Chart3DDataLabel yTxt in chart3D.ChartGroups.RowLabels)
                                {
                                    double v = grid.GetRowValueInternal(yTxt.Index);
                                    if (IsInRange(v) && !yTxt.Text.Equals(string.Empty))
                                        AnnoMarks(g, axisPen, transform, textTransform, title, ydir, flip, v, yTxt.Text);
                                }
                            }
                            else if (axisType == AxisTypeEnum.AxisX)
                            {
                                foreach (Chart3DDataLabel xTxt in chart3D.ChartGroups.ColumnLabels)
                                {
                                    double v = grid.GetColumnValueInternal(xTxt.Index);
                                    if (IsInRange(v) && !xTxt.Text.Equals(string.Empty))
                                        AnnoMarks(g, axisPen, transform, textTransform, title, ydir, flip, v, xTxt.Text);
                                }
                            }
                        }
                    }
                    break;
                // Labelled ticks start at the first multiple of unitMajor at or above min and stop
                // before max. Minor ticks include max. With min -1, max 1 and unit 0.5, labels
                // fall at -1, -0.5, 0 and 0.5.
                case AnnotationMethodEnum.Values:
                    {
                        double v;
                        if (unitMajor != 0)
                        {
                            v = unitMajor * Math.Ceiling(min / unitMajor);
                            while (v < max)
                            {
                                AnnoMarks(g, axisPen, transform, textTransform, title, ydir, flip, v, string.Empty);
                                v += unitMajor;
                            }
                        }
                        if (unitMinor != 0)
                        {
                            v = unitMinor * Math.Ceiling(min / unitMinor);
                            while (v <= max)
                            {
                                MajorMarks(g, axisPen, transform, title, ydir, flip, v);
                                v += unitMinor;
                            }
                        }
                    }
                    break;
                // Only user labels whose AxisValue is within min..max and whose text is not empty
                // are drawn.
                case AnnotationMethodEnum.ValueLabels:
                    for (int i = 0; i < Labels.Count; i++)
                    {
                        if (IsInRange(Labels[i].AxisValue) && !Labels[i].Text.Equals(string.Empty))
                            AnnoMarks(g, axisPen, transform, textTransform, title, ydir, flip, Labels[i].AxisValue, Labels[i].Text);
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws the edge between cube vertices a and b and builds a local frame at its midpoint.
        /// The frame's x runs along this axis and is oriented so that text faces the viewer and
        /// does not read upside down. The title is then drawn and DrawAnnotations is called with
        /// the chosen frame.
        /// </summary>
        private void DrawAnno(Graphics g, Pen axisPen, int a, int b)
        {
            Color col = view3D.ForeColor;
            g.DrawLine(axisPen, (float)view3D.projectedVertices[a].X, (float)view3D.projectedVertices[a].Y,
                (float)view3D.projectedVertices[b].X, (float)view3D.projectedVertices[b].Y);

            // An artificial unit frame is placed at the center of the edge and
            // rotated with the view; its axes give the directions for the
            // title and the annotations.

            DepthPoint center = new DepthPoint();
            center.SetPosition((view3D.cubeVertices[a].X + view3D.cubeVertices[b].X) * 0.5,
                (view3D.cubeVertices[a].Y + view3D.cubeVertices[b].Y) * 0.5,
                (view3D.cubeVertices[a].Z + view3D.cubeVertices[b].Z) * 0.5);

            // The frame starts as the view rotation, scaled by the view's X and Y scales and moved
            // to the edge center.
            Matrix4 rotation = new Matrix4(view3D.rotationTransform);
            rotation.Scale(view3D.XScale, view3D.YScale, 1f);
            rotation.Translate(center.X, center.Y, center.Z);

            Matrix4 inverse = new Matrix4();
            Vector4 eye = new Vector4(view3D.eyePosition);

            // These turn the frame's x axis onto the Y or Z direction. inverse collects the
            // opposite turns and the negative translation so that the eye position can be
            // expressed in frame coordinates.
            if (axisType == AxisTypeEnum.AxisY)
            {
                rotation.RotateAxis(AxisTypeEnum.AxisZ, halfPi);
                inverse.RotateAxis(AxisTypeEnum.AxisZ, -halfPi);
            }
            if (axisType == AxisTypeEnum.AxisZ)
            {
                rotation.RotateAxis(AxisTypeEnum.AxisY, -halfPi);
                inverse.RotateAxis(AxisTypeEnum.AxisY, halfPi);
            }

            inverse.Translate(-center.X, -center.Y, -center.Z);
            eye.Transform(inverse);

            bool flipped = false;
            // If the eye lies more along the frame's y than its z, the frame is tilted 90 degrees
            // about X. inverse is then rebuilt from identity with the same steps, and the eye is
            // reloaded from the view before being transformed again.
            if (Math.Abs(eye.Y) > Math.Abs(eye.Z))
            {
                rotation.RotateAxis(AxisTypeEnum.AxisX, halfPi);

                inverse.Identity();
                inverse.RotateAxis(AxisTypeEnum.AxisX, -halfPi);

                if (axisType == AxisTypeEnum.AxisY)
                {
                    inverse.RotateAxis(AxisTypeEnum.AxisZ, -halfPi);
                }
                if (axisType == AxisTypeEnum.AxisZ)
                {
                    inverse.RotateAxis(AxisTypeEnum.AxisY, halfPi);
                }

                inverse.Translate(-center.X, -center.Y, -center.Z);

                eye.CopyFrom(view3D.eyePosition);
                eye.Transform(inverse);
            }

            // The origin and the three unit vectors pass through scale times rotation. Subtracting
            // the origin leaves the frame axes' directions in scaled view space, used for the
            // angle tests below.
            Vector4 o = new Vector4(0d, 0d, 0d);
            Vector4 ox = new Vector4(1d, 0d, 0d);
            Vector4 oy = new Vector4(0d, 1d, 0d);
            Vector4 oz = new Vector4(0d, 0d, 1d);

            Matrix4 full = new Matrix4(view3D.scaleTransform);
            full.Multiply(rotation);

            o.Transform(full);
            ox.Transform(full);
            oy.Transform(full);
            oz.Transform(full);

            ox.Subtract(o);
            oy.Subtract(o);
            oz.Subtract(o);

            double angle;
            // With the eye behind the frame plane, the frame is turned 180 degrees about Y so text
            // faces the eye, and the x direction is mirrored for the angle.
            if (eye.Z < 0)
            {
                rotation.RotateAxis(AxisTypeEnum.AxisY, pi);
                angle = Math.Atan2(ox.Y, -ox.X);
            }
            else
            {
                angle = Math.Atan2(ox.Y, ox.X);
            }
            // If frame x points leftward, meaning an angle beyond 90 degrees (ox = (-1, 0) gives
            // pi), the frame is turned 180 degrees about Z. flipped tells AnnoMarks and MajorMarks
            // to negate positions.
            if (Math.Abs(angle) > halfPi)
            {
                rotation.RotateAxis(AxisTypeEnum.AxisZ, pi);
                flipped = true;
            }

            // full is rebuilt because rotation changed after it was first composed.
            full.Identity();
            full.Multiply(view3D.scaleTransform);
            full.Multiply(rotation);

            // Title
            SizeF strSize = view3D.MeasureScaledText(g, text, view3D.AxisTitleFont);
            // A probe point one margin off the edge in frame y. If HitTestFaces reports it inside
            // a box face, the title and ticks go to the other side.
            Vector4 strPos = new Vector4(0f, anno_margin, 0f);
            strPos.Transform(full);

            float offset = -strSize.Width / 2;
            // Title distance: 1.1 margins, plus the label extent (width when rotated, height when
            // not), plus one more margin. With margin 0.05 and height 0.1 that is 0.205.
            float vert = 1.1f * anno_margin;

            if (anno_rotated)
            {
                vert += CalcMarkSize(g).Width + anno_margin;
            }
            else
            {
                vert += CalcMarkSize(g).Height + anno_margin;
            }

            bool ann_pos_ok = false;

            if (view3D.HitTestFaces((float)strPos.X, (float)strPos.Y))
            {
                // The title moves to the negative side past its own height. ann_pos_ok is passed
                // on as the title argument, so ticks and labels follow it there.
                vert = -strSize.Height - vert;
                ann_pos_ok = true;
            }
            // The title is drawn only on the marked edge and only when it has text.
            if (newPos && text.Length > 0)
            {
                view3D.DrawTextInPlane(g, text, view3D.AxisTitleFont, col,
                    rotation, full, offset, vert / strSize.Height);
            }

            // Annotation direction
            bool ydir = true;

            // ydir picks which way rotated labels run. It follows the screen direction of frame y:
            // a cosine of 0 or more counts as rightward, and the result is inverted when flipped.
            // Behind the plane the test is mirrored and flipped toggles once more.
            if (eye.Z < 0)
            {
                angle = Math.Atan2(oy.Y, -oy.X);
                if ((Math.Cos(angle) >= 0.0 && !flipped)
                    || (Math.Cos(angle) < 0.0 && flipped))
                {
                    ydir = false;
                }
                else
                {
                    ydir = true;
                }
                flipped = !flipped;
            }
            else
            {
                angle = Math.Atan2(oy.Y, oy.X);
                if ((Math.Cos(angle) >= 0.0 && !flipped)
                    || (Math.Cos(angle) < 0.0 && flipped))
                {
                    ydir = true;
                }
                else
                {
                    ydir = false;
                }
            }

            bool flip = false;
            flip = flipped;

            DrawAnnotations(g, axisPen, rotation, full, ann_pos_ok, ydir, flip);
        }

        /// <summary>
        /// Asks the first chart group's data for this axis's minimum; any exception becomes NaN.
        /// </summary>
        private double CalcMinCalc()
        {
            double res;

            try
            {
                res = chart3D.ChartGroups[0].ChartData.GetMin(axisType);
            }
            catch
            {
                res = Double.NaN;
            }

            return res;
        }

        /// <summary>
        /// Same as CalcMinCalc for the maximum.
        /// </summary>
        private double CalcMaxCalc()
        {
            double res;

            try
            {
                res = chart3D.ChartGroups[0].ChartData.GetMax(axisType);
            }
            catch
            {
                res = double.NaN;
            }
            return res;
        }

        /// <summary>
        /// Gets or sets the maximum value of the axis
        /// </summary>
        [
        LocalizedDescription("Gets or sets the maximum value of the axis"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public double Max
        {
            get
            {
                return max;
            }
            // Any assignment makes max manual, even when the value equals the current one or the
            // assignment is refused below.
            set
            {
                autoMax = false;
                if (max != value)
                {
                    // A value at or below min is refused if min is manual. Otherwise min becomes
                    // value - 1 and turns manual.
                    if (value <= min)
                    {
                        if (!autoMin)
                            return;
                        autoMin = false;
                        min = value - 1;
                    }

                    // Holds the data maximum. If value is below it, max is raised to it; setting
                    // Max to 5 with data up to 10 gives 10. When the data maximum is NaN, value <
                    // NaN is false and value is kept.
                    double chartMin = CalcMaxCalc();

                    if (chartMin != Double.NaN
                        && value < chartMin)
                        max = chartMin;
                    else
                        max = value;

                    // UpdateScale then runs with autoMax false, so max stays while an auto min may
                    // still be recomputed.
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Indicates whether the Max property should be serialized
        /// </summary>
        public bool ShouldSerializeMax()
        {
            return !AutoMax;
        }

        /// <summary>
        /// Gets or sets the minimum value of the axis
        /// </summary>
        [
        LocalizedDescription("Gets or sets the minimum value of the axis"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public double Min
        {
            get
            {
                return min;
            }
            set
            {
                // Mirror of Max: a value at or above a manual max is refused; an auto max becomes
                // value + 1 and turns manual.
                autoMin = false;
                if (min != value)
                {
                    if (value >= max)
                    {
                        if (!autoMax)
                            return;
                        autoMax = false;
                        max = value + 1;
                    }

                    // Holds the data minimum. If value is above it, min is lowered to it. A NaN
                    // data minimum keeps value.
                    double chartMax = CalcMinCalc();

                    if (chartMax != Double.NaN
                        && value > chartMax)
                        min = chartMax;
                    else
                        min = value;                

                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Indicates whether the Min property should be serialized
        /// </summary>
        public bool ShouldSerializeMin()
        {
            return !AutoMin;
        }

        /// <summary>
        /// Get or sets whether major tickmark values are calculated automatically
        /// </summary>
        [
        DefaultValue(true),
        LocalizedDescription("Get or sets whether major tickmark values are calculated automatically"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool AutoMajor
        {
            get
            {
                return autoMajor;
            }
            set
            {
                autoMajor = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Get or sets whether minor tickmark values are calculated automatically
        /// </summary>
        [
        DefaultValue(true),
        LocalizedDescription("Get or sets whether minor tickmark values are calculated automatically"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool AutoMinor
        {
            get
            {
                return autoMinor;
            }
            set
            {
                autoMinor = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the units between major tick marks
        /// </summary>
        [
        LocalizedDescription("Gets or sets the units between major tick marks"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public double UnitMajor
        {
            get
            {
                return unitMajor;
            }
            set
            {
                // Turns off auto major and pulls unitMinor down to the new major unit. Minor 2
                // with major set to 1 becomes 1.
                unitMajor = value;
                autoMajor = false;
                if (unitMinor > unitMajor)
                    unitMinor = unitMajor;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Indicates whether the UnitMajor property should be serialized
        /// </summary>
        public bool ShouldSerializeUnitMajor()
        {
            return !AutoMajor;
        }

        /// <summary>
        /// Gets or sets the units between minor tick marks
        /// </summary>
        [
        LocalizedDescription("Gets or sets the units between minor tick marks"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public double UnitMinor
        {
            get
            {
                return unitMinor;
            }
            set
            {
                // The minor unit is capped at the major unit only when the major unit is manual.
                // With auto major, UpdateScale resets unitMinor to half the major unit only if
                // auto minor is on, and this setter turns it off.
                unitMinor = value;

                autoMinor = false;
                if (!autoMajor && unitMinor > unitMajor)
                    unitMinor = unitMajor;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Indicates whether the UnitMinor property should be serialized
        /// </summary>
        public bool ShouldSerializeUnitMinor()
        {
            return !AutoMinor;
        }

        /// <summary>
        /// Gets or sets whether the axis maximum value is calculated automatically
        /// </summary>
        [
        DefaultValue(true),
        LocalizedDescription("Gets or sets whether the axis minimum value is calculated automatically"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool AutoMax
        {
            get
            {
                return autoMax;
            }
            set
            {
                // Re-enabling triggers a rescale. Disabling keeps the current max as the manual
                // value without notifying.
                if (value != autoMax)
                {
                    autoMax = value;
                    if (value) NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the axis minimum value is calculated automatically
        /// </summary>
        [
        DefaultValue(true),
        LocalizedDescription("Gets or sets whether the axis minimum value is calculated automatically"),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool AutoMin
        {
            get
            {
                return autoMin;
            }
            set
            {
                if (value != autoMin)
                {
                    autoMin = value;
                    if (value) NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotation format
        /// </summary>
        [
        LocalizedDescription("Gets or sets the annotation format"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(FormatEnum.NumericGeneral),
        System.Xml.Serialization.XmlAttribute()
        ]
        public virtual FormatEnum AnnoFormat
        {
            get { return (FormatEnum)this.basea.AnnoFormat; }
            // The format is stored in the shared formatter, then the scale is recomputed, since
            // date formats change rounding and steps. The view is refreshed when attached.
            set
            {
                this.basea.AnnoFormat = (C1.Win.C1Chart3DBase.AnnotationFormatEnum)value;
                UpdateScale();
                if (view3D != null)
                    view3D.RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets the annotation format string used with manual formats
        /// </summary>
        [
        LocalizedDescription("Gets or sets the annotation format string used with manual formats"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(""),
        System.Xml.Serialization.XmlAttribute()
        ]
        public virtual string AnnoFormatString
        {
            get { return basea.AnnoFormatString; }
            set
            {
                this.basea.AnnoFormatString = value;
                UpdateScale();
                if (view3D != null)
                    view3D.RefreshView();
            }
        }

        /// <summary>
        /// Is axis visible
        /// </summary>
        [
        LocalizedDescription("Is axis visible"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(true),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool Visible
        {
            get { return anno_visible; }
            set { anno_visible = value; NotifyChanges(); }
        }

        /// <summary>
        /// Is axis annotation rotated
        /// </summary>
        [
        LocalizedDescription("Is axis annotation rotated"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool AnnoRotated
        {
            get { return anno_rotated; }
            // Rotation changes label extent, and with it the number of labels UpdateScale fits.
            set
            {
                anno_rotated = value;
                UpdateScale();
                if (view3D != null)
                    view3D.RefreshView();
            }
        }

        /// <summary>
        /// Is axis annotation vertical
        /// </summary>
        [
        LocalizedDescription("Is axis annotation vertical"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        System.Xml.Serialization.XmlAttribute(),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        internal bool Vertical
        {
            get { return anno_rotated; }
            // Internal alias of AnnoRotated that notifies through NotifyChanges instead.
            set { anno_rotated = value; NotifyChanges(); }
        }


        /// <summary>
        /// Axis title.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [
        LocalizedDescription("Axis title."),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(""),
        System.Xml.Serialization.XmlAttribute()
        ]
        public string Text
        {
            get { return text; }
            // Only repaints; the title does not change the scale.
            set
            {
                text = value;
                if (view3D != null) view3D.RefreshView();
            }
        }

        /// <summary>
        /// Axis title.
        /// </summary>
        [
        LocalizedDescription("Axis title."),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        System.Xml.Serialization.XmlAttribute()
        ]
        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Determines position of axis annotation and text.
        /// </summary>
        [
        DefaultValue(AnnoPositionEnum.Both),
        LocalizedDescription("Determines position of axis annotation and text."),
        RefreshProperties(RefreshProperties.Repaint),
        System.Xml.Serialization.XmlAttribute()
        ]
        public AnnoPositionEnum AnnoPosition
        {
            get { return annoPos; }
            set { annoPos = value; NotifyChanges(); }
        }

        /// <summary>
        /// Inclusive on both ends; used to filter data and user labels.
        /// </summary>
        internal bool IsInRange(double val)
        {
            return val >= min && val <= max;
        }


        #region Grid
        /// <summary>
        /// Axis grid across X.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [
        LocalizedDescription("Axis grid across X."),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool GridX
        {
            get { return gridX; }
            set
            {
                // Ignored on the X axis itself, which keeps gridX false there. GridY and GridZ
                // follow the same rule.
                if (axisType != AxisTypeEnum.AxisX)
                {
                    gridX = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Axis grid across Y
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [
        LocalizedDescription("Axis grid across Y"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool GridY
        {
            get { return gridY; }
            set 
            {
                if (axisType != AxisTypeEnum.AxisY)
                {
                    gridY = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Axis grid across Z
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [
        LocalizedDescription("Axis grid across Z"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        System.Xml.Serialization.XmlAttribute()
        ]
        public bool GridZ
        {
            get { return gridZ; }
            set
            {
                if (axisType != AxisTypeEnum.AxisZ)
                {
                    gridZ = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Axis grid style
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [
        LocalizedDescription("Axis grid style"),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public Chart3DLineStyle GridStyle
        {
            // Ownership is reassigned on every read, so a style object shared or replaced
            // elsewhere reports changes to this axis.
            get
            {
                if (gridMajor != null)
                    gridMajor.SetOwner(this);
                return gridMajor;
            }

            set
            {
                gridMajor = value;
                if (gridMajor != null)
                    gridMajor.SetOwner(this);
                NotifyChanges();
            }
        }

        /// <summary>
        /// Indicates whether the GridStyle property should be serialized
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeGridStyle()
        {
            // Throws if gridMajor is null, which can only happen before Attach or after GridStyle
            // is set to null.
            return !gridMajor.IsDefault;
        }

        /// <summary>
        /// Gets axis labels collection.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeReference(typeof(Chart3DAxisLabel))]
        public Chart3DAxisLabelsCollection Labels
        {
            get
            {
                return annoLabelList;
            }
        }

        /// <summary>
        /// Gets axis value labels collection.
        /// </summary>
        [
        LocalizedDescription("Gets axis value labels collection."),
        RefreshProperties(RefreshProperties.Repaint),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Chart3DAxisLabelsCollection ValueLabels
        {
            get
            {
                return annoLabelList;
            }
        }

        /// <summary>
        /// Method of axis annotation.
        /// </summary>
        [
        LocalizedDescription("Method of axis annotation."),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(AnnotationMethodEnum.Values),
        System.Xml.Serialization.XmlAttribute(),
        TypeConverter(typeof(AnnoMethodTypeConverter))
        ]
        public AnnotationMethodEnum AnnoMethod
        {
            get { return annoMethod; }
            // DataLabels on the Z axis is silently ignored because there are no Z data labels to
            // draw.
            set
            {
                if (value == AnnotationMethodEnum.DataLabels && axisType == AxisTypeEnum.AxisZ)
                    return;
                annoMethod = value; NotifyChanges();
            }
        }

        /// <summary>
        /// Gets the axis grid.
        /// </summary>
        [
        LocalizedDescription("Gets the axis grid."),
        RefreshProperties(RefreshProperties.Repaint),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Chart3DGridLines MajorGrid
        {
            get
            {
                return majorGrid;
            }
        }
        #endregion

        #region Axis Size Calculations

        /// <summary>
        /// Estimates the length one label needs along the axis, in scaled units, and UpdateScale
        /// divides 2 by it to count labels. The default is one scaled font height. ValueLabels uses
        /// the widest in-range label. Values uses the wider of the formatted min and max plus half
        /// a font height.
        /// </summary>
        internal float GetAnnoExtent()
        {
            float offLen = view3D.AxisFont.Size * view3D.textScale;
            float halfLen = 0.5f * offLen;

            if (annoMethod == AnnotationMethodEnum.ValueLabels)
            {
                // A Graphics is created from the control for measuring and disposed right after.
                using (Graphics g = chart3D.CreateGraphics())
                {
                    foreach (Chart3DAxisLabel lb in Labels)
                    {
                        if (IsInRange(lb.AxisValue))
                        {
                            SizeF sz = view3D.MeasureScaledText(g, lb.Text, view3D.AxisFont);
                            if (sz.Width > offLen)
                                offLen = sz.Width;
                        }
                    }
                }
            }
            else if (annoMethod == AnnotationMethodEnum.Values)
            {
                using (Graphics g = chart3D.CreateGraphics())
                {
                    SizeF szm = view3D.MeasureScaledText(g, basea.getAnnoFormatString(min), view3D.AxisFont);
                    SizeF szM = view3D.MeasureScaledText(g, basea.getAnnoFormatString(max), view3D.AxisFont);
                    offLen = Math.Max(szm.Width, szM.Width) + halfLen;
                }
            }

            return offLen;
        }

        /// <summary>
        /// Rounds val to dec significant digits. For 12345.678 with dec 3: log10 is about 4.09,
        /// floored to 4, so decdif = 3 - 1 - 4 = -2 and the result is round(123.45678) times 100,
        /// which is 12300. Zero and NaN return unchanged; an infinite or NaN result returns the
        /// input.
        /// </summary>
        private static double roundOff(double val, int dec)
        {
            if (val == 0 || Double.IsNaN(val))
                return val;

            double valcop = val;

            bool neg = val < 0;
            if (val < 0)
                val = -val;

            double log1 = Math.Log10(val);
            // Magnitudes below 1 have negative logs, which are rounded toward zero with Ceiling
            // instead of Floor.
            if (log1 > 0)
                log1 = Math.Floor(log1);
            else
                log1 = Math.Ceiling(log1);

            int decdif = dec - 1 - (int)log1;

            val = Math.Round(val * Math.Pow(10, decdif)) * Math.Pow(10, -decdif);

            if (neg)
                val = -val;

            if (Double.IsInfinity(val) || Double.IsNaN(val))
                return valcop;
            return val;
        }

        /// <summary>
        /// Rounds a up to a multiple of 10^p: DecCeil(-1, 0.23) takes ceil(2.3) = 3 and multiplies
        /// by 0.1. Negative inputs mirror through DecFloor, so -0.23 gives -0.2. The product passes
        /// through roundOff to 12 significant digits.
        /// </summary>
        private static double DecCeil(int p, double a)
        {
            if (a < 0)
                return -DecFloor(p, -a);

            double pp = Math.Pow(10, p);

            return roundOff(
                Math.Ceiling(a / pp) * pp,
                12);

        }

        /// <summary>
        /// Rounds a down to a multiple of 10^p; negative inputs mirror through DecCeil, so -0.23
        /// with p -1 gives -0.3.
        /// </summary>
        private static double DecFloor(int p, double a)
        {
            if (a < 0)
                return -DecCeil(p, -a);

            double pp = Math.Pow(10, p);

            return roundOff(
                Math.Floor(a / pp) * pp,
                12);
        }

        /// <summary>
        /// Recomputes min, max, the major and minor units and the rounding digits, then pushes the
        /// range to the view. Manual values are left alone; auto values come from the first chart
        /// group's data and are widened to round numbers. Needs view3D because it reads fonts and
        /// ends with SetAxisRange.
        /// </summary>
        internal void UpdateScale()
        {
            if (chart3D == null ||
                chart3D.ChartGroups.ChartGroupsCollection.Count == 0)
                return;

            bool dateAxis = isDateAxis;

            double minMax = 1e-12;

            // A missing or NaN data minimum falls back to 0 when max is also auto, otherwise to
            // one unit below max.
            if (autoMin)
            {
                if (chart3D.ChartGroups[0].ChartData == null)
                    min = double.NaN;
                else
                    min = chart3D.ChartGroups[0].ChartData.GetMin(axisType);
                if (double.IsNaN(min))
                    if (autoMax)
                        min = 0;
                    else
                        min = max - 1;
            }

            // A missing or NaN maximum falls back to 0 when min is auto. Otherwise it becomes min
            // plus at least 1.
            if (autoMax)
            {
                if (chart3D.ChartGroups[0].ChartData == null)
                    max = double.NaN;
                else
                    max = chart3D.ChartGroups[0].ChartData.GetMax(axisType);
                if (double.IsNaN(max))
                    if (autoMin)
                        max = 0;
                    else
                        max = min + Math.Max(1, min * minMax * 2);
            }

            // A single-valued range is widened by min * 1e-12 each way; with min 0 nothing changes
            // here and the zero case is handled below.
            if (min == max)
            {
                double prec = min * minMax;

                min -= prec;
                max += prec;
            }

            // Find major unit and digits format

            double anno_prec = 0;
            string anno_format = null;

            basea.DefaultAnnoFormatString = "";

            // For a DateManual format with an empty string, a format is chosen from the range and
            // kept as the formatter's default. anno_prec is the smallest step that format can
            // show.
            if (dateAxis)
            {
                anno_format = AnnoFormatString;
                if (AnnoFormat.Equals(FormatEnum.DateManual) && anno_format.Length == 0)
                {
                    anno_format = AnnoFormatHelper.GetDateTimeFormat(max, min);
                    basea.DefaultAnnoFormatString = anno_format;
                }

                anno_prec = AnnoFormatHelper.GetPrecision(0, (C1.Win.C1Chart3DBase.AnnotationFormatEnum)AnnoFormat, anno_format);
            }

            double diff = max - min;

            // For numeric axes, auto max and min below snap outward to multiples of 10 to the
            // power -logAnno. If logAnno is -1, a max of 237 becomes 240.
            logAnno = NumericHelpers.GetOrderOfMagnitude(diff);

            // Top for axes
            if (autoMax)
            {
                // Date tops are rounded to anno_prec and pushed up one step if rounding went below
                // max; they only ever grow.
                if (dateAxis)
                {
                    double max2 = AnnoFormatHelper.Round(max, anno_prec, true);
                    if (max2 < max)
                        max2 = max2 + anno_prec;
                    if (max2 > max)
                        max = max2;
                }
                else
                {
                    // The snapped value is kept only when it is finite.
                    double max2 = DecCeil(-logAnno, max);
                    if (!Double.IsNaN(max2) && !Double.IsInfinity(max2))
                        max = max2;
                }
            }

            // Bottom for the axes
            if (autoMin)
            {
                if (dateAxis)
                {
                    double min2 = AnnoFormatHelper.Round(min, anno_prec, false);
                    if (min2 < min)
                        min = min2;
                }
                else
                    min = DecFloor(-logAnno, min);
            }

            // Min and Max can never be the same for any axis

            if (Math.Abs(max - min) < Math.Abs(min * minMax))
            {
                max = max + Math.Abs(diff) / 2;
                min = min - Math.Abs(diff) / 2;
            }
            else
                diff = max - min;

            // An all-zero axis gets the range -0.5 to 0.5 so it has length.
            if (max == 0 && min == 0)
            {
                max = 0.5;
                min = -0.5;
            }

            // Only set major if auto
            if (autoMajor)
            {
                int maxAnno = 0;

                // maxAnno is how many labels fit: 2 divided by the font height for rotated text,
                // otherwise 2 divided by GetAnnoExtent. An extent of 0.25 allows 8.
                if (anno_rotated)
                    maxAnno = NumericHelpers.FloatToInt(2f / (view3D.AxisFont.Size * view3D.textScale));
                else
                    maxAnno = NumericHelpers.FloatToInt(2f / GetAnnoExtent());

                if (maxAnno > 0)
                {
                    // diff becomes the range per label. Numeric steps take a nice step for twice
                    // that and fall back to smaller candidates while the step is still below diff.
                    // Date steps are at least anno_prec.
                    diff = diff / maxAnno;

                    logDiff = Math.Abs(NumericHelpers.GetOrderOfMagnitude(diff));

                    if (logDiff < 0) logDiff = 0;
                    if (logDiff > 14) logDiff = 14;

                    if (dateAxis)
                    {
                        if (diff < anno_prec)
                        {
                            unitMajor = anno_prec;
                        }
                        else
                        {
                            unitMajor = AnnoFormatHelper.GetPrecision(diff, (C1.Win.C1Chart3DBase.AnnotationFormatEnum)AnnoFormat, anno_format);
                        }
                    }
                    else
                    {
                        unitMajor = NumericHelpers.GetNiceStep(2 * diff, -logAnno, true);
                        if (unitMajor < diff)
                            unitMajor = NumericHelpers.GetNiceStep(diff, -logAnno + 1, false);

                        if (unitMajor < diff)
                            unitMajor = NumericHelpers.GetNiceNumber(diff);
                    }

                }
                else
                    unitMajor = max - min;
            }

            // An auto minor unit is always half the major unit, auto or manual.
            if (autoMinor)
                unitMinor = unitMajor * 0.5;

            // The view receives the start and the length of the range, not min and max.
            view3D.SetAxisRange(axisType, min, max - min);
        }

        /// <summary>
        /// Space needed beside the axis: title height plus label extent (width when rotated), times
        /// 1.3, plus titleMargin. Width is at least 2.
        /// </summary>
        internal SizeF GetTotalSize(Graphics g)
        {
            SizeF axis = CalcMarkSize(g);
            SizeF lText = view3D.MeasureScaledText(g, Text, view3D.AxisTitleFont);
            if (anno_rotated)
                lText.Height = 1.3f * (lText.Height + axis.Width) + titleMargin;
            else
                lText.Height = 1.3f * (lText.Height + axis.Height) + titleMargin;

            lText.Width = Math.Max(lText.Width, 2);

            return lText;
        }

        /// <summary>
        /// Largest width and height of the labels the current method would draw, using the same
        /// filters as DrawAnnotations. It returns an empty size when nothing qualifies.
        /// </summary>
        private SizeF CalcMarkSize(Graphics g)
        {
            SizeF markSize = SizeF.Empty;
            SizeF sz = SizeF.Empty;

            //
            // The various ways to calculate axis annotation width
            //

            switch (annoMethod)
            {
                case AnnotationMethodEnum.Values:
                    // n1 is the last and n2 the first multiple of unitMajor inside the range; with
                    // min -1, max 1 and unit 0.5 they are 1 and -1. Each is measured with "0," in
                    // front of its text.
                    double n1 = unitMajor * Math.Floor(max / unitMajor);
                    double n2 = unitMajor * Math.Ceiling(min / unitMajor);

                    markSize = view3D.MeasureScaledText(g, "0," + basea.getAnnoFormatString(n1), view3D.AxisFont);
                    SizeF msM1 = view3D.MeasureScaledText(g, "0," + basea.getAnnoFormatString(n2), view3D.AxisFont);

                    if (msM1.Width > markSize.Width)
                        markSize.Width = msM1.Width;
                    if (msM1.Height > markSize.Height)
                        markSize.Height = msM1.Height;
                    break;
                case AnnotationMethodEnum.ValueLabels:
                    foreach (Chart3DAxisLabel lb in Labels)
                    {
                        if (IsInRange(lb.AxisValue))
                        {
                            sz = view3D.MeasureScaledText(g, lb.Text, view3D.AxisFont);
                            if (sz.Width > markSize.Width)
                                markSize.Width = sz.Width;
                            if (sz.Height > markSize.Height)
                                markSize.Height = sz.Height;
                        }
                    }
                    break;
                // Same grid-only, row-for-Y and column-for-X rules as the DataLabels drawing path.
                case AnnotationMethodEnum.DataLabels:
                    Chart3DData chartData = chart3D.ChartGroups[0].ChartData;

                    Chart3DDataSetGrid grid = null;
                    if (chartData.Set is Chart3DDataSetGrid)
                        grid = (Chart3DDataSetGrid)chartData.Set;

                    if (grid != null)
                    {
                        if (axisType == AxisTypeEnum.AxisY)
                        {
                            foreach (Chart3DDataLabel yTxt in chart3D.ChartGroups.RowLabels)
                            {
                                double v = grid.GetRowValueInternal(yTxt.Index);

                                if (IsInRange(v) && (!yTxt.Text.Equals(String.Empty)))
                                {
                                    sz = view3D.MeasureScaledText(g, yTxt.Text, view3D.AxisFont);
                                    if (sz.Width > markSize.Width)
                                        markSize.Width = sz.Width;

                                    if (sz.Height > markSize.Height)
                                        markSize.Height = sz.Height;
                                }
                            }
                        }
                        else if (axisType == AxisTypeEnum.AxisX)
                        {
                            foreach (Chart3DDataLabel xTxt in chart3D.ChartGroups.ColumnLabels)
                            {
                                double v = grid.GetColumnValueInternal(xTxt.Index);
                                if (IsInRange(v) && (!xTxt.Text.Equals(String.Empty)))
                                {
                                    sz = view3D.MeasureScaledText(g, xTxt.Text, view3D.AxisFont);
                                    if (sz.Width > markSize.Width)
                                        markSize.Width = sz.Width;

                                    if (sz.Height > markSize.Height)
                                        markSize.Height = sz.Height;
                                }
                            }
                        }
                    }
                    break;
            }
            return markSize;
        }

        #endregion

        #region NotifyChanges()
        /// <summary>
        /// Updates the axis scaling and repaints the chart area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void NotifyChanges()
        {
            // Before Attach there is no area, so changes are only stored; the next Attach runs
            // UpdateScale itself.
            if (area3D != null)
            {
                UpdateScale();
                area3D.Invalidate();
            }
        }
        #endregion

        #region HasDefaultSettings

        /// <summary>
        /// True only when every setting is at its default and no labels or title exist. It reads
        /// gridMajor, so it requires a prior Attach.
        /// </summary>
        internal bool HasDefaultSettings()
        {
            return autoMajor && autoMin && autoMax
                && autoMinor
                && anno_visible
                && !gridX && !gridY && !gridZ
                && !anno_rotated
                && annoLabelList.Count == 0
                && text.Length == 0
                && gridMajor.IsDefault
                && annoMethod == AnnotationMethodEnum.Values
                && annoPos == AnnoPositionEnum.Both
                && basea.AnnoFormat == C1.Win.C1Chart3DBase.AnnotationFormatEnum.NumericGeneral
                && basea.AnnoFormatString.Length == 0
                && basea.AnnotationRotation == 0;
        }
        #endregion
    }
}
