/*
 * Applies a built-in drawing style to a vector layer, chosen by a short feature code. vVD2 walks
 * one if/else-if chain comparing _path with fixed code strings. On the first match it writes the
 * layer's Active flag, Caption, Name and Params settings for areas, lines, markers, labels, scale
 * range and visibility. Colours, label positions and symbols are looked up by name through
 * __Global.ParamColor, __Global.ParamPosition and __Global.SymbolList().Prepare. The BCNCAR,
 * LIGHTS and OSPARE branches call v.ParamsList.Add() between groups of settings to build several
 * rule entries, each with its own query, scale range and visibility; the other branches write a
 * single set. A code that is not listed leaves the layer unchanged.
 */
using System;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_LayerS57 : DRAROVEL_LayerCompoundVector
	{
		/// <summary>
		/// Applies the style for code _path to _v and returns nothing. The comparisons use C#
		/// string ==, which is ordinal and case-sensitive, so "lkbspt" matches only in lower case
		/// and "LKBSPT" would fall through every branch. A null _path equals no literal and throws
		/// nothing, because string == accepts null. Nothing is reset before a branch runs. Any
		/// property a branch leaves out keeps whatever value _v already held, so the same code can
		/// yield different layers on a fresh object and on a reused one.
		/// </summary>
		internal void vVD2(String _path, DRAROVEL_LayerVector _v)
		{
			// Every assignment below is written through v. If _v is null, the first property write
			// in a matching branch fails; with an unmatched code it is never touched.
			DRAROVEL_LayerVector v = _v ;
			// _def is passed as the second argument of every __Global.ParamColor call in the
			// method. It is built on each call, even when no branch matches, and one instance
			// serves all colour lookups of the chosen branch.
			DRAROVEL_Color _def = new DRAROVEL_Color() ;
			// _default has the same role for __Global.ParamPosition. Only the branches that place
			// labels explicitly use it: MIPARE, OFSPLF, RCTLPT, BOYSAW, ISTZNE, TSSLPT and BERTHS.
			DRAROVEL_LabelPosition _default = new DRAROVEL_LabelPosition() ;

			// BCNCAR is built as rule entries rather than one style. The first block styles the
			// entry Params refers to on entry and leaves it hidden. Fourteen ParamsList.Add()
			// calls follow and form three bands. Each band is one hidden entry followed by four
			// visible entries, filtered by the COLOUR queries '2,6', '2,6,2', '6,2' and '6,2,6'
			// and drawn with symbols BCNCAR01 to BCNCAR04. Adding or removing an entry shifts
			// every entry after it, so a band must be edited as a whole.
			if ( _path == "BCNCAR"  ) {
				// Active, Caption and Name are set once for the layer; only the Params settings
				// are repeated for each rule entry.
				v.Active = true ;
				v.Caption = "Beacon, cardinal" ;
				v.Name = "BCNCAR" ;
				// The base entry gets RED for area colour and for the area, line and marker
				// outlines, with -1 outline and line widths. It sets no symbol and no query, and
				// Visible is set to false further down.
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineWidth = -1 ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Line.OutlineWidth = -1 ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				// MaxScale 1.0 and MinScale 1.000000001E-09 span the widest range used here: read
				// as reciprocals, 1 / 1.000000001E-09 is 999,999,999, so the bound runs from 1:1
				// to just under 1:1,000,000,000. Each hidden entry in the three bands repeats
				// exactly this pair.
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				// The base entry stays hidden. Every visible entry in this branch has both a
				// symbol and a COLOUR query.
				v.Params.Visible = false ;

				// First ParamsList.Add(): the assignments up to the next Add() describe one rule
				// entry. All twelve visible BCNCAR entries share GRAY outline colours, Clear
				// outline and line styles, marker colour 243:229:77:255, marker outline
				// 95:95:95:255, marker size -25 and font size 8. Only the area colour, line
				// colour, symbol, query and MinScale change from one entry to the next.
				v.ParamsList.Add() ;
				// Each COLOUR query keeps the same area and line colour pair in all three bands:
				// 25:97:89:255 with 198:38:47:255 for '2,6'. Changing a pairing therefore means
				// editing three blocks, one per band.
				v.Params.Area.Color = __Global.ParamColor( "25:97:89:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				// Area outline style and pattern are both Clear here, yet OutlineWidth is 1 and
				// the colours are still given. Every visible entry in this branch repeats that
				// combination.
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "198:38:47:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				// Symbol names are passed unchanged to __Global.SymbolList().Prepare. In every
				// band, 01 goes with '2,6', 02 with '2,6,2', 03 with '6,2' and 04 with '6,2,6'.
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR01" ) ;
				v.Params.MaxScale = 1.0 ;
				// MinScale 1.25E-05 equals 1/80,000. It is the lower bound shared by the first
				// band's four visible entries.
				v.Params.MinScale = 1.25E-05 ;
				// The query is stored as literal text in the form COLOUR = '...'. '2,6' and '6,2'
				// are different strings, and each is paired with its own symbol and colours.
				v.Params.Query = "COLOUR = '2,6'" ;
				v.Params.Visible = true ;

				// Second visible entry of the first band: the '2,6,2' query with symbol BCNCAR02
				// and the colour pair 209:139:50:255 / 189:59:219:255.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "209:139:50:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "189:59:219:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR02" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				// A three-value list. It sits between '2,6' and '6,2' in the order of entries, and
				// that order is the same in every band.
				v.Params.Query = "COLOUR = '2,6,2'" ;
				v.Params.Visible = true ;

				// Third visible entry: the '6,2' query, symbol BCNCAR03, colours 18:152:22:255 /
				// 36:221:28:255.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "18:152:22:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "36:221:28:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR03" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '6,2'" ;
				v.Params.Visible = true ;

				// Fourth visible entry of the band: the '6,2,6' query, symbol BCNCAR04, colours
				// 9:169:51:255 / 69:5:177:255.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "9:169:51:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "69:5:177:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR04" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '6,2,6'" ;
				v.Params.Visible = true ;

				// Hidden entry that opens the second band. It assigns only font size, the widest
				// scale range and Visible = false; no area, line or marker property is written in
				// this block.
				v.ParamsList.Add() ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = false ;

				// Second band: the same four queries, symbols and colour pairs as the first band,
				// in the same order. The only change is MinScale 5E-06 in place of 1.25E-05.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "25:97:89:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "198:38:47:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR01" ) ;
				v.Params.MaxScale = 1.0 ;
				// 5E-06 equals 1/200,000. The lower bound is two and a half times smaller than the
				// first band's 1/80,000: 1.25E-05 / 5E-06 = 2.5.
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '2,6'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "209:139:50:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "189:59:219:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR02" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '2,6,2'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "18:152:22:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "36:221:28:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR03" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '6,2'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "9:169:51:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "69:5:177:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR04" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '6,2,6'" ;
				v.Params.Visible = true ;

				// Hidden entry that opens the third band, identical in content to the one that
				// opened the second.
				v.ParamsList.Add() ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = false ;

				// The third band repeats the second exactly, MinScale 5E-06 included. LIGHTS uses
				// the same layout but gives its third band 1E-06 instead.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "25:97:89:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "198:38:47:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				// As in the other bands, '2,6' takes BCNCAR01; the symbol string is repeated in
				// each band, not shared.
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR01" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '2,6'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "209:139:50:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "189:59:219:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR02" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '2,6,2'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "18:152:22:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "36:221:28:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR03" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '6,2'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "9:169:51:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "69:5:177:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "95:95:95:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BCNCAR04" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				// Last BCNCAR entry. After it the branch ends without another Add(), so the layer
				// holds the base entry plus fourteen added ones.
				v.Params.Query = "COLOUR = '6,2,6'" ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LIGHTS"  ) {
				// LIGHTS follows the BCNCAR layout. It has a hidden RED base entry, then fourteen
				// ParamsList.Add() calls forming three bands of one hidden entry plus four visible
				// ones. Its queries are single codes, '1', '3', '4' and '6', drawn with symbols
				// LIGHTS01ext, LIGHTS11, LIGHTS12 and LIGHTS13.
				v.Active = true ;
				v.Caption = "Light" ;
				v.Name = "LIGHTS" ;
				// The base entry is styled exactly like BCNCAR's: RED colours, -1 widths, no
				// symbol or query, hidden below.
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineWidth = -1 ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Line.OutlineWidth = -1 ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.MaxScale = 1.0 ;
				// The same widest scale range used by the hidden entries, just under
				// 1:1,000,000,000 as a reciprocal.
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = false ;

				// Marker outline is 69:69:69:255 in every visible LIGHTS entry, not the
				// 95:95:95:255 used for BCNCAR. Marker fill follows the query: WHITE for '1',
				// 238:90:108:255 for '3', 124:240:91:255 for '4' and 243:229:77:255 for '6'.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "95:218:216:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "215:211:146:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "WHITE", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				// LIGHTS01ext is the only symbol in this branch with the ext suffix. The string
				// goes to Prepare verbatim, suffix included.
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS01ext" ) ;
				v.Params.MaxScale = 1.0 ;
				// First band lower bound, 1.25E-05 or 1/80,000, the same as BCNCAR's first band.
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '1'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "227:72:222:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "34:60:98:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "238:90:108:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS11" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '3'" ;
				v.Params.Visible = true ;

				// Query '4' entry, paired with symbol LIGHTS12 and the colours 29:138:98:255 /
				// 243:242:208:255.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "29:138:98:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "243:242:208:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "124:240:91:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS12" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '4'" ;
				v.Params.Visible = true ;

				// Query '6' entry with symbol LIGHTS13. Its marker fill 243:229:77:255 matches the
				// fill used for all BCNCAR markers.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "87:193:37:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "3:92:166:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS13" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.25E-05 ;
				v.Params.Query = "COLOUR = '6'" ;
				v.Params.Visible = true ;

				// Hidden entry opening the second band; as in BCNCAR it sets no area, line or
				// marker property.
				v.ParamsList.Add() ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = false ;

				// Second band: the same queries and styles with MinScale 5E-06, or 1/200,000.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "95:218:216:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "215:211:146:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "WHITE", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS01ext" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '1'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "227:72:222:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "34:60:98:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "238:90:108:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS11" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '3'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "29:138:98:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "243:242:208:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "124:240:91:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS12" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '4'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "87:193:37:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "3:92:166:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS13" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 5E-06 ;
				v.Params.Query = "COLOUR = '6'" ;
				v.Params.Visible = true ;

				// Hidden entry opening the third band.
				v.ParamsList.Add() ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = false ;

				// Third band with MinScale 1E-06, or 1/1,000,000. This makes LIGHTS the only
				// multi-band branch whose bands reach three distinct lower bounds: 1/80,000,
				// 1/200,000 and 1/1,000,000.
				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "95:218:216:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "215:211:146:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "WHITE", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS01ext" ) ;
				v.Params.MaxScale = 1.0 ;
				// 1E-06 is five times smaller than the 5E-06 of the previous band (5E-06 / 1E-06 =
				// 5).
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "COLOUR = '1'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "227:72:222:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "34:60:98:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "238:90:108:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS11" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "COLOUR = '3'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "29:138:98:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "243:242:208:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "124:240:91:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS12" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "COLOUR = '4'" ;
				v.Params.Visible = true ;

				v.ParamsList.Add() ;
				v.Params.Area.Color = __Global.ParamColor( "87:193:37:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.OutlineWidth = 1 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "3:92:166:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.OutlineWidth = 0 ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "69:69:69:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:LIGHTS13" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "COLOUR = '6'" ;
				// Last LIGHTS entry, query '6' at 1E-06. As with BCNCAR, the branch ends right
				// after it without a closing Add().
				v.Params.Visible = true ;
			}
			else if ( _path == "GATCON"  ) {
				// GATCON is the first single-entry branch: there is no ParamsList.Add(), so every
				// value goes to the entry Params refers to. Areas, lines and markers share colour
				// 177:145:57:255 and outline 82:90:92:255, area and line patterns are Clear, and
				// markers are circles. Neither MinScale nor MaxScale is assigned, so the scale
				// range stays as _v held it.
				v.Active = true ;
				v.Caption = "Gate" ;
				v.Name = "GATCON" ;
				v.Params.Area.Color = __Global.ParamColor( "177:145:57:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "82:90:92:255", _def ) ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				// Labels.Field names the attribute and Labels.Value holds the template "{OBJNAM}".
				// Wherever an OBJNAM label is used in this method, both strings are set together,
				// so switching to another attribute means changing both.
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Line.Color = __Global.ParamColor( "177:145:57:255", _def ) ;
				v.Params.Line.OutlineColor = __Global.ParamColor( "82:90:92:255", _def ) ;
				v.Params.Line.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Color = __Global.ParamColor( "177:145:57:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "82:90:92:255", _def ) ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CBLOHD"  ) {
				// Only line styling is given: colour 125:137:140:255 with a Dot pen. No area or
				// marker colour is set, although the marker style is still Circle.
				v.Active = true ;
				v.Caption = "Cable, overhead" ;
				v.Name = "CBLOHD" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Line.Color = __Global.ParamColor( "125:137:140:255", _def ) ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Dot ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "PYLONS"  ) {
				// Same fill and outline colours as GATCON for areas and markers, but no Line
				// settings at all.
				v.Active = true ;
				v.Caption = "Pylon/bridge support" ;
				v.Name = "PYLONS" ;
				v.Params.Area.Color = __Global.ParamColor( "177:145:57:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "82:90:92:255", _def ) ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Color = __Global.ParamColor( "177:145:57:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "82:90:92:255", _def ) ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSSCRS"  ) {
				// Crossing areas use a BDiagonal area pattern in 183:0:183:255 with a Clear
				// outline. Lines are cleared through OutlinePattern, OutlineStyle and Style while
				// Width is still -3. Markers are LIME with a Clear pattern at size -20. No label
				// field is set; only the font size is.
				v.Active = true ;
				v.Caption = "Traffic Separation Scheme Crossing" ;
				v.Name = "TSSCRS" ;
				v.Params.Area.Color = __Global.ParamColor( "183:0:183:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "183:0:183:255", _def ) ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -3 ;
				v.Params.Marker.Color = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				// The widest scale range again. TSSCRS, MIPARE, RCTLPT, TSSBND, TSEZNE and TSSLPT
				// all use this same pair.
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "MARCUL"  ) {
				// MARCUL starts the run of minimal branches. Each sets Active true, caption, name,
				// BLACK OBJNAM labels at size 8, Circle markers and Visible true, with no colours,
				// widths, symbols or scale range. Most codes from here on follow this pattern, so
				// where a branch departs from it, that departure is the part to look at.
				v.Active = true ;
				v.Caption = "Marine farm/culture" ;
				v.Name = "MARCUL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BCNSAW"  ) {
				// Unlike BCNCAR and BCNISD, this beacon code gets the plain pattern with no symbol
				// and no marker colour.
				v.Active = true ;
				v.Caption = "Beacon, safe water" ;
				v.Name = "BCNSAW" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "lkbspt"  ) {
				// Lower-case code. Because matching is case-sensitive, this branch fires only for
				// exactly "lkbspt", and Name is set to the same lower-case string.
				v.Active = true ;
				v.Caption = "Lock basin part" ;
				v.Name = "lkbspt" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "brgare"  ) {
				// In every branch Name is the same literal as the compared code, so renaming a
				// code means editing both strings.
				v.Active = true ;
				v.Caption = "Bridge area" ;
				v.Name = "brgare" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "STSLNE"  ) {
				// Minimal pattern; Caption is only a display string and plays no part in choosing
				// the branch.
				v.Active = true ;
				v.Caption = "Straight territorial sea baseline" ;
				v.Name = "STSLNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SMCFAC"  ) {
				v.Active = true ;
				v.Caption = "Small craft facility" ;
				v.Name = "SMCFAC" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TWRTPT"  ) {
				v.Active = true ;
				// Caption text is stored as written; selection depends on _path alone.
				v.Caption = "Two-way route  part" ;
				v.Name = "TWRTPT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RIVBNK"  ) {
				v.Active = true ;
				v.Caption = "River bank" ;
				v.Name = "RIVBNK" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "PONTON"  ) {
				v.Active = true ;
				v.Caption = "Pontoon" ;
				v.Name = "PONTON" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FNCLNE"  ) {
				v.Active = true ;
				v.Caption = "Fence/wall" ;
				v.Name = "FNCLNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LOKBSN"  ) {
				v.Active = true ;
				v.Caption = "Lock basin" ;
				v.Name = "LOKBSN" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "MIPARE"  ) {
				// MIPARE draws its area outline with a symbol. It uses CLIFFINDICATOR01ext at
				// OutlineWidth -11 in 201:86:201:255 over an area colour of 242:242:242:255 with a
				// Clear pattern. The label is fixed text, so no Labels.Field is set. It is drawn
				// with Font.Color PURPLE and Labels.Color 255:232:255:255 and placed by the
				// position string "MIDDLECENTER:FLOW".
				v.Active = true ;
				v.Caption = "Military practice area" ;
				v.Name = "MIPARE" ;
				v.Params.Area.Color = __Global.ParamColor( "242:242:242:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "201:86:201:255", _def ) ;
				v.Params.Area.OutlineSymbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:CLIFFINDICATOR01ext" ) ;
				v.Params.Area.OutlineWidth = -11 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center ;
				v.Params.Labels.Color = __Global.ParamColor( "255:232:255:255", _def ) ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "PURPLE", _def ) ;
				v.Params.Labels.Font.Size = 8 ;
				// Height -100 with Width -600 is the pair used by every branch that places labels
				// through ParamPosition, except TSSLPT, which uses Width -100.
				v.Params.Labels.Height = -100 ;
				// The position string goes to __Global.ParamPosition together with _default;
				// MIDDLECENTER:FLOW is also used by RCTLPT, ISTZNE and TSSLPT.
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", _default ) ;
				v.Params.Labels.Value = "military practice" ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.Color = __Global.ParamColor( "202:0:219:255", _def ) ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				// DiagCross markers in LIME at size -20. This is the only DiagCross marker style
				// in the method; the plain branches use Circle.
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "$CSYMB"  ) {
				// Codes beginning with '$' ($CSYMB, $TEXTS, $AREAS, $LINES, $COMPS) are compared
				// like any other string; the '$' is part of the literal.
				v.Active = true ;
				v.Caption = "Cartographic symbol" ;
				v.Name = "$CSYMB" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SLOTOP"  ) {
				v.Active = true ;
				v.Caption = "Slope topline" ;
				v.Name = "SLOTOP" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CURENT"  ) {
				v.Active = true ;
				v.Caption = "Current - non - gravitational" ;
				v.Name = "CURENT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "WATFAL"  ) {
				v.Active = true ;
				v.Caption = "Waterfall" ;
				v.Name = "WATFAL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CUSZNE"  ) {
				// Minimal pattern. A code that is listed but styled this way still differs from an
				// unlisted one: it sets Active, Visible and the label settings, while an unlisted
				// code sets nothing.
				v.Active = true ;
				v.Caption = "Custom zone" ;
				v.Name = "CUSZNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "OFSPLF"  ) {
				// OFSPLF is a point-symbol style: OFSPLF01 in BLACK at size -20 with MinScale
				// 1E-06, or 1/1,000,000. The OBJNAM label sits MIDDLERIGHT with GRAY font colour
				// and Labels.Color 245:245:245:255. The area colour is RED, but pattern and
				// outline are both Clear.
				v.Active = true ;
				v.Caption = "Offshore platform" ;
				v.Name = "OFSPLF" ;
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "245:245:245:255", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLERIGHT", _default ) ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				// Lines are cleared through OutlinePattern, OutlineStyle and Style while Width
				// stays -1; BOYSAW, RSCSTA and TSEZNE write the same -1 width.
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Marker.Size = -20 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:OFSPLF01" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "wtware"  ) {
				// Lower-case code, matched and named in lower case only.
				v.Active = true ;
				v.Caption = "Waterway area" ;
				v.Name = "wtware" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RCTLPT"  ) {
				// RCTLPT's label is a single arrow character drawn in FUCHSIA, not an attribute
				// value. Both Labels.Font.Size (22) and Labels.FontSize (440) are set.
				// RotateAsText gets a string that names the ORIENT field, and TSSLPT uses the
				// identical string.
				v.Active = true ;
				v.Caption = "Recommended Traffic Lane Part" ;
				v.Name = "RCTLPT" ;
				v.Params.Area.Color = __Global.ParamColor( "215:0:215:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center ;
				v.Params.Labels.Color = __Global.ParamColor( "242:240:242:255", _def ) ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "FUCHSIA", _def ) ;
				v.Params.Labels.Font.Size = 22 ;
				v.Params.Labels.FontSize = 440 ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", _default ) ;
				v.Params.Labels.RotateAsText = "FIELD:ORIENT:0.000349065850398866" ;
				// new String(char, 1) yields a one-character string holding '⇪'; TSSLPT builds its
				// '⇑' the same way.
				v.Params.Labels.Value = new String( '⇪', 1) ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				// Only the marker outline colour is given (RED). The marker pattern is Clear at
				// size -20, and no marker symbol is assigned.
				v.Params.Marker.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LOGPON"  ) {
				// Minimal pattern. The chain compares strings one at a time, so every code after
				// this one is reached only after all earlier comparisons have failed.
				v.Active = true ;
				v.Caption = "Log pond" ;
				v.Name = "LOGPON" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CTSARE"  ) {
				v.Active = true ;
				v.Caption = "Cargo transshipment area" ;
				v.Name = "CTSARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RUNWAY"  ) {
				v.Active = true ;
				v.Caption = "Runway" ;
				v.Name = "RUNWAY" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "vehtrf"  ) {
				// Lower-case code; matching depends on exact case.
				v.Active = true ;
				v.Caption = "Vehicle transfer" ;
				v.Name = "vehtrf" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "lokare"  ) {
				v.Active = true ;
				v.Caption = "Lock area" ;
				v.Name = "lokare" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "DWRTPT"  ) {
				// Adds a dashed area outline and a Clear area pattern to the minimal pattern; no
				// outline colour or width is set.
				v.Active = true ;
				v.Caption = "Deep water route part" ;
				v.Name = "DWRTPT" ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "EXEZNE"  ) {
				// Active is false here while Params.Visible is still true, because the two flags
				// are written independently. Other codes given Active = false include CONZNE,
				// FSHZNE, LOCMAG, TESARE and every M_ code.
				v.Active = false ;
				v.Caption = "Exclusive Economic Zone" ;
				v.Name = "EXEZNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_UNIT"  ) {
				// All M_ codes in this method (M_UNIT, M_CSCL, M_VDAT, M_SREL, M_HDAT, M_PROD,
				// M_NPUB, M_ACCY, M_HOPA) are set inactive and otherwise follow the minimal
				// pattern.
				v.Active = false ;
				v.Caption = "Units of measurement of data" ;
				v.Name = "M_UNIT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TUNNEL"  ) {
				v.Active = true ;
				v.Caption = "Tunnel" ;
				v.Name = "TUNNEL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_CSCL"  ) {
				v.Active = false ;
				v.Caption = "Compilation scale of data" ;
				v.Name = "M_CSCL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "WEDKLP"  ) {
				v.Active = true ;
				v.Caption = "Weed/Kelp" ;
				v.Name = "WEDKLP" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "rtplpt"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "Route planning point" ;
				v.Name = "rtplpt" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "C_ASSO"  ) {
				// C_ codes (C_ASSO, C_AGGR, C_STAC) stay active and use the minimal pattern,
				// unlike the inactive M_ codes.
				v.Active = true ;
				v.Caption = "Association" ;
				v.Name = "C_ASSO" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CONZNE"  ) {
				// Another inactive code; it is set up the same way as EXEZNE.
				v.Active = false ;
				v.Caption = "Contiguous zone" ;
				v.Name = "CONZNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CANBNK"  ) {
				v.Active = true ;
				v.Caption = "Canal bank" ;
				v.Name = "CANBNK" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LITVES"  ) {
				v.Active = true ;
				v.Caption = "Light vessel" ;
				v.Name = "LITVES" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "boywtw"  ) {
				// Lower-case code, one of several in this chain mixed in with upper-case ones; the
				// position in the chain has no effect on which branch matches.
				v.Active = true ;
				v.Caption = "Buoy water-way" ;
				v.Name = "boywtw" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_VDAT"  ) {
				v.Active = false ;
				v.Caption = "Vertical datum of data" ;
				v.Name = "M_VDAT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ZEMCNT"  ) {
				v.Active = true ;
				v.Caption = "Zero meter contour" ;
				v.Name = "ZEMCNT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BCNISD"  ) {
				// Point-symbol style with no rule entries: BOYSPP11 in 243:229:77:255, outlined
				// 62:62:62:255 at size -25, MinScale 1E-06. The symbol name does not echo the
				// code; the code only decides which symbol is prepared. No label field is set.
				v.Active = true ;
				v.Caption = "Beacon, isolated danger" ;
				v.Name = "BCNISD" ;
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "243:229:77:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "62:62:62:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BOYSPP11" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CTRPNT"  ) {
				v.Active = true ;
				v.Caption = "Control point" ;
				v.Name = "CTRPNT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "T_TIMS"  ) {
				// Its caption is also used by TS_TIS. Captions do not need to be unique, since
				// only _path selects a branch.
				v.Active = true ;
				v.Caption = "Tidal stream - time series" ;
				v.Name = "T_TIMS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SNDWAV"  ) {
				v.Active = true ;
				v.Caption = "Sand waves" ;
				v.Name = "SNDWAV" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSSRON"  ) {
				// Minimal pattern, despite sharing the TSS prefix with TSSCRS, TSSBND and TSSLPT,
				// which each carry full styles.
				v.Active = true ;
				v.Caption = "Traffic Separation Scheme  Roundabout" ;
				v.Name = "TSSRON" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TS_FEB"  ) {
				v.Active = true ;
				v.Caption = "Tidal stream - flood/ebb" ;
				v.Name = "TS_FEB" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "MONUMT"  ) {
				v.Active = true ;
				v.Caption = "Monument" ;
				v.Name = "MONUMT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TS_PRH"  ) {
				v.Active = true ;
				v.Caption = "Tidal stream - harmonic prediction" ;
				v.Name = "TS_PRH" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "WATTUR"  ) {
				v.Active = true ;
				v.Caption = "Water turbulence" ;
				v.Name = "WATTUR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SQUARE"  ) {
				v.Active = true ;
				v.Caption = "Square" ;
				v.Name = "SQUARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RADSTA"  ) {
				v.Active = true ;
				v.Caption = "Radar station" ;
				v.Name = "RADSTA" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TOWERS"  ) {
				v.Active = true ;
				v.Caption = "Tower" ;
				v.Name = "TOWERS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RADRFL"  ) {
				v.Active = true ;
				v.Caption = "Radar reflector" ;
				v.Name = "RADRFL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FLODOC"  ) {
				v.Active = true ;
				v.Caption = "Floating dock" ;
				v.Name = "FLODOC" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "C_AGGR"  ) {
				v.Active = true ;
				v.Caption = "Aggregation" ;
				v.Name = "C_AGGR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "T_HMON"  ) {
				v.Active = true ;
				v.Caption = "Tide - harmonic prediction" ;
				v.Name = "T_HMON" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FSHZNE"  ) {
				// Inactive code that otherwise uses the minimal pattern, like EXEZNE and CONZNE.
				v.Active = false ;
				v.Caption = "Fishery zone" ;
				v.Name = "FSHZNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BOYSAW"  ) {
				// Same layout as OFSPLF, with symbol BOYSAW12 at size -20, marker 238:90:108:255
				// outlined 62:62:62:255 at width -1, and GRAY text and label colour. The label is
				// placed MIDDLERIGHT with MinScale 1E-06.
				v.Active = true ;
				v.Caption = "Buoy, safe water" ;
				v.Name = "BOYSAW" ;
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLERIGHT", _default ) ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "238:90:108:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "62:62:62:255", _def ) ;
				v.Params.Marker.OutlineWidth = -1 ;
				v.Params.Marker.Size = -20 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BOYSAW12" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSSBND"  ) {
				// Boundary lines use a Dash pen in 183:0:183:255 at Width -3, with line outline
				// style and pattern Clear. The area colour is 255:210:255:255 with Clear pattern
				// and outline. Markers are LIME at -20.
				v.Active = true ;
				v.Caption = "Traffic Separation Scheme  Boundary" ;
				v.Name = "TSSBND" ;
				v.Params.Area.Color = __Global.ParamColor( "255:210:255:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "183:0:183:255", _def ) ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Dash ;
				v.Params.Line.Width = -3 ;
				v.Params.Marker.Color = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSELNE"  ) {
				v.Active = true ;
				v.Caption = "Traffic Separation Line" ;
				v.Name = "TSELNE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "AIRARE"  ) {
				v.Active = true ;
				v.Caption = "Airport / airfield" ;
				v.Name = "AIRARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RETRFL"  ) {
				v.Active = true ;
				v.Caption = "Retro-reflector" ;
				v.Name = "RETRFL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "DOCARE"  ) {
				v.Active = true ;
				v.Caption = "Dock area" ;
				v.Name = "DOCARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FAIRWY"  ) {
				// Adds only a Clear area pattern to the minimal pattern; FSHGRD is set up the same
				// way.
				v.Active = true ;
				v.Caption = "Fairway" ;
				v.Name = "FAIRWY" ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "$TEXTS"  ) {
				v.Active = true ;
				v.Caption = "Text" ;
				v.Name = "$TEXTS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "wtwaxs"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "waterway axis" ;
				v.Name = "wtwaxs" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ICNARE"  ) {
				v.Active = true ;
				v.Caption = "Incineration area" ;
				v.Name = "ICNARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TS_TIS"  ) {
				// Shares the caption of T_TIMS but has its own code and name.
				v.Active = true ;
				v.Caption = "Tidal stream - time series" ;
				v.Name = "TS_TIS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "termnl"  ) {
				// Lower-case code; Caption is lower case too, and is stored as written.
				v.Active = true ;
				v.Caption = "terminal" ;
				v.Name = "termnl" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CONVYR"  ) {
				v.Active = true ;
				v.Caption = "Conveyor" ;
				v.Name = "CONVYR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_SREL"  ) {
				// M_ code, inactive like the others of that prefix.
				v.Active = false ;
				v.Caption = "Survey reliability" ;
				v.Name = "M_SREL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SLOGRD"  ) {
				v.Active = true ;
				v.Caption = "Sloping ground" ;
				v.Name = "SLOGRD" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ISTZNE"  ) {
				// Like MIPARE, the outline is drawn with a symbol at OutlineWidth -11, here
				// CLIF01ext, with 198:77:187:255 for both area colour and outline. The label is
				// the fixed text 'inshore traffic zone' in PURPLE. Font.Size is 9 and FontSize
				// 180; as in RCTLPT and TSSLPT, both size properties are set. Markers are GRAY at
				// -17, with MinScale 1E-06.
				v.Active = true ;
				v.Caption = "Inshore traffic zone" ;
				v.Name = "ISTZNE" ;
				v.Params.Area.Color = __Global.ParamColor( "198:77:187:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "198:77:187:255", _def ) ;
				v.Params.Area.OutlineSymbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:CLIF01ext" ) ;
				v.Params.Area.OutlineWidth = -11 ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center ;
				v.Params.Labels.Color = __Global.ParamColor( "255:213:255:255", _def ) ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "PURPLE", _def ) ;
				v.Params.Labels.Font.Size = 9 ;
				v.Params.Labels.FontSize = 180 ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", _default ) ;
				v.Params.Labels.Value = "inshore traffic zone" ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -17 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "$AREAS"  ) {
				v.Active = true ;
				v.Caption = "Cartographic area" ;
				v.Name = "$AREAS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RTPBCN"  ) {
				v.Active = true ;
				v.Caption = "Radar transponder beacon" ;
				v.Name = "RTPBCN" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CHNWIR"  ) {
				v.Active = true ;
				v.Caption = "Chain/Wire" ;
				v.Name = "CHNWIR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ICEARE"  ) {
				v.Active = true ;
				v.Caption = "Ice area" ;
				v.Name = "ICEARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "wtwprf"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "waterway profile" ;
				v.Name = "wtwprf" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LITFLT"  ) {
				v.Active = true ;
				v.Caption = "Light float" ;
				v.Name = "LITFLT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "T_NHMN"  ) {
				v.Active = true ;
				v.Caption = "Tide - non-harmonic prediction" ;
				v.Name = "T_NHMN" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "PIPOHD"  ) {
				v.Active = true ;
				v.Caption = "Pipeline, overhead" ;
				v.Name = "PIPOHD" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "bcnwtw"  ) {
				v.Active = true ;
				v.Caption = "Beacon water-way" ;
				v.Name = "bcnwtw" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "lg_vsp"  ) {
				// Lower-case code with an lg_ prefix, matched literally like the other codes.
				v.Active = true ;
				v.Caption = "Maximum permitted vessel speed" ;
				v.Name = "lg_vsp" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "trnbsn"  ) {
				v.Active = true ;
				v.Caption = "turning basin" ;
				v.Name = "trnbsn" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_HDAT"  ) {
				// M_ code, inactive.
				v.Active = false ;
				v.Caption = "Horizontal datum of data" ;
				v.Name = "M_HDAT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "UNSARE"  ) {
				v.Active = true ;
				v.Caption = "Unsurveyed area" ;
				v.Name = "UNSARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FRPARE"  ) {
				v.Active = true ;
				v.Caption = "Free port area" ;
				v.Name = "FRPARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "wtwgag"  ) {
				v.Active = true ;
				v.Caption = "Waterway gauge" ;
				v.Name = "wtwgag" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BOYINB"  ) {
				v.Active = true ;
				v.Caption = "Buoy, installation" ;
				v.Name = "BOYINB" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "OILBAR"  ) {
				v.Active = true ;
				v.Caption = "Oil barrier" ;
				v.Name = "OILBAR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSEZNE"  ) {
				// Areas are filled with a repeated symbol: RASTER02ext with SymbolGap 0 and
				// SymbolSize -15 in 183:0:183:255, with a Clear outline. No Area.Pattern is
				// assigned. Lines are cleared, and markers are GRAY at -17 as in ISTZNE.
				v.Active = true ;
				v.Caption = "Traffic Separation Zone" ;
				v.Name = "TSEZNE" ;
				v.Params.Area.Color = __Global.ParamColor( "183:0:183:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:RASTER02ext" ) ;
				v.Params.Area.SymbolGap = 0 ;
				v.Params.Area.SymbolSize = -15 ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -17 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "excnst"  ) {
				// Lower-case code; the caption is stored as written.
				v.Active = true ;
				v.Caption = "Exceptional navigation strcuture" ;
				v.Name = "excnst" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "DWRTCL"  ) {
				v.Active = true ;
				v.Caption = "Deep water route centerline" ;
				v.Name = "DWRTCL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ACHBRT"  ) {
				v.Active = true ;
				v.Caption = "Anchor berth" ;
				v.Name = "ACHBRT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SPRING"  ) {
				v.Active = true ;
				v.Caption = "Spring" ;
				v.Name = "SPRING" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TSSLPT"  ) {
				// Near copy of RCTLPT. It differs in the arrow character ('⇑' instead of '⇪'), in
				// Labels.Color (245:245:245:255 instead of 242:240:242:255) and in Width (-100
				// instead of -600). Compare the two branches when editing either one.
				v.Active = true ;
				v.Caption = "Traffic Separation Scheme  Lane part" ;
				v.Name = "TSSLPT" ;
				v.Params.Area.Color = __Global.ParamColor( "215:0:215:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center ;
				v.Params.Labels.Color = __Global.ParamColor( "245:245:245:255", _def ) ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "FUCHSIA", _def ) ;
				v.Params.Labels.Font.Size = 22 ;
				v.Params.Labels.FontSize = 440 ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", _default ) ;
				v.Params.Labels.RotateAsText = "FIELD:ORIENT:0.000349065850398866" ;
				v.Params.Labels.Value = new String( '⇑', 1) ;
				v.Params.Labels.Width = -100 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1.000000001E-09 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "bunsta"  ) {
				v.Active = true ;
				v.Caption = "Bunker station" ;
				v.Name = "bunsta" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BOYISD"  ) {
				// Unlike BOYSAW and BCNISD, this buoy code gets no symbol, only the minimal
				// pattern.
				v.Active = true ;
				v.Caption = "Buoy, isolated danger" ;
				v.Name = "BOYISD" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "comare"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "Communication area" ;
				v.Name = "comare" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CHKPNT"  ) {
				v.Active = true ;
				v.Caption = "Checkpoint" ;
				v.Name = "CHKPNT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "HULKES"  ) {
				v.Active = true ;
				v.Caption = "Hulk" ;
				v.Name = "HULKES" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RAPIDS"  ) {
				v.Active = true ;
				v.Caption = "Rapids" ;
				v.Name = "RAPIDS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BERTHS"  ) {
				// The only branch that sets a font name and style: 'Arial Narrow' italic with
				// PURPLE text, the OBJNAM label placed MIDDLERIGHT. The marker uses symbol
				// BRTHNO01ext in 185:0:185:255 at -25. MinScale is 2.5E-05, or 1/40,000, the
				// largest MinScale value in the method.
				v.Active = true ;
				v.Caption = "Berth" ;
				v.Name = "BERTHS" ;
				v.Params.Area.Color = __Global.ParamColor( "GRAY", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "255:234:255:255", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Color = __Global.ParamColor( "PURPLE", _def ) ;
				v.Params.Labels.Font.Name = "Arial Narrow" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic ;
				v.Params.Labels.Height = -100 ;
				v.Params.Labels.Position = __Global.ParamPosition( "MIDDLERIGHT", _default ) ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Labels.Width = -600 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.Color = __Global.ParamColor( "185:0:185:255", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "185:0:185:255", _def ) ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BRTHNO01ext" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 2.5E-05 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SWPARE"  ) {
				v.Active = true ;
				v.Caption = "Swept Area" ;
				v.Name = "SWPARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_PROD"  ) {
				// M_ code, inactive.
				v.Active = false ;
				v.Caption = "Production information" ;
				v.Name = "M_PROD" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "hrbbsn"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "Harbour basin" ;
				v.Name = "hrbbsn" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "C_STAC"  ) {
				v.Active = true ;
				v.Caption = "Stacked on/stacked under" ;
				v.Name = "C_STAC" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "BUIREL"  ) {
				v.Active = true ;
				v.Caption = "Building, religous" ;
				v.Name = "BUIREL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RSCSTA"  ) {
				// Symbol RSCSTA68ext with a RED outline at -25 and MinScale 2E-06, or 1/500,000.
				// The area colour is RED with Clear pattern and outline, lines are cleared, and no
				// label field is set.
				v.Active = true ;
				v.Caption = "Rescue station" ;
				v.Name = "RSCSTA" ;
				v.Params.Area.Color = __Global.ParamColor( "RED", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -1 ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "RED", _def ) ;
				v.Params.Marker.Size = -25 ;
				v.Params.Marker.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:RSCSTA68ext" ) ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 2E-06 ;
				v.Params.Visible = true ;
			}
			else if ( _path == "ACHPNT"  ) {
				v.Active = true ;
				v.Caption = "Anchor" ;
				v.Name = "ACHPNT" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "lg_sdm"  ) {
				// Lower-case lg_ code with the minimal pattern.
				v.Active = true ;
				v.Caption = "Maximum permitted ship dimensions" ;
				v.Name = "lg_sdm" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "$LINES"  ) {
				v.Active = true ;
				v.Caption = "Cartographic line" ;
				v.Name = "$LINES" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "HRBARE"  ) {
				// Area colour 163:180:183:255 with a dotted 165:166:148:255 outline and a Clear
				// pattern, on top of the OBJNAM label and Circle marker settings.
				v.Active = true ;
				v.Caption = "Harbour area (administrative)" ;
				v.Name = "HRBARE" ;
				v.Params.Area.Color = __Global.ParamColor( "163:180:183:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "165:166:148:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
				v.Params.Visible = true ;
			}
			else if ( _path == "tisdge"  ) {
				// Lower-case code with the minimal pattern.
				v.Active = true ;
				v.Caption = "Time Schedule - in general" ;
				v.Name = "tisdge" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "notmrk"  ) {
				v.Active = true ;
				v.Caption = "Notice mark" ;
				v.Name = "notmrk" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "COSARE"  ) {
				v.Active = true ;
				v.Caption = "Continental shelf area" ;
				v.Name = "COSARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LOCMAG"  ) {
				// Inactive code that uses the minimal pattern.
				v.Active = false ;
				v.Caption = "Local magnetic anomaly" ;
				v.Name = "LOCMAG" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "prtare"  ) {
				// Lower-case code; Caption is lower case as well.
				v.Active = true ;
				v.Caption = "port area" ;
				v.Name = "prtare" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "refdmp"  ) {
				v.Active = true ;
				v.Caption = "refuse dump" ;
				v.Name = "refdmp" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_NPUB"  ) {
				// M_ code, inactive.
				v.Active = false ;
				v.Caption = "Nautical publication information" ;
				v.Name = "M_NPUB" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RCRTCL"  ) {
				v.Active = true ;
				v.Caption = "Recommended route centerline" ;
				v.Name = "RCRTCL" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TS_PNH"  ) {
				v.Active = true ;
				v.Caption = "Tidal stream - non-harmonic prediction" ;
				v.Name = "TS_PNH" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "OSPARE"  ) {
				// The third multi-entry branch. The base entry carries the full style: a
				// 255:210:255:255 area with a dashed 202:0:219:255 outline and area symbol
				// OSPARE65ext at SymbolGap -20 and SymbolSize -13. Lines are cleared and markers
				// are LIME. Three ParamsList.Add() calls follow. Each added entry sets only a few
				// properties, and all of them use MinScale 1E-06.
				v.Active = true ;
				v.Caption = "Offshore production area" ;
				v.Name = "OSPARE" ;
				v.Params.Area.Color = __Global.ParamColor( "255:210:255:255", _def ) ;
				v.Params.Area.OutlineColor = __Global.ParamColor( "202:0:219:255", _def ) ;
				v.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash ;
				v.Params.Area.OutlineWidth = -1 ;
				v.Params.Area.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:OSPARE65ext" ) ;
				v.Params.Area.SymbolGap = -20 ;
				v.Params.Area.SymbolSize = -13 ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Line.Color = __Global.ParamColor( "183:0:183:255", _def ) ;
				v.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Style = DRAROVEL_PenStyle.Clear ;
				v.Params.Line.Width = -3 ;
				v.Params.Marker.Color = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.OutlineColor = __Global.ParamColor( "LIME", _def ) ;
				v.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Marker.Size = -20 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				// The query here is written as RESTRN=1, with no spaces or quotes, unlike the
				// COLOUR = '...' form in BCNCAR and LIGHTS. The text is stored as written.
				v.Params.Query = "RESTRN=1" ;
				v.Params.Visible = true ;

				// Second entry: switches the area symbol to OSPARE56ext for RESTRN=3 and assigns
				// no colours of its own.
				v.ParamsList.Add() ;
				v.Params.Area.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:OSPARE56ext" ) ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "RESTRN=3" ;
				v.Params.Visible = true ;

				// Third entry: it has no Query, sets Area.Symbol to null and sets SymbolGap and
				// SymbolSize to 120. That is a positive pair, unlike the negative symbol sizes
				// elsewhere. It is the one entry in this branch not tied to a RESTRN value.
				v.ParamsList.Add() ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Area.Symbol = null ;
				v.Params.Area.SymbolGap = 120 ;
				v.Params.Area.SymbolSize = 120 ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Visible = true ;

				// Fourth entry for RESTRN=7. It uses BRTHNO01 without the ext suffix, which is a
				// different string from the BRTHNO01ext used by BERTHS.
				v.ParamsList.Add() ;
				v.Params.Area.Symbol = __Global.SymbolList().Prepare( @"LIBSVG:S52:BRTHNO01" ) ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.MaxScale = 1.0 ;
				v.Params.MinScale = 1E-06 ;
				v.Params.Query = "RESTRN=7" ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FORSTC"  ) {
				v.Active = true ;
				v.Caption = "Fortified structure" ;
				v.Name = "FORSTC" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CAUSWY"  ) {
				v.Active = true ;
				v.Caption = "Causeway" ;
				v.Name = "CAUSWY" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "$COMPS"  ) {
				v.Active = true ;
				v.Caption = "Compass" ;
				v.Name = "$COMPS" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SPLARE"  ) {
				v.Active = true ;
				v.Caption = "Sea-plane landing area" ;
				v.Name = "SPLARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "SUBTLN"  ) {
				v.Active = true ;
				v.Caption = "Submarine transit lane" ;
				v.Name = "SUBTLN" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_ACCY"  ) {
				// M_ code, inactive.
				v.Active = false ;
				v.Caption = "Accuracy of data" ;
				v.Name = "M_ACCY" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "GRIDRN"  ) {
				v.Active = true ;
				v.Caption = "Gridiron" ;
				v.Name = "GRIDRN" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "_extgn"  ) {
				// The code starts with an underscore and is matched literally; it uses the minimal
				// pattern.
				v.Active = true ;
				v.Caption = "Light, extinguished" ;
				v.Name = "_extgn" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "CGUSTA"  ) {
				v.Active = true ;
				v.Caption = "Coastguard station" ;
				v.Name = "CGUSTA" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "LAKSHR"  ) {
				v.Active = true ;
				v.Caption = "Lake shore" ;
				v.Name = "LAKSHR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FSHFAC"  ) {
				v.Active = true ;
				v.Caption = "Fishing facility" ;
				v.Name = "FSHFAC" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "M_HOPA"  ) {
				// M_ code, inactive.
				v.Active = false ;
				v.Caption = "Horizontal datum shift parameters" ;
				v.Name = "M_HOPA" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "RDOSTA"  ) {
				v.Active = true ;
				v.Caption = "Radio station" ;
				v.Name = "RDOSTA" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "DAYMAR"  ) {
				v.Active = true ;
				v.Caption = "Daymark" ;
				v.Name = "DAYMAR" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "TESARE"  ) {
				// Inactive code that uses the minimal pattern.
				v.Active = false ;
				v.Caption = "Territorial sea area" ;
				v.Name = "TESARE" ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "PRCARE"  ) {
				// Adds a BDiagonal area pattern to the minimal pattern; it is the hatch TSSCRS
				// uses, but no area colour is given here.
				v.Active = true ;
				v.Caption = "Precautionary area" ;
				v.Name = "PRCARE" ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
			else if ( _path == "FSHGRD"  ) {
				// Last branch: the minimal pattern plus a Clear area pattern, as in FAIRWY. A code
				// that fails this comparison leaves the method with the layer unchanged. A new
				// code can be added as another else-if before the chain closes.
				v.Active = true ;
				v.Caption = "Fishing ground" ;
				v.Name = "FSHGRD" ;
				v.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				v.Params.Labels.Color = __Global.ParamColor( "BLACK", _def ) ;
				v.Params.Labels.Field = "OBJNAM" ;
				v.Params.Labels.Font.Size = 8 ;
				v.Params.Labels.Value = "{OBJNAM}" ;
				v.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
				v.Params.Visible = true ;
			}
		}
	}
}
