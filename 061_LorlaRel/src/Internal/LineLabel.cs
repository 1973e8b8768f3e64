/*
 * Places one text label along one part of a line shape and draws it rotated to follow the line.
 * Draw turns the part's vertices into screen pixels, measures the text with an HTML label, then
 * searches from about a quarter of the spare length onward for a nearly straight stretch long
 * enough to hold the text. That stretch is moved off the line, trimmed to the label width and
 * converted to four map corners. When the allocator is on, those corners are reserved in the
 * viewer's label registry before drawing. The geometry helpers read the screenPoints/screenCount
 * buffer, so PrepareScreenPoints must run before them.
 */
using System;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

using System.Drawing;

using RTLDefault = LorlaRel.RTL.__Global;

namespace Internal
{
	internal class LineLabel
	{
		private DRAROVEL_ShapeArc arc;
		private IGIS_Viewer viewer;
		private DRAROVEL_RendererAbstract renderer;
		private DRAROVEL_LayerVector layer;
		/// <summary>
		/// When true, text already registered for another label can block this one unless the arc's
		/// parameters allow duplicates.
		/// </summary>
		private bool testDuplicates;
		/// <summary>
		/// When true, Draw records the label's screen frame in framePoints, which the Points
		/// property returns.
		/// </summary>
		private bool keepFrame;
		private Point[] framePoints;
		private int partIndex;
		/// <summary>
		/// Number of valid entries in screenPoints. The array can be longer because it is reused
		/// between calls.
		/// </summary>
		private int screenCount;
		private Point[] screenPoints;
		private string labelText;
		/// <summary>
		/// Half of the drawn line width in pixels, outlines included. Side-placed labels are pushed
		/// at least this far so they clear the stroke.
		/// </summary>
		private int halfLineWidth;
		private DRAROVEL_ParamsSectionVector paramsSection;

		/// <summary>
		/// Returns the rounded Euclidean distance between two pixels. For example, (0,0) and (3,4)
		/// give 5.
		/// </summary>
		internal int Distance(Point a, Point b) 
		{
			double ax = a.X;
			double ay = a.Y;
			double bx = b.X;
			double by = b.Y;
			int result;
			if (ax == bx && ay == by) {
				result = 0 ;
			}
			else {
				result = (int)RTLDefault.RoundS(RTLDefault.Sqrt(RTLDefault.Sqr(ax - bx) + RTLDefault.Sqr(ay - by))) ;
			}
			return result;
		}

		/// <summary>
		/// Returns the point `distance` pixels from a toward b. The result can lie beyond b, or
		/// behind a when distance is negative. For example, a=(0,0), b=(3,4), distance 10 gives cos
		/// 0.6 and sin 0.8, so the result is (6,8).
		/// </summary>
		internal Point PointAlong(Point a, Point b, int distance)
		{
			double cosX, sinY, length;
			Point delta = new Point();
			double ax, ay, bx, by;
			Point result = default(Point);
			// A zero-length direction would divide by zero below, so a is returned unchanged.
			if (a.X == b.X && a.Y == b.Y)
			{
				result = a ;
				return result;
			}
			ax = a.X;
			ay = a.Y;
			bx = b.X;
			by = b.Y;
			length = RTLDefault.Sqrt(RTLDefault.Sqr(ax - bx) + RTLDefault.Sqr(ay - by)) ;
			cosX = RTLDefault.Abs(ax - bx) / length;
			sinY = RTLDefault.Abs(ay - by) / length;
			delta.X = (int)RTLDefault.RoundS(cosX * distance) ;
			delta.Y = (int)RTLDefault.RoundS(sinY * distance) ;
			if (b.X < a.X)
			{
				result.X = a.X - delta.X ;
			}
			else {
				result.X = a.X + delta.X ;
			}
			if (b.Y < a.Y)
			{
				result.Y = a.Y - delta.Y ;
			}
			else {
				result.Y = a.Y + delta.Y ;
			}
			return result;
		}

