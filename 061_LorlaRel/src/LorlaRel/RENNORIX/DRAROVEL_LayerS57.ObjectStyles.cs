/*
 * Sets up a vector layer's display from a short object code. A chain of exact string comparisons
 * picks one of 46 branches. The chosen branch writes the layer's active flag, caption and name,
 * then its area, line, marker and label styling and scale range through layer.Params. Colours,
 * label positions and symbols come from literal strings passed to __Global.ParamColor,
 * __Global.ParamPosition and __Global.SymbolList().Prepare. Six branches call
 * layer.ParamsList.Add() between groups of assignments to build several sections, each narrowed by
 * a Query text and a MinScale. A code matching no branch, null included, goes on to vVD2 with the
 * same two arguments, and nothing is returned.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    public partial class DRAROVEL_LayerS57 : DRAROVEL_LayerCompoundVector
    {
    /// <summary>
    /// Takes an object code in _prim and the layer to configure, and writes the matching style onto
    /// that layer. The code is compared as a whole, case-sensitive string, so "dmpgrd" or "DMPGRD "
    /// with a trailing space matches no branch and is handed to vVD2. Each branch assigns Name the
    /// same literal it was matched on, so after a matched call layer.Name equals _prim. No branch
    /// reads anything back from the layer; every value written is a literal or the result of a
    /// __Global helper called on a literal.
    /// </summary>
    internal void
        mVDF( String _prim , DRAROVEL_LayerVector _layer
        )
    {
        // Every branch writes through this local. The final else passes the parameter _layer, not
        // this local, to vVD2. Both refer to the argument the caller supplied, because nothing
        // reassigns either of them.
        var layer = _layer;
        // colorNone is default(DRAROVEL_Color) and is passed as the second argument to every
        // ParamColor call in this method. A new colour call should pass it too, so that all calls
        // stay alike.
        var colorNone = default(DRAROVEL_Color);
        // Plays the same role for __Global.ParamPosition that colorNone plays for ParamColor: it
        // is default(DRAROVEL_LabelPosition) and is the second argument of every ParamPosition
        // call here. A new position call should pass it in the same way, so that all calls stay
        // alike.
        var positionNone = default(DRAROVEL_LabelPosition);
         // The branches form one if/else-if chain tested from top to bottom, and at most one
         // branch runs. All 46 codes are distinct, so their order does not change which branch a
         // code reaches. A second branch added further down for a code already listed would never
         // run, because the first match ends the chain. With C# string ==, a null _prim is unequal
         // to every literal and falls through to the final else.
         if (_prim == "DMPGRD")
         {
              // Active, Caption and Name open every branch. Name is set to exactly the literal
              // tested in the if, and Caption is the readable title. Active is true in every
              // branch except M_QUAL, MAGVAR and M_NSYS.
              layer.Active     = true ;
              layer.Caption    = "Dumping ground" ;
              layer.Name       = "DMPGRD" ;
              // Colours are written as names such as RED, GRAY, BLACK, SILVER and LIME, or as four
              // colon-separated numbers. In this method the fourth number is always 255. Each
              // string is resolved by __Global.ParamColor with colorNone as the second argument.
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              // Symbols are named by a LIBSVG:S52: prefix followed by a symbol name, and the whole
              // text goes to __Global.SymbolList().Prepare exactly as written. Here the prepared
              // symbol is attached to the area outline, not to the fill or a marker.
              layer.Params.Area.OutlineSymbol = __Global.SymbolList().Prepare("LIBSVG:S52:CLIFFINDICATOR01ext");
              // Sizes and widths in this method are mostly negative. For the same property both
              // signs occur: Area.OutlineWidth is -1 in the BCNLAT base section and 1 in its query
              // sections. Keep each value with the sign it has, because the renderer that reads
              // these numbers is what gives the sign its meaning.
              layer.Params.Area.OutlineWidth = -11;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
              // This is the only branch in the method that assigns Labels.Allocator. Every other
              // branch leaves it at whatever the layer already holds.
              layer.Params.Labels.Allocator = false ;
              layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              // The base label box is Height -50 and Width -80. The query sections below change
              // only the width, to -50, or the height, to -80, and only for some labels, so the
              // base box stays in force wherever a section does not reset it.
              layer.Params.Labels.Height = -50 ;
              // The position string lists colon-separated parts, here two. ParamPosition receives
              // positionNone as its second argument, matching the colorNone pattern used for
              // colours.
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLECENTER:FLOW", positionNone);
              // This base section has no Query, so its label text is the one tied to no CATDPG
              // value. The query sections that follow each assign a more specific text for a
              // single CATDPG code.
              layer.Params.Labels.Value = "dumping ground (not defined)" ;
              layer.Params.Labels.Width = -80 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -1 ;
              // Every MaxScale assignment in this method is 1.0. MinScale sets the lower end of
              // the range. Here 1.25E-5 equals 1/80000, and the later groups use 5E-6 (1/200000)
              // and 1E-6 (1/1000000). A section therefore covers scales from its MinScale up to
              // 1.0.
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.250000E-5 ;
              // Visible is set last in the base section, after its scale range. The query sections
              // below repeat the same closing order: MaxScale, MinScale, Query, Visible.
              layer.Params.Visible = true ;
              // From here the branch is a series of sections. Everything assigned to layer.Params
              // between one ParamsList.Add() and the next forms one section. DMPGRD calls Add() 31
              // times, giving 32 sections with the base: the base plus seven CATDPG sections at
              // MinScale 1.25E-5, and then three groups that each open with a query-less section
              // followed by the same seven queries. The area, line and marker settings are made
              // only once, before this first Add().
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                // The code-1 section reuses the base width of -80 only until the next line
                // overrides it with -50, so its box is narrower than the base section's.
                layer.Params.Labels.Value = "dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                // Each section is narrowed by a Query text naming an attribute and a quoted value.
                // Here CATDPG must equal '1'. Sections for codes 1 to 6 follow in order, and each
                // sets its own label text.
                layer.Params.Query = "CATDPG = '1'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                // The chemical waste section sets no Labels.Width, unlike the codes 1, 4, 5 and 6
                // sections, which set -50. This also holds for the nuclear waste section and for
                // the same two sections in every later group.
                layer.Params.Labels.Value = "chemical waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "CATDPG = '2'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "nuclear waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "CATDPG = '3'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                // Codes 4, 5 and 6 each set Width -50 as code 1 does. Together with codes 2 and 3,
                // they give six single-code sections in each group.
                layer.Params.Labels.Value = "explosives dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "CATDPG = '4'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "spoil ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "CATDPG = '5'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "vessel dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "CATDPG = '6'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                // The longest label, the combined chemical and explosives text, is the only one
                // here that sets Labels.Height, to -80 against the base -50. It sets no Width.
                layer.Params.Labels.Height = -80 ;
                layer.Params.Labels.Value = "chemical waste and explosives dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                // This section covers a CATDPG value holding two codes. Both orders, '2,4' and
                // '4,2', are listed, so either spelling matches. Each literal holds exactly two
                // codes, so a value such as '2,4,1' equals neither one.
                layer.Params.Query = "CATDPG IN ( '2,4', '4,2')" ;
                layer.Params.Visible = true ;
                // Opens the second group. This section sets only font size, scale range and
                // Visible, and has no Query or label text. Its MinScale of 5E-6 is lower than the
                // first group's 1.25E-5, so the range it covers reaches further: 5E-6 is 1/200000,
                // against 1/80000.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Visible = true ;
                // The second group repeats the seven query sections of the first, with the same
                // texts, widths and heights. Only MinScale changes, to 5E-6.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                // Same CATDPG = '1' test as in the first group. The two sections differ only in
                // MinScale, so a feature with code 1 is covered by one section in each group.
                layer.Params.Query = "CATDPG = '1'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "chemical waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "CATDPG = '2'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "nuclear waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "CATDPG = '3'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "explosives dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "CATDPG = '4'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "spoil ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "CATDPG = '5'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "vessel dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "CATDPG = '6'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                // The combined-code section again carries Height -80 and no Width, as in the first
                // group.
                layer.Params.Labels.Height = -80 ;
                layer.Params.Labels.Value = "chemical waste and explosives dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                // The same two-order IN list as in the first group, now paired with MinScale 5E-6.
                layer.Params.Query = "CATDPG IN ( '2,4', '4,2')" ;
                layer.Params.Visible = true ;
                // Opens the third group, again query-less and without label text. Its MinScale of
                // 1E-6 is 1/1000000, five times lower than the second group's 5E-6.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Visible = true ;
                // The seven query sections of the third group, each with MinScale 1E-6 and
                // otherwise the same settings as in the first two groups.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '1'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "chemical waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '2'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "nuclear waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '3'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "explosives dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '4'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "spoil ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '5'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "vessel dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '6'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Height = -80 ;
                layer.Params.Labels.Value = "chemical waste and explosives dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                // Last section of the third group, with the combined-code query at MinScale 1E-6.
                layer.Params.Query = "CATDPG IN ( '2,4', '4,2')" ;
                layer.Params.Visible = true ;
                // Opens the fourth group. Its MinScale is 1E-6, the same as the third group's, so
                // the third and fourth groups cover the same scale range with the same seven
                // queries.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Visible = true ;
                // Fourth-group sections, the same as the third group's, including MinScale 1E-6.
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '1'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "chemical waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '2'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "nuclear waste dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '3'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "explosives dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '4'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "spoil ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '5'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Value = "vessel dumping ground" ;
                layer.Params.Labels.Width = -50 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "CATDPG = '6'";
                layer.Params.Visible = true ;
                layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Height = -80 ;
                layer.Params.Labels.Value = "chemical waste and explosives dumping ground" ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                // The final DMPGRD section, ending the 32-section sequence. The branch ends after
                // its Visible assignment.
                layer.Params.Query = "CATDPG IN ( '2,4', '4,2')" ;
                layer.Params.Visible = true ;
         } else
         if ( _prim == "VEGATN" ) {
              // VEGATN is one of the plain branches. It sets one section with no Add(), no Query
              // and no scale range, so MaxScale and MinScale keep whatever values the layer
              // already had. It styles the area fill and a dotted outline.
              layer.Active     = true ;
              layer.Caption    = "Vegetation" ;
              layer.Name       = "VEGATN" ;
              layer.Params.Area.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              // Labels.Field names the attribute, and Labels.Value wraps the same name in braces,
              // "{OBJNAM}". Most plain branches set the two as a pair, so a new plain branch
              // should set both to the same attribute name.
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              // Most plain branches set the marker style to Circle even when they give no marker
              // colour. In those branches the marker keeps any colour the layer already has.
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
         if ( _prim == "DYKCON" ) {
              // DYKCON styles a line, through Line.Color and Line.OutlineColor, instead of an
              // area. Its two colour strings are the same two that VEGATN uses for its area fill
              // and outline.
              layer.Active     = true ;
              layer.Caption    = "Dyke" ;
              layer.Name       = "DYKCON" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
         if ( _prim == "OBSTRN" ) {
              // OBSTRN is a symbol-based point style. It clears the area outline, area pattern and
              // every line pen and brush, sets Line.Width to -1, and draws markers with a prepared
              // symbol at size -13. Its scale range runs from 1E-6 (1/1000000) to 1.0.
              layer.Active     = true ;
              layer.Caption    = "Obstruction" ;
              layer.Name       = "OBSTRN" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1;
              // The marker fill and outline use the same colour string, so the outline does not
              // differ from the fill. PILBOP and SISTAT use the same pair.
              layer.Params.Marker.Color = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.Size = -13 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:OBSTRN01ext");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Visible = true ;
         } else
        if (_prim == "WRECKS")
        {
              // WRECKS follows the OBSTRN settings except for three values: a GRAY marker colour
              // with no outline colour, marker size -15 and a different symbol. The scale range is
              // the same, 1E-6 to 1.0.
              layer.Active     = true ;
              layer.Caption    = "Wreck" ;
              layer.Name       = "WRECKS" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Marker.Size = -15 ;
              // The symbol text goes to Prepare exactly as written, including the letter case of
              // its suffix. Here the suffix is "EXT" in capitals, while other names in this method
              // end in "ext".
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:WRECK01EXT");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Visible = true ;
          } else
         if (_prim == "LNDMRK")
         {
              // LNDMRK labels come from the INFORM attribute, not OBJNAM, in the Arial Narrow font
              // at size 8. The label box is wide (Width -600, Height -100) and sits to the right
              // of the feature.
              layer.Active     = true ;
              layer.Caption    = "Landmark" ;
              layer.Name       = "LNDMRK" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Field = "INFORM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Name = "Arial Narrow";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{INFORM}" ;
              layer.Params.Labels.Width = -600 ;
              // A line colour is set here, but Line.Style is Clear two lines below and the outline
              // pen and brush are cleared too. Of all the line settings, only the colour and Width
              // -2 carry a value.
              layer.Params.Line.Color = __Global.ParamColor("202:0:219:255", colorNone);
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -2 ;
              layer.Params.Marker.Color = __Global.ParamColor("41:41:41:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("41:41:41:255", colorNone);
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:LNDMRK01ext");
              layer.Params.MaxScale = 1.000000E+0 ;
              // MinScale 2E-6 equals 1/500000. It lies between the 5E-6 and 1E-6 used by other
              // branches, and PILBOP uses the same value.
              layer.Params.MinScale = 2.000000E-6 ;
              layer.Params.Visible = true ;
         } else
         if ( _prim == "NAVLNE" ) {
              // NAVLNE draws a dotted line in a single colour and labels it with OBJNAM. It has no
              // scale range or sections.
              layer.Active     = true ;
              layer.Caption    = "Navigation line" ;
              layer.Name       = "NAVLNE" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dot;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "HRBFAC")
        {
            
              // HRBFAC fills areas with a repeated symbol, SymbolGap -10 and SymbolSize -13,
              // inside a dashed outline of width -1. It also prepares the same symbol a second
              // time for point markers at size -20. The two Prepare calls are separate, so each
              // use gets its own call.
              layer.Active     = true ;
              layer.Caption    = "Harbour facility" ;
              layer.Name       = "HRBFAC" ;
              layer.Params.Area.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:HRBFAC01ext");
              layer.Params.Area.SymbolGap = -10 ;
              layer.Params.Area.SymbolSize = -13 ;
              // The label colour here, 245:245:245:255, differs from the label font colour, GRAY,
              // set two lines later. The two are independent properties.
              layer.Params.Labels.Color = __Global.ParamColor("245:245:245:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Height = -100 ;
              // A three-part position list. Other branches use one part, such as MIDDLERIGHT, or
              // two, such as MIDDLECENTER:FLOW.
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLECENTER:MIDDLERIGHT:FLOW", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}" ;
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Marker.Size = -20 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:HRBFAC01ext");
              layer.Params.MaxScale = 1.000000E+0 ;
              // The scale range runs from 1.25E-5 (1/80000) to 1.0, the same as the first DMPGRD
              // group and BCNLAT's first group.
              layer.Params.MinScale = 1.250000E-5 ;
              layer.Params.Visible = true ;
         } else
         if ( _prim == "TOPMAR" ) {
              // TOPMAR sets only labels, the marker style and Visible. It gives no colour for
              // area, line or marker.
              layer.Active     = true ;
              layer.Caption    = "Top mark" ;
              layer.Name       = "TOPMAR" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "PRDARE")
        {
              // PRDARE uses the same dark colour string for the area fill and the dotted outline,
              // so the outline is drawn in the fill colour.
              layer.Active     = true ;
              layer.Caption    = "Production / storage area" ;
              layer.Name       = "PRDARE" ;
              layer.Params.Area.Color = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "ROADWY")
        {
              // ROADWY sets the area outline and the line colour to the same string,
              // 139:102:31:255. Areas and lines from this layer therefore share their edge colour.
              layer.Active     = true ;
              layer.Caption    = "Road" ;
              layer.Name       = "ROADWY" ;
              layer.Params.Area.Color = __Global.ParamColor("201:185:122:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "LNDELV")
        {
            
              // LNDELV labels follow the geometry (Alignment Follow) and take their text field
              // from ELEVAT. It sets Labels.Field but no Labels.Value. The label colour, font
              // colour and marker colour all use one colour string.
              layer.Active     = true ;
              layer.Caption    = "Land elevation" ;
              layer.Name       = "LNDELV" ;
              layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
              layer.Params.Labels.Color = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Labels.Field = "ELEVAT";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Color = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Line.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Marker.Color = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "RAILWY")
        {
              // RAILWY is a plain line style: one line colour and OBJNAM labels, with no scale
              // range.
              layer.Active     = true ;
              layer.Caption    = "Railway" ;
              layer.Name       = "RAILWY" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("139:102:31:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
           } else
           if (_prim == "BUISGL")
           {
              // BUISGL gives areas and markers the same fill and outline pair. Areas and point
              // features of this code therefore look alike.
              layer.Active     = true ;
              layer.Caption    = "Building, single" ;
              layer.Name       = "BUISGL" ;
              layer.Params.Area.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "PILBOP")
        {
              // PILBOP has the OBSTRN layout with a larger marker (-25), its own symbol, and
              // MinScale 2E-6 (1/500000).
              layer.Active     = true ;
              layer.Caption    = "Pilot boarding place" ;
              layer.Name       = "PILBOP" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:PILBOP02");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 2.000000E-6 ;
              layer.Params.Visible = true ;
        } else
        if (_prim == "UWTROC")
        {
              // UWTROC takes its label field from VALSOU and sets no Labels.Value. It uses centred
              // italic Arial Narrow in GRAY, in a small box (Height -20, Width -50).
              layer.Active     = true ;
              layer.Caption    = "Underwater rock / awash rock" ;
              layer.Name       = "UWTROC" ;
              layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
              layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Field = "VALSOU";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Name = "Arial Narrow";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
              layer.Params.Labels.Height = -20 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLECENTER", positionNone);
              layer.Params.Labels.Width = -50 ;
              // The marker is a Circle of size -15 with a cleared fill pattern and a dashed
              // outline of width -1, and no marker colour is set. Visible is assigned before the
              // scale range here, while the other branches set it last.
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Marker.Size = -15 ;
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.OutlineStyle = DRAROVEL_PenStyle.Dash;
              layer.Params.Visible = true ;
              layer.Params.MaxScale = 1.000000E+0 ;
              // MinScale 1.25E-5, 1/80000, is the same as SOUNDG's, which uses a similar label
              // layout.
              layer.Params.MinScale = 1.250000E-5 ;
          } else
          if (_prim == "SILTNK")
          {
              // SILTNK shares BUISGL's area fill and outline colours but sets no marker colours.
              layer.Active     = true ;
              layer.Caption    = "Silo / tank" ;
              layer.Name       = "SILTNK" ;
              layer.Params.Area.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "DRYDOC")
        {
            
              // DRYDOC uses the ROADWY fill colour with a different outline colour, and labels
              // with OBJNAM.
              layer.Active     = true ;
              layer.Caption    = "Dry dock" ;
              layer.Name       = "DRYDOC" ;
              layer.Params.Area.Color = __Global.ParamColor("201:185:122:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("82:90:92:255", colorNone);
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "CRANES")
        {
              // CRANES styles only markers and labels. Its marker pair is the same as BUISGL's
              // marker pair.
              layer.Active     = true ;
              layer.Caption    = "Crane" ;
              layer.Name       = "CRANES" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
         if (_prim == "M_QUAL")
         {
              // Active is false here. M_QUAL, MAGVAR and M_NSYS are the only three branches that
              // set it so. Visible is still set to true at the end of each, so the two flags are
              // assigned separately.
              layer.Active     = false ;
              layer.Caption    = "Quality of data" ;
              layer.Name       = "M_QUAL" ;
              // Fill and dotted outline share one colour string, with the pattern cleared, the
              // same pattern as PRDARE.
              layer.Params.Area.Color = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "MAGVAR")
        {
              // MAGVAR, the second of the three inactive branches, sets a marker colour that
              // FOGSIG also uses.
              layer.Active     = false ;
              layer.Caption    = "Magnetic variation" ;
              layer.Name       = "MAGVAR" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("211:166:233:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "M_NSYS")
        {
              // M_NSYS, the third inactive branch, pairs an area fill colour with the outline
              // colour used by M_QUAL.
              layer.Active     = false ;
              layer.Caption    = "Navigational system of marks" ;
              layer.Name       = "M_NSYS" ;
              layer.Params.Area.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
        if (_prim == "RESARE")
        {
              // RESARE styles areas with a dashed outline of width -1 and a repeated symbol
              // (SymbolGap -20, SymbolSize -13). The gap is twice the HRBFAC gap of -10. Lines and
              // markers are also configured, and eight Add() calls follow.
              layer.Active     = true ;
              layer.Caption    = "Restricted area" ;
              layer.Name       = "RESARE" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("202:0:219:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:OSPARE65ext");
              layer.Params.Area.SymbolGap = -20 ;
              layer.Params.Area.SymbolSize = -13 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.Color = __Global.ParamColor("183:0:183:255", colorNone);
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              // Line.Width -3 is the widest plain line width in the method. The line Style and
              // outline are cleared, so the width goes with the colour set above.
              layer.Params.Line.Width = -3 ;
              layer.Params.Marker.Color = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -20 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              // 1.000000001E-9 is about 1/999999999, the smallest MinScale in the method. A
              // section with it reaches much further than the 1E-6 sections, which stop at
              // 1/1000000.
              layer.Params.MinScale = 1.000000001E-9 ;
              // RESARE queries compare RESTRN with an unquoted number, while most other branches
              // quote the value. Copy the form used here when adding a RESTRN section.
              layer.Params.Query = "RESTRN=1";
              layer.Params.Visible = true ;
              // RESARE has nine sections in three groups of three: RESTRN 1, 3 and 7. In the first
              // group, RESTRN=1 is the base section with the symbol set above, RESTRN=3 uses the
              // symbol on the next line, and RESTRN=7 uses a third symbol.
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:OSPARE56ext");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Query = "RESTRN=3";
              layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BRTHNO01");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Query = "RESTRN=7" ;
              layer.Params.Visible = true ;  
              // This RESTRN=1 section assigns no Area.Symbol, unlike the base section. Whether it
              // draws a symbol depends on what the section holds when it is created.
              layer.ParamsList.Add() ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Query = "RESTRN=1";
              layer.Params.Visible = true ;
              // Second-group RESTRN=3 section, with the same symbol and MinScale 1.000000001E-9 as
              // the first group's.
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:OSPARE56ext");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Query = "RESTRN=3";
              layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BRTHNO01");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Query = "RESTRN=7" ;
              layer.Params.Visible = true ;  
              // Opens the third group. It repeats the RESTRN 1, 3 and 7 pattern at MinScale 1E-6
              // (1/1000000), and its RESTRN=1 section again sets no symbol.
              layer.ParamsList.Add() ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Query = "RESTRN=1";
              layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:OSPARE56ext");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Query = "RESTRN=3";
              layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
              layer.Params.Area.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BRTHNO01");
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              // Last RESARE section. The spacing before the semicolon differs from the other
              // RESTRN=7 lines, but the query text is the same.
              layer.Params.Query = "RESTRN=7";
              layer.Params.Visible = true ;
        } else
        if (_prim == "PILPNT")
        {
            
              // PILPNT draws small black circle markers (size -7) and clears all area and line
              // drawing. Its MinScale of 2.5E-5 (1/40000) is the largest in the method, twice the
              // common 1.25E-5.
              layer.Active     = true ;
              layer.Caption    = "Pile" ;
              layer.Name       = "PILPNT" ;
              layer.Params.Area.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Marker.Size = -7 ;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 2.500000E-5 ;
              layer.Params.Visible = true ;
         } else
         if ( _prim == "DEPCNT" ) {
              // DEPCNT is a line style: a line colour with a separate outline colour, and OBJNAM
              // labels. It has no scale range.
              layer.Active     = true ;
              layer.Caption    = "Depth contour" ;
              layer.Name       = "DEPCNT" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("133:213:224:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("165:166:148:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if ( _prim == "SOUNDG" ) {
              // SOUNDG labels each feature with its SOUNDING attribute, in centred italic Arial
              // Narrow GRAY inside a small -20 by -50 box. The area, line and marker drawing is
              // cleared or kept minimal (marker size -1), so the text carries most of the display.
              layer.Active     = true ;
              layer.Caption    = "Sounding" ;
              layer.Name       = "SOUNDG" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
              layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Field = "SOUNDING";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Name = "Arial Narrow";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
              layer.Params.Labels.Height = -20 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLECENTER", positionNone);
              // Field and Value name the same attribute, SOUNDING, following the pair pattern used
              // with OBJNAM elsewhere.
              layer.Params.Labels.Value = "{SOUNDING}";
              layer.Params.Labels.Width = -50 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -1 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.250000E-5 ;
              layer.Params.Visible = true ;
        } else
        if (_prim == "RDOCAL")
        {
              // RDOCAL sets the line style to Dot but gives no line colour. The dotted line then
              // uses whatever colour the layer already has.
              layer.Active     = true ;
              layer.Caption    = "Radio calling-in point" ;
              layer.Name       = "RDOCAL" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dot;
              layer.Params.Marker.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "MORFAC")
        {
              // MORFAC uses the same marker fill and outline pair as CRANES and BUISGL.
              layer.Active     = true ;
              layer.Caption    = "Mooring/warping facility" ;
              layer.Name       = "MORFAC" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("7:7:7:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
         if (_prim == "FOGSIG")
         {
              // FOGSIG is a marker-only style. It uses the same marker colour as MAGVAR, but
              // unlike MAGVAR it stays active.
              layer.Active     = true ;
              layer.Caption    = "Fog signal" ;
              layer.Name       = "FOGSIG" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("211:166:233:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "PIPSOL")
        {
              // PIPSOL draws dashed GRAY lines of width -1 and DiagCross markers of size -20 in
              // LIME. MinScale 1.000000001E-9 gives it the widest scale range.
              layer.Active     = true ;
              layer.Caption    = "Pipeline, submarine/on land" ;
              layer.Name       = "PIPSOL" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dash;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -20 ;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Visible = true ;
         } else
        if (_prim == "RADLNE")
        {
              // RADLNE is a dotted line with one colour and OBJNAM labels, the same shape of
              // branch as NAVLNE.
              layer.Active     = true ;
              layer.Caption    = "Radar line" ;
              layer.Name       = "RADLNE" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dot;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "RECTRC")
        {
              // RECTRC draws its line with a repeated symbol: SymbolGap -4 and Width -17. Its
              // outline is cleared, and it does not clear Line.Style the way OBSTRN does.
              layer.Active     = true ;
              layer.Caption    = "Recommended track" ;
              layer.Name       = "RECTRC" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:RECTRC92ext");
              layer.Params.Line.SymbolGap = -4 ;
              layer.Params.Line.Width = -17 ;
              layer.Params.Marker.Color = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -20 ;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Visible = true ;
         } else
        if (_prim == "DAMCON")
        {
              // DAMCON sets line colours and clears the line fill pattern. It shares its line
              // colour with DYKCON and its outline colour with DRYDOC's area outline.
              layer.Active     = true ;
              layer.Caption    = "Dam" ;
              layer.Name       = "DAMCON" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("177:145:57:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("82:90:92:255", colorNone);
              layer.Params.Line.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "CBLSUB")
        {
              // CBLSUB matches PIPSOL except for the line colour, with the same dashed width-1
              // line, DiagCross markers and MinScale 1.000000001E-9.
              layer.Active     = true ;
              layer.Caption    = "Cable, submarine" ;
              layer.Name       = "CBLSUB" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8;
              layer.Params.Line.Color = __Global.ParamColor("202:0:219:255", colorNone);
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dash;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("LIME", colorNone);
              layer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Size = -20 ;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Visible = true ;
         } else
        if (_prim == "DISMAR")
        {
              // DISMAR is marker-only. Its marker colour also appears in RDOCAL.
              layer.Active     = true ;
              layer.Caption    = "Distance mark" ;
              layer.Name       = "DISMAR" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if ( _prim == "SLCONS" ) {
              // SLCONS gives areas a dashed outline and lines a dashed stroke. The area outline
              // and the line outline share one colour string.
              layer.Active     = true ;
              layer.Caption    = "Shoreline Construction" ;
              layer.Name       = "SLCONS" ;
              layer.Params.Area.Color = __Global.ParamColor("201:185:122:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("165:166:148:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("105:105:105:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("165:166:148:255", colorNone);
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dash;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "COALNE")
        {
              // COALNE is a dotted line in one colour with OBJNAM labels.
              layer.Active     = true ;
              layer.Caption    = "Coastline" ;
              layer.Name       = "COALNE" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("82:90:92:255", colorNone);
              layer.Params.Line.Style = DRAROVEL_PenStyle.Dot;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "SISTAW")
        {
              // SISTAW is marker-only, with a single marker colour and no symbol.
              layer.Active     = true ;
              layer.Caption    = "Signal station, warning" ;
              layer.Name       = "SISTAW" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Color = __Global.ParamColor("212:234:238:255", colorNone);
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if (_prim == "SISTAT")
        {
              // SISTAT has the PILBOP layout: a symbol marker of size -25 with matching fill and
              // outline. Its MinScale is 1.25E-5 instead of PILBOP's 2E-6, so its range is
              // narrower.
              layer.Active     = true ;
              layer.Caption    = "Signal station, traffic" ;
              layer.Name       = "SISTAT" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -1 ;
              layer.Params.Marker.Color = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("198:77:187:255", colorNone);
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:SISTAT02");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.250000E-5 ;
              layer.Params.Visible = true ;
        } else
        if (_prim == "TIDEWY")
        {
              // TIDEWY sets only labels, the marker style and Visible, like TOPMAR.
              layer.Active     = true ;
              layer.Caption    = "Tideway" ;
              layer.Name       = "TIDEWY" ;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
        } else
        if ( _prim == "BCNLAT" ) {
              // BCNLAT base section: RED area and line outlines of width -1, a SILVER marker with
              // a dark outline, and a symbol at size -20. It has no Query, and its MinScale is
              // 1.25E-5 (1/80000).
              layer.Active     = true ;
              layer.Caption    = "Beacon, lateral" ;
              layer.Name       = "BCNLAT" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Line.OutlineWidth = -1 ;
              layer.Params.Line.Width = -1 ;

              layer.Params.Marker.Color = __Global.ParamColor("SILVER", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("64:64:64:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -20 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT01ext");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.250000E-5 ;
              layer.Params.Visible = true ;

            // BCNLAT has 12 sections from 11 Add() calls. The base is followed by COLOUR '3', '4'
            // and 'MISSING' at 1.25E-5. Next come a query-less section and the same three at 5E-6.
            // Last come a query-less section at 1.000000001E-9 and the three again at 1E-6. Each
            // query section repeats the full area and line clearing.
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT15");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                // A feature whose COLOUR equals '3' gets the symbol and marker colour set in this
                // section. '4' is handled by the next section with its own symbol and colour.
                layer.Params.Query = "COLOUR = '3'";
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT16");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "COLOUR = '4'";
                layer.Params.Visible = true ;
            // The 'MISSING' section sets no Marker.Color and no Marker.Symbol. Only its outline
            // colour and cleared drawing are given, so a COLOUR equal to that literal keeps
            // whatever marker settings the section already holds.
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                layer.Params.Query = "COLOUR = 'MISSING'";
                layer.Params.Visible = true ;
            // Query-less section that opens the 5E-6 group. It sets only font size, scale range
            // and Visible.
            layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                // The COLOUR '3' section again, now with MinScale 5E-6 (1/200000), and otherwise
                // the same as the first group's.
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT15");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "COLOUR = '3'";
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT16");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "COLOUR = '4'";
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.OutlineColor = __Global.ParamColor("55:55:55:255", colorNone);
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "COLOUR = 'MISSING'";
                layer.Params.Visible = true ;
            // Opens the last group. This section has no query, a GRAY marker with outline width 0,
            // and MinScale 1.000000001E-9. Its range therefore reaches well below the 1E-6 of the
            // three sections after it.
            layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Marker.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Marker.OutlineWidth = 0 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = true ;
            // In the last group the marker outline colour equals the marker fill and the outline
            // width is 0, while the earlier groups use a separate dark outline.
            // Line.OutlinePattern is also cleared here, which the earlier groups do not do.
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineWidth = 0 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT15");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR = '3'";
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineWidth = 0 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT16");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR = '4'";
                layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Marker.OutlineWidth = 0 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                // The final BCNLAT section. For 'MISSING' in this group the marker is GRAY with a
                // matching outline.
                layer.Params.Query = "COLOUR = 'MISSING'";
                layer.Params.Visible = true ;
        } else
        if (_prim == "BRIDGE")
        {
              // BRIDGE uses one colour for the area fill and the line, and another for both
              // outlines. It clears the line fill pattern and labels with OBJNAM.
              layer.Active     = true ;
              layer.Caption    = "Bridge" ;
              layer.Name       = "BRIDGE" ;
              layer.Params.Area.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("BLACK", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Line.Color = __Global.ParamColor("197:69:195:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("125:137:140:255", colorNone);
              layer.Params.Line.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              layer.Params.Visible  = true  ;
         } else
       if ( _prim == "BOYSPP" ) {
              // The BOYSPP base section is Active but its Visible is false, with MinScale
              // 1.000000001E-9. Only its RED outline settings are given. Buoys are drawn through
              // the query sections that follow.
              layer.Active     = true ;
              layer.Caption    = "Buoy, special purpose/general" ;
              layer.Name       = "BOYSPP" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Line.OutlineWidth = -1 ;
              layer.Params.Line.Width = -1 ;

              layer.Params.Marker.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Visible = false ;
              // BOYSPP has nine sections from eight Add() calls, in three groups. Each group holds
              // a shape-list section using one symbol and a second shape-list section using
              // another. A hidden query-less section separates one group from the next. MinScale
              // is 5E-6 in the first group and 1E-6 in the other two.
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("41:198:178:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("105:32:219:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSAW12");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                // BOYSHP values 1, 3, 6 and 7 select this section, and 2, 4 and 5 select the next.
                // A value in neither list, such as 8, matches neither query section.
                layer.Params.Query = "BOYSHP IN ('1', '3', '6', '7')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("148:243:12:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("155:37:96:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                // The second shape list shares every label, line and marker setting with the first
                // except the symbol, line colour and area colour.
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSPP35");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "BOYSHP IN ('2', '4', '5')";
                layer.Params.Visible = true ;
              // This hidden separator section repeats the base's Visible false and 1.000000001E-9
              // range, with no query.
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("41:198:178:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("105:32:219:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSAW12");
                layer.Params.MaxScale = 1.000000E+0 ;
                // The second group's sections keep the first group's settings but use MinScale
                // 1E-6 (1/1000000) instead of 5E-6.
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "BOYSHP IN ('1', '3', '6', '7')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("148:243:12:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("155:37:96:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSPP35");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "BOYSHP IN ('2', '4', '5')";
                layer.Params.Visible = true ;
              // Second hidden separator, the same as the first.
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("41:198:178:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("105:32:219:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSAW12");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                // This list is written without spaces after the commas. The quoted values are the
                // same as in the earlier lists, so the spacing changes no literal.
                layer.Params.Query = "BOYSHP IN ('1','3','6','7')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("148:243:12:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("155:37:96:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYSPP35");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "BOYSHP IN ('2','4','5')";
                layer.Params.Visible = true ;
        } else
        if ( _prim == "BOYLAT" ) {
              // The BOYLAT base section is Active but hidden, with only RED outlines and MinScale
              // 1.000000001E-9, like BOYSPP's. Eleven Add() calls follow.
              layer.Active     = true ;
              layer.Caption    = "Buoy, lateral" ;
              layer.Name       = "BOYLAT" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Line.OutlineWidth = -1 ;
              layer.Params.Line.Width = -1 ;

              layer.Params.Marker.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Visible = false ;
              // BOYLAT has 12 sections from 11 Add() calls. After the base come a pair at 1.25E-5
              // for COLOUR '3'/'3,4,3' and '4'/'4,3,4', then three more pairs, at 5E-6, 1E-6 and
              // 1E-6. Each of those three pairs is preceded by a hidden query-less section.
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("236:3:87:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("243:242:242:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("142:73:203:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT24");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                // The colour value matches here only when it is exactly '3' or '3,4,3'. A value
                // such as '3,4' equals neither literal.
                layer.Params.Query = "COLOUR IN ('3', '3,4,3')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("245:35:189:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("243:242:242:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("24:181:178:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT13");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.250000E-5 ;
                // The two spaces after the comma fall outside the quotes, so the listed values are
                // still '4' and '4,3,4'.
                layer.Params.Query = "COLOUR IN ('4',  '4,3,4')";
                layer.Params.Visible = true ;
              // Hidden separator before the 5E-6 pair, with the same settings as the BOYSPP
              // separators.
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("236:3:87:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                // From the second pair on, the label colour is 239:236:236:255. The first pair
                // uses 243:242:242:255, so the two groups differ in label colour as well as in
                // MinScale.
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("142:73:203:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT24");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('3', '3,4,3')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("245:35:189:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("24:181:178:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT13");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 5.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('4',  '4,3,4')";
                layer.Params.Visible = true ;
              // Separator before the first 1E-6 pair.
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("236:3:87:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("142:73:203:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT24");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('3', '3,4,3')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("245:35:189:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("24:181:178:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT13");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('4', '4,3,4')";
                layer.Params.Visible = true ;
              // Separator before the last pair. That pair repeats the previous one exactly,
              // MinScale 1E-6 included.
              layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("236:3:87:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("142:73:203:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("238:90:108:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT24");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('3', '3,4,3')";
                layer.Params.Visible = true ;
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("245:35:189:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("239:236:236:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}" ;
                layer.Params.Labels.Width = -600 ;
                layer.Params.Line.Color = __Global.ParamColor("24:181:178:255", colorNone);
                layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Line.OutlineWidth = 0 ;
                layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                layer.Params.Marker.Color = __Global.ParamColor("124:240:91:255", colorNone);
                layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
                layer.Params.Marker.OutlineWidth = -1 ;
                layer.Params.Marker.Size = -25 ;
                layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYLAT13");
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000E-6 ;
                layer.Params.Query = "COLOUR IN ('4', '4,3,4')";
                layer.Params.Visible = true ;
        } else
        if ( _prim == "BCNSPP" )
        {
              // BCNSPP is a single section with no Add(). It uses a beacon symbol from the lateral
              // set at marker size -25, a red-violet line at width -2 with a cleared style, and
              // MinScale 1E-6.
              layer.Active     = true ;
              layer.Caption    = "Beacon, special purpose/general" ;
              layer.Name       = "BCNSPP" ;
              layer.Params.Area.Color = __Global.ParamColor("255:210:255:255", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.Color = __Global.ParamColor("202:0:219:255", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.Width = -2 ;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("62:62:62:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BCNLAT13");
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000E-6 ;
              layer.Params.Visible = true ;
          } else
          if ( _prim == "BOYCAR" ) {
              // The BOYCAR base section is Active but hidden, with RED outlines and MinScale
              // 1.000000001E-9, following the same opening as BOYSPP and BOYLAT.
              layer.Active     = true ;
              layer.Caption    = "Buoy, cardinal" ;
              layer.Name       = "BOYCAR" ;
              layer.Params.Area.Color = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Area.OutlineWidth = -1 ;
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Line.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.Line.OutlineWidth = -1 ;
              layer.Params.Line.Width = -1 ;

              layer.Params.Marker.OutlineColor = __Global.ParamColor("RED", colorNone);
              layer.Params.MaxScale = 1.000000E+0 ;
              layer.Params.MinScale = 1.000000001E-9 ;
              layer.Params.Visible = false ;
              // BOYCAR has 20 sections from 19 Add() calls. After the base come four groups of
              // four sections, for COLOUR '2,6', '2,6,2', '6,2' and '6,2,6', each with its own
              // symbol. The groups sit at MinScale 1.25E-5, 5E-6, 1E-6 and 1E-6, and a hidden
              // query-less section precedes each of the last three groups.
              layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("25:97:89:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}";
                layer.Params.Labels.Width = -600;
              // The shallower indentation from here has no effect. These line and marker
              // assignments still belong to the section begun by the Add() above, because only the
              // next Add() starts a new section.
              layer.Params.Line.Color = __Global.ParamColor("198:38:47:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR01");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.250000E-5 ;
            // An equality test, so only the exact text '2,6' matches. '2,6,2' and '6,2' have their
            // own sections, and the four sections are told apart only by their colour sequence.
            layer.Params.Query = "COLOUR = '2,6'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("209:139:50:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              // Only the second section of each BOYCAR group uses MIDDLERIGHT:FLOW. The other
              // three use plain MIDDLERIGHT.
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT:FLOW", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("189:59:219:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR02");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.250000E-5 ;
            layer.Params.Query = "COLOUR = '2,6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("18:152:22:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("36:221:28:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              // Third symbol of the four, chosen when COLOUR equals '6,2'.
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR03");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.250000E-5 ;
            layer.Params.Query = "COLOUR = '6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("9:169:51:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("69:5:177:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              // Fourth symbol, chosen when COLOUR equals '6,2,6'. The first group ends after its
              // Visible assignment below.
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR04");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.250000E-5 ;
            layer.Params.Query = "COLOUR = '6,2,6'";
            layer.Params.Visible = true ;
            // Hidden separator before the 5E-6 group, with the same settings as the other buoy
            // branches' separators.
            layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
            layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("25:97:89:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}";
                layer.Params.Labels.Width = -600;
              layer.Params.Line.Color = __Global.ParamColor("198:38:47:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR01");
            layer.Params.MaxScale = 1.000000E+0 ;
            // The second group repeats the first group's four sections with MinScale 5E-6
            // (1/200000).
            layer.Params.MinScale = 5.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("209:139:50:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT:FLOW", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("189:59:219:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR02");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 5.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("18:152:22:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("36:221:28:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR03");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 5.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("9:169:51:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("69:5:177:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR04");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 5.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2,6'";
            layer.Params.Visible = true ;
            // Separator before the third group.
            layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
            layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("25:97:89:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}";
                layer.Params.Labels.Width = -600;
              layer.Params.Line.Color = __Global.ParamColor("198:38:47:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR01");
            layer.Params.MaxScale = 1.000000E+0 ;
            // The third group uses MinScale 1E-6 (1/1000000).
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("209:139:50:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT:FLOW", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("189:59:219:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR02");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("18:152:22:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("36:221:28:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR03");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("9:169:51:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("69:5:177:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR04");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2,6'";
            layer.Params.Visible = true ;
            // Separator before the fourth group. The fourth group's four sections match the third
            // group's, with MinScale 1E-6 again.
            layer.ParamsList.Add() ;
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.MaxScale = 1.000000E+0 ;
                layer.Params.MinScale = 1.000000001E-9 ;
                layer.Params.Visible = false ;
            layer.ParamsList.Add() ;
                layer.Params.Area.Color = __Global.ParamColor("25:97:89:255", colorNone);
                layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer.Params.Area.OutlineWidth = 1 ;
                layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
                layer.Params.Labels.Field = "OBJNAM";
                layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
                layer.Params.Labels.Font.Size = 8 ;
                layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
                layer.Params.Labels.Height = -100 ;
                layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
                layer.Params.Labels.Value = "{OBJNAM}";
                layer.Params.Labels.Width = -600;
              layer.Params.Line.Color = __Global.ParamColor("198:38:47:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR01");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("209:139:50:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT:FLOW", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("189:59:219:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR02");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '2,6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("18:152:22:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("36:221:28:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR03");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2'";
            layer.Params.Visible = true ;
            layer.ParamsList.Add() ;
              layer.Params.Area.Color = __Global.ParamColor("9:169:51:255", colorNone);
              layer.Params.Area.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Area.OutlineWidth = 1 ;
              layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
              layer.Params.Labels.Color = __Global.ParamColor("244:244:244:255", colorNone);
              layer.Params.Labels.Field = "OBJNAM";
              layer.Params.Labels.Font.Color = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Labels.Font.Size = 8 ;
              layer.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold;
              layer.Params.Labels.Height = -100 ;
              layer.Params.Labels.Position = __Global.ParamPosition("MIDDLERIGHT", positionNone);
              layer.Params.Labels.Value = "{OBJNAM}";
              layer.Params.Labels.Width = -600 ;
              layer.Params.Line.Color = __Global.ParamColor("69:5:177:255", colorNone);
              layer.Params.Line.OutlineColor = __Global.ParamColor("GRAY", colorNone);
              layer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
              layer.Params.Line.OutlineWidth = 0 ;
              layer.Params.Line.Style = DRAROVEL_PenStyle.Clear;
              layer.Params.Marker.Color = __Global.ParamColor("243:229:77:255", colorNone);
              layer.Params.Marker.OutlineColor = __Global.ParamColor("95:95:95:255", colorNone);
              layer.Params.Marker.OutlineWidth = -1 ;
              layer.Params.Marker.Size = -25 ;
              layer.Params.Marker.Symbol = __Global.SymbolList().Prepare("LIBSVG:S52:BOYCAR04");
            layer.Params.MaxScale = 1.000000E+0 ;
            layer.Params.MinScale = 1.000000E-6 ;
            layer.Params.Query = "COLOUR = '6,2,6'";
            // The final BOYCAR section and the end of the last matched branch. Every one of the 46
            // branches ends by assigning Visible.
            layer.Params.Visible = true ;
          } else
          {
              // Reached by any _prim that equals none of the 46 literals, null included. The call
              // passes the original parameters unchanged, so whatever vVD2 does with the layer
              // starts from the state the caller handed in.
              vVD2( _prim, _layer ) ;
          }
    }
    }
}
