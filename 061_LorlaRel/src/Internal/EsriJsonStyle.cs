/*
 * Turns an ESRI-style drawingInfo JSON object into a parameter list whose vector sections hold
 * marker, line, area and label settings. ParseDrawingInfo builds a list with one section, applies
 * labelingInfo and then the renderer. Both steps write into the list's selected section and call
 * Add for each extra class. Each renderer symbol is dispatched on its "type" string to a marker,
 * line, fill, picture-fill or picture-marker handler. Those handlers use the string-to-enum and
 * color converters, which fall back to fixed values for unknown names. Sizes, widths and offsets
 * are stored as text in a "SIZE:…pt" form.
 */
using System;
using System.IO;


#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0108

namespace Internal
{
	using LorlaRel.RENNORIX;

	/// <summary>
	/// ESRI JSON style conversion
	/// </summary>
	internal class EsriJsonStyle
	{
		/// <summary>
		/// Converts an ESRI color array [r, g, b, a] into a color.
		/// </summary>
		/// <param name="array"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_Color JsonToColor (LorlaRel.RENNORIX.DRAROVEL_JSONArray array)
		{
			// An array with fewer than four entries cannot supply red, green, blue and alpha, so
			// it yields DRAROVEL_Color.None instead of a partial color.
			if ((array == null) || (array.Count < 4))
				return LorlaRel.RENNORIX.DRAROVEL_Color.None ;
			
			// The array is read as red, green, blue, alpha, but FromARGB takes alpha first, so
			// index 3 moves to the front. For example, [255, 0, 0, 128] gives alpha 128, red 255,
			// green 0 and blue 0.
			return LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB ((byte)array[3].AsInteger(),
				                                     (byte)array[0].AsInteger (), 
													 (byte)array[1].AsInteger (), 
													 (byte)array[2].AsInteger()) ;
		}
		
		/// <summary>
		/// Converts an ESRI line style name into a pen style.
		/// </summary>
		/// <param name="style"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_PenStyle ParsePenStyle (string style)
		{
			// Matching is exact and case-sensitive. Null, an unlisted name or a differently cased
			// name falls through to Solid, and only "esriSLSNull" gives Clear.
			if (style == "esriSLSSolid")
				return LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ;
			else if (style == "esriSLSDash")
				return LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash ;
			else if (style == "esriSLSDashDot")
				return LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDot ;
			else if (style == "esriSLSDashDotDot")
				return LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDotDot ;
			else if (style == "esriSLSDot")
				return LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dot ;
			else if (style == "esriSLSNull")
                return LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear;
            else
                return LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
		}
		
		/// <summary>
		/// Converts an ESRI fill style name into a brush style.
		/// </summary>
		/// <param name="style"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_BrushStyle ParseBrushStyle (string style)
		{
			// As with pen styles, only exact names match, and any other value, including null,
			// gives Solid.
			if (style == "esriSFSBackwardDiagonal")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal ;
			else if (style == "esriSFSCross")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross ;
			else if (style == "esriSFSDiagonalCross")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross ;
			else if (style == "esriSFSForwardDiagonal")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal ;
			else if (style == "esriSFSHorizontal")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal ;
			else if (style == "esriSFSNull")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear ;
			else if (style == "esriSFSSolid")
                return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
			else if (style == "esriSFSVertical")
				return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical ;
			else
                return LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
		}
		
		/// <summary>
		/// Converts an ESRI marker style name into a marker style.
		/// </summary>
		/// <param name="style"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_MarkerStyle ParseMarkerStyle (string style)
		{
			// Diamond and square both map to Box, and any unlisted name or null also gives Box, so
			// Box is the fallback marker.
			if (style == "esriSMSCircle")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Circle ;
			else if (style == "esriSMSCross")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Cross ;
			else if (style == "esriSMSDiamond")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Box ;
			else if (style == "esriSMSSquare")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Box ;
			else if (style == "esriSMSX")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.DiagCross ;
			else if (style == "esriSMSTriangle")
				return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.TriangleUp;
            else
                return LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Box;
		}
		
