/*
 * Styles a vector layer from a short object class code. lVDD compares the code against twenty
 * fixed strings in a nested chain. On a match it writes the caption, name, activity, colors,
 * symbols, label settings and scale limits into the layer passed in. Codes outside the list go to
 * DontCare, whose body is empty, so that layer receives no writes at all. Most branches fill a
 * single parameter set, but the depth-area and seabed-area branches also append parameter groups
 * through ParamsList.Add, each group carrying its own Query string. Colors and label positions are
 * built from string arguments by __Global.ParamColor and __Global.ParamPosition.
 */
using System;
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_LayerS57 : DRAROVEL_LayerCompoundVector
    {
        /// <summary>
        /// Object class codes that lVDD does not know: _elayer keeps the style it has.
        /// </summary>
        internal void DontCare( String _s,
                                DRAROVEL_LayerVector _elayer
                              )
        {
        }

        /// <summary>
        /// Styles _elayer according to the code in _s. C# string equality is ordinal and
        /// case-sensitive, so "depare" or " DEPARE" falls through to DontCare. A null or empty _s
        /// also compares unequal to every code and ends there. Each code leads to exactly one
        /// branch, and no branch resets properties it does not name. Anything already set on the
        /// layer therefore stays unless that branch writes over it. Nothing is returned; the caller
        /// sees the effect only through the layer object.
        /// </summary>
        internal void lVDD( String _s,
                                            DRAROVEL_LayerVector _elayer
                                          )
        {
          // Passed as the second argument to every ParamColor call. It is assigned only once, to
          // its default, and is passed without ref or out, so every call in this method receives
          // that same default value.
          DRAROVEL_Color clr;
          // Passed as the second argument to every ParamPosition call. Like clr, it is set once to
          // its default and never reassigned, so each call receives the same value.
          DRAROVEL_LabelPosition pos ;
          // Working name for the layer being styled. Every branch assigns it from _elayer before
          // writing any property, and all later writes in that branch go through it.
          DRAROVEL_LayerVector l;

          // Both locals must be definitely assigned before they can be passed as arguments, which
          // is why they get default values here even though no branch changes them afterwards.
          clr = default( DRAROVEL_Color );
          pos= default( DRAROVEL_LabelPosition );

            // Each level of the chain tests one code, and the else block of that test holds the
            // styling for the code. Reading downward, the order is M_SDAT, DEPARE, LNDARE and so
            // on through CBLARE. Because all twenty codes differ, the order affects only how many
            // comparisons run, not which branch is chosen. For the input "FERYRT", the first
            // seventeen tests pass through and the else under the FERYRT test runs.
            if( !(_s == "M_SDAT") )
            {
              // The DEPARE branch for this test is by far the longest, and it sits far below at
              // the matching else. Every other code's else block likewise closes in reverse order
              // of the tests.
              if( !(_s == "DEPARE") )
              {
                if( !(_s == "LNDARE") )
                {
                  if( !(_s == "DRGARE") )
                  {
                    // M_COVR is one of three codes whose branch sets Active to false; ADMARE and
                    // M_SDAT are the other two.
                    if( !(_s == "M_COVR") )
                    {
                      if( !(_s == "LAKARE") )
                      {
                        if( !(_s == "RIVERS") )
                        {
                          if( !(_s == "CANALS") )
                          {
                            if( !(_s == "ADMARE") )
                            {
                              if( !(_s == "TS_PAD") )
                              {
                                if( !(_s == "BUAARE") )
                                {
                                  if( !(_s == "SEAARE") )
                                  {
                                    // The SBDARE branch is the only one besides DEPARE that
                                    // appends parameter groups with ParamsList.Add.
                                    if( !(_s == "SBDARE") )
                                    {
                                      if( !(_s == "LNDRGN") )
                                      {
                                        if( !(_s == "RADRNG") )
                                        {
                                          if( !(_s == "ACHARE") )
                                          {
                                            if( !(_s == "CTNARE") )
                                            {
                                              if( !(_s == "FERYRT") )
                                              {
                                                if( !(_s == "PIPARE") )
                                                {
                                                  // Last code tested. A new code inserted before this
                                                  // test keeps DontCare as the single place where
                                                  // unmatched input ends up.
                                                  if( !(_s == "CBLARE") )
                                                  {
                                                    // Reached only when _s matched none of the twenty
                                                    // codes, which includes null and empty input.
                                                    // DontCare does nothing, so _elayer keeps its
                                                    // caption, name, activity and every parameter
                                                    // exactly as the caller passed it.
                                                    DontCare( _s, _elayer ) ;
                                                  }
                                                  else
                                                  {
                                                    // Cable area styling. Area fill and outline get the
                                                    // same color string, the outline draws a prepared
                                                    // symbol, and the fill pattern is Clear. The line
                                                    // pen, line outline pen and line outline pattern are
                                                    // all Clear. Negative sizes and widths are stored
                                                    // exactly as written; this method does not convert
                                                    // them.
                                                    l = _elayer;
                                                    l.Active = true;
                                                    l.Caption = "Cable area";
                                                    l.Name = "CBLARE";
                                                    l.Params.Area.Color = __Global.ParamColor( "201:86:201:255", clr );
                                                    l.Params.Area.OutlineColor = __Global.ParamColor( "201:86:201:255", clr );
                                                    // SymbolList().Prepare is called with a
                                                    // LIBSVG-prefixed symbol name and the result is
                                                    // stored as the outline symbol. The ACHARE branch
                                                    // prepares the same name again with its own call.
                                                    l.Params.Area.OutlineSymbol = __Global.SymbolList( ).Prepare( @"LIBSVG:S52:CLIFFINDICATOR01ext" );
                                                    // OutlineWidth -11 is also the value ACHARE uses
                                                    // with this outline symbol. The other branches that
                                                    // set an outline width use -1.
                                                    l.Params.Area.OutlineWidth = -11;
                                                    l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                                    // Labels.Color and Labels.Font.Color get different
                                                    // values here, a color string and the named color
                                                    // PURPLE. No label Field is set, and the label Value
                                                    // is fixed text, so it does not depend on any
                                                    // attribute.
                                                    l.Params.Labels.Color = __Global.ParamColor( "252:222:254:255", clr );
                                                    l.Params.Labels.Font.Color = __Global.ParamColor( "PURPLE", clr );
                                                    l.Params.Labels.Font.Size = 8;
                                                    l.Params.Labels.Height = -100;
                                                    // The position string "MIDDLECENTER:FLOW" is also
                                                    // used by DRGARE and by the labelled DEPARE groups.
                                                    // Each of those places pairs it with the same label
                                                    // Height of -100 and Width of -600.
                                                    l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                                                    l.Params.Labels.Value = "cable area";
                                                    l.Params.Labels.Width = -600;
                                                    l.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                                                    l.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                                                    l.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                                                    // Line Width -1 goes with every line pen and pattern
                                                    // set to Clear. The same four line settings appear
                                                    // in ACHARE, DRGARE and the DEPARE base block.
                                                    l.Params.Line.Width = -1;
                                                    l.Params.Marker.OutlineColor = __Global.ParamColor( "RED", clr );
                                                    l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                                                    l.Params.Marker.Size = -20;
                                                    // MaxScale 1 and MinScale 0.000001 are the same
                                                    // limits DRGARE uses. ACHARE, RADRNG and the DEPARE
                                                    // base block use 1.000000001e-09 as the lower limit
                                                    // instead.
                                                    l.Params.MaxScale = 1 ;
                                                    l.Params.MinScale = 0.000001 ;
                                                    l.Params.Visible = true;
                                                  }
                                                }
                                                else
                                                {
                                                  // Pipeline area styling. Several branches share this
                                                  // shape: fill and outline colors, a dotted outline,
                                                  // a Clear fill pattern, black labels from OBJNAM at
                                                  // font size 8, a Circle marker, and Visible true.
                                                  // CTNARE uses the same fill color string as this
                                                  // branch and differs in its outline color.
                                                  l = _elayer;
                                                  l.Active = true;
                                                  l.Caption = "Pipeline area";
                                                  l.Name = "PIPARE";
                                                  l.Params.Area.Color = __Global.ParamColor( "211:166:233:255", clr );
                                                  l.Params.Area.OutlineColor = __Global.ParamColor( "125:137:140:255", clr );
                                                  l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
                                                  l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                                  l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                                  // Field names the attribute OBJNAM, and Value holds
                                                  // "{OBJNAM}". Every branch that labels by OBJNAM
                                                  // writes both lines with the same attribute name,
                                                  // and DRGARE and DEPARE pair DRVAL1 the same way.
                                                  l.Params.Labels.Field = "OBJNAM";
                                                  l.Params.Labels.Font.Size = 8;
                                                  l.Params.Labels.Value = "{OBJNAM}";
                                                  // Circle is the marker style in fifteen of the
                                                  // twenty branches. ACHARE uses DiagCross, RADRNG
                                                  // uses Cross, and CBLARE, DRGARE and DEPARE set no
                                                  // marker style.
                                                  l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                                  l.Params.Visible = true;
                                                }
                                              }
                                              else
                                              {
                                                // Ferry route styling. Besides the area and OBJNAM
                                                // label settings, this branch writes line
                                                // properties. The line color and line outline color
                                                // reuse the area's color string, the line pattern is
                                                // Clear and the line style is Dot, matching the
                                                // dotted area outline.
                                                l = _elayer;
                                                l.Active = true;
                                                l.Caption = "Ferry route";
                                                l.Name = "FERYRT";
                                                l.Params.Area.Color = __Global.ParamColor( "7:7:7:255", clr );
                                                l.Params.Area.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                                                l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
                                                l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                                l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                                l.Params.Labels.Field = "OBJNAM";
                                                l.Params.Labels.Font.Size = 8;
                                                l.Params.Labels.Value = "{OBJNAM}";
                                                l.Params.Line.Color = __Global.ParamColor( "7:7:7:255", clr );
                                                l.Params.Line.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                                                l.Params.Line.Pattern = DRAROVEL_BrushStyle.Clear;
                                                l.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                                                l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                                l.Params.Visible = true;
                                              }
                                            }
                                            else
                                            {
                                              // Caution area styling. It has the same property set
                                              // as PIPARE, including the same fill color string
                                              // and a dotted outline, but a different outline
                                              // color.
                                              l = _elayer;
                                              l.Active = true;
                                              l.Caption = "Caution area";
                                              l.Name = "CTNARE";
                                              l.Params.Area.Color = __Global.ParamColor( "211:166:233:255", clr );
                                              l.Params.Area.OutlineColor = __Global.ParamColor( "197:69:195:255", clr );
                                              l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
                                              l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                              l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                              l.Params.Labels.Field = "OBJNAM";
                                              l.Params.Labels.Font.Size = 8;
                                              l.Params.Labels.Value = "{OBJNAM}";
                                              l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                              l.Params.Visible = true;
                                            }
                                          }
                                          else
                                          {
                                            // Anchorage area styling. Two prepared symbols are
                                            // used: the outline symbol also used by CBLARE, with
                                            // the same OutlineWidth of -11, and a separate area
                                            // symbol laid out with SymbolGap -20 and SymbolSize
                                            // -13. Only the label font size is set; the label
                                            // field and value keep whatever the layer already had.
                                            l = _elayer;
                                            l.Active = true;
                                            l.Caption = "Anchorage area";
                                            l.Name = "ACHARE";
                                            l.Params.Area.Color = __Global.ParamColor( "245:245:245:255", clr );
                                            l.Params.Area.OutlineColor = __Global.ParamColor( "201:86:201:255", clr );
                                            // Prepare is called again with the same name CBLARE
                                            // uses. Each branch makes its own call, and this
                                            // method keeps nothing from one call to the next.
                                            l.Params.Area.OutlineSymbol = __Global.SymbolList( ).Prepare( @"LIBSVG:S52:CLIFFINDICATOR01ext" );
                                            l.Params.Area.OutlineWidth = -11;
                                            l.Params.Area.Symbol = __Global.SymbolList( ).Prepare( @"LIBSVG:S52:ACHARE02" );
                                            l.Params.Area.SymbolGap = -20;
                                            l.Params.Area.SymbolSize = -13;
                                            l.Params.Labels.Font.Size = 8;
                                            // The line color is set, but the line pen, line
                                            // outline pen and line outline pattern below are all
                                            // Clear.
                                            l.Params.Line.Color = __Global.ParamColor( "193:0:193:255", clr );
                                            l.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                                            l.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                                            l.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                                            l.Params.Line.Width = -1;
                                            // Marker fill and outline both use the named color
                                            // LIME, with a Clear pattern and a DiagCross style.
                                            // The marker Size of -20 matches the value in CBLARE
                                            // and DEPARE.
                                            l.Params.Marker.Color = __Global.ParamColor( "LIME", clr );
                                            l.Params.Marker.OutlineColor = __Global.ParamColor( "LIME", clr );
                                            l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                                            l.Params.Marker.Size = -20;
                                            l.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
                                            l.Params.MaxScale = 1 ;
                                            // MinScale 1.000000001e-09 is the smallest lower limit
                                            // used anywhere in this method. MaxScale is 1 wherever
                                            // a maximum is set.
                                            l.Params.MinScale = 1.000000001e-09 ;
                                            l.Params.Visible = true;
                                          }
                                        }
                                        else
                                        {
                                          // Radar range styling. The area outline is dashed, has
                                          // OutlineWidth -1 and uses the same color string as the
                                          // line color. The line itself has its pen, outline pen
                                          // and outline pattern set to Clear, with Width -6.
                                          // Marker fill and outline reuse the area fill color
                                          // string, with a Cross marker of Size -1.
                                          l = _elayer;
                                          l.Active = true;
                                          l.Caption = "Radar range";
                                          l.Name = "RADRNG";
                                          l.Params.Area.Color = __Global.ParamColor( "255:204:204:255", clr );
                                          l.Params.Area.OutlineColor = __Global.ParamColor( "255:128:255:255", clr );
                                          l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                                          l.Params.Area.OutlineWidth = -1;
                                          l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                          l.Params.Labels.Font.Size = 8;
                                          l.Params.Line.Color = __Global.ParamColor( "255:128:255:255", clr );
                                          l.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                                          l.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                                          l.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                                          // Line Width -6 is the only line width in this method
                                          // other than -1.
                                          l.Params.Line.Width = -6;
                                          l.Params.Marker.Color = __Global.ParamColor( "255:204:204:255", clr );
                                          l.Params.Marker.OutlineColor = __Global.ParamColor( "255:204:204:255", clr );
                                          l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                                          l.Params.Marker.Size = -1;
                                          l.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
                                          l.Params.MaxScale = 1 ;
                                          l.Params.MinScale = 1.000000001e-09 ;
                                          l.Params.Visible = true;
                                        }
                                      }
                                      else
                                      {
                                        // Land region styling. It uses the same fill color string
                                        // as BUAARE but a different outline color. No outline
                                        // style or fill pattern is set, so both stay as the layer
                                        // already had them.
                                        l = _elayer;
                                        l.Active = true;
                                        l.Caption = "Land region";
                                        l.Name = "LNDRGN";
                                        l.Params.Area.Color = __Global.ParamColor( "177:145:57:255", clr );
                                        l.Params.Area.OutlineColor = __Global.ParamColor( "165:166:148:255", clr );
                                        l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                        l.Params.Labels.Field = "OBJNAM";
                                        l.Params.Labels.Font.Size = 8;
                                        l.Params.Labels.Value = "{OBJNAM}";
                                        l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                        l.Params.Visible = true;
                                      }
                                    }
                                    else
                                    {
                                      // Seabed area styling. The opening block sets the shared
                                      // look: centred italic gray labels from OBJNAM, a circle
                                      // marker with a Clear pattern, and a dotted line. Each
                                      // ParamsList.Add after it starts a group that sets only a
                                      // Query on NATSUR and a fixed label word. The lines between
                                      // one Add and the next form one group, so keep each Query
                                      // beside its label text when reordering.
                                      l = _elayer;
                                      l.Active = true;
                                      l.Caption = "Seabed area";
                                      l.Name = "SBDARE";
                                      l.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                                      l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                                      l.Params.Labels.Field = "OBJNAM";
                                      l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                                      // A font name is set here and in the DRGARE and labelled
                                      // DEPARE blocks; no other branch sets one.
                                      l.Params.Labels.Font.Name = "Arial Narrow";
                                      l.Params.Labels.Font.Size = 8;
                                      l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                                      // Height -20 and Width -50 are smaller in magnitude than the
                                      // -100 and -600 used with the FLOW position elsewhere. This
                                      // branch pairs them with the plain MIDDLECENTER position
                                      // string instead.
                                      l.Params.Labels.Height = -20;
                                      l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER", pos );
                                      l.Params.Labels.Value = "{OBJNAM}";
                                      l.Params.Labels.Width = -50;
                                      l.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                                      l.Params.Marker.Color = __Global.ParamColor( "139:102:31:255", clr );
                                      l.Params.Marker.OutlineColor = __Global.ParamColor( "125:137:140:255", clr );
                                      // The area pattern is written among the marker lines rather
                                      // than with any other area setting. It has to stay above the
                                      // first ParamsList.Add to remain part of the opening block.
                                      l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                                      l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                                      l.Params.Marker.Size = -1;
                                      l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                      l.Params.Visible = true;
                                      // Thirteen NATSUR equality groups follow, for the values 1
                                      // to 9, 11, 14, 17 and 18, so a value such as 10 or 12
                                      // satisfies none of them. Two IN groups come last.
                                      l.ParamsList.Add() ;
                                      // Equality queries compare NATSUR with an unquoted number,
                                      // while the two IN groups at the end list quoted values. All
                                      // of these are passed on as plain strings, and this method
                                      // does not check them.
                                      l.Params.Query = "NATSUR=1";
                                      l.Params.Labels.Value = "mud";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=2";
                                      l.Params.Labels.Value = "clay";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=3";
                                      l.Params.Labels.Value = "silt";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=4";
                                      l.Params.Labels.Value = "sand";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=5";
                                      l.Params.Labels.Value = "stone";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=6";
                                      l.Params.Labels.Value = "gravel";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=7";
                                      l.Params.Labels.Value = "pebbles";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=8";
                                      l.Params.Labels.Value = "cobbles";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=9";
                                      l.Params.Labels.Value = "rock";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=11";
                                      l.Params.Labels.Value = "lava";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=14";
                                      l.Params.Labels.Value = "coral";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=17";
                                      l.Params.Labels.Value = "shells";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR=18";
                                      l.Params.Labels.Value = "boulder";
                                      l.ParamsList.Add() ;
                                      // The IN lists overlap with the single-value groups. If
                                      // quoted and unquoted values compare alike, a feature with
                                      // NATSUR 5 satisfies NATSUR=5, NATSUR IN ('5','18') and
                                      // NATSUR IN ('5','8'). This method does not decide which
                                      // group applies to such a feature.
                                      l.Params.Query = "NATSUR IN ('5','18')";
                                      l.Params.Labels.Value = "stone, boulder";
                                      l.ParamsList.Add() ;
                                      l.Params.Query = "NATSUR IN ('5','8')";
                                      l.Params.Labels.Value = "stone, cobbles";
                                    }
                                  }
                                  else
                                  {
                                    // Sea area styling. SEAARE and CANALS are the only two
                                    // branches with a Solid fill pattern; here it is paired with a
                                    // dashed outline. The fill color string is the same one the
                                    // DEPARE groups use for DRVAL1=50.
                                    l = _elayer;
                                    l.Active = true;
                                    l.Caption = "Sea area / named water area";
                                    l.Name = "SEAARE";
                                    l.Params.Area.Color = __Global.ParamColor( "235:244:250:255", clr );
                                    l.Params.Area.OutlineColor = __Global.ParamColor( "165:166:148:255", clr );
                                    l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                                    l.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid;
                                    l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                    l.Params.Labels.Field = "OBJNAM";
                                    l.Params.Labels.Font.Size = 8;
                                    l.Params.Labels.Value = "{OBJNAM}";
                                    l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                    l.Params.Visible = true;
                                  }
                                }
                                else
                                {
                                  // Built-up area styling: fill, outline, OBJNAM labels and a
                                  // circle marker. The outline style and fill pattern are left as
                                  // the layer already had them.
                                  l = _elayer;
                                  l.Active = true;
                                  l.Caption = "Built-up area";
                                  l.Name = "BUAARE";
                                  l.Params.Area.Color = __Global.ParamColor( "177:145:57:255", clr );
                                  l.Params.Area.OutlineColor = __Global.ParamColor( "139:102:31:255", clr );
                                  l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                  l.Params.Labels.Field = "OBJNAM";
                                  l.Params.Labels.Font.Size = 8;
                                  l.Params.Labels.Value = "{OBJNAM}";
                                  l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                  l.Params.Visible = true;
                                }
                              }
                              else
                              {
                                // Tidal stream panel data styling. No area properties are written,
                                // only labels, a dotted line style and a circle marker whose fill
                                // and outline share one color string.
                                l = _elayer;
                                l.Active = true;
                                l.Caption = "Tidal stream panel data";
                                l.Name = "TS_PAD";
                                l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                                l.Params.Labels.Field = "OBJNAM";
                                l.Params.Labels.Font.Size = 8;
                                l.Params.Labels.Value = "{OBJNAM}";
                                l.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                                l.Params.Marker.Color = __Global.ParamColor( "125:137:140:255", clr );
                                l.Params.Marker.OutlineColor = __Global.ParamColor( "125:137:140:255", clr );
                                l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                                l.Params.Visible = true;
                              }
                            }
                            else
                            {
                              // Administration area styling. Active is set to false while
                              // Params.Visible is set to true; the two flags are written
                              // independently. M_COVR and M_SDAT use the same pairing, and they
                              // are the only other codes that set Active to false.
                              l = _elayer;
                              l.Active = false;
                              l.Caption = "Administration area (Named)";
                              l.Name = "ADMARE";
                              l.Params.Area.Color = __Global.ParamColor( "163:180:183:255", clr );
                              l.Params.Area.OutlineColor = __Global.ParamColor( "165:166:148:255", clr );
                              l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dot;
                              l.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                              l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                              l.Params.Labels.Field = "OBJNAM";
                              l.Params.Labels.Font.Size = 8;
                              l.Params.Labels.Value = "{OBJNAM}";
                              l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                              l.Params.Visible = true;
                            }
                          }
                          else
                          {
                            // Canal styling. The area fill and the line color share one string,
                            // while the area outline and the line outline use different colors.
                            // The area outline is a Solid pen, and the line is drawn Dot with a
                            // Clear pattern.
                            l = _elayer;
                            l.Active = true;
                            l.Caption = "Canal";
                            l.Name = "CANALS";
                            l.Params.Area.Color = __Global.ParamColor( "115:182:239:255", clr );
                            l.Params.Area.OutlineColor = __Global.ParamColor( "80:80:80:255", clr );
                            l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                            l.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid;
                            l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                            l.Params.Labels.Field = "OBJNAM";
                            l.Params.Labels.Font.Size = 8;
                            l.Params.Labels.Value = "{OBJNAM}";
                            l.Params.Line.Color = __Global.ParamColor( "115:182:239:255", clr );
                            l.Params.Line.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                            l.Params.Line.Pattern = DRAROVEL_BrushStyle.Clear;
                            l.Params.Line.Style = DRAROVEL_PenStyle.Dot;
                            l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                            l.Params.Visible = true;
                          }
                        }
                        else
                        {
                          // River styling. The area colors match LAKARE, and the fill matches
                          // CANALS. Unlike CANALS, this branch sets no outline style, fill pattern
                          // or line style, only the two line colors.
                          l = _elayer;
                          l.Active = true;
                          l.Caption = "River";
                          l.Name = "RIVERS";
                          l.Params.Area.Color = __Global.ParamColor( "115:182:239:255", clr );
                          l.Params.Area.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                          l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                          l.Params.Labels.Field = "OBJNAM";
                          l.Params.Labels.Font.Size = 8;
                          l.Params.Labels.Value = "{OBJNAM}";
                          l.Params.Line.Color = __Global.ParamColor( "115:182:239:255", clr );
                          l.Params.Line.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                          l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                          l.Params.Visible = true;
                        }
                      }
                      else
                      {
                        // Lake styling: the same area and label settings as RIVERS, with no line
                        // properties written.
                        l = _elayer;
                        l.Active = true;
                        l.Caption = "Lake";
                        l.Name = "LAKARE";
                        l.Params.Area.Color = __Global.ParamColor( "115:182:239:255", clr );
                        l.Params.Area.OutlineColor = __Global.ParamColor( "7:7:7:255", clr );
                        l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                        l.Params.Labels.Field = "OBJNAM";
                        l.Params.Labels.Font.Size = 8;
                        l.Params.Labels.Value = "{OBJNAM}";
                        l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                        l.Params.Visible = true;
                      }
                    }
                    else
                    {
                      // Coverage styling. Fill and outline use the same color string, and the
                      // outline pen is Clear. Active is false, as it is for ADMARE and M_SDAT.
                      l = _elayer;
                      l.Active = false;
                      l.Caption = "Coverage";
                      l.Name = "M_COVR";
                      l.Params.Area.Color = __Global.ParamColor( "211:211:211:255", clr );
                      l.Params.Area.OutlineColor = __Global.ParamColor( "211:211:211:255", clr );
                      l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                      l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                      l.Params.Labels.Field = "OBJNAM";
                      l.Params.Labels.Font.Size = 8;
                      l.Params.Labels.Value = "{OBJNAM}";
                      l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                      l.Params.Visible = true;
                    }
                  }
                  else
                  {
                    // Dredged area styling. The area is filled with a prepared symbol laid out
                    // with SymbolGap -15 and SymbolSize -5, inside a dashed outline of width -1.
                    // Labels come from DRVAL1 rather than OBJNAM. They use the same position,
                    // Height and Width as the labelled DEPARE groups, so depth-valued labels on
                    // both layers get identical layout settings.
                    l = _elayer;
                    l.Active = true;
                    l.Caption = "Dredged area";
                    l.Name = "DRGARE";
                    l.Params.Area.Color = __Global.ParamColor( "128:128:64:255", clr );
                    l.Params.Area.OutlineColor = __Global.ParamColor( "128:128:64:255", clr );
                    l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Dash;
                    l.Params.Area.OutlineWidth = -1;
                    l.Params.Area.Symbol = __Global.SymbolList( ).Prepare( @"LIBSVG:S52:RASTER01EXT" );
                    l.Params.Marker.Size = -17;
                    l.Params.Area.SymbolGap = -15;
                    l.Params.Area.SymbolSize = -5;
                    l.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                    // Labels.Color and Labels.Font.Color get different values, a color string and
                    // the named color OLIVE.
                    l.Params.Labels.Color = __Global.ParamColor( "243:243:243:255", clr );
                    l.Params.Labels.Field = "DRVAL1";
                    l.Params.Labels.Font.Color = __Global.ParamColor( "OLIVE", clr );
                    l.Params.Labels.Font.Name = "Arial Narrow";
                    l.Params.Labels.Font.Size = 8;
                    l.Params.Labels.Height = -100;
                    l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                    l.Params.Labels.Value = "{DRVAL1}";
                    l.Params.Labels.Width = -600;
                    l.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                    l.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                    l.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                    l.Params.Line.Width = -1;
                    // Only the marker color and pattern are set here, plus the Size written
                    // earlier among the area lines; no marker style or outline color is written.
                    l.Params.Marker.Color = __Global.ParamColor( "GRAY", clr );
                    l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                    l.Params.MaxScale = 1 ;
                    l.Params.MinScale = 0.000001 ;
                    l.Params.Visible = true;
                  }
                }
                else
                {
                  // Land area styling. The marker color repeats the area fill color string, so
                  // markers and fills on this layer share one color.
                  l = _elayer;
                  l.Active = true;
                  l.Caption = "Land area";
                  l.Name = "LNDARE";
                  l.Params.Area.Color = __Global.ParamColor( "201:185:122:255", clr );
                  l.Params.Area.OutlineColor = __Global.ParamColor( "165:166:148:255", clr );
                  l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
                  l.Params.Labels.Field = "OBJNAM";
                  l.Params.Labels.Font.Size = 8;
                  l.Params.Labels.Value = "{OBJNAM}";
                  l.Params.Marker.Color = __Global.ParamColor( "201:185:122:255", clr );
                  l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                  l.Params.Visible = true;
                }
              }
              else
              {
                // Depth area styling, the longest branch. A base block with a RED fill and Visible
                // false comes first. After it come four runs of groups opened by ParamsList.Add,
                // each group holding a Query on DRVAL1 and its own MinScale. The runs differ
                // mainly in MinScale: 1.25e-05, then 5e-06, then 1.000000001e-09 for the last two.
                // Groups that set no Query and have Visible false sit between the runs.
                l = _elayer;
                l.Active = true;
                l.Caption = "Depth area";
                l.Name = "DEPARE";
                // ParamColor is called in this method both with named colors such as RED and with
                // colon-separated strings; both forms go through the same call.
                l.Params.Area.Color = __Global.ParamColor( "RED", clr );
                l.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                l.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;
                l.Params.Line.Style = DRAROVEL_PenStyle.Clear;
                l.Params.Line.Width = -1;
                l.Params.Marker.OutlineColor = __Global.ParamColor( "RED", clr );
                l.Params.Marker.Size = -20;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                // The base block ends with Visible false, whereas every Query group below ends
                // with Visible true.
                l.Params.Visible = false;
                // First run, at MinScale 1.25e-05. It has thirteen groups in this order: DRVAL1
                // LIKE '-%', then DRVAL1 equal to 0, 2, 5, 10, 20, 30, 40, 50, 1, 3, 4 and 17. No
                // group in this run sets a label field or text, so the groups differ only in fill
                // color and query.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "186:189:164:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                // LIKE '-%' matches DRVAL1 text that starts with a minus sign, so negative values
                // take this fill color. It is the only query in each run that is not an exact
                // equality test.
                l.Params.Query = "(DRVAL1 LIKE '-%')";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "84:173:216:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                // Exact equality only. A feature with DRVAL1 7 or 2.5 satisfies none of the
                // thirteen queries in this run, because only the listed values are tested.
                l.Params.Query = "(DRVAL1=0)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=2)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "147:203:230:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=5)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=10)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "185:220:238:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=20)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "204:228:242:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=30)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "221:237:247:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=40)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "235:244:250:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=50)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                // The groups for 1, 3 and 4 reuse the color string of the DRVAL1=2 group. Values 1
                // through 4 therefore share one fill, which differs from the fill for 0.
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=1)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=3)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=4)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                // The =17 group reuses the color string of the =10 group, so 10 and 17 get the
                // same fill in this run and in each later run.
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.25e-05 ;
                l.Params.Query = "(DRVAL1=17)";
                l.Params.Visible = true;
                // Separator group between the first and second runs. It has no Query and no
                // colors, has Visible false, and uses the smallest MinScale.
                l.ParamsList.Add() ;
                l.Params.Labels.Font.Size = 8;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Visible = false;
                // Second run, at MinScale 5e-06, with the same thirteen queries in the same order
                // as the first run. Only the LIKE and =0 groups stay without label settings; the
                // rest each write a full label block.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "186:189:164:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1 LIKE '-%')";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "84:173:216:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=0)";
                l.Params.Visible = true;
                // From this group on, every labelled group in the second, third and fourth runs
                // writes the same block of label lines: gray italic text from DRVAL1 at the FLOW
                // position, Height -100 and Width -600. A change to the depth-label style has to
                // be repeated in every one of those groups.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                // The same "MIDDLECENTER:FLOW" position string used in CBLARE and DRGARE; pos is
                // still its default here.
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=2)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "147:203:230:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=5)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=10)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "185:220:238:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=20)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "204:228:242:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=30)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "221:237:247:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=40)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "235:244:250:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=50)";
                l.Params.Visible = true;
                // As in the first run, the groups for 1, 3 and 4 carry the =2 color string but
                // still write their own full label block.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=1)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=3)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=4)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 5e-06 ;
                l.Params.Query = "(DRVAL1=17)";
                l.Params.Visible = true;
                // Separator between the second and third runs, with the same content as the first
                // separator.
                l.ParamsList.Add() ;
                l.Params.Labels.Font.Size = 8;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Visible = false;
                // Third run, at MinScale 1.000000001e-09, the same lower limit as the base block.
                // It has the same thirteen queries, and the same label settings on the labelled
                // groups, as the second run.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "186:189:164:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1 LIKE '-%')";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "84:173:216:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=0)";
                l.Params.Visible = true;
                // Like the second run, labelled groups in this run start at DRVAL1=2; the LIKE and
                // =0 groups above carry colors only.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=2)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "147:203:230:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=5)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=10)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "185:220:238:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=20)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "204:228:242:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=30)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "221:237:247:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=40)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "235:244:250:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=50)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=1)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=3)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=4)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=17)";
                l.Params.Visible = true;
                // Separator between the third and fourth runs. Unlike the two earlier separators,
                // it also sets Marker.Pattern to Clear.
                l.ParamsList.Add() ;
                l.Params.Labels.Font.Size = 8;
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Visible = false;
                // Fourth run, also at MinScale 1.000000001e-09. It has ten groups: LIKE '-%', then
                // 0, 2, 5, 10, 20, 30, 40, 50 and 17. A DRVAL1 of 1, 3 or 4 therefore satisfies no
                // query in this run, though it does in the third run, which has the same MinScale.
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "186:189:164:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1 LIKE '-%')";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "84:173:216:255", clr );
                l.Params.Labels.Font.Size = 8;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                // As in every run, the zero group gets a fill color distinct from both the
                // negative group and the =2 group.
                l.Params.Query = "(DRVAL1=0)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "129:195:226:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=2)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "147:203:230:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=5)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=10)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "185:220:238:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=20)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "204:228:242:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=30)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "221:237:247:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=40)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                l.Params.Area.Color = __Global.ParamColor( "235:244:250:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=50)";
                l.Params.Visible = true;
                l.ParamsList.Add() ;
                // The =17 group again carries the =10 color string, as in each earlier run. It is
                // the last group the DEPARE branch appends.
                l.Params.Area.Color = __Global.ParamColor( "166:211:234:255", clr );
                l.Params.Labels.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Field = "DRVAL1";
                l.Params.Labels.Font.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Labels.Font.Name = "Arial Narrow";
                l.Params.Labels.Font.Size = 8;
                l.Params.Labels.Font.Style = DRAROVEL_FontStyle.Italic;
                l.Params.Labels.Height = -100;
                l.Params.Labels.Position = __Global.ParamPosition( "MIDDLECENTER:FLOW", pos );
                l.Params.Labels.Value = "{DRVAL1}";
                l.Params.Labels.Width = -600;
                l.Params.Line.Color = __Global.ParamColor( "GRAY", clr );
                l.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
                l.Params.MaxScale = 1 ;
                l.Params.MinScale = 1.000000001e-09 ;
                l.Params.Query = "(DRVAL1=17)";
                l.Params.Visible = true;
              }
            }
            else
            {
              // Sounding datum styling, the first code tested. Only labels, a circle marker and
              // Visible are set, and Active is false. No area or line properties are written, so
              // those keep the layer's current values.
              l = _elayer;
              l.Active = false;
              l.Caption = "Sounding datum";
              l.Name = "M_SDAT";
              l.Params.Labels.Color = __Global.ParamColor( "BLACK", clr );
              l.Params.Labels.Field = "OBJNAM";
              l.Params.Labels.Font.Size = 8;
              l.Params.Labels.Value = "{OBJNAM}";
              l.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
              l.Params.Visible = true;
            }
        }
    }
}