		/// <summary>
		/// Returns the signed perpendicular distance from c to segment ab, but only if c projects
		/// onto the segment. Otherwise it returns the fixed value 16777215. For example, a=(0,0),
		/// b=(10,0), c=(5,3) gives along 0.5 and across -0.3, so the result is -(-0.3·10) = 3.
		/// </summary>
		internal int SegmentDistance(Point a, Point b, Point c) {
			double across, along, length, lengthSqr, ax, ay, bx, by;
			int result;
			if (a.X == b.X && a.Y == b.Y)
			{
				result = (int)RTLDefault.RoundS(Distance(a, c)) ;
			}
			else {
				ax = a.X;
				ay = a.Y;
				bx = b.X;
				by = b.Y;
				lengthSqr = RTLDefault.Sqr(bx - ax) + RTLDefault.Sqr(by - ay) ;
				length = RTLDefault.Sqrt(lengthSqr) ;
				// Projection parameter of c on ab: 0 at a and 1 at b.
				along = ((ay - c.Y) * (ay - by) - (ax - c.X) * (bx - ax)) / lengthSqr ;
				// Cross product divided by the squared length. Multiplying by length below turns
				// it into a pixel distance.
				across = ((ay - c.Y) * (bx - ax) - (ax - c.X) * (by - ay)) / lengthSqr ;
				if (along >= 0 && along <= 1)
				{
					result = (int)-RTLDefault.RoundS(across * length) ;
				}
				else {
					result = 16777215;
				}
			}
			return result;
		}

		/// <summary>
		/// Sum of the rounded lengths of the screen path. It is 0 when fewer than two points were
		/// kept.
		/// </summary>
		internal int TotalLength() {
			int total = 0;
			for (int index = 0; index <= screenCount - 2; index++)
			{
				total = total + Distance(screenPoints[index], screenPoints[index + 1]) ;
			}
			return total;
		}

		/// <summary>
		/// Returns the index of the segment that contains the position `length` along the path, or
		/// -1 when length reaches or passes the total. For example, with spans 10 and 20, length 15
		/// gives segment 1.
		/// </summary>
		internal int SegmentAtLength(int length)
		{
			int travelled, span;
			Point first, second;
			int result = -1;
			travelled = 0;
			for (int index = 0; index <= screenCount - 2; index++)
			{
				first = screenPoints[index] ;
				second = screenPoints[index + 1] ;
				span = Distance(first, second) ;
				if (travelled + span > length)
				{
					result = index ;
					return result;
				}
				travelled = travelled + span ;
			}
			return result;
		}

		/// <summary>
		/// Starting at vertex `start`, walks forward until the straight chord from that vertex
		/// reaches minLength. It returns -1 if the walked path exceeds maxTravel first or the
		/// vertices run out. On success it returns the largest absolute offset of the covered
		/// vertices from the chord and writes the chord ends into first and last. On failure, first
		/// and last are left unchanged.
		/// </summary>
		internal int FindStraightRun(int start, int minLength, int maxTravel, ref Point first, ref Point last)
		{
			int index, span, offset;
			Point origin, current, previous;
			int endIndex, travelled;
			current = new Point() ;
			int result = -1;
			travelled = 0;
			endIndex = -1;
			origin = screenPoints[start];
			previous = origin;
			for (index = start + 1; index <= screenCount - 1; index++)
			{
				current = screenPoints[index] ;
				span = Distance(origin, current) ;
				if (span >= minLength)
				{
					endIndex = index ;
					result = 0 ;
					break;
				}
				travelled = travelled + Distance(previous, current) ;
				if (travelled > maxTravel)
				{
					return result;
				}
				previous = current ;
			}
			if (result < 0)
			{
				return result;
			}
			// The chord ends lie on the chord, so they add 0. Only the vertices between them can
			// raise maxOffset.
			int maxOffset = 0;
			for (index = start; index <= endIndex; index++)
			{
				previous = screenPoints[index] ;
				offset = RTLDefault.Abs(SegmentDistance(origin, current, previous)) ;
				if (offset > maxOffset)
				{
					maxOffset = offset ;
				}
			}
			result = maxOffset;
			first = origin;
			last = current;
			return result;
		}

		/// <summary>
		/// Moves both endpoints by the same rounded shift. The segment keeps its direction and
		/// length, and the sign of distance chooses the side. The shift is built from sin and cos
		/// of one angle, so its size is about |distance|.
		/// </summary>
		internal void OffsetSegment(ref Point a, ref Point b, int distance)
		{
			double angle;
			Point shift = new Point() ;
			double sin, cos;
			sin = 0;
			cos = 0;
			angle = RTLDefault.ArcTan2(a.X - b.X, a.Y - b.Y);
			RTLDefault.SinCos(angle, ref sin, ref cos);
			shift.X = (int)RTLDefault.RoundS(cos * distance) ;
			shift.Y = (int)RTLDefault.RoundS(-sin * distance) ;
			a.Y = a.Y - shift.Y ;
			b.Y = b.Y - shift.Y ;
			a.X = a.X - shift.X ;
			b.X = b.X - shift.X ;
		}

