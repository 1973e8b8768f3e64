namespace Internal {
	internal struct TVector3 {
		#region internal
			internal double X;
			internal double Y;
			internal double Z;

		#endregion internal

		#region public
			/// <summary>
			/// Initializes a new instance of the <see cref="TVector3"/> struct.
			/// </summary>
			/// <param name="a">The x coordinate.</param>
			/// <param name="b">The y coordinate.</param>
			/// <param name="c">The z coordinate.</param>
			public TVector3(double a, double b, double c) {
				X = a;
				Y = b;
				Z = c;
			}
			/// <summary>
			/// Returns a magnitude
			/// </summary>
			/// <returns>magnitude</returns>
			public double Magnitude() {
				double retobj;
				retobj = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Power(X,2) + LorlaRel.RTL.__Global.Power(Y,2)
                                                    + LorlaRel.RTL.__Global.Power(Z,2));
				return retobj;
			}
		#endregion public
		#region operators

			#region +

				/// <summary>
				/// Plus overload operator.
				/// </summary>
				/// <param name="a">left operand</param>
				/// <param name="b">right operand</param>
				/// <returns></returns>
				public static TVector3 operator+(TVector3 a, TVector3 b) {
					double nX, nY, nZ;
					nX = a.X + b.X;
					nY = a.Y + b.Y;
					nZ = a.Z + b.Z;
					var obj = new TVector3(nX,nY,nZ);
					return obj;
				}
			#endregion +

			#region -

				/// <summary>
				/// Minus overload operator.
				/// </summary>
				/// <param name="a">left operand</param>
				/// <param name="b">right operand</param>
				/// <returns></returns>
				public static TVector3 operator-(TVector3 a, TVector3 b) {
					double nX, nY, nZ;
					nX = a.X - b.X;
					nY = a.Y - b.Y;
					nZ = a.Z - b.Z;
					var obj = new TVector3(nX,nY,nZ);
					return obj;
				}
			#endregion -

			#region *

				/// <summary>
				/// Cross product overload operator.
				/// </summary>
				/// <param name="a">left operand</param>
				/// <param name="b">right operand</param>
				/// <returns></returns>
				public static TVector3 operator*(TVector3 a, TVector3 b) {
					double nX, nY, nZ;
					nX = (a.Y * b.Z) - (a.Z * b.Y);
					nY = (a.Z * b.X) - (a.X * b.Z);
					nZ = (a.X * b.Y) - (a.Y * b.X);
					var obj = new TVector3(nX,nY,nZ);
					return obj;
				}
			#endregion *
		#endregion operators
	} // TVector3

	/// <summary>
	/// A single measured word with its own copy of the font, or a marker for a line break or an
	/// underline.
	/// </summary>
	internal class TTextWord : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		#region internal
			internal LorlaRel.RENNORIX.DRAROVEL_RendererAbstract parent;
			internal LorlaRel.RENNORIX.DRAROVEL_Font fnt;
			internal string wordUni;
			internal System.Drawing.Point PointXY;
			internal int EmSize;
			internal char ModifiedState;
			internal int CharHeight;
			internal int Baseline;
			internal bool isLineStyle;
			internal bool isHalo;
			internal bool isSpace;
			internal int UnicodeNumericType;


		#endregion internal
		#region protected

		    protected internal override void doDestroy()
		    {
			    // The font is a private copy made in the constructor, so freeing it here does not
			    // touch the renderer's canvas font.
			    System.Object oTemp500 = fnt; LorlaRel.RTL.__Global.FreeObject( ref oTemp500 ); fnt = (LorlaRel.RENNORIX.DRAROVEL_Font)oTemp500;
		        base.doDestroy();
		    }
		#endregion protected

		#region public

			/// <summary>
			/// Initializes a new instance of the <see cref="TTextWord"/> class.
			/// </summary>
			/// <param name="sRenderer">The renderer.</param>
			/// <param name="sWord">The word.</param>
			public TTextWord(LorlaRel.RENNORIX.DRAROVEL_RendererAbstract sRenderer, string sWord) {
				UnicodeNumericType = 0;
				parent = sRenderer;
				fnt = new LorlaRel.RENNORIX.DRAROVEL_Font();
				fnt.Assign(parent.CanvasFont);
				ModifiedState = ' ';
				Baseline = 0;
				// A carriage return becomes an empty word with zero width and the height of one
				// "A", so an empty line still takes vertical space.
				if (sWord == new string('\r', 1)) {
					wordUni = "";
					PointXY.X = 0;
					CharHeight = System.Convert.ToInt32(parent.CanvasTextExtent(new string('A', 1)).Y);
					PointXY.Y = CharHeight;
					isSpace = true;
					return;
				}
				else if (sWord == new string('\x0001', 1)) {
					wordUni = "";
					PointXY.X = 0;
					PointXY.Y = 3;
					Baseline = 0;
					CharHeight = 3;
					isLineStyle = true;
					return;
				}
				else if (sWord == new string('\x0002', 1))
					wordUni = new string(' ', 1);
				else
					wordUni = sWord;
				isLineStyle = false;
				isSpace = false;
				isHalo = false;
				PointXY = parent.CanvasTextExtent(wordUni);
				CharHeight = System.Convert.ToInt32(PointXY.Y);
				Baseline = LorlaRel.RTL.__Global.RoundS(parent.CanvasTextBaseline(wordUni));
				if (sWord == new string(' ', 1))
					isHalo = true;
				else
					isHalo = false;
				EmSize = parent.CanvasTextEm(1d);

				// Only the first character decides the direction class; an empty word keeps type
				// 0.
				if (!string.IsNullOrEmpty(wordUni))
					UnicodeNumericType = LorlaRel.RENNORIX.__Global.GetTextDirection(wordUni[0]);
			}
		#endregion public
	} // TTextWord

	/// <summary>
	/// One laid-out line of words, together with its accumulated width, baseline and height used to
	/// place each word.
	/// </summary>
	internal class TTextSegment : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		#region internal
			internal int CharWidth;
			internal int LastSpaceSize;
			internal int tToFill;
			internal int FillHeigth;
			internal int FillWidth;
			internal int FillMaxHeigth;
			internal int wAlign;
			internal LorlaRel.RTL.TObjectList<object> pSegment;
			internal bool wasLastHalo;
			internal int line;

		#endregion internal

		#region protected

		    protected internal override void doDestroy()
		    {
			    System.Object oTemp500 = pSegment; LorlaRel.RTL.__Global.FreeObject( ref oTemp500 ); pSegment = (LorlaRel.RTL.TObjectList<object>)oTemp500;
		        base.doDestroy();
		    }

		#endregion protected

		#region public

			/// <summary>
			/// Initializes a new instance of the <see cref="TTextSegment"/> class.
			/// </summary>
			public TTextSegment() {
				// The list is created with false, and the segment frees only the list, so freeing
				// the words stays the caller's job.
				pSegment = new LorlaRel.RTL.TObjectList<object>(false);
				wAlign = 0;
				wasLastHalo = false;
				line = 0;
			}
			/// <summary>
			/// Determines whether the segment holds no words.
			/// </summary>
			/// <returns>
			///   <c>true</c> if the segment is empty; otherwise, <c>false</c>.
			/// </returns>
			internal bool IsNull() {
				var retobj = pSegment.Count == 0;
				return retobj;
			}/// <summary>
			/// Adds the specified word to the segment.
			/// </summary>
			/// <param name="oSource">The word.</param>
			public void AddWord(TTextWord oSource) {
				// A single space adds to CharWidth but not to tToFill, so tToFill ends at the
				// right edge of the last non-space word and trailing spaces are ignored.
				if (oSource.wordUni != new string(' ', 1))
					tToFill = CharWidth + System.Convert.ToInt32(oSource.PointXY.X);
				CharWidth += System.Convert.ToInt32(oSource.PointXY.X);
				wasLastHalo = oSource.isHalo;

				// Type 1 words are appended and move the insertion point to their own index, so
				// any later type 0 or 2 words that follow a non-1, non-0 word are inserted before
				// them; this keeps runs of opposite direction in reading order.
				if (oSource.UnicodeNumericType == 1) {
					pSegment.Add(    oSource);
					wAlign = pSegment.Count-1;
				}
				else if (oSource.UnicodeNumericType == 0) {
					if (pSegment.Count == 0) {
						pSegment.Add(   oSource);
						wAlign = pSegment.Count-1;
					}
					else if ((pSegment.Last() as TTextWord).UnicodeNumericType == 1 ||
						(pSegment.Last() as TTextWord).UnicodeNumericType == 0) {
						pSegment.Add(   oSource);
						// After a type 0 word that follows type 1 or 0, the insertion point moves
						// one past the end, so it always points just after the last word placed in
						// sequence.
						wAlign = pSegment.Count;
					}
					else
						pSegment.Insert(wAlign,   oSource);
				}
				else if (oSource.UnicodeNumericType == 2) {
					if (pSegment.Count == 0)
						pSegment.Add(   oSource);
					else if ((pSegment.Last() as TTextWord).UnicodeNumericType == 1 ||
						(pSegment.Last() as TTextWord).UnicodeNumericType == 0)
						pSegment.Add(   oSource);
					else
						pSegment.Insert(wAlign,   oSource);
				}

				// FillHeigth keeps the largest baseline so that words of different fonts share one
				// baseline; each word is drawn at FillHeigth minus its own baseline.
				FillHeigth = LorlaRel.RTL.__Global.Max(FillHeigth,oSource.Baseline );
				FillMaxHeigth = LorlaRel.RTL.__Global.Max(FillMaxHeigth,oSource.CharHeight );
				// This runs after the word has been added, so Count is never zero here and
				// FillWidth is never set by this line.
				if (pSegment.Count == 0)
					FillWidth = oSource.EmSize;
				LastSpaceSize = oSource.EmSize;
			}
			/// <summary>
			/// Draws the segment.
			/// </summary>
			/// <param name="x">The x.</param>
			/// <param name="y">The y.</param>
			/// <param name="nBase">The starting horizontal offset.</param>
			/// <param name="dWidth">Width of the underline.</param>
			public void Draw(int x, int y, int nBase, int dWidth) {
			int i;
			TTextWord w;
			int actX = nBase;

			LorlaRel.RENNORIX.DRAROVEL_Pen oPen;

			int itmp000__ = pSegment.Count-1;
			for( i = 0; i <= itmp000__; ++i )
			{
				w = pSegment[i] as TTextWord;
				if (w.isLineStyle) {
					oPen = new LorlaRel.RENNORIX.DRAROVEL_Pen();
					oPen.Assign(w.parent.CanvasPen);
					try{
						w.parent.CanvasPen.Color = w.fnt.Color;
						// The pen width scales with resolution and never drops below 1; for
						// example, PPI 192 gives 2 and PPI 72 gives 1 after integer division.
						w.parent.CanvasPen.Width = LorlaRel.RTL.__Global.Max(w.parent.PPI/96,1);
						w.parent.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
						// The underline is drawn one pixel below the segment top plus its line
						// offset, across dWidth starting at x, and ignores nBase.
						w.parent.CanvasDrawLine(x,y+ (line)+1,x+dWidth,y+ (line)+1);
					} finally {
						// The saved pen is restored in finally so that a failed draw does not
						// leave the canvas pen changed.
						w.parent.CanvasPen.Assign(oPen);
						System.Object oTemp3167 = oPen; LorlaRel.RTL.__Global.FreeObject( ref oTemp3167 ); oPen = (LorlaRel.RENNORIX.DRAROVEL_Pen)oTemp3167;
					}
				}
				else {
					w.parent.CanvasFont.Assign(w.fnt);
					w.parent.CanvasDrawText(LorlaRel.RTL.__Global.Rect(x+actX,y+ (line)+FillHeigth-w.Baseline,x+actX+CharWidth,y+ (line)+FillMaxHeigth), w.wordUni);
					// Only text words advance actX here, whereas DrawHalo also advances it for
					// underline words; the two passes line up only when underline words have zero
					// width.
					actX += System.Convert.ToInt32(w.PointXY.X);
				}
			}
			}
			/// <summary>
			/// Draws the segment halo.
			/// </summary>
			/// <param name="x">The x.</param>
			/// <param name="y">The y.</param>
			/// <param name="nBase">The starting horizontal offset.</param>
			/// <param name="dWidth">Width of the underline.</param>
			/// <param name="oColor">Color of the halo.</param>
			public void DrawHalo(int x, int y, int nBase, int dWidth, LorlaRel.RENNORIX.DRAROVEL_Color oColor) {
			int i;
			TTextWord w;
			int actX = nBase;

			LorlaRel.RENNORIX.DRAROVEL_Pen oPen;

			int itmp000__ = pSegment.Count-1;
			for( i = 0; i <= itmp000__; ++i )
			{
				w = pSegment[i] as TTextWord;
				if (w.isLineStyle) {
					oPen = new LorlaRel.RENNORIX.DRAROVEL_Pen();
					oPen.Assign(w.parent.CanvasPen);
					try{
						w.parent.CanvasPen.Color = oColor;
						w.parent.CanvasPen.Width = LorlaRel.RTL.__Global.Max(w.parent.PPI/96,1);
						w.parent.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
						w.parent.CanvasDrawLine(x,y+ (line)+1,x+dWidth,y+ (line)+1);
					} finally {
						w.parent.CanvasPen.Assign(oPen);
						System.Object oTemp3166 = oPen; LorlaRel.RTL.__Global.FreeObject( ref oTemp3166 ); oPen = (LorlaRel.RENNORIX.DRAROVEL_Pen)oTemp3166;
					}
				}
				else {
					w.parent.CanvasFont.Assign(w.fnt);
					// The colour is set after the font is assigned, since Assign would otherwise
					// replace the halo colour with the word's own.
					w.parent.CanvasFont.Color = oColor;
					w.parent.CanvasDrawText(LorlaRel.RTL.__Global.Rect(x+actX,y+ (line)+FillHeigth-w.Baseline,x+actX+CharWidth,y+ (line)+FillMaxHeigth), w.wordUni);
				}

				actX += System.Convert.ToInt32(w.PointXY.X);
			}
			}
		#endregion public

		#region properties

			#region Width

			/// <summary>
			/// Gets the width.
			/// </summary>
			/// <value>
			/// The width.
			/// </value>
			public int Width {
				get{
					return CharWidth;
				}
			}
			#endregion Width
		#endregion properties
		#region property accesors

			#region IsNull

			/// <summary>
			/// Get whether the segment is empty.
			/// </summary>
			/// <returns>
			/// bool type value.
			/// </returns>
			public bool Read_IsNull() {
				return IsNull();
			}
			#endregion IsNull

			#region wasLast

			/// <summary>
			/// Get whether the last word was halo.
			/// </summary>
			/// <returns>
			/// bool type value.
			/// </returns>
			public bool Read_wasLast() {
				return wasLastHalo;
			}
			#endregion wasLast
		#endregion property accesors
	} // TTextSegment
}