		/// <summary>
		/// Converts an ESRI point label placement into a label position.
		/// </summary>
		/// <param name="placement"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_LabelPosition ParseLabelPosition (string placement)
		{
			// result starts at the type's default value, and each branch combines exactly one
			// position into it with |. The returned value therefore adds only the matched branch's
			// position to that default.
			var position = default(LorlaRel.RENNORIX.DRAROVEL_LabelPosition) ;
			var combined = position ;
			var result = position ;

			if (placement == "esriServerPointLabelPlacementAboveCenter") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpCenter ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementBelowCenter") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownCenter ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementCenterCenter") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleCenter ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementAboveLeft") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpLeft ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementBelowLeft") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownLeft ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementCenterLeft") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleLeft ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementAboveRight") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpRight ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementBelowRight") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownRight ;
				combined = result | position ;
				result = combined ;
			}
			
			else if (placement == "esriServerPointLabelPlacementCenterRight") {
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleRight ;
				combined = result | position ;
				result = combined ;
			}
			
			else {
				// An unrecognised or null placement is handled the same as AboveCenter and gives
				// UpCenter.
				position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpCenter ;
				combined = result | position ;
				result = combined ;
			}
			
			return result ;
		}
		
		/// <summary>
		/// Converts an ESRI placement or alignment name into a label alignment.
		/// </summary>
		/// <param name="placement"></param>
		internal static LorlaRel.RENNORIX.DRAROVEL_LabelAlignment ParseLabelAlignment (string placement)
		{
			// A value matched by none of the branches below, including null or empty, returns this
			// default alignment.
			LorlaRel.RENNORIX.DRAROVEL_LabelAlignment alignment = default(LorlaRel.RENNORIX.DRAROVEL_LabelAlignment) ;
			
			// All nine line placements (above, below or center, each with After, Start or Along)
			// collapse to Follow. Neither the side of the line nor the along-line position is
			// carried into the alignment.
			if ( (placement == "esriServerLinePlacementAboveAfter") || (placement == "esriServerLinePlacementAboveStart") || (placement == "esriServerLinePlacementAboveAlong") ) {
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow ;
			}
			
			else if ( (placement == "esriServerLinePlacementBelowAfter") || (placement == "esriServerLinePlacementBelowStart") || (placement == "esriServerLinePlacementBelowAlong") ) {
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow ;
			}
			
			else if ( (placement == "esriServerLinePlacementCenterAfter") || (placement == "esriServerLinePlacementCenterStart") || (placement == "esriServerLinePlacementCenterAlong") ) {
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow ;
			}
			
			else if ( (placement == "esriServerPolygonPlacementAlwaysHorizontal") || (placement == "justify") ) {
				// The polygon placement and the text alignment "justify" both map to Single.
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Single ;
			}
			
			else if (placement == "center") {
				// These lowercase names match the horizontalAlignment values that
				// ParseLabelingInfo also passes to this method.
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Center ;
			}
			
			else if (placement == "left") {
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.LeftJustify ;
			}
			
			else if (placement == "right") {
				alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.RightJustify ;
			}
			
			return alignment ;
		}
		
		/// <summary>
		/// Decodes Base64 encoded data.
		/// </summary>
		/// <param name="data"></param>
		internal static byte[] DecodeBase64 (string data)
		{
			// Convert.FromBase64String throws ArgumentNullException for null and FormatException
			// for text that is not valid Base64. Neither is caught here, so both propagate out of
			// the picture parsers.
			byte[] bytes = Convert.FromBase64String (data);
			return bytes ;
		}
		
		/// <summary>
		/// Applies an ESRI symbol to a section.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="section"></param>
		internal static void ParseSymbol (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector section)
		{
			if (symbol == null)
				return ;
			
			// Dispatch is on the exact "type" string, and a type not listed leaves the section
			// untouched. Text symbols (esriTS) go through ParseMarker, so only the marker keys are
			// read from them.
			string type = symbol.GetValue<string> ("type") ;
			
			if (type == "esriSMS") {
				ParseMarker (symbol, section.Marker) ;
			}
			
			else if (type == "esriSLS") {
				ParseLine (symbol, section.Line) ;
			}
			
			else if (type == "esriSFS") {
				ParseArea (symbol, section.Area) ;
			}
			
			else if (type == "esriPFS") {
				ParsePictureFill (symbol, section.Area) ;
			}
			
			else if (type == "esriPMS") {
				ParsePictureMarker (symbol, section.Marker) ;
			}
			
			else if (type == "esriTS") {
				ParseMarker (symbol, section.Marker) ;
			}
		}
		
		/// <summary>
		/// Applies an ESRI simple line symbol.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="line"></param>
		internal static void ParseLine (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsLine line)
		{
			// A missing or unknown style gives Solid, and a color array shorter than four entries
			// gives DRAROVEL_Color.None.
			line.Style = ParsePenStyle (symbol.GetValue<string> ("style"));
			line.Color = JsonToColor (symbol.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
			double width = symbol.GetValue<double> ("width");
			// The width is stored as text built from "%s:%fpt", that is "SIZE", a colon, the width
			// and "pt".
			line.WidthAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", width}) ;
			line.ShowLegend = true ;
		}
		
		/// <summary>
		/// Applies an ESRI simple fill symbol.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="area"></param>
		internal static void ParseArea (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsArea area)
		{
			area.Pattern = ParseBrushStyle (symbol.GetValue<string> ("style"));
			area.Color = JsonToColor (symbol.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
			// The outline is optional. When it is absent, the area's existing outline style, color
			// and width are left unchanged.
			LorlaRel.RENNORIX.DRAROVEL_JSONObject outline = symbol.FindObject ("outline") ;
			
			if (outline != null) {
				area.OutlineStyle = ParsePenStyle (outline.GetValue<string> ("style"));
				area.OutlineColor = JsonToColor (outline.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
				double width = outline.GetValue<double> ("width");
				area.OutlineWidthAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", width}) ;
			}
			
			area.ShowLegend = true ;
		}
		
		/// <summary>
		/// Applies an ESRI picture fill symbol.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="area"></param>
		internal static void ParsePictureFill (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsArea area)
		{
			double width = symbol.GetValue<double> ("width");
			double height = symbol.GetValue<double> ("height");
			double offset = symbol.GetValue<double> ("xoffset");
			
			area.OffsetXAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset}) ;
			// The x offset text is built before this reuse of the local variable, so swapping
			// these lines would write the y offset into both fields.
			offset = symbol.GetValue<double> ("yoffset");
			
			area.OffsetYAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset});
			// The JSON angle is negated before conversion to radians, so SymbolRotate has the
			// opposite sign of the JSON value. ParseMarker and ParsePictureMarker do the same.
			area.SymbolRotate = LorlaRel.RTL.__Global.DegToRad (-symbol.GetValue<double> ("angle"));
			
			// Only the larger of width and height is kept, as one symbol size. For width 20 and
			// height 12, the size text is built from 20.
			area.SymbolSizeAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", LorlaRel.RTL.__Global.Max (width, height)}) ;
			string imageData = symbol.GetValue<string> ("imageData") ;
			string contentType = symbol.GetValue<string> ("contentType") ;
			
			// The decoded bytes are written into a memory stream. The stream is then rewound to
			// position 0, so LoadFromStream reads from the first byte and not from the end left by
			// the write.
			var stream = new System.IO.MemoryStream ();
			LorlaRel.RENNORIX.DRAROVEL_Bitmap bitmap = default(LorlaRel.RENNORIX.DRAROVEL_Bitmap) ;

			// If decoding or loading throws, the exception leaves the method after the finally
			// block. Offsets, size and rotation are already set by then, but Bitmap, the outline
			// and ShowLegend are not.
			try {
				bitmap = new LorlaRel.RENNORIX.DRAROVEL_Bitmap ();
				byte[] bytes = DecodeBase64 (imageData);
				LorlaRel.RTL.TStreamExtender.Write (stream, bytes, (bytes != null) ? bytes.Length : 0);
				stream.Position = 0;
				bitmap.LoadFromStream ((Stream)stream);
				area.Bitmap = bitmap;
			}
			finally {
				// FreeObject takes an object by reference, so each variable is assigned to obj,
				// passed in and cast back. This lets the local receive whatever FreeObject leaves
				// in obj. The stream and the bitmap both pass through here on every exit path.
				object obj = stream ;
				LorlaRel.RTL.__Global.FreeObject (ref obj) ;
				stream = (System.IO.MemoryStream)obj ;
				obj = bitmap ;
				LorlaRel.RTL.__Global.FreeObject (ref obj) ;
				bitmap = (LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj ;
			}
			
			// The outline is handled as in ParseArea; without one, the area's outline values stay
			// as they were.
			LorlaRel.RENNORIX.DRAROVEL_JSONObject outline = symbol.FindObject ("outline") ;
			
			if (outline != null) {
				area.OutlineStyle = ParsePenStyle (outline.GetValue<string> ("style"));
				area.OutlineColor = JsonToColor (outline.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
				width = outline.GetValue<double> ("width");
				area.OutlineWidthAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", width}) ;
			}
			
			area.ShowLegend = true ;
		}
		
		/// <summary>
		/// Applies an ESRI simple marker symbol.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="marker"></param>
		internal static void ParseMarker (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsMarker marker)
		{
			// Size, offsets and outline width all use the same "SIZE:…pt" text form as line and
			// area widths.
			double size = symbol.GetValue<double> ("size");
			
			marker.SizeAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", size}) ;
			marker.Color = JsonToColor (symbol.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
			// The angle is negated before conversion to radians, as in ParsePictureFill.
			marker.SymbolRotate = LorlaRel.RTL.__Global.DegToRad (-symbol.GetValue<double> ("angle"));
			marker.Style = ParseMarkerStyle (symbol.GetValue<string> ("style"));
			double offset = symbol.GetValue<double> ("xoffset");
			
			marker.OffsetXAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset});
			offset = symbol.GetValue<double> ("yoffset");
			
			marker.OffsetYAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset});
			// A marker with no outline object keeps its previous outline style, color and width.
			LorlaRel.RENNORIX.DRAROVEL_JSONObject outline = symbol.FindObject ("outline") ;
			
			if (outline != null) {
				marker.OutlineStyle = ParsePenStyle (outline.GetValue<string> ("style"));
				marker.OutlineColor = JsonToColor (outline.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color"));
				double width = outline.GetValue<double> ("width");
				
				marker.OutlineWidthAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", width});
			}
			
			marker.ShowLegend = true ;
		}
		
		/// <summary>
		/// Applies an ESRI picture marker symbol.
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="marker"></param>
		internal static void ParsePictureMarker (LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol, LorlaRel.RENNORIX.DRAROVEL_ParamsMarker marker)
		{
			double width = symbol.GetValue<double> ("width");
			double height = symbol.GetValue<double> ("height");
			double offset = symbol.GetValue<double> ("xoffset");
			
			marker.OffsetXAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset}) ;
			offset = symbol.GetValue<double> ("yoffset");
			
			marker.OffsetYAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", offset});
			marker.SymbolRotate = LorlaRel.RTL.__Global.DegToRad (-symbol.GetValue<double> ("angle"));
			
			// The larger of width and height becomes the marker size text, as in ParsePictureFill.
			marker.SizeAsText = LorlaRel.RTL.__Global.Format ("%s:%fpt", new object[]{"SIZE", LorlaRel.RTL.__Global.Max (width, height)}) ;
			string imageData = symbol.GetValue<string> ("imageData") ;
			string contentType = symbol.GetValue<string> ("contentType") ;
			// The url only names the symbol; the image bytes themselves come from imageData.
			string name = symbol.GetValue<string> ("url") ;

			// When the url is empty, the text of the symbol object's hash code is used as the
			// name.
			if (LorlaRel.RTL.__Global.IsStringEmpty (name)) {
				name = symbol.GetHashCode().ToString() ;
			}

			var stream = new System.IO.MemoryStream ();

			try {
				byte[] bytes = DecodeBase64 (imageData);
				LorlaRel.RTL.TStreamExtender.Write (stream, bytes, (bytes != null) ? bytes.Length : 0);
				stream.Position = 0;
				// The name always gets ".png" appended, so url "pin" gives "pin.png". The rewound
				// stream is passed with it to the global symbol list's Prepare, and the result
				// becomes the marker's Symbol.
				marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare (name + ".png", stream);
			}
			finally {
				// Only the stream is freed here; the marker keeps the object returned by Prepare.
				object obj = stream ;
				LorlaRel.RTL.__Global.FreeObject (ref obj) ;
				stream = (System.IO.MemoryStream)obj ;
			}

			marker.ShowLegend = true ;
		}
		
		/// <summary>
		/// Applies an ESRI renderer to the list of parameters.
		/// </summary>
		/// <param name="renderer"></param>
		/// <param name="paramsList"></param>
		internal static void ParseRenderer (LorlaRel.RENNORIX.DRAROVEL_JSONObject renderer, LorlaRel.RENNORIX.DRAROVEL_ParamsList paramsList)
		{
			// A null renderer leaves the list exactly as labeling left it.
			if (renderer == null)
				return ;
			
			string type = renderer.GetValue<string> ("type");
			LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector section ;
			
			// A simple renderer applies its one symbol to the selected section without adding a
			// section or touching Query or Legend.
			if (type == "simple") {
				section = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)(paramsList.SelectedObj);
				ParseSymbol (renderer.FindObject ("symbol"), section) ;
			}
			
			else if (type == "uniqueValue") {
				// For uniqueValue, a defaultSymbol claims the selected section with an empty Query
				// and the legend "Default". Every class that follows then gets a section added for
				// it.
				LorlaRel.RENNORIX.DRAROVEL_JSONObject info = renderer.FindObject ("defaultSymbol") ;
				
				if (info != null) {
					section = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)(paramsList.SelectedObj);
					section.Query = "";
					section.Legend = "Default";
					ParseSymbol (info, section) ;
				}
				
				string field = renderer.GetValue<string> ("field1");
				LorlaRel.RENNORIX.DRAROVEL_JSONObject infos = renderer.FindObject ("uniqueValueInfos") ;

				// Without uniqueValueInfos, only the default symbol, if there is one, has been
				// applied.
				if (infos == null)	return;

				LorlaRel.RENNORIX.DRAROVEL_JSONArray values = infos.AsArray;
				int last = values.Count - 1;
				int i = 0;
				
				// The guard skips the do-while when the array is empty (last is -1), because a
				// do-while body always runs at least once.
				if (last >= i) {
					do {
						info = values[i];
						string value = info.GetValue<string> ("value");
						
						// The first class reuses the currently selected section unless a default
						// symbol was applied to it. Each later class adds a new one.
						if ((i > 0) || (renderer.FindObject ("defaultSymbol") != null)) {
							paramsList.Add ();
						}
						
						// SelectedObj is read again after a possible Add, so the class writes into
						// whichever section the list now has selected.
						section = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)(paramsList.SelectedObj);
						// Each class filters on field1: the query is the field name, "=", and the
						// class value passed through QuotedStr.
						section.Query = LorlaRel.RTL.__Global.Format ("%s=%s", new object[]{field, LorlaRel.RTL.__Global.QuotedStr (value)});
						section.Legend = info.GetValue<string> ("label");
						// A class without a symbol still keeps the query and legend set above.
						ParseSymbol (info.FindObject ("symbol"), section);
						i++;
					}
					while (i != (last + 1)) ;
				}
			}
		}
		
		/// <summary>
		/// Applies ESRI labeling info to the list of parameters.
		/// </summary>
		/// <param name="labelingInfo"></param>
		/// <param name="paramsList"></param>
		internal static void ParseLabelingInfo (LorlaRel.RENNORIX.DRAROVEL_JSONObject labelingInfo, LorlaRel.RENNORIX.DRAROVEL_ParamsList paramsList)
		{
			if (labelingInfo == null)
				return ;
			
			// labelingInfo must be a JSON array; any other kind of value is ignored.
			if (!labelingInfo.IsArray ())
				return ;
			
			string expression ;
			LorlaRel.RENNORIX.DRAROVEL_JSONArray infos = labelingInfo.AsArray;
			int last = infos.Count - 1;
			int i = 0;
			
			if (last >= i) {
				do {
					LorlaRel.RENNORIX.DRAROVEL_JSONObject info = infos[i];
					
					// The first label class writes into the section already selected, and each
					// later class calls Add first, like the unique-value loop in ParseRenderer.
					if (i > 0) {
						paramsList.Add ();
					}
					
					LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector section = (LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector)(paramsList.SelectedObj);
					// The "where" clause also becomes the legend text, while the label itself is
					// kept out of the legend.
					section.Query = info.GetValue<string> ("where");
					section.Legend = section.Query;
					LorlaRel.RENNORIX.DRAROVEL_ParamsLabel label = section.Labels;
					label.ShowLegend = false ;
					expression = info.GetValue<string> ("labelExpression");
					// Worked example: "[NAME]" CONCAT NEWLINE CONCAT "[ID]" loses CONCAT, gets
					// <BR> for NEWLINE, loses the quotes, and ends as {NAME}  <BR>  {ID} with the
					// original spaces left in.
					expression = LorlaRel.RTL.__Global.StringReplaceAll (expression, "CONCAT", "");
					expression = LorlaRel.RTL.__Global.StringReplaceAll (expression, "NEWLINE", "<BR>");
					expression = LorlaRel.RTL.__Global.StringReplaceAll (expression, "\"", "");
					expression = LorlaRel.RTL.__Global.StringReplaceAll (expression, "[", "{");
					expression = LorlaRel.RTL.__Global.StringReplaceAll (expression, "]", "}");
					label.Value = expression ;
					// Position and alignment both come from labelPlacement. When a symbol is
					// present, the alignment is replaced below by its horizontalAlignment.
					label.Position = ParseLabelPosition (info.GetValue<string> ("labelPlacement"));
					label.Alignment = ParseLabelAlignment (info.GetValue<string> ("labelPlacement"));
					LorlaRel.RENNORIX.DRAROVEL_JSONObject symbol = info.FindObject ("symbol") ;
					
					if (symbol != null) {
						label.FontColor = JsonToColor (symbol.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("color")) ;
						
						// The halo color is applied only when haloSize is non-zero; otherwise
						// label.Color keeps its earlier value.
						if (symbol.GetValue<double> ("haloSize") != 0) {
							label.Color = JsonToColor (symbol.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray> ("haloColor"));
						}
						
						// Unlike marker and fill rotation, the label angle is used without
						// negation.
						label.Rotate = LorlaRel.RTL.__Global.DegToRad (symbol.GetValue<double> ("angle"));
						// This overwrites the alignment taken from labelPlacement. A missing or
						// unlisted horizontalAlignment resets it to the default alignment.
						label.Alignment = ParseLabelAlignment (symbol.GetValue<string> ("horizontalAlignment"));
						LorlaRel.RENNORIX.DRAROVEL_JSONObject font = symbol.FindObject ("font") ;

						if (font != null) {
							label.FontName = font.GetValue<string> ("family");
							// The font size is read as an integer and written with %d, so a size
							// of 10 gives SIZE:10pt.
							label.FontSizeAsText = LorlaRel.RTL.__Global.Format ("SIZE:%dpt", new object[]{font.GetValue<int> ("size")}) ;
							
							// Each matching font flag is OR-ed into the existing FontStyle, so
							// styles already set on the label are kept.
							if (font.GetValue<string> ("style") == "italic") {
								LorlaRel.RENNORIX.DRAROVEL_ParamsLabel target = label;
								target.FontStyle = (target.FontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic);
							}
							
							if (font.GetValue<string> ("weight") == "bold") {
								LorlaRel.RENNORIX.DRAROVEL_ParamsLabel target = label;
								target.FontStyle = (target.FontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold);
							}
							
							// Underline and line-through exclude each other because both are read
							// from the single "decoration" value.
							if (font.GetValue<string> ("decoration") == "underline") {
								LorlaRel.RENNORIX.DRAROVEL_ParamsLabel target = label;
								target.FontStyle = (target.FontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline);
							}
							
							else if (font.GetValue<string> ("decoration") == "line-through") {
								LorlaRel.RENNORIX.DRAROVEL_ParamsLabel target = label;
								target.FontStyle = (target.FontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut);
							}
						}

					}

					i++;
				}
				while (i != (last + 1)) ;
			}
		}

		/// <summary>
		/// Get list of parameters from JSON.
		/// </summary>
		/// <param name="drawingInfo">
		/// json object to be parsed
		/// </param>
		/// <returns>
		/// list of parameters. In case of an error null is returned
		/// </returns>
		public static LorlaRel.RENNORIX.DRAROVEL_ParamsList ParseDrawingInfo(LorlaRel.RENNORIX.DRAROVEL_JSONObject drawingInfo)
		{
			// A null drawingInfo returns null. Otherwise a list is returned even when neither
			// labelingInfo nor renderer is present.
			LorlaRel.RENNORIX.DRAROVEL_ParamsList paramsList = default(LorlaRel.RENNORIX.DRAROVEL_ParamsList);
			if (drawingInfo == null)
				return paramsList;
			
			paramsList = new LorlaRel.RENNORIX.DRAROVEL_ParamsList();
			// SetUp gives the list a fresh section vector, so both parsers have a section to write
			// into before any Add call.
			paramsList.SetUp(new LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector());
			// Labeling runs before the renderer, so the renderer's simple symbol, default symbol
			// or first class lands in whichever section labeling left selected. With uniqueValue
			// and no default symbol, that first class also replaces the Query and Legend that
			// labeling set.
			ParseLabelingInfo(drawingInfo.FindObject("labelingInfo"), paramsList);
			ParseRenderer(drawingInfo.FindObject("renderer"), paramsList);
			return paramsList;
		}
	}
}