		/// <summary>
		/// Maps the part's vertices to screen pixels and adds the label offset from the shape's
		/// parameters. It keeps only vertices at least 5 pixels from the last kept one, so tiny
		/// zigzags do not break up straight runs.
		/// </summary>
		internal void PrepareScreenPoints()
		{
			Point last, current;
			Point offset = RTLDefault.Point(Shape.Params.Labels.OffsetX, Shape.Params.Labels.OffsetY);
			IGIS_Viewer view = Viewer;
			if (Shape.GetPartSize(partIndex) > 0)
			{
				last = view.MapToScreen(Shape.GetPoint(partIndex, 0)) ;
				last.X = last.X + offset.X ;
				last.Y = last.Y + offset.Y ;
				current = last;
				screenCount = 1;
				int partSize = Shape.GetPartSize(partIndex);
				int capacity;
				if (screenPoints != null)
				{
					capacity = screenPoints.Length;
				}
				else {
					capacity = 0;
				}
				// The buffer only grows, and only when it cannot already hold every vertex of the
				// part.
				if (partSize > capacity - 1)
				{
					Array.Resize<Point>(ref screenPoints, Shape.GetPartSize(partIndex)) ;
				}
				screenPoints[0] = last ;
				int lastIndex = Shape.GetPartSize(partIndex) - 1;
				for (int index = 1; index <= lastIndex; index++)
				{
					current = view.MapToScreen(Shape.GetPoint(partIndex, index)) ;
					current.X = current.X + offset.X ;
					current.Y = current.Y + offset.Y ;
					if (Distance(last, current) >= 5)
					{
						last = current ;
						screenPoints[screenCount] = last ;
						screenCount++ ;
					}
				}
				if (Distance(last, current) > 5)
				{
					screenPoints[screenCount] = current ;
				}
			}
		}

		/// <summary>
		/// Geometry comes from `shape`, while label and line styling come from `styleShape`. The
		/// layer, viewer and renderer are all taken from the shape's layer.
		/// </summary>
		public LineLabel(DRAROVEL_ShapeArc styleShape, DRAROVEL_ShapeArc shape, int part, string text, bool checkDuplicates, bool storeFrame)
		{
			{ avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); cc6.VTki(); }
			arc = shape;
			layer = Shape.Layer;
			viewer = layer.Viewer.Ref;
			renderer = (layer.Renderer as DRAROVEL_RendererAbstract) ;
			testDuplicates = checkDuplicates;
			keepFrame = storeFrame;
			Array.Resize<Point>(ref framePoints, 0) ;
			partIndex = part;
			labelText = text;
			paramsSection = styleShape.Params;
			DRAROVEL_ParamsLine lineParams = paramsSection.Line;
			// Line width plus an outline on each side, converted to pixels and halved by integer
			// division. If TwipsToPixels gives 5, the result is 2.
			halfLineWidth = styleShape.Viewer.Ref.TwipsToPixels(lineParams.Width + 2 * lineParams.OutlineWidth) / 2 ;
		}

		/// <summary>
		/// Returns true only when the label was actually drawn. Empty shapes, empty text,
		/// unmeasurable text and every failed placement return false.
		/// </summary>
		public bool Draw()
		{
			LabelState state = default(LabelState);
			state.Owner = this;
			bool result = false;

			if (Shape.IsEmpty) return result;
			if (RTLDefault.IsStringEmpty(labelText)) return result;
			PrepareScreenPoints();
			DRAROVEL_ParamsLabel labelParams = paramsSection.Labels;
			renderer.CanvasFont.Name = labelParams.FontName;
			renderer.CanvasFont.Size = renderer.Viewer.TwipsToPoints(labelParams.FontSize);
			renderer.CanvasFont.Style = labelParams.FontStyle;
			renderer.CanvasFont.Color = labelParams.FontColor;
			// The 1000 by 1000 box is only a measuring frame. The real width and height are read
			// from BoundingBox below.
			DRAROVEL_HtmlLabel htmlLabel = new DRAROVEL_HtmlLabel(renderer, labelText, DRAROVEL_LabelAlignment.Center, 1000, 1000);
			bool drawn = false;
			try {
				Rectangle bounds = RTLDefault.Rect(0, 0, 1000, 1000);
				Point extent = new Point();
				Rectangle box = htmlLabel.BoundingBox ;
				extent.X = box.Right ;
				box = htmlLabel.BoundingBox ;
				extent.Y = box.Bottom ;
				if (extent.X - bounds.Left <= 0 || extent.Y - bounds.Top <= 0)
				{
					return result;
				}
				bounds = RTLDefault.Rect(0, 0, extent.X, extent.Y);
				int labelWidth = bounds.Right;
				int labelHeight = bounds.Bottom;
				int totalLength = TotalLength();
				// Starts the search about a quarter of the way into the spare length. For example,
				// total 400 and width 100 give 2·(300/2)/4 = 75.
				int startLength = 2 * ((totalLength - labelWidth) / 2) / 4;
				if (startLength < 0)
				{
					startLength = 0;
				}
				int maxTravel = totalLength - startLength;
				if (maxTravel > totalLength)
				{
					maxTravel = totalLength;
				}
				int segment = SegmentAtLength(startLength);
				if (segment < 0)
				{
					return result;
				}
				int requiredLength = labelWidth;
				while (true)
				{
					// A failed search does not advance segment, so only requiredLength changes
					// between retries.
					int deviation = FindStraightRun(segment, requiredLength, maxTravel, ref state.PointA, ref state.PointB);
					if (deviation < 0)
					{
						if ((Shape.Params.Labels.Position & DRAROVEL_LabelPosition.Flow) == 0)
						{
							return result;
						}
						// With Flow positioning the required straight length shrinks one pixel
						// per failure, down to 2.
						requiredLength--;
						if (requiredLength > 1)
						{
							continue;
						}
						return result;
					}
					// After a successful run the next attempt starts one vertex later. The loop
					// ends because a run cannot start at the last vertex.
					segment = segment + 1;
					// Runs that bend more than a third of the text height are rejected as too
					// curved.
					if (deviation > labelHeight / 3)
					{
						continue;
					}
					// The MiddleCenter bit centres the text over the line. Otherwise the text is
					// moved clear of the bend and the stroke.
					if ((DRAROVEL_LabelPosition.MiddleCenter & Shape.Params.Labels.Position) != 0) {
						OffsetSegment(ref state.PointA, ref state.PointB, -labelHeight / 2);
					}
					else {
						OffsetSegment(ref state.PointA, ref state.PointB, deviation + halfLineWidth);
					}
					double angle = RTLDefault.ArcTan2(state.PointA.X - state.PointB.X, state.PointA.Y - state.PointB.Y);
					// When the sine is non-negative the chord ends are swapped. This flag also
					// selects which side becomes the top edge and which corner is the drawing
					// origin.
					bool reversed = RTLDefault.Sin(angle) >= 0 ;
					if (reversed)
					{
						Point swap = state.PointA;
						state.PointA = state.PointB;
						state.PointB = swap;
					}
					// Centres the text on the chord. For example, a chord of 140 and width 100
					// give a margin of 20. A negative margin, possible after Flow shrinking, moves
					// A away from B.
					int margin = (Distance(state.PointA, state.PointB) - labelWidth) / 2 ;
					state.PointA = PointAlong(state.PointA, state.PointB, margin) ;
					// This uses the already moved PointA, so B ends exactly labelWidth further
					// along the same direction.
					state.PointB = PointAlong(state.PointA, state.PointB, labelWidth) ;
					Point topA = state.PointA ;
					Point topB = state.PointB ;
					if (reversed)
					{
						OffsetSegment(ref topA, ref topB, -labelHeight);
					}
					else {
						OffsetSegment(ref topA, ref topB, labelHeight);
					}
					DRAROVEL_Point mapA = Viewer.ScreenToMap(state.PointA);
					DRAROVEL_Point mapB = Viewer.ScreenToMap(state.PointB);
					DRAROVEL_Point mapTopA = Viewer.ScreenToMap(topA);
					DRAROVEL_Point mapTopB = Viewer.ScreenToMap(topB);
					if (labelParams.Allocator)
					{
						// The text-duplicate check runs only when this layer and arc have no label
						// registered yet.
						if (testDuplicates && !Viewer.LabelsReg.IsAny(LayerHash(ref state), arc.Uid)) {
							if (!arc.Params.Labels.Duplicates && Viewer.LabelsReg.IsDuplicated(labelText)) {
								return result;
							}
						}
						// If the four corners collide with an existing reservation, the loop tries
						// the next vertex instead of giving up.
						if (!renderer.Viewer.LabelsReg.AllocateEx(mapA, mapB, mapTopA, mapTopB, LayerHash(ref state), arc.Uid, 1.5 / Viewer.Zoom)) {
							continue;
						}
					}
					if (!arc.Params.Labels.Duplicates)
					{
						viewer.LabelsReg.AddDuplicated(labelText);
					}
					drawn = true;
					Point origin;
					if (!reversed)
					{
						origin = topA;
					}
					else {
						origin = state.PointA;
					}
					// Frame in screen pixels from the chosen origin. With a rotation it is
					// replaced by a box at (0,0) in the rotated canvas.
					bounds = RTLDefault.Rect(origin.X, origin.Y, origin.X + labelWidth, origin.Y + labelHeight);
					angle = LabelAngle(ref state);
					if (angle != 0)
					{
						renderer.CanvasSetTransformation(angle, bounds.Left, bounds.Top);
					}
					try {
						Rectangle drawRect;
						if (angle != 0)
						{
							drawRect = RTLDefault.Rect(0, 0, bounds.Right - bounds.Left, bounds.Bottom - bounds.Top);
						}
						else {
							drawRect = bounds;
						}
						// The background box extends 2 pixels left and above, 4 to the right and 2
						// below the text area.
						Rectangle backRect = new Rectangle(drawRect.Left - 2, drawRect.Top - 2, drawRect.Width + 6, drawRect.Height + 4);
						renderer.CanvasBrush.Style = labelParams.Pattern;
						renderer.CanvasBrush.Color = labelParams.Color;
						renderer.CanvasPen.Style = labelParams.OutlineStyle;
						renderer.CanvasPen.Width = Viewer.TwipsToPixels(labelParams.OutlineWidth);
						renderer.CanvasPen.Color = labelParams.OutlineColor;
						renderer.CanvasDrawRectangle(backRect);
						if (keepFrame)
						{
							// The frame is a closed five-point ring whose first and last points
							// are equal, listed from the top edge when not reversed.
							Array.Resize<Point>(ref framePoints, 5);
							if (reversed)
							{
								framePoints[0] = state.PointA ;
								framePoints[1] = state.PointB ;
								framePoints[2] = topB ;
								framePoints[3] = topA ;
								framePoints[4] = state.PointA ;
							}
							else {
								framePoints[0] = topA ;
								framePoints[1] = topB ;
								framePoints[2] = state.PointB ;
								framePoints[3] = state.PointA ;
								framePoints[4] = topA ;
							}
						}
						// Clear background, no bitmap and a different text colour: the text gets
						// an edge in labelParams.Color whose thickness value is at least 1 and
						// scaled by PPI/96. Otherwise 0 and black are passed.
						if (labelParams.Pattern == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear && DRAROVEL_Bitmap.IsNilOrEmpty(labelParams.Bitmap) && labelParams.FontColor.ARGB != labelParams.Color.ARGB) {
							htmlLabel.Draw(drawRect, 0, RTLDefault.Point(0, 0), RTLDefault.Max(1, renderer.PPI / 96), labelParams.Color);
						}
						else {
							htmlLabel.Draw(drawRect, 0, RTLDefault.Point(0, 0), 0, DRAROVEL_Color.Black);
						}
					}
					finally {
						if (angle != 0)
						{
							// Always undone, even if drawing throws, so later canvas drawing is
							// not rotated.
							renderer.CanvasClearTransformation();
						}
					}
					break;
				}
			}
			finally {
				// The returns inside the try block already took the value false before this runs.
				// Only the normal exit after the loop returns drawn.
				result = drawn;
			}
			return result;
		}

		public DRAROVEL_ShapeArc Shape
		{
			get { return arc; }
		}

		public IGIS_Viewer Viewer
		{
			get { return viewer; }
		}

		public DRAROVEL_LayerVector Layer
		{
			get { return layer; }
		}

		public Point[] Points
		{
			get { return framePoints; }
		}

		/// <summary>
		/// Uses the parent layer's hash when there is one, so sublayers share one registry key.
		/// </summary>
		internal static int LayerHash(ref LabelState state)
		{
			int result;
			if (state.Owner.Layer.ParentLayer != null)
			{
				result = state.Owner.Layer.ParentLayer.GetHashCode();
			}
			else {
				result = state.Owner.Layer.GetHashCode();
			}
			return result;
		}

		/// <summary>
		/// Rotation for the text, computed from the final chord. A result of exactly 0 skips the
		/// canvas transformation.
		/// </summary>
		internal static double LabelAngle(ref LabelState state) {
			double result = -RTLDefault.ArcTan2(state.PointA.Y - state.PointB.Y, state.PointB.X - state.PointA.X);
			return result;
		}

		/// <summary>
		/// Carries the owner and the working chord ends so the static helpers can read them by
		/// reference.
		/// </summary>
		internal struct LabelState {
			public LineLabel Owner;
			public Point PointA;
			public Point PointB;
		}
	}
}
