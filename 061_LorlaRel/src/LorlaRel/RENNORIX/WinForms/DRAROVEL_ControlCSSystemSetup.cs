/*
 * Runs a modal dialog that edits one coordinate system. A geographic system is edited through
 * datum, prime meridian and unit lists. A projected system is edited through its projection, the
 * parameters that projection uses, a unit and a base geographic system. A third tab shows the
 * system as WKT text. Execute stores the system in currentCS; prepareForm shows the matching tab
 * and loadCS copies the system into the controls; fillCS then rebuilds currentCS from those
 * controls and writes its WKT before the dialog appears. While the dialog is open, change handlers
 * rename the system as custom, validate parameter text to gate OK, relay out parameter rows when
 * the projection changes, and parse WKT text back into currentCS only when it is the same kind of
 * system. On OK the system is rebuilt once more from the controls, so CS returns the edited
 * result, and Dispose frees the six list helpers that all these steps share.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;
using static LorlaRel.RENNORIX.__Global ;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Projection parameters panel.
    /// </summary>
    public class DRAROVEL_ControlCSSystemSetup : DRAROVEL_ModalForm
    {
        /// <summary>
        /// The public controls below are created and positioned in initControls. The projection
        /// parameter labels and edit boxes sit inside pnlScrollBox in label and box pairs, which
        /// cmbProjcsProjChange shows, hides and restacks for each projection.
        /// </summary>
        public System.Windows.Forms.TabControl pagMain;
        public System.Windows.Forms.TabPage tabGeocs;
        public System.Windows.Forms.TabPage tabProjcs;
        public System.Windows.Forms.TabPage tabWkt;
        public System.Windows.Forms.Label lblGeocsDatum;
        public System.Windows.Forms.Label lblGeocsPrimem;
        public System.Windows.Forms.Label lblGeocsUnit;
        /// <summary>
        /// The three geographic combos are driven by datumList, primemList and geocsUnitList, and
        /// their TextChanged events all run doGeocsChange.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbGeocsDatum;
        public System.Windows.Forms.ComboBox cmbGeocsPrimem;
        public System.Windows.Forms.ComboBox cmbGeocsUnit;
        /// <summary>
        /// Holds the system name. loadCS writes it and disables it, and a change handler re-enables
        /// it with a custom name once any component changes. fillCS and btnOKClick pass its text to
        /// Prepare.
        /// </summary>
        public System.Windows.Forms.TextBox edtGeocsName;
        public System.Windows.Forms.TextBox edtProjcsName;
        public System.Windows.Forms.Label lblProjcsUnit;
        public System.Windows.Forms.ComboBox cmbProjcsUnit;
        public System.Windows.Forms.Label lblProjcsProj;
        public System.Windows.Forms.ComboBox cmbProjcsProj;
        /// <summary>
        /// Scrollable host of every projection parameter row. cmbProjcsProjChange compares the
        /// height of the visible rows with this panel's height to set its vertical scroll range.
        /// </summary>
        public System.Windows.Forms.Panel pnlScrollBox;
        public System.Windows.Forms.Label lblProjcsCentralMeridian;
        public System.Windows.Forms.Label lblProjcsLatitudeOfOrigin;
        public System.Windows.Forms.Label lblProjcsFalseEasting;
        public System.Windows.Forms.Label lblProjcsFalseNorthing;
        public System.Windows.Forms.Label lblProjcsStandardParallel_1;
        public System.Windows.Forms.Label lblProjcsStandardParallel_2;
        public System.Windows.Forms.Label lblProjcsPseudoStandardParallel_1;
        public System.Windows.Forms.Label lblProjcsZone;
        public System.Windows.Forms.Label lblProjcsScaleFactor;
        public System.Windows.Forms.Label lblProjcsLongitudeOfCenter;
        public System.Windows.Forms.Label lblProjcsLatitudeOfCenter;
        public System.Windows.Forms.Label lblProjcsAzimuth;
        /// <summary>
        /// Each parameter box has a matching label and a flag in DRAROVEL_CSProjParametersSet. The
        /// same flag decides whether the box is shown, validated by doProjcsVerify, filled by
        /// doUpdateWKT and read by the two readProjParams methods.
        /// </summary>
        public System.Windows.Forms.TextBox edtProjcsLatitudeOfOrigin;
        public System.Windows.Forms.TextBox edtProjcsFalseNorthing;
        public System.Windows.Forms.TextBox edtProjcsAzimuth;
        public System.Windows.Forms.TextBox edtProjcsZone;
        public System.Windows.Forms.TextBox edtProjcsStandardParallel_2;
        public System.Windows.Forms.TextBox edtProjcsScaleFactor;
        public System.Windows.Forms.TextBox edtProjcsLatitudeOfCenter;
        public System.Windows.Forms.TextBox edtProjcsCentralMeridian;
        public System.Windows.Forms.TextBox edtProjcsFalseEasting;
        public System.Windows.Forms.TextBox edtProjcsStandardParallel_1;
        public System.Windows.Forms.TextBox edtProjcsPseudoStandardParallel_1;
        public System.Windows.Forms.TextBox edtProjcsLongitudeOfCenter;
        public System.Windows.Forms.Label lblProjcsLongitudeOfPoint_1;
        public System.Windows.Forms.Label lblProjcsLatitudeOfPoint_1;
        public System.Windows.Forms.TextBox edtProjcsLongitudeOfPoint_1;
        public System.Windows.Forms.TextBox edtProjcsLatitudeOfPoint_1;
        public System.Windows.Forms.Label lblProjcsLongitudeOfPoint_2;
        public System.Windows.Forms.Label lblProjcsLatitudeOfPoint_2;
        public System.Windows.Forms.TextBox edtProjcsLongitudeOfPoint_2;
        public System.Windows.Forms.TextBox edtProjcsLatitudeOfPoint_2;
        public System.Windows.Forms.Label lblProjcsYScale;
        public System.Windows.Forms.Label lblProjcsXScale;
        public System.Windows.Forms.TextBox edtProjcsYScale;
        public System.Windows.Forms.TextBox edtProjcsXScale;
        public System.Windows.Forms.Label lblProjcsXYPlaneRotation;
        /// <summary>
        /// The central parallel pair is laid out and given the verify handler, but
        /// cmbProjcsProjChange hides it for every projection.
        /// </summary>
        public System.Windows.Forms.Label lblProjcsCentralParallel;
        public System.Windows.Forms.TextBox edtProjcsXYPlaneRotation;
        public System.Windows.Forms.TextBox edtProjcsCentralParallel;
        public System.Windows.Forms.Label lblGeocs;
        /// <summary>
        /// Picks the base geographic system of a projected system through geocsList. The button
        /// beside it opens a nested copy of this dialog to edit that choice.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbGeocs;
        public System.Windows.Forms.Button btnGeocs;
        /// <summary>
        /// Multi-line and read-only, so its text changes only through code. Every change runs
        /// memWktChange, which parses the text back into a system and sets the OK, pretty and save
        /// states.
        /// </summary>
        public System.Windows.Forms.TextBox memWkt;
        public System.Windows.Forms.Button btnOpenWkt;
        public System.Windows.Forms.Button btnSaveWkt;
        /// <summary>
        /// Switches memWkt between PrettyWKT and FullWKT. memWktChange disables it while the text
        /// does not parse as a system of the edited kind.
        /// </summary>
        public System.Windows.Forms.CheckBox chkPretty;
        /// <summary>
        /// Both file dialogs use the filter from resources and default to the prj extension. Only
        /// the save dialog prompts before overwriting.
        /// </summary>
        public System.Windows.Forms.OpenFileDialog dlgOpenWkt;
        public System.Windows.Forms.SaveFileDialog dlgSaveWkt;

        /// <summary>
        /// The system being edited, and the value CS returns. Execute sets it from the caller, and
        /// fillCS, memWktChange, btnOpenWktClick and btnOKClick replace it with a new object. Its
        /// runtime type, geographic or projected, picks the visible tab and every branch in loadCS,
        /// fillCS and btnOKClick. Any other type, or null, passes through those branches unchanged.
        /// </summary>
        internal DRAROVEL_CSCoordinateSystem   currentCS;
        /// <summary>
        /// Each helper binds one combo to a catalog list. ByEPSG selects an entry and
        /// SelectedObject reads it back. geocsList serves the projected page's base system, while
        /// datumList, primemList and geocsUnitList serve the geographic page.
        /// </summary>
        internal DRAROVEL_CSAbstractListHelper geocsList;
        internal DRAROVEL_CSAbstractListHelper datumList;
        internal DRAROVEL_CSAbstractListHelper primemList;
        internal DRAROVEL_CSAbstractListHelper geocsUnitList;
        /// <summary>
        /// projcsUnitList and projList serve the projected page. The selected projection's
        /// ParametersSet bit mask decides which parameter rows are shown, checked, filled and read.
        /// </summary>
        internal DRAROVEL_CSAbstractListHelper projcsUnitList;
        internal DRAROVEL_CSAbstractListHelper projList;


        /// <summary>
        /// Verify current projection parameters before applyinh.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void doProjcsVerify(
            object   _sender,
            EventArgs _e
        )
        {
            // Runs on every parameter box change. value becomes true once any check fails and then
            // stays true. Because the ternary still calls each validator, every field the
            // projection uses is checked and recoloured, not only the first bad one.
            bool value  = false;

            // projList must exist and hold a selected projection, because prj is dereferenced
            // without a null test. The verify handlers are attached only after initControls
            // creates projList.
            DRAROVEL_CSProjAbstract prj = projList.SelectedObject as DRAROVEL_CSProjAbstract;

            // A nonzero bitwise AND means the projection uses that parameter, so only those boxes
            // are checked. For example, a mask with only CentralMeridian and FalseEasting checks
            // two boxes and ignores the others, even if their text would not parse.
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.CentralMeridian )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLongitude(edtProjcsCentralMeridian) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfOrigin )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsLatitudeOfOrigin) ? value : true ;

            // False easting and northing, the scale factor and both axis scales are checked as
            // plain numbers through DotStrToFloat, not as angles.
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseEasting )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue(edtProjcsFalseEasting) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseNorthing )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue(edtProjcsFalseNorthing) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_1 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsStandardParallel_1) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_2 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsStandardParallel_2) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.PseudoStandardParallel_1 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsPseudoStandardParallel_1) ? value : true ;

            // Zone is the only integer field, so it is checked with StrToInt.
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Zone )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadZone(edtProjcsZone) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.ScaleFactor )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue(edtProjcsScaleFactor) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfCenter )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLongitude(edtProjcsLongitudeOfCenter) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfCenter )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsLatitudeOfCenter) ? value : true ;

            // Azimuth and XY plane rotation use the angle check rather than the latitude or
            // longitude checks.
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Azimuth )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadAngle(edtProjcsAzimuth) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLongitude(edtProjcsLongitudeOfPoint_1) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsLatitudeOfPoint_1) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLongitude(edtProjcsLongitudeOfPoint_2) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2 )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadLatitude(edtProjcsLatitudeOfPoint_2) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XScale )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue(edtProjcsXScale) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.YScale )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue(edtProjcsYScale) ? value : true ;

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XYPlaneRotation )  > 0 )
                value = !fDRAROVEL_ControlCSSystemSetup_IsBadAngle(edtProjcsXYPlaneRotation) ? value : true ;

            // OK is enabled only when every checked field parses. For example, one unparsable
            // latitude leaves value true, which disables OK until that box is corrected.
            btnOK.Enabled = !value;

            // Any parameter edit, valid or not, also marks the projected system as custom by
            // resetting its name.
            doProjcsChange(_sender, _e) ;
        }


        /// <summary>
        /// Update WKT from file.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void btnOpenWktClick(
            Object   _sender,
            EventArgs _e
        )
        {
            // A cancelled file dialog leaves the text and system unchanged.
            if ( dlgOpenWkt.ShowDialog() == DialogResult.OK )
            {
                // The file is read through a TStringList, which the finally block frees even when
                // loading throws.
                TStringList str = new TStringList() ;
                try
                {
                    str.LoadFromFile( dlgOpenWkt.FileName ) ;

                    // When the loaded text differs from the current text, this assignment raises
                    // TextChanged. memWktChange has therefore already parsed the file, updated
                    // currentCS and coloured the box before the code below runs.
                    memWkt.Text = str.Text ;
                }
                finally
                {
                    // FreeObject takes an object by ref, so the list is first copied into an
                    // object variable.
                    object obj = str ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }

                // This replaces the current system with the parsed file content only when it is
                // the same kind of system, as memWktChange requires.
                DRAROVEL_CSCoordinateSystem cs = DRAROVEL_CSFactory.ByWKT( memWkt.Text ) ;
                // When CS is null or the kinds differ, neither test passes and the edited system
                // is kept, while memWkt still shows the file text.
                if ( ( ( CS is DRAROVEL_CSGeographicCoordinateSystem  ) && ( cs is DRAROVEL_CSGeographicCoordinateSystem  ) ) ||
                     ( ( CS is DRAROVEL_CSProjectedCoordinateSystem ) && ( cs is DRAROVEL_CSProjectedCoordinateSystem ) ) )
                {
                    currentCS = cs ;
                    // loadCS pushes the parsed system into the combos and boxes of its tab.
                    loadCS();
                }
            }
        }


        /// <summary>
        /// Save WKT to file.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void btnSaveWktClick(
            Object   _sender,
            EventArgs _e
        )
        {
            // Saves the text exactly as shown, in pretty or full form, and only after a file name
            // is confirmed.
            if ( dlgSaveWkt.ShowDialog() == DialogResult.OK )
            {
                TStringList str = new TStringList() ;
                try
                {
                    // The text goes through a TStringList, which the finally block frees even when
                    // saving throws.
                    str.Text = memWkt.Text ;
                    str.SaveToFile( dlgSaveWkt.FileName ) ;
                }
                finally
                {
                    object obj = str ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }
            }
        }


        /// <summary>
        /// Update WKT.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void memWktChange( object _sender, EventArgs _e )
        {
            // Runs on every memWkt change. DRAROVEL_CSFactory.ByWKT parses the text, and the
            // result is accepted only when it is the same kind as the edited system. A projected
            // text in a geographic dialog is therefore rejected, just like text that yields no
            // system.
            DRAROVEL_CSCoordinateSystem cs = DRAROVEL_CSFactory.ByWKT( memWkt.Text ) ;

            // CS is the edited system. If it is null, both tests fail and the text is treated as
            // invalid.
            if ( ( ( CS is DRAROVEL_CSGeographicCoordinateSystem  ) && ( cs is DRAROVEL_CSGeographicCoordinateSystem  ) ) ||
                 ( ( CS is DRAROVEL_CSProjectedCoordinateSystem ) && ( cs is DRAROVEL_CSProjectedCoordinateSystem ) ) )
            {
                // Acceptance replaces the edited system and reloads the controls. The selections
                // and box writes in loadCS may in turn run their own change handlers.
                currentCS = cs ;
                loadCS();

                // Black text with pretty, OK and save enabled marks text that produced a system of
                // the right kind.
                memWkt.ForeColor = System.Drawing.Color.Black ;
                chkPretty.Enabled = true ;
                btnOK.Enabled = true ;
                btnSaveWkt.Enabled = true;
            }
            else
            {
                // Red text with pretty, OK and save disabled marks any other text, so it can be
                // neither confirmed nor exported.
                memWkt.ForeColor = System.Drawing.Color.Red ;
                chkPretty.Enabled = false ;
                btnOK.Enabled = false ;
                btnSaveWkt.Enabled = false;
            }
        }


        /// <summary>
        /// Format WKT.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void chkPrettyClick( Object    _sender,
                                    EventArgs _e
                                   )
        {
            // Without a system there is nothing to format, so the click only toggles the box.
            if ( this.CS != null )
            {
                // Re-parses the current text first, so currentCS reflects it and the button states
                // are refreshed before the text is replaced.
                memWktChange( _sender, new EventArgs() ) ;

                if ( chkPretty.Checked )
                {
                    // The pretty form is shown without wrapping and with both scroll bars, so its
                    // line layout is kept.
                    memWkt.ScrollBars = System.Windows.Forms.ScrollBars.Both ;
                    memWkt.WordWrap = false ;
                    memWkt.Text = this.CS.PrettyWKT ;
                }
                else
                {
                    // The full form is wrapped, with only a vertical scroll bar.
                    memWkt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical ;
                    memWkt.WordWrap = true ;
                    // This assignment raises memWktChange when the text differs, so the new form
                    // is parsed and currentCS is replaced once more.
                    memWkt.Text = this.CS.FullWKT ;
                }
            }
        }


        /// <summary>
        /// Change geographic coordinate system.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void btnGeocsClick( object _sender, EventArgs _e )
        {
            // Edits the base geographic system in a nested instance of this dialog, started from
            // the system selected in cmbGeocs.
            DRAROVEL_CSCoordinateSystem cs ;

            cs = geocsList.SelectedObject as DRAROVEL_CSCoordinateSystem ;


            // using disposes the nested dialog, and with it its own list helpers, whatever the
            // result.
            using (DRAROVEL_ControlCSSystemSetup dlg = new DRAROVEL_ControlCSSystemSetup())
            {
                // The nested dialog receives this dialog's help handler, so it shows a help button
                // exactly when this one does.
                if( dlg.Execute( cs, helpEvent ) == DialogResult.OK )
                {
                    // dlg.CS is read inside the using block, before the nested dialog is disposed.
                    cs = dlg.CS ;

                    // Only a result with a positive EPSG code is selected in cmbGeocs. A cancel,
                    // or a result with a zero or negative code, leaves the current selection as it
                    // was.
                    if ( cs.EPSG > 0 )
                        geocsList.ByEPSG( cs.EPSG ) ;
                }
            }
        }


        /// <summary>
        /// Reset Name edit box.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void doGeocsChange( object   _sender,
                                   EventArgs _e
                                   )
        {
            // Wired to the datum, prime meridian and unit combos. Any change there means the
            // system no longer matches the loaded one, so it gets a custom name that the user may
            // edit. loadCS later overwrites the name and disables the box.
            edtGeocsName.Text = "Custom GCS" ;
            edtGeocsName.Enabled = true ;
        }


        /// <summary>
        /// Reset Name edit box.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void doProjcsChange( object _sender,
                                    EventArgs _e
                                  )
        {
            // Does the same for the projected page. It is wired to the unit and base system combos
            // and is also called from doProjcsVerify and cmbProjcsProjChange.
            edtProjcsName.Text = "Custom PCS" ;
            edtProjcsName.Enabled = true ;
        }


        /// <summary>
        /// Change control accordingly to projection change.
        /// </summary>
        /// <param name="_sender">
        ///   event sender
        /// </param>
        /// <param name="_e">
        ///   event parameters
        /// </param>
        public void cmbProjcsProjChange( object   _sender,
                                         EventArgs _e
                                         )
        {
            // Runs when the projection combo text changes. The name is reset first. The rest shows
            // only the rows the chosen projection uses, stacks them without gaps and refills them
            // from that projection.
            doProjcsChange( _sender, _e ) ;

            DRAROVEL_CSProjAbstract  prj ;

            // Handles a call made while projList is still unset. In that case the projection comes
            // from the sender when the sender is a list helper; any other sender ends the call.
            if ( projList == null ) {
                if ( _sender is DRAROVEL_CSAbstractListHelper ) {
                    prj = ((DRAROVEL_CSAbstractListHelper)_sender).SelectedObject as DRAROVEL_CSProjAbstract;
                } else
                    return ;
            }
            else
                prj = projList.SelectedObject as DRAROVEL_CSProjAbstract ;

            // With no projection selected, the layout and texts stay as they were.
            if ( prj == null )
                return ;

            int top ;
            int tupside, tdownside ;
            bool toggle ;

            // tupside is the offset from a label to its edit box. tdownside is the full row
            // height. For example, with a 13-pixel label, a 20-pixel edit box, and ppiFix returning
            // its argument: tupside = 15 and tdownside = 20 + 15 + 6 = 41.
            tupside = lblProjcsCentralMeridian.Height + ppiFix(2) ;
            // Both offsets are measured from the central meridian pair, so every row is assumed to
            // use that label height and box height.
            tdownside = edtProjcsCentralMeridian.Height + tupside + ppiFix(6) ;

            // Scrolling back to the top first means the Top values set below count from the start
            // of the content. Otherwise they would count from the current scroll position, and
            // rows would be placed shifted by the amount already scrolled.
            pnlScrollBox.VerticalScroll.Value = 0;
            // top is the y of the next row. It starts ppiFix(5) below the panel's top edge and
            // grows only for rows that show at least one field.
            top = ppiFix(5) ;
            // toggle records whether either field of the current pair is visible.
            toggle = false;

            // Every pair follows this pattern. A used parameter shows its label at top and its box
            // tupside below it; an unused one is hidden and keeps its old position. Horizontal
            // positions come from initControls and are never changed here.
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.CentralMeridian )  > 0 )
            {
                lblProjcsCentralMeridian.Visible = true  ;
                edtProjcsCentralMeridian.Visible = true  ;
                lblProjcsCentralMeridian.Top = top ;
                edtProjcsCentralMeridian.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsCentralMeridian.Visible = false  ;
                edtProjcsCentralMeridian.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfOrigin )  > 0 )
            {
                lblProjcsLatitudeOfOrigin.Visible = true  ;
                edtProjcsLatitudeOfOrigin.Visible = true  ;
                lblProjcsLatitudeOfOrigin.Top = top ;
                edtProjcsLatitudeOfOrigin.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLatitudeOfOrigin.Visible = false  ;
                edtProjcsLatitudeOfOrigin.Visible = false  ;
            }

            // The row advances only if the pair showed something, so unused pairs leave no gap.
            // Using the figures above (start 5, tdownside 41), a projection with CentralMeridian,
            // FalseEasting and ScaleFactor puts those rows at 5, 46 and 87, and top ends at 128.
            if ( toggle )
                top = top + tdownside;

            // The next row holds false easting on the left and false northing on the right.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseEasting )  > 0 )
            {
                lblProjcsFalseEasting.Visible = true  ;
                edtProjcsFalseEasting.Visible = true  ;
                lblProjcsFalseEasting.Top = top ;
                edtProjcsFalseEasting.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsFalseEasting.Visible = false  ;
                edtProjcsFalseEasting.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseNorthing )  > 0 )
            {
                lblProjcsFalseNorthing.Visible = true  ;
                edtProjcsFalseNorthing.Visible = true  ;
                lblProjcsFalseNorthing.Top = top ;
                edtProjcsFalseNorthing.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsFalseNorthing.Visible = false  ;
                edtProjcsFalseNorthing.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // Standard parallels 1 and 2 share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_1 )  > 0 )
            {
                lblProjcsStandardParallel_1.Visible = true  ;
                edtProjcsStandardParallel_1.Visible = true  ;
                lblProjcsStandardParallel_1.Top = top ;
                edtProjcsStandardParallel_1.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsStandardParallel_1.Visible = false  ;
                edtProjcsStandardParallel_1.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_2 )  > 0 )
            {
                lblProjcsStandardParallel_2.Visible = true  ;
                edtProjcsStandardParallel_2.Visible = true  ;
                lblProjcsStandardParallel_2.Top = top ;
                edtProjcsStandardParallel_2.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsStandardParallel_2.Visible = false  ;
                edtProjcsStandardParallel_2.Visible = false  ;
            }
            if ( toggle )
                top = top + tdownside;

            // The pseudo standard parallel shares a row with Zone, matching the two columns set in
            // initControls.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.PseudoStandardParallel_1 )  > 0 )
            {
                lblProjcsPseudoStandardParallel_1.Visible = true  ;
                edtProjcsPseudoStandardParallel_1.Visible = true  ;
                lblProjcsPseudoStandardParallel_1.Top = top ;
                edtProjcsPseudoStandardParallel_1.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsPseudoStandardParallel_1.Visible = false  ;
                edtProjcsPseudoStandardParallel_1.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Zone )  > 0 )
            {
                lblProjcsZone.Visible = true  ;
                edtProjcsZone.Visible = true  ;
                lblProjcsZone.Top = top ;
                edtProjcsZone.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsZone.Visible = false  ;
                edtProjcsZone.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // Scale factor and azimuth share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.ScaleFactor )  > 0 )
            {
                lblProjcsScaleFactor.Visible = true  ;
                edtProjcsScaleFactor.Visible = true  ;
                lblProjcsScaleFactor.Top = top ;
                edtProjcsScaleFactor.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsScaleFactor.Visible = false  ;
                edtProjcsScaleFactor.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Azimuth )  > 0 )
            {
                lblProjcsAzimuth.Visible = true  ;
                edtProjcsAzimuth.Visible = true  ;
                lblProjcsAzimuth.Top = top ;
                edtProjcsAzimuth.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsAzimuth.Visible = false  ;
                edtProjcsAzimuth.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // Longitude and latitude of center share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfCenter )  > 0 )
            {
                lblProjcsLongitudeOfCenter.Visible = true  ;
                edtProjcsLongitudeOfCenter.Visible = true  ;
                lblProjcsLongitudeOfCenter.Top = top ;
                edtProjcsLongitudeOfCenter.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLongitudeOfCenter.Visible = false  ;
                edtProjcsLongitudeOfCenter.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfCenter )  > 0 )
            {
                lblProjcsLatitudeOfCenter.Visible = true  ;
                edtProjcsLatitudeOfCenter.Visible = true  ;
                lblProjcsLatitudeOfCenter.Top = top ;
                edtProjcsLatitudeOfCenter.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLatitudeOfCenter.Visible = false  ;
                edtProjcsLatitudeOfCenter.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // The first point's longitude and latitude share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1 )  > 0 )
            {
                lblProjcsLongitudeOfPoint_1.Visible = true  ;
                edtProjcsLongitudeOfPoint_1.Visible = true  ;
                lblProjcsLongitudeOfPoint_1.Top = top ;
                edtProjcsLongitudeOfPoint_1.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLongitudeOfPoint_1.Visible = false  ;
                edtProjcsLongitudeOfPoint_1.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1 )  > 0 )
            {
                lblProjcsLatitudeOfPoint_1.Visible = true  ;
                edtProjcsLatitudeOfPoint_1.Visible = true  ;
                lblProjcsLatitudeOfPoint_1.Top = top ;
                edtProjcsLatitudeOfPoint_1.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLatitudeOfPoint_1.Visible = false  ;
                edtProjcsLatitudeOfPoint_1.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // The second point's longitude and latitude share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2 )  > 0 )
            {
                lblProjcsLongitudeOfPoint_2.Visible = true  ;
                edtProjcsLongitudeOfPoint_2.Visible = true  ;
                lblProjcsLongitudeOfPoint_2.Top = top ;
                edtProjcsLongitudeOfPoint_2.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLongitudeOfPoint_2.Visible = false  ;
                edtProjcsLongitudeOfPoint_2.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2 )  > 0 )
            {
                lblProjcsLatitudeOfPoint_2.Visible = true  ;
                edtProjcsLatitudeOfPoint_2.Visible = true  ;
                lblProjcsLatitudeOfPoint_2.Top = top ;
                edtProjcsLatitudeOfPoint_2.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsLatitudeOfPoint_2.Visible = false  ;
                edtProjcsLatitudeOfPoint_2.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // X and Y scales share the next row.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XScale )  > 0 )
            {
                lblProjcsXScale.Visible = true  ;
                edtProjcsXScale.Visible = true  ;
                lblProjcsXScale.Top = top ;
                edtProjcsXScale.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsXScale.Visible = false  ;
                edtProjcsXScale.Visible = false  ;
            }

            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.YScale )  > 0 )
            {
                lblProjcsYScale.Visible = true  ;
                edtProjcsYScale.Visible = true  ;
                lblProjcsYScale.Top = top ;
                edtProjcsYScale.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsYScale.Visible = false  ;
                edtProjcsYScale.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // XY plane rotation is the only single-field row, in the left column.
            toggle = false;
            if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XYPlaneRotation )  > 0 )
            {
                lblProjcsXYPlaneRotation.Visible = true  ;
                edtProjcsXYPlaneRotation.Visible = true  ;
                lblProjcsXYPlaneRotation.Top = top ;
                edtProjcsXYPlaneRotation.Top = top + tupside ;
                toggle = true ;
            }
            else
            {
                lblProjcsXYPlaneRotation.Visible = false  ;
                edtProjcsXYPlaneRotation.Visible = false  ;
            }

            if ( toggle )
                top = top + tdownside;

            // The central parallel pair is hidden whatever the mask.
            lblProjcsCentralParallel.Visible = false  ;
            edtProjcsCentralParallel.Visible = false  ;

            // Sets the scroll range from the final top. With top = 128 and a panel height of 143
            // (ppiFix returning its argument), 133 fits, so Maximum is 128. With top = 210 the
            // range becomes 0 to 215, which keeps a 5-pixel bottom margin.
            if ( ( top + ppiFix( 5 ) ) > pnlScrollBox.Height )
            {
                pnlScrollBox.VerticalScroll.Minimum = 0;
                pnlScrollBox.VerticalScroll.Maximum = top + ppiFix(5);
            } else {
                pnlScrollBox.VerticalScroll.Minimum = 0;
                pnlScrollBox.VerticalScroll.Maximum = top ;
            }

            // Finally the visible boxes receive the new projection's own values, with longitudes
            // shown relative to the prime meridian of the selected base system. Those text writes
            // run doProjcsVerify, which rechecks the boxes and sets OK.
            doUpdateWKT( prj,
                         geocsList.SelectedObject as DRAROVEL_CSGeographicCoordinateSystem
                       );
        }


        #region private

            /// <summary>
            /// Load CS data.
            /// </summary>
            internal void loadCS() {
                // Copies currentCS into the controls of its page. A null system, or one of any
                // other type, changes nothing. prepareForm, memWktChange and btnOpenWktClick call
                // it.
                DRAROVEL_CSGeographicCoordinateSystem geocs ;

                if( currentCS is DRAROVEL_CSGeographicCoordinateSystem )
                {
                    geocs = (DRAROVEL_CSGeographicCoordinateSystem)currentCS ;

                    // The datum, prime meridian and unit are matched to list entries by their EPSG
                    // codes.
                    datumList.ByEPSG( geocs.Datum.EPSG       ) ;
                    primemList.ByEPSG( geocs.PrimeMeridian.EPSG ) ;
                    geocsUnitList.ByEPSG( geocs.Units.EPSG         ) ;

                    // The name box receives the system's WKT property and is disabled. It is
                    // written after the selections, so a 'Custom GCS' text that doGeocsChange sets
                    // if the selections raise TextChanged does not survive.
                    edtGeocsName.Text = geocs.WKT ;
                    edtGeocsName.Enabled = false ;
                }
                else
                if( currentCS is DRAROVEL_CSProjectedCoordinateSystem )
                {
                    var prjcs = (DRAROVEL_CSProjectedCoordinateSystem)currentCS ;

                    geocs = prjcs.Geocs ;

                    // The base system, unit and projection are matched by EPSG code. Selecting the
                    // projection can raise cmbProjcsProjChange, which lays out the rows for it.
                    geocsList.ByEPSG( geocs.EPSG         ) ;
                    projcsUnitList.ByEPSG( prjcs.Units.EPSG ) ;
                    projList.ByEPSG( prjcs.Projection.EPSG ) ;

                    // The boxes are then filled from the system's own projection object, so its
                    // actual values replace whatever the list entry supplied. The base system
                    // passed is the one now selected in geocsList, whose prime meridian offsets
                    // the longitudes.
                    doUpdateWKT( prjcs.Projection, geocsList.SelectedObject as DRAROVEL_CSGeographicCoordinateSystem ) ;

                    // Written last because the box writes above run doProjcsVerify, and through it
                    // doProjcsChange, which would otherwise leave 'Custom PCS' as the name.
                    edtProjcsName.Text = prjcs.WKT ;
                    edtProjcsName.Enabled = false ;
                }
            }


            /// <summary>
            /// Form a form.
            /// </summary>
            internal void prepareForm() {
                // Removes all tab pages and re-adds only the relevant ones: the geographic or
                // projected page first, then the WKT page. With a null system, or one of any other
                // type, only the WKT page remains. currentCS must already be set, as Execute
                // ensures.
                pagMain.Controls.Clear();
                if ( CS is DRAROVEL_CSGeographicCoordinateSystem )
                {
                    pagMain.Controls.Add( tabGeocs );
                } else
                if ( CS is DRAROVEL_CSProjectedCoordinateSystem )
                {
                    pagMain.Controls.Add( tabProjcs );
                }
                pagMain.Controls.Add( tabWkt );

                // loadCS then fills the controls of the page just added.
                loadCS();
            }


            /// <summary>
            /// Fill internal control.
            /// </summary>
            internal void fillCS() {
                // Rebuilds currentCS from the controls rather than keeping the object passed in,
                // then shows its WKT. Every list used must have a selection, because
                // SelectedObject is dereferenced directly.
                T_ProjParamsFill ctx = default( T_ProjParamsFill ) ;
                ctx.form = this ;

                if( currentCS is DRAROVEL_CSGeographicCoordinateSystem )
                {
                    // The new geographic system comes from Prepare, given -1, the name text and
                    // the EPSG codes of the selected datum, prime meridian and unit.
                    currentCS = CSGeographicCoordinateSystemList().Prepare
                                (
                                  -1,
                                  edtGeocsName.Text,
                                  datumList.SelectedObject.EPSG,
                                  primemList.SelectedObject.EPSG,
                                  geocsUnitList.SelectedObject.EPSG
                                );
                }
                else
                if( currentCS is DRAROVEL_CSProjectedCoordinateSystem )
                {
                    // The parameters are read from the boxes first. A parse failure propagates out
                    // of fillCS, and through it out of Execute.
                    readProjParamsFill( ref ctx ) ;

                    // The new projected system comes from Prepare, given -1, the name text, the
                    // EPSG codes of the selected base system, unit and projection, and the
                    // parameter block just read.
                    currentCS = CSProjectedCoordinateSystemList().Prepare
                                (
                                  -1,
                                  edtProjcsName.Text,
                                  geocsList.SelectedObject.EPSG,
                                  projcsUnitList.SelectedObject.EPSG,
                                  projList.SelectedObject.EPSG,
                                  ctx.proj_param
                                );
                }


                // Uses the same display choice as chkPrettyClick. Setting Text runs memWktChange,
                // which parses the text back, replaces currentCS if the kind matches and sets the
                // button states.
                if ( chkPretty.Checked )
                {
                    memWkt.ScrollBars = System.Windows.Forms.ScrollBars.Both ;
                    memWkt.WordWrap = false ;
                    memWkt.Text = this.CS.PrettyWKT ;
                }
                else
                {
                    memWkt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical ;
                    memWkt.WordWrap = true ;
                    memWkt.Text = this.CS.FullWKT ;
                }
            }


            /// <summary>
            /// Update projection parameter edit boxes.
            /// </summary>
            internal void doUpdateWKT( DRAROVEL_CSProjAbstract _prj, DRAROVEL_CSGeographicCoordinateSystem _geocs )
            {
                // Despite its name, writes projection parameter values into the edit boxes, one
                // box for each bit set in ParametersSet; boxes for unused parameters keep their
                // text. _geocs must not be null, because its prime meridian longitude is read
                // first. Each write that changes a box runs doProjcsVerify.
                double pm ;
                pm = _geocs.PrimeMeridian.Longitude ;

                // Longitude-type parameters are shown minus the prime meridian longitude. For
                // example, a central meridian of 20 with a prime meridian at 2 is formatted from
                // 18. Latitudes, angles and plain values are shown as stored.
                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.CentralMeridian )  > 0 )
                    edtProjcsCentralMeridian.Text = GisLongitudeToStr( _prj.CentralMeridian - pm  );

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfOrigin )  > 0 )
                    edtProjcsLatitudeOfOrigin.Text = GisLatitudeToStr( _prj.LatitudeOfOrigin ) ;

                // Plain values are formatted by DotFloatToStr, and Zone by IntToStr.
                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseEasting )  > 0 )
                    edtProjcsFalseEasting.Text = LorlaRel.RTL.__Global.DotFloatToStr( _prj.FalseEasting ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseNorthing )  > 0 )
                    edtProjcsFalseNorthing.Text = LorlaRel.RTL.__Global.DotFloatToStr( _prj.FalseNorthing ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_1 )  > 0 )
                    edtProjcsStandardParallel_1.Text = GisLatitudeToStr( _prj.StandardParallel_1 ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_2 )  > 0 )
                    edtProjcsStandardParallel_2.Text = GisLatitudeToStr( _prj.StandardParallel_2 ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.PseudoStandardParallel_1 )  > 0 )
                    edtProjcsPseudoStandardParallel_1.Text = GisLatitudeToStr(_prj.PseudoStandardParallel_1 );

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Zone )  > 0 )
                    edtProjcsZone.Text = LorlaRel.RTL.__Global.IntToStr( _prj.Zone ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.ScaleFactor )  > 0 )
                    edtProjcsScaleFactor.Text = LorlaRel.RTL.__Global.DotFloatToStr( _prj.ScaleFactor ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfCenter )  > 0 )
                    edtProjcsLongitudeOfCenter.Text = GisLongitudeToStr( _prj.LongitudeOfCenter - pm );

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfCenter )  > 0 )
                    edtProjcsLatitudeOfCenter.Text = GisLatitudeToStr( _prj.LatitudeOfCenter ) ;

                // Azimuth and XY plane rotation are formatted as angles.
                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Azimuth )  > 0 )
                    edtProjcsAzimuth.Text = GisAngleToStr( _prj.Azimuth ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1 )  > 0 )
                    edtProjcsLongitudeOfPoint_1.Text = GisLongitudeToStr( _prj.LongitudeOfPoint_1 - pm ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1 )  > 0 )
                    edtProjcsLatitudeOfPoint_1.Text = GisLatitudeToStr( _prj.LatitudeOfPoint_1 ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2 )  > 0 )
                    edtProjcsLongitudeOfPoint_2.Text = GisLongitudeToStr( _prj.LongitudeOfPoint_2 - pm ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2 )  > 0 )
                    edtProjcsLatitudeOfPoint_2.Text = GisLatitudeToStr( _prj.LatitudeOfPoint_2 ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XScale )  > 0 )
                    edtProjcsXScale.Text = LorlaRel.RTL.__Global.DotFloatToStr( _prj.XScale ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.YScale )  > 0 )
                    edtProjcsYScale.Text = LorlaRel.RTL.__Global.DotFloatToStr( _prj.YScale ) ;

                if ( ( _prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XYPlaneRotation )  > 0 )
                    edtProjcsXYPlaneRotation.Text = GisAngleToStr( _prj.XYPlaneRotation ) ;
            }


            /// <summary>
            /// Read projection parameters from edit boxes while filling the form.
            /// </summary>
            /// <param name="_ctx">
            ///   context receiving the parameters
            /// </param>
            internal static void readProjParamsFill( ref T_ProjParamsFill _ctx )
            {
                // Static, so it reaches the form only through _ctx.form. _ctx is passed by ref
                // because T_ProjParamsFill is a struct, and the values must land in the caller's
                // copy.
                DRAROVEL_CSProjAbstract  prj ;
                prj = _ctx.form.projList.SelectedObject as DRAROVEL_CSProjAbstract;

                // Every field is reset first, to NaN for real values and 0 for Zone. Parameters
                // the projection does not use therefore read as unset instead of holding stale
                // values.
                _ctx.proj_param.CentralMeridian = double.NaN;
                _ctx.proj_param.LatitudeOfOrigin = double.NaN;
                _ctx.proj_param.FalseEasting = double.NaN;
                _ctx.proj_param.FalseNorthing = double.NaN;
                _ctx.proj_param.StandardParallel_1 = double.NaN;
                _ctx.proj_param.StandardParallel_2 = double.NaN;
                _ctx.proj_param.PseudoStandardParallel_1 = double.NaN;
                _ctx.proj_param.Zone = 0;
                _ctx.proj_param.ScaleFactor = double.NaN;
                _ctx.proj_param.LongitudeOfCenter = double.NaN;
                _ctx.proj_param.LatitudeOfCenter = double.NaN;
                _ctx.proj_param.Azimuth = double.NaN;
                _ctx.proj_param.LongitudeOfPoint_1 = double.NaN;
                _ctx.proj_param.LatitudeOfPoint_1 = double.NaN;
                _ctx.proj_param.LongitudeOfPoint_2 = double.NaN;
                _ctx.proj_param.LatitudeOfPoint_2 = double.NaN;
                _ctx.proj_param.XScale = double.NaN;
                _ctx.proj_param.YScale = double.NaN;
                _ctx.proj_param.XYPlaneRotation = double.NaN;

                // Only parameters flagged in ParametersSet are parsed. These are the same parsers
                // the validators call, so any text a validator paints red makes this method throw.
                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.CentralMeridian )  > 0 )
                    _ctx.proj_param.CentralMeridian = GisStrToLongitude( _ctx.form.edtProjcsCentralMeridian.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfOrigin )  > 0 )
                    _ctx.proj_param.LatitudeOfOrigin = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfOrigin.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseEasting )  > 0 )
                    _ctx.proj_param.FalseEasting = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsFalseEasting.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseNorthing )  > 0 )
                    _ctx.proj_param.FalseNorthing = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsFalseNorthing.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_1 )  > 0 )
                    _ctx.proj_param.StandardParallel_1 = GisStrToLatitude( _ctx.form.edtProjcsStandardParallel_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_2 )  > 0 )
                    _ctx.proj_param.StandardParallel_2 = GisStrToLatitude( _ctx.form.edtProjcsStandardParallel_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.PseudoStandardParallel_1 )  > 0 )
                    _ctx.proj_param.PseudoStandardParallel_1 = GisStrToLatitude( _ctx.form.edtProjcsPseudoStandardParallel_1.Text ) ;

                // Zone is read as an integer.
                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Zone )  > 0 )
                    _ctx.proj_param.Zone = LorlaRel.RTL.__Global.StrToInt( _ctx.form.edtProjcsZone.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.ScaleFactor )  > 0 )
                    _ctx.proj_param.ScaleFactor = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsScaleFactor.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfCenter )  > 0 )
                    _ctx.proj_param.LongitudeOfCenter = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfCenter.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfCenter )  > 0 )
                    _ctx.proj_param.LatitudeOfCenter = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfCenter.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Azimuth )  > 0 )
                    _ctx.proj_param.Azimuth = GisStrToAngle( _ctx.form.edtProjcsAzimuth.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1 )  > 0 )
                    _ctx.proj_param.LongitudeOfPoint_1 = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfPoint_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1 )  > 0 )
                    _ctx.proj_param.LatitudeOfPoint_1 = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfPoint_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2 )  > 0 )
                    _ctx.proj_param.LongitudeOfPoint_2 = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfPoint_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2 )  > 0 )
                    _ctx.proj_param.LatitudeOfPoint_2 = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfPoint_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XScale )  > 0 )
                    _ctx.proj_param.XScale = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsXScale.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.YScale )  > 0 )
                    _ctx.proj_param.YScale = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsYScale.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XYPlaneRotation )  > 0 )
                    _ctx.proj_param.XYPlaneRotation = GisStrToAngle( _ctx.form.edtProjcsXYPlaneRotation.Text ) ;
            }


            /// <summary>
            /// Read projection parameters from edit boxes upon confirmation.
            /// </summary>
            /// <param name="_ctx">
            ///   context receiving the parameters
            /// </param>
            internal static void readProjParamsOk( ref T_ProjParamsOk _ctx )
            {
                // Repeats the steps of readProjParamsFill for the context used by btnOKClick. The
                // two methods have to change together when a parameter is added.
                DRAROVEL_CSProjAbstract  prj ;
                prj = _ctx.form.projList.SelectedObject as DRAROVEL_CSProjAbstract;

                // Parameters the projection does not use end as NaN, and Zone as 0.
                _ctx.proj_param.CentralMeridian = double.NaN;
                _ctx.proj_param.LatitudeOfOrigin = double.NaN;
                _ctx.proj_param.FalseEasting = double.NaN;
                _ctx.proj_param.FalseNorthing = double.NaN;
                _ctx.proj_param.StandardParallel_1 = double.NaN;
                _ctx.proj_param.StandardParallel_2 = double.NaN;
                _ctx.proj_param.PseudoStandardParallel_1 = double.NaN;
                _ctx.proj_param.Zone = 0;
                _ctx.proj_param.ScaleFactor = double.NaN;
                _ctx.proj_param.LongitudeOfCenter = double.NaN;
                _ctx.proj_param.LatitudeOfCenter = double.NaN;
                _ctx.proj_param.Azimuth = double.NaN;
                _ctx.proj_param.LongitudeOfPoint_1 = double.NaN;
                _ctx.proj_param.LatitudeOfPoint_1 = double.NaN;
                _ctx.proj_param.LongitudeOfPoint_2 = double.NaN;
                _ctx.proj_param.LatitudeOfPoint_2 = double.NaN;
                _ctx.proj_param.XScale = double.NaN;
                _ctx.proj_param.YScale = double.NaN;
                _ctx.proj_param.XYPlaneRotation = double.NaN;

                // Each flagged box is parsed, and an unparsable one throws out of btnOKClick.
                // doProjcsVerify normally keeps OK disabled while any flagged box fails to parse.
                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.CentralMeridian )  > 0 )
                    _ctx.proj_param.CentralMeridian = GisStrToLongitude( _ctx.form.edtProjcsCentralMeridian.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfOrigin )  > 0 )
                    _ctx.proj_param.LatitudeOfOrigin = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfOrigin.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseEasting )  > 0 )
                    _ctx.proj_param.FalseEasting = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsFalseEasting.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.FalseNorthing )  > 0 )
                    _ctx.proj_param.FalseNorthing = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsFalseNorthing.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_1 )  > 0 )
                    _ctx.proj_param.StandardParallel_1 = GisStrToLatitude( _ctx.form.edtProjcsStandardParallel_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.StandardParallel_2 )  > 0 )
                    _ctx.proj_param.StandardParallel_2 = GisStrToLatitude( _ctx.form.edtProjcsStandardParallel_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.PseudoStandardParallel_1 )  > 0 )
                    _ctx.proj_param.PseudoStandardParallel_1 = GisStrToLatitude( _ctx.form.edtProjcsPseudoStandardParallel_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Zone )  > 0 )
                    _ctx.proj_param.Zone = LorlaRel.RTL.__Global.StrToInt( _ctx.form.edtProjcsZone.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.ScaleFactor )  > 0 )
                    _ctx.proj_param.ScaleFactor = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsScaleFactor.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfCenter )  > 0 )
                    _ctx.proj_param.LongitudeOfCenter = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfCenter.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfCenter )  > 0 )
                    _ctx.proj_param.LatitudeOfCenter = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfCenter.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.Azimuth )  > 0 )
                    _ctx.proj_param.Azimuth = GisStrToAngle( _ctx.form.edtProjcsAzimuth.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1 )  > 0 )
                    _ctx.proj_param.LongitudeOfPoint_1 = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfPoint_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1 )  > 0 )
                    _ctx.proj_param.LatitudeOfPoint_1 = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfPoint_1.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2 )  > 0 )
                    _ctx.proj_param.LongitudeOfPoint_2 = GisStrToLongitude( _ctx.form.edtProjcsLongitudeOfPoint_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2 )  > 0 )
                    _ctx.proj_param.LatitudeOfPoint_2 = GisStrToLatitude( _ctx.form.edtProjcsLatitudeOfPoint_2.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XScale )  > 0 )
                    _ctx.proj_param.XScale = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsXScale.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.YScale )  > 0 )
                    _ctx.proj_param.YScale = LorlaRel.RTL.__Global.DotStrToFloat( _ctx.form.edtProjcsYScale.Text ) ;

                if ( ( prj.ParametersSet & (int)DRAROVEL_CSProjParametersSet.XYPlaneRotation )  > 0 )
                    _ctx.proj_param.XYPlaneRotation = GisStrToAngle( _ctx.form.edtProjcsXYPlaneRotation.Text ) ;
            }

        #endregion private

        #region Form events

            /// <summary>
            /// OnClick event for OK button.
            /// </summary>
            /// <param name="_sender">
            ///   event sender
            /// </param>
            /// <param name="_e">
            ///   event parameters
            /// </param>
            protected internal override void btnOKClick( Object   _sender,
                                                         EventArgs _e
                                                       )
            {
                // The context is prepared with its back-reference to this form before the base
                // handler runs.
                T_ProjParamsOk ctx = default( T_ProjParamsOk ) ;
                ctx.form = this ;

                // The base OK handling runs before the system is rebuilt.
                base.btnOKClick(_sender, _e);

                // Rebuilds currentCS from the controls, geographic or projected according to its
                // current type, so CS returns the edited system. Any other type is left as it was.
                if( currentCS is DRAROVEL_CSGeographicCoordinateSystem )
                {
                    currentCS = CSGeographicCoordinateSystemList().Prepare
                                (
                                  -1,
                                  edtGeocsName.Text,
                                  datumList.SelectedObject.EPSG,
                                  primemList.SelectedObject.EPSG,
                                  geocsUnitList.SelectedObject.EPSG
                                );
                }
                else
                if( currentCS is DRAROVEL_CSProjectedCoordinateSystem )
                {
                    // The OK-time reader fills ctx.proj_param, which Prepare then receives.
                    readProjParamsOk( ref ctx ) ;

                    currentCS = CSProjectedCoordinateSystemList().Prepare
                                (
                                  -1,
                                  edtProjcsName.Text,
                                  geocsList.SelectedObject.EPSG,
                                  projcsUnitList.SelectedObject.EPSG,
                                  projList.SelectedObject.EPSG,
                                  ctx.proj_param
                                );
                }
            }

        #endregion Form events


        /// <summary>
        /// Initialize Form.
        /// </summary>
        protected internal override void initForm()
        {
            // OK is the default button and takes the first focus. The client size given here is
            // later adjusted in doAfterInitForm.
            AcceptButton = btnOK;
            ActiveControl = btnOK;
            ClientSize = new System.Drawing.Size(ppiFix(385), ppiFix(402));
            Name = "DRAROVEL_ControlCSSystemSetup";
            // The form name is fixed, and the caption comes from _rsrc.
            Text = _rsrc(GIS_RS_CSSETUP_DLG);
        }


        /// <summary>
        /// Initialize Controls.
        /// </summary>
        protected internal override void initControls()
        {
            // Creates every control, then lays out the three pages from top to bottom using a
            // running top. It then creates the list helpers, sets default texts and attaches the
            // change handlers.
            this.pagMain = new System.Windows.Forms.TabControl();
            this.tabGeocs = new System.Windows.Forms.TabPage();
            this.tabProjcs = new System.Windows.Forms.TabPage();
            this.tabWkt = new System.Windows.Forms.TabPage();
            this.lblGeocsDatum = new System.Windows.Forms.Label();
            this.lblGeocsPrimem = new System.Windows.Forms.Label();
            this.lblGeocsUnit = new System.Windows.Forms.Label();
            this.cmbGeocsDatum = new System.Windows.Forms.ComboBox();
            this.cmbGeocsPrimem = new System.Windows.Forms.ComboBox();
            this.cmbGeocsUnit = new System.Windows.Forms.ComboBox();
            this.edtGeocsName = new System.Windows.Forms.TextBox();
            this.edtProjcsName = new System.Windows.Forms.TextBox();
            this.lblProjcsUnit = new System.Windows.Forms.Label();
            this.cmbProjcsUnit = new System.Windows.Forms.ComboBox();
            this.lblProjcsProj = new System.Windows.Forms.Label();
            this.cmbProjcsProj = new System.Windows.Forms.ComboBox();
            this.pnlScrollBox = new System.Windows.Forms.Panel();
            this.lblProjcsCentralMeridian = new System.Windows.Forms.Label();
            this.lblProjcsLatitudeOfOrigin = new System.Windows.Forms.Label();
            this.lblProjcsFalseEasting = new System.Windows.Forms.Label();
            this.lblProjcsFalseNorthing = new System.Windows.Forms.Label();
            this.lblProjcsStandardParallel_1 = new System.Windows.Forms.Label();
            this.lblProjcsStandardParallel_2 = new System.Windows.Forms.Label();
            this.lblProjcsPseudoStandardParallel_1 = new System.Windows.Forms.Label();
            this.lblProjcsZone = new System.Windows.Forms.Label();
            this.lblProjcsScaleFactor = new System.Windows.Forms.Label();
            this.lblProjcsLongitudeOfCenter = new System.Windows.Forms.Label();
            this.lblProjcsLatitudeOfCenter = new System.Windows.Forms.Label();
            this.lblProjcsAzimuth = new System.Windows.Forms.Label();
            this.edtProjcsLatitudeOfOrigin = new System.Windows.Forms.TextBox();
            this.edtProjcsFalseNorthing = new System.Windows.Forms.TextBox();
            this.edtProjcsAzimuth = new System.Windows.Forms.TextBox();
            this.edtProjcsZone = new System.Windows.Forms.TextBox();
            this.edtProjcsStandardParallel_2 = new System.Windows.Forms.TextBox();
            this.edtProjcsScaleFactor = new System.Windows.Forms.TextBox();
            this.edtProjcsLatitudeOfCenter = new System.Windows.Forms.TextBox();
            this.edtProjcsCentralMeridian = new System.Windows.Forms.TextBox();
            this.edtProjcsFalseEasting = new System.Windows.Forms.TextBox();
            this.edtProjcsStandardParallel_1 = new System.Windows.Forms.TextBox();
            this.edtProjcsPseudoStandardParallel_1 = new System.Windows.Forms.TextBox();
            this.edtProjcsLongitudeOfCenter = new System.Windows.Forms.TextBox();
            this.lblProjcsLongitudeOfPoint_1 = new System.Windows.Forms.Label();
            this.lblProjcsLatitudeOfPoint_1 = new System.Windows.Forms.Label();
            this.edtProjcsLongitudeOfPoint_1 = new System.Windows.Forms.TextBox();
            this.edtProjcsLatitudeOfPoint_1 = new System.Windows.Forms.TextBox();
            this.lblProjcsLongitudeOfPoint_2 = new System.Windows.Forms.Label();
            this.lblProjcsLatitudeOfPoint_2 = new System.Windows.Forms.Label();
            this.edtProjcsLongitudeOfPoint_2 = new System.Windows.Forms.TextBox();
            this.edtProjcsLatitudeOfPoint_2 = new System.Windows.Forms.TextBox();
            this.lblProjcsYScale = new System.Windows.Forms.Label();
            this.lblProjcsXScale = new System.Windows.Forms.Label();
            this.edtProjcsYScale = new System.Windows.Forms.TextBox();
            this.edtProjcsXScale = new System.Windows.Forms.TextBox();
            this.lblProjcsXYPlaneRotation = new System.Windows.Forms.Label();
            this.lblProjcsCentralParallel = new System.Windows.Forms.Label();
            this.edtProjcsXYPlaneRotation = new System.Windows.Forms.TextBox();
            this.edtProjcsCentralParallel = new System.Windows.Forms.TextBox();
            this.lblGeocs = new System.Windows.Forms.Label();
            this.cmbGeocs = new System.Windows.Forms.ComboBox();
            this.btnGeocs = new System.Windows.Forms.Button();
            this.memWkt = new System.Windows.Forms.TextBox();
            this.btnOpenWkt = new System.Windows.Forms.Button();
            this.btnSaveWkt = new System.Windows.Forms.Button();
            this.dlgOpenWkt = new System.Windows.Forms.OpenFileDialog();
            this.dlgSaveWkt = new System.Windows.Forms.SaveFileDialog();
            this.chkPretty = new System.Windows.Forms.CheckBox();
            // Layout is suspended on the tab control and its pages while children are added. It
            // resumes near the end of this method.
            this.pagMain.SuspendLayout();
            this.tabGeocs.SuspendLayout();
            this.tabProjcs.SuspendLayout();
            this.tabWkt.SuspendLayout();

            // All three pages are added here. prepareForm later clears them and re-adds only those
            // that match the system.
            this.Controls.Add(this.pagMain);

            // 
            // pagMain
            // 
            this.pagMain.Controls.Add(this.tabGeocs);
            this.pagMain.Controls.Add(this.tabProjcs);
            this.pagMain.Controls.Add(this.tabWkt);
            // The tab control's location is a fixed pair, while its size goes through ppiFix.
            this.pagMain.Location = new System.Drawing.Point(8, 8);
            this.pagMain.SelectedIndex = 0;
            this.pagMain.Size = new System.Drawing.Size(ppiFix(369), ppiFix(353));
            this.pagMain.TabIndex = 0;

            // 
            // tabGeocs
            // 
            this.tabGeocs.Controls.Add(this.cmbGeocsUnit);
            // The geographic page holds the name box and the datum, prime meridian and unit
            // combos.
            this.tabGeocs.Controls.Add(this.lblGeocsUnit);
            this.tabGeocs.Controls.Add(this.cmbGeocsPrimem);
            this.tabGeocs.Controls.Add(this.lblGeocsPrimem);
            this.tabGeocs.Controls.Add(this.cmbGeocsDatum);
            this.tabGeocs.Controls.Add(this.lblGeocsDatum);
            this.tabGeocs.Controls.Add(this.edtGeocsName);
            this.tabGeocs.Location = new System.Drawing.Point(4, 22);
            this.tabGeocs.Size = new System.Drawing.Size(ppiFix(361), ppiFix(330));
            this.tabGeocs.TabIndex = 0;
            this.tabGeocs.Text = _rsrc(GIS_RS_CSSETUP_GEOGCS);

            // Layout of the geographic page: top runs downward, and each step adds the control's
            // height plus a gap. For example, a 20-pixel name box plus 12 puts the datum label at
            // 35, assuming ppiFix returns its argument.
            int top = ppiFix(3) ;

            // edtGeocsName
            edtGeocsName.Location = new System.Drawing.Point( edtGeocsName.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , edtGeocsName, ppiFix(3), -1);
            this.edtGeocsName.TabIndex = 0;
            // A placeholder, which loadCS replaces for a geographic system.
            this.edtGeocsName.Text = "edtGeocsName";
            top += this.edtGeocsName.Height + ppiFix(12) ;

            // lblGeocsDatum
            lblGeocsDatum.Location = new System.Drawing.Point( lblGeocsDatum.Location.X, top );
            this.lblGeocsDatum.Text = _rsrc(GIS_RS_CSSETUP_DATUM);
            // Each label is sized to its text before it is placed.
            this.lblGeocsDatum.Size = this.lblGeocsDatum.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblGeocsDatum, ppiFix(3), -1);
            this.lblGeocsDatum.TabIndex = 1;
            top += this.lblGeocsDatum.Height + ppiFix(2) ;

            // cmbGeocsDatum
            cmbGeocsDatum.Location = new System.Drawing.Point( cmbGeocsDatum.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbGeocsDatum, ppiFix(3), -1);
            this.cmbGeocsDatum.TabIndex = 2;
            this.cmbGeocsDatum.DropDownHeight = ppiFix(110);
            // Datum, prime meridian and unit changes each run doGeocsChange.
            this.cmbGeocsDatum.TextChanged += new System.EventHandler(doGeocsChange );
            top += this.cmbGeocsDatum.Height + ppiFix(16) ;

            // lblGeocsPrimem
            lblGeocsPrimem.Location = new System.Drawing.Point( lblGeocsPrimem.Location.X, top );
            this.lblGeocsPrimem.Text = _rsrc(GIS_RS_CSSETUP_PRIME_MERIDIAN);
            this.lblGeocsPrimem.Size = this.lblGeocsPrimem.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblGeocsPrimem, ppiFix(3), ppiFix(164));
            this.lblGeocsPrimem.TabIndex = 3;
            top += this.lblGeocsPrimem.Height + ppiFix(2) ;

            // cmbGeocsPrimem
            cmbGeocsPrimem.Location = new System.Drawing.Point( cmbGeocsPrimem.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbGeocsPrimem, ppiFix(3), ppiFix(164));
            this.cmbGeocsPrimem.TabIndex = 4;
            this.cmbGeocsPrimem.DropDownHeight = ppiFix(110);
            this.cmbGeocsPrimem.TextChanged += new System.EventHandler(doGeocsChange );
            top += this.cmbGeocsPrimem.Height + ppiFix(16) ;

            // lblGeocsUnit
            lblGeocsUnit.Location = new System.Drawing.Point( lblGeocsUnit.Location.X, top );
            this.lblGeocsUnit.Text = _rsrc(GIS_RS_CSSETUP_UNIT);
            this.lblGeocsUnit.Size = this.lblGeocsUnit.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblGeocsUnit, ppiFix(3), ppiFix(164));
            this.lblGeocsUnit.TabIndex = 5;
            top += this.lblGeocsUnit.Height + ppiFix(2) ;

            // cmbGeocsUnit
            cmbGeocsUnit.Location = new System.Drawing.Point( cmbGeocsUnit.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbGeocsUnit, ppiFix(3), ppiFix(164));
            this.cmbGeocsUnit.TabIndex = 6;
            this.cmbGeocsUnit.DropDownHeight = ppiFix(110);
            this.cmbGeocsUnit.TextChanged += new System.EventHandler(doGeocsChange );


            // 
            // tabProjcs
            // 
            this.tabProjcs.Controls.Add( this.btnGeocs );
            // The projected page holds the name box, the projection combo, the parameter panel,
            // the unit combo and the base system combo with its button.
            this.tabProjcs.Controls.Add( this.cmbGeocs );
            this.tabProjcs.Controls.Add( this.lblGeocs );
            this.tabProjcs.Controls.Add( this.pnlScrollBox );
            this.tabProjcs.Controls.Add( this.cmbProjcsProj );
            this.tabProjcs.Controls.Add( this.lblProjcsProj );
            this.tabProjcs.Controls.Add( this.cmbProjcsUnit );
            this.tabProjcs.Controls.Add( this.lblProjcsUnit );
            this.tabProjcs.Controls.Add( this.edtProjcsName );
            this.tabProjcs.Location = new System.Drawing.Point(4, 22);
            this.tabProjcs.Size = new System.Drawing.Size(ppiFix(361), ppiFix(330));
            this.tabProjcs.TabIndex = 0;
            this.tabProjcs.Text = _rsrc(GIS_RS_CSSETUP_PROJCS);

            // Layout of the projected page restarts at the top.
            top = ppiFix(3) ;

            // edtProjcsName
            edtProjcsName.Location = new System.Drawing.Point( edtProjcsName.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , edtProjcsName, ppiFix(3), -1);
            this.edtProjcsName.TabIndex = 0;
            this.edtProjcsName.Text = "edtProjcsName";
            top += this.edtProjcsName.Height + ppiFix(14) ;

            // lblProjcsProj
            lblProjcsProj.Location = new System.Drawing.Point( lblProjcsProj.Location.X, top );
            this.lblProjcsProj.Text = _rsrc(GIS_RS_CSSETUP_PROJECTION);
            this.lblProjcsProj.Size = this.lblProjcsProj.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsProj, ppiFix(3), -1);
            this.lblProjcsProj.TabIndex = 1;
            top += this.lblProjcsProj.Height + ppiFix(2) ;

            // cmbProjcsProj
            cmbProjcsProj.Location = new System.Drawing.Point( cmbProjcsProj.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbProjcsProj, ppiFix(3), -1);
            this.cmbProjcsProj.TabIndex = 2;
            this.cmbProjcsProj.DropDownHeight = ppiFix(110);
            // Changing the projection runs cmbProjcsProjChange. This handler is attached before
            // projList exists, and cmbProjcsProjChange covers that case by taking the projection
            // from the sender.
            this.cmbProjcsProj.TextChanged += new System.EventHandler(cmbProjcsProjChange ) ;
            top += this.cmbProjcsProj.Height + ppiFix(10) ;

            // 
            // pnlScrollBox
            // 
            this.pnlScrollBox.AutoScroll = true;
            // AutoScroll lets the panel scroll when cmbProjcsProjChange stacks more rows than fit.
            this.pnlScrollBox.BorderStyle = BorderStyle.FixedSingle;

                // Every parameter label and box is a child of the panel, so their Top values are
                // relative to it.
                this.pnlScrollBox.Controls.Add( this.edtProjcsCentralParallel );
                this.pnlScrollBox.Controls.Add( this.lblProjcsCentralParallel );

                this.pnlScrollBox.Controls.Add( this.edtProjcsXYPlaneRotation );
                this.pnlScrollBox.Controls.Add( this.lblProjcsXYPlaneRotation );

                this.pnlScrollBox.Controls.Add( this.edtProjcsYScale );
                this.pnlScrollBox.Controls.Add( this.lblProjcsYScale );

                this.pnlScrollBox.Controls.Add( this.edtProjcsXScale );
                this.pnlScrollBox.Controls.Add( this.lblProjcsXScale );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLatitudeOfPoint_2 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLatitudeOfPoint_2 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLongitudeOfPoint_2 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLongitudeOfPoint_2 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLatitudeOfPoint_1 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLatitudeOfPoint_1 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLongitudeOfPoint_1 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLongitudeOfPoint_1 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLatitudeOfCenter );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLatitudeOfCenter );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLongitudeOfCenter );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLongitudeOfCenter );

                this.pnlScrollBox.Controls.Add( this.edtProjcsAzimuth );
                this.pnlScrollBox.Controls.Add( this.lblProjcsAzimuth );

                this.pnlScrollBox.Controls.Add( this.edtProjcsScaleFactor );
                this.pnlScrollBox.Controls.Add( this.lblProjcsScaleFactor );

                this.pnlScrollBox.Controls.Add( this.edtProjcsZone );
                this.pnlScrollBox.Controls.Add( this.lblProjcsZone );

                this.pnlScrollBox.Controls.Add( this.edtProjcsPseudoStandardParallel_1 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsPseudoStandardParallel_1 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsStandardParallel_2 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsStandardParallel_2 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsStandardParallel_1 );
                this.pnlScrollBox.Controls.Add( this.lblProjcsStandardParallel_1 );

                this.pnlScrollBox.Controls.Add( this.edtProjcsFalseNorthing );
                this.pnlScrollBox.Controls.Add( this.lblProjcsFalseNorthing );

                this.pnlScrollBox.Controls.Add( this.edtProjcsFalseEasting );
                this.pnlScrollBox.Controls.Add( this.lblProjcsFalseEasting );

                this.pnlScrollBox.Controls.Add( this.edtProjcsLatitudeOfOrigin );
                this.pnlScrollBox.Controls.Add( this.lblProjcsLatitudeOfOrigin );

                this.pnlScrollBox.Controls.Add( this.edtProjcsCentralMeridian );
                this.pnlScrollBox.Controls.Add( this.lblProjcsCentralMeridian );

            // The panel takes the page's running top. Its fixed height, ppiFix(143), is what
            // cmbProjcsProjChange compares the stacked rows against.
            this.pnlScrollBox.Location = new System.Drawing.Point( ppiFix(3), top );
            this.pnlScrollBox.Size = new System.Drawing.Size( ppiFix(355), ppiFix(143) ) ;
            this.pnlScrollBox.TabIndex = 3 ;

            // Inside the panel a fresh top starts at ppiFix(5), the same start cmbProjcsProjChange
            // uses. Rows go in two columns, placed with arguments 10 and 170, and all rows start
            // out stacked. cmbProjcsProjChange later moves only Top, so the columns chosen here
            // remain.
            top = ppiFix(5) ;

            // lblProjcsCentralMeridian
            this.lblProjcsCentralMeridian.Location = new System.Drawing.Point( this.lblProjcsCentralMeridian.Location.X, top );
            this.lblProjcsCentralMeridian.Text = _rsrc(GIS_RS_CSSETUP_CENTRAL_MERIDIAN);
            this.lblProjcsCentralMeridian.Size = this.lblProjcsCentralMeridian.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsCentralMeridian, ppiFix(10), ppiFix(150));
            // Tab indexes run label, box, label, box across each row, so Tab moves from the left
            // box to the right box before going down.
            this.lblProjcsCentralMeridian.TabIndex = 0;

            // lblProjcsLatitudeOfOrigin
            this.lblProjcsLatitudeOfOrigin.Location = new System.Drawing.Point( this.lblProjcsLatitudeOfOrigin.Location.X, top );
            this.lblProjcsLatitudeOfOrigin.Text = _rsrc(GIS_RS_CSSETUP_LATITUDE_OF_ORIGIN);
            this.lblProjcsLatitudeOfOrigin.Size = this.lblProjcsLatitudeOfOrigin.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsLatitudeOfOrigin, ppiFix(170), ppiFix(150));
            this.lblProjcsLatitudeOfOrigin.TabIndex = 2;

            // Boxes sit one label height plus 2 below their labels. This is the offset that
            // cmbProjcsProjChange calls tupside.
            top += this.lblProjcsCentralMeridian.Height + ppiFix(2) ;

            // edtProjcsCentralMeridian
            this.edtProjcsCentralMeridian.Location = new System.Drawing.Point(this.edtProjcsCentralMeridian.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsCentralMeridian, ppiFix(10), ppiFix(150));
            this.edtProjcsCentralMeridian.TabIndex = 1;
            this.edtProjcsCentralMeridian.Text = "";

            // edtProjcsLatitudeOfOrigin
            this.edtProjcsLatitudeOfOrigin.Location = new System.Drawing.Point( this.edtProjcsLatitudeOfOrigin.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsLatitudeOfOrigin, ppiFix(170), ppiFix(150));
            this.edtProjcsLatitudeOfOrigin.TabIndex = 3;
            this.edtProjcsLatitudeOfOrigin.Text = "";

            // The next row starts one box height plus 5 lower.
            top += this.edtProjcsCentralMeridian.Height + ppiFix(5) ;

            // lblProjcsFalseEasting
            this.lblProjcsFalseEasting.Location = new System.Drawing.Point( this.lblProjcsFalseEasting.Location.X, top );
            this.lblProjcsFalseEasting.Text = _rsrc(GIS_RS_CSSETUP_FALSE_EASTING);
            this.lblProjcsFalseEasting.Size = this.lblProjcsFalseEasting.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsFalseEasting, ppiFix(10), ppiFix(150));
            this.lblProjcsFalseEasting.TabIndex = 4;

            // lblProjcsFalseNorthing
            this.lblProjcsFalseNorthing.Location = new System.Drawing.Point( this.lblProjcsFalseNorthing.Location.X, top );
            this.lblProjcsFalseNorthing.Text = _rsrc(GIS_RS_CSSETUP_FALSE_NORTHING);
            this.lblProjcsFalseNorthing.Size = this.lblProjcsFalseNorthing.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsFalseNorthing, ppiFix(170), ppiFix(150));
            this.lblProjcsFalseNorthing.TabIndex = 6;

            top += this.lblProjcsFalseEasting.Height + ppiFix(2) ;

            // edtProjcsFalseEasting
            this.edtProjcsFalseEasting.Location = new System.Drawing.Point( this.edtProjcsFalseEasting.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsFalseEasting, ppiFix(10), ppiFix(150));
            this.edtProjcsFalseEasting.TabIndex = 5;
            this.edtProjcsFalseEasting.Text = "";

            // edtProjcsFalseNorthing
            this.edtProjcsFalseNorthing.Location = new System.Drawing.Point( this.edtProjcsFalseNorthing.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsFalseNorthing, ppiFix(170), ppiFix(150));
            this.edtProjcsFalseNorthing.TabIndex = 7;
            this.edtProjcsFalseNorthing.Text = "";

            top += this.edtProjcsFalseEasting.Height + ppiFix(5) ;

            // lblProjcsStandardParallel_1
            this.lblProjcsStandardParallel_1.Location = new System.Drawing.Point( this.lblProjcsStandardParallel_1.Location.X, top );
            this.lblProjcsStandardParallel_1.Text = _rsrc(GIS_RS_CSSETUP_STANDARD_PARELLEL_1);
            this.lblProjcsStandardParallel_1.Size = this.lblProjcsStandardParallel_1.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsStandardParallel_1, ppiFix(10), ppiFix(150));
            this.lblProjcsStandardParallel_1.TabIndex = 8;

            // lblProjcsStandardParallel_2
            this.lblProjcsStandardParallel_2.Location = new System.Drawing.Point( this.lblProjcsStandardParallel_2.Location.X, top );
            this.lblProjcsStandardParallel_2.Text = _rsrc(GIS_RS_CSSETUP_STANDARD_PARALLEL_2);
            this.lblProjcsStandardParallel_2.Size = this.lblProjcsStandardParallel_2.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsStandardParallel_2, ppiFix(170), ppiFix(150));
            this.lblProjcsStandardParallel_2.TabIndex = 10;

            top += this.lblProjcsStandardParallel_1.Height + ppiFix(2) ;

            // edtProjcsStandardParallel_1
            this.edtProjcsStandardParallel_1.Location = new System.Drawing.Point( this.edtProjcsStandardParallel_1.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsStandardParallel_1, ppiFix(10), ppiFix(150));
            this.edtProjcsStandardParallel_1.TabIndex = 9;
            this.edtProjcsStandardParallel_1.Text = "";

            // edtProjcsStandardParallel_2
            this.edtProjcsStandardParallel_2.Location = new System.Drawing.Point( this.edtProjcsStandardParallel_2.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsStandardParallel_2, ppiFix(170), ppiFix(150));
            this.edtProjcsStandardParallel_2.TabIndex = 11;
            this.edtProjcsStandardParallel_2.Text = "";

            top += this.edtProjcsStandardParallel_1.Height + ppiFix(5) ;

            // lblProjcsPseudoStandardParallel_1
            this.lblProjcsPseudoStandardParallel_1.Location = new System.Drawing.Point( this.lblProjcsPseudoStandardParallel_1.Location.X, top );
            this.lblProjcsPseudoStandardParallel_1.Text = _rsrc(GIS_RS_CSSETUP_PSEUDO_STANDARD_PARALLEL_1);
            this.lblProjcsPseudoStandardParallel_1.Size = this.lblProjcsPseudoStandardParallel_1.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsPseudoStandardParallel_1, ppiFix(10), ppiFix(150));
            this.lblProjcsPseudoStandardParallel_1.TabIndex = 12;

            // lblProjcsZone
            this.lblProjcsZone.Location = new System.Drawing.Point( this.lblProjcsZone.Location.X, top );
            this.lblProjcsZone.Text = _rsrc(GIS_RS_CSSETUP_ZONE);
            this.lblProjcsZone.Size = this.lblProjcsZone.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsZone, ppiFix(170), ppiFix(150));
            this.lblProjcsZone.TabIndex = 14;

            top += this.lblProjcsPseudoStandardParallel_1.Height + ppiFix(2) ;

            // edtProjcsPseudoStandardParallel_1
            this.edtProjcsPseudoStandardParallel_1.Location = new System.Drawing.Point( this.edtProjcsPseudoStandardParallel_1.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsPseudoStandardParallel_1, ppiFix(10), ppiFix(150));
            this.edtProjcsPseudoStandardParallel_1.TabIndex = 13;
            this.edtProjcsPseudoStandardParallel_1.Text = "";

            // edtProjcsZone
            this.edtProjcsZone.Location = new System.Drawing.Point( this.edtProjcsZone.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsZone, ppiFix(170), ppiFix(150));
            this.edtProjcsZone.TabIndex = 15;
            this.edtProjcsZone.Text = "";

            top += this.edtProjcsPseudoStandardParallel_1.Height + ppiFix(5) ;

            // lblProjcsScaleFactor
            this.lblProjcsScaleFactor.Location = new System.Drawing.Point( this.lblProjcsScaleFactor.Location.X, top );
            this.lblProjcsScaleFactor.Text = _rsrc(GIS_RS_CSSETUP_SCALE_FACTOR);
            this.lblProjcsScaleFactor.Size = this.lblProjcsScaleFactor.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsScaleFactor, ppiFix(10), ppiFix(150));
            this.lblProjcsScaleFactor.TabIndex = 16;

            // lblProjcsAzimuth
            this.lblProjcsAzimuth.Location = new System.Drawing.Point( this.lblProjcsAzimuth.Location.X, top );
            this.lblProjcsAzimuth.Text = _rsrc(GIS_RS_CSSETUP_AZIMUTH);
            this.lblProjcsAzimuth.Size = this.lblProjcsAzimuth.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsAzimuth, ppiFix(170), ppiFix(150));
            this.lblProjcsAzimuth.TabIndex = 18;

            top += this.lblProjcsScaleFactor.Height + ppiFix(2) ;

            // edtProjcsScaleFactor
            this.edtProjcsScaleFactor.Location = new System.Drawing.Point( this.edtProjcsScaleFactor.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsScaleFactor, ppiFix(10), ppiFix(150));
            this.edtProjcsScaleFactor.TabIndex = 17;
            this.edtProjcsScaleFactor.Text = "";

            // edtProjcsAzimuth
            this.edtProjcsAzimuth.Location = new System.Drawing.Point( this.edtProjcsAzimuth.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , this.edtProjcsAzimuth, ppiFix(170), ppiFix(150));
            this.edtProjcsAzimuth.TabIndex = 19;
            this.edtProjcsAzimuth.Text = "";

            top += this.edtProjcsScaleFactor.Height + ppiFix(5) ;

                // lblProjcsLongitudeOfCenter
                this.lblProjcsLongitudeOfCenter.Location = new System.Drawing.Point( this.lblProjcsLongitudeOfCenter.Location.X, top );
                this.lblProjcsLongitudeOfCenter.Text = _rsrc(GIS_RS_CSSETUP_LONGITUDE_OF_CENTER);
                this.lblProjcsLongitudeOfCenter.Size = this.lblProjcsLongitudeOfCenter.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLongitudeOfCenter, ppiFix(10), ppiFix(150));
                this.lblProjcsLongitudeOfCenter.TabIndex = 20;

                // lblProjcsLatitudeOfCenter
                this.lblProjcsLatitudeOfCenter.Location = new System.Drawing.Point( this.lblProjcsLatitudeOfCenter.Location.X, top );
                this.lblProjcsLatitudeOfCenter.Text = _rsrc(GIS_RS_CSSETUP_LATITUDE_OF_CENTER);
                this.lblProjcsLatitudeOfCenter.Size = this.lblProjcsLatitudeOfCenter.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLatitudeOfCenter, ppiFix(170), ppiFix(150));
                this.lblProjcsLatitudeOfCenter.TabIndex = 22;

                top += this.lblProjcsLongitudeOfCenter.Height + ppiFix(2) ;

                // edtProjcsLongitudeOfCenter
                this.edtProjcsLongitudeOfCenter.Location = new System.Drawing.Point( this.edtProjcsLongitudeOfCenter.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLongitudeOfCenter, ppiFix(10), ppiFix(150));
                this.edtProjcsLongitudeOfCenter.TabIndex = 21;
                this.edtProjcsLongitudeOfCenter.Text = "";

                // edtProjcsLatitudeOfCenter
                this.edtProjcsLatitudeOfCenter.Location = new System.Drawing.Point( this.edtProjcsLatitudeOfCenter.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLatitudeOfCenter, ppiFix(170), ppiFix(150));
                this.edtProjcsLatitudeOfCenter.TabIndex = 23;
                this.edtProjcsLatitudeOfCenter.Text = "";

                top += this.edtProjcsLatitudeOfCenter.Height + ppiFix(5) ;

                // lblProjcsLongitudeOfPoint_1
                this.lblProjcsLongitudeOfPoint_1.Location = new System.Drawing.Point( this.lblProjcsLongitudeOfPoint_1.Location.X, top );
                this.lblProjcsLongitudeOfPoint_1.Text = _rsrc(GIS_RS_CSSETUP_LONGITUDE_OF_POINT_1);
                this.lblProjcsLongitudeOfPoint_1.Size = this.lblProjcsLongitudeOfPoint_1.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLongitudeOfPoint_1, ppiFix(10), ppiFix(150));
                this.lblProjcsLongitudeOfPoint_1.TabIndex = 24;

                // lblProjcsLatitudeOfPoint_1
                this.lblProjcsLatitudeOfPoint_1.Location = new System.Drawing.Point( this.lblProjcsLatitudeOfPoint_1.Location.X, top );
                this.lblProjcsLatitudeOfPoint_1.Text = _rsrc(GIS_RS_CSSETUP_LATITUDE_OF_POINT_1);
                this.lblProjcsLatitudeOfPoint_1.Size = this.lblProjcsLatitudeOfPoint_1.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLatitudeOfPoint_1, ppiFix(170), ppiFix(150));
                this.lblProjcsLatitudeOfPoint_1.TabIndex = 26;

                top += this.lblProjcsLongitudeOfPoint_1.Height + ppiFix(2) ;

                // edtProjcsLongitudeOfPoint_1
                this.edtProjcsLongitudeOfPoint_1.Location = new System.Drawing.Point( this.edtProjcsLongitudeOfPoint_1.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLongitudeOfPoint_1, ppiFix(10), ppiFix(150));
                this.edtProjcsLongitudeOfPoint_1.TabIndex = 25;
                this.edtProjcsLongitudeOfPoint_1.Text = "";

                // edtProjcsLatitudeOfPoint_1
                this.edtProjcsLatitudeOfPoint_1.Location = new System.Drawing.Point( this.edtProjcsLatitudeOfPoint_1.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLatitudeOfPoint_1, ppiFix(170), ppiFix(150));
                this.edtProjcsLatitudeOfPoint_1.TabIndex = 27;
                this.edtProjcsLatitudeOfPoint_1.Text = "";

                top += this.edtProjcsLongitudeOfPoint_1.Height + ppiFix(5) ;

                // lblProjcsLongitudeOfPoint_2
                this.lblProjcsLongitudeOfPoint_2.Location = new System.Drawing.Point( this.lblProjcsLongitudeOfPoint_2.Location.X, top );
                this.lblProjcsLongitudeOfPoint_2.Text = _rsrc(GIS_RS_CSSETUP_LONGITUDE_OF_POINT_2);
                this.lblProjcsLongitudeOfPoint_2.Size = this.lblProjcsLongitudeOfPoint_2.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLongitudeOfPoint_2, ppiFix(10), ppiFix(150));
                this.lblProjcsLongitudeOfPoint_2.TabIndex = 28;

                // lblProjcsLatitudeOfPoint_2
                this.lblProjcsLatitudeOfPoint_2.Location = new System.Drawing.Point( this.lblProjcsLatitudeOfPoint_2.Location.X, top );
                this.lblProjcsLatitudeOfPoint_2.Text = _rsrc(GIS_RS_CSSETUP_LATITUDE_OF_POINT_2);
                this.lblProjcsLatitudeOfPoint_2.Size = this.lblProjcsLatitudeOfPoint_2.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsLatitudeOfPoint_2, ppiFix(170), ppiFix(150));
                this.lblProjcsLatitudeOfPoint_2.TabIndex = 30;

                top += this.lblProjcsLongitudeOfPoint_2.Height + ppiFix(2) ;

                // edtProjcsLongitudeOfPoint_2
                this.edtProjcsLongitudeOfPoint_2.Location = new System.Drawing.Point( this.edtProjcsLongitudeOfPoint_2.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLongitudeOfPoint_2, ppiFix(10), ppiFix(150));
                this.edtProjcsLongitudeOfPoint_2.TabIndex = 29;
                this.edtProjcsLongitudeOfPoint_2.Text = "";

                // edtProjcsLatitudeOfPoint_2
                this.edtProjcsLatitudeOfPoint_2.Location = new System.Drawing.Point( this.edtProjcsLatitudeOfPoint_2.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsLatitudeOfPoint_2, ppiFix(170), ppiFix(150));
                this.edtProjcsLatitudeOfPoint_2.TabIndex = 31;
                this.edtProjcsLatitudeOfPoint_2.Text = "";

                top += this.edtProjcsLongitudeOfPoint_2.Height + ppiFix(5) ;

                // lblProjcsXScale
                this.lblProjcsXScale.Location = new System.Drawing.Point( this.lblProjcsXScale.Location.X, top );
                this.lblProjcsXScale.Text = _rsrc(GIS_RS_CSSETUP_X_SCALE);
                this.lblProjcsXScale.Size = this.lblProjcsXScale.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsXScale, ppiFix(10), ppiFix(150));
                this.lblProjcsXScale.TabIndex = 32;

                // lblProjcsYScale
                this.lblProjcsYScale.Location = new System.Drawing.Point( this.lblProjcsYScale.Location.X, top );
                this.lblProjcsYScale.Text = _rsrc(GIS_RS_CSSETUP_Y_SCALE);
                this.lblProjcsYScale.Size = this.lblProjcsYScale.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsYScale, ppiFix(170), ppiFix(150));
                this.lblProjcsYScale.TabIndex = 34;

                top += this.lblProjcsXScale.Height + ppiFix(2) ;

                // edtProjcsXScale
                this.edtProjcsXScale.Location = new System.Drawing.Point( this.edtProjcsXScale.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsXScale, ppiFix(10), ppiFix(150));
                this.edtProjcsXScale.TabIndex = 33;
                this.edtProjcsXScale.Text = "";

                // edtProjcsYScale
                this.edtProjcsYScale.Location = new System.Drawing.Point( this.edtProjcsYScale.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsYScale, ppiFix(170), ppiFix(150));
                this.edtProjcsYScale.TabIndex = 35;
                this.edtProjcsYScale.Text = "";

                top += this.edtProjcsXScale.Height + ppiFix(5) ;

                // lblProjcsXYPlaneRotation
                this.lblProjcsXYPlaneRotation.Location = new System.Drawing.Point( this.lblProjcsXYPlaneRotation.Location.X, top );
                this.lblProjcsXYPlaneRotation.Text = _rsrc(GIS_RS_CSSETUP_XY_PLANE_ROTATION);
                this.lblProjcsXYPlaneRotation.Size = this.lblProjcsXYPlaneRotation.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsXYPlaneRotation, ppiFix(10), ppiFix(150));
                this.lblProjcsXYPlaneRotation.TabIndex = 36;

                top += this.lblProjcsXYPlaneRotation.Height + ppiFix(2) ;

                // edtProjcsXYPlaneRotation
                this.edtProjcsXYPlaneRotation.Location = new System.Drawing.Point( this.edtProjcsXYPlaneRotation.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsXYPlaneRotation, ppiFix(10), ppiFix(150));
                this.edtProjcsXYPlaneRotation.TabIndex = 37;
                this.edtProjcsXYPlaneRotation.Text = "";

                top += this.edtProjcsXYPlaneRotation.Height + ppiFix(5) ;

                // lblProjcsCentralParallel
                this.lblProjcsCentralParallel.Location = new System.Drawing.Point( this.lblProjcsCentralParallel.Location.X, top );
                this.lblProjcsCentralParallel.Text = _rsrc(GIS_RS_CSSETUP_CENTRAL_PARALLEL);
                this.lblProjcsCentralParallel.Size = this.lblProjcsCentralParallel.PreferredSize;
                __Global.PlaceControl( this.RightToLeft, null
                                       , lblProjcsCentralParallel, ppiFix(10), ppiFix(150));
                this.lblProjcsCentralParallel.TabIndex = 38;

                top += this.lblProjcsCentralParallel.Height + ppiFix(2) ;

                // edtProjcsCentralParallel
                this.edtProjcsCentralParallel.Location = new System.Drawing.Point( this.edtProjcsCentralParallel.Location.X, top );
                __Global.PlaceControl( this.RightToLeft, null
                                       , this.edtProjcsCentralParallel, ppiFix(10), ppiFix(150));
                this.edtProjcsCentralParallel.TabIndex = 39;
                this.edtProjcsCentralParallel.Text = "";

            // Below the panel, the page continues from the panel's bottom edge plus 9.
            top = this.pnlScrollBox.Location.Y + this.pnlScrollBox.Height + ppiFix(9);

            // lblProjcsUnit
            lblProjcsUnit.Location = new System.Drawing.Point( lblProjcsUnit.Location.X, top );
            this.lblProjcsUnit.Text = _rsrc(GIS_RS_CSSETUP_UNIT);
            this.lblProjcsUnit.Size = this.lblProjcsUnit.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblProjcsUnit, ppiFix(3), ppiFix(325));
            this.lblProjcsUnit.TabIndex = 4;
            top += this.lblProjcsUnit.Height + ppiFix(2) ;

            // cmbProjcsUnit
            cmbProjcsUnit.Location = new System.Drawing.Point( cmbProjcsUnit.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbProjcsUnit, ppiFix(3), ppiFix(325));
            this.cmbProjcsUnit.TabIndex = 5;
            this.cmbProjcsUnit.DropDownHeight = ppiFix(110);
            // Unit and base system changes on this page run doProjcsChange.
            this.cmbProjcsUnit.TextChanged += new System.EventHandler(doProjcsChange ) ;
            top += this.cmbProjcsUnit.Height + ppiFix(14) ;

            // lblGeocs
            lblGeocs.Location = new System.Drawing.Point( lblGeocs.Location.X, top );
            this.lblGeocs.Text = _rsrc(GIS_RS_CSSETUP_GEOGCS);
            this.lblGeocs.Size = this.lblGeocs.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , lblGeocs, ppiFix(3), ppiFix(325));
            this.lblGeocs.TabIndex = 6;
            top += this.lblGeocs.Height + ppiFix(2) ;

            // cmbGeocs
            cmbGeocs.Location = new System.Drawing.Point( cmbGeocs.Location.X, top );
            __Global.PlaceControl( this.RightToLeft, null
                                   , cmbGeocs, ppiFix(3), ppiFix(325));
            this.cmbGeocs.TabIndex = 7;
            this.cmbGeocs.DropDownHeight = ppiFix(110);
            this.cmbGeocs.TextChanged += new System.EventHandler(doProjcsChange ) ;


            // btnGeocs
            btnGeocs.Location = new System.Drawing.Point( btnGeocs.Location.X, top );
            // The button takes the combo's height and is placed with cmbGeocs as PlaceControl's
            // reference, on the same row. Its click edits the base system in a nested dialog.
            btnGeocs.Size = new System.Drawing.Size( btnGeocs.Size.Width, cmbGeocs.Size.Height );
            __Global.PlaceControl( this.RightToLeft, cmbGeocs, btnGeocs, ppiFix(6), ppiFix(24));
            this.btnGeocs.TabIndex = 8;
            this.btnGeocs.Text = "...";
            this.btnGeocs.Click += new System.EventHandler(this.btnGeocsClick);

            // top now marks the bottom of the last row plus 3.
            top += this.cmbGeocs.Size.Height + ppiFix(3) ;

            // Grows the tab control and page when the content is taller than the room left, which
            // is the tab control's height minus the page's Y offset and 5. With a height of 353
            // and Y = 22 the limit is 326, so a top of 340 gives 14: pagMain becomes 367 and
            // tabProjcs 344. Content that fits sets top to 0 and keeps the sizes.
            if ( top > this.pagMain.Height - this.tabProjcs.Location.Y - ppiFix(5) )
                top = top - ( this.pagMain.Height - this.tabProjcs.Location.Y - ppiFix(5) ) ;
            else
                top = 0 ;

            // Only heights grow. doAfterInitForm sizes the form from pagMain.Height.
            this.pagMain.Size = new System.Drawing.Size( this.pagMain.Size.Width, this.pagMain.Height + top ) ;
            this.tabProjcs.Size = new System.Drawing.Size( this.tabProjcs.Size.Width, this.tabProjcs.Height + top ) ;

            // 
            // tabWkt
            // 
            this.tabWkt.Controls.Add( this.chkPretty );

            // The WKT page puts the pretty checkbox and the import and export buttons on one top
            // row, with the text box below them.
            this.tabWkt.Controls.Add( this.btnSaveWkt );
            this.tabWkt.Controls.Add( this.btnOpenWkt );
            this.tabWkt.Controls.Add( this.memWkt );
            this.tabWkt.Location = new System.Drawing.Point(4, 22);
            this.tabWkt.Size = new System.Drawing.Size(ppiFix(361), ppiFix(330));
            this.tabWkt.TabIndex = 0;
            this.tabWkt.Text = _rsrc(GIS_RS_CSSETUP_PROJCS_WKT);

            // chkPretty
            this.chkPretty.Location = new System.Drawing.Point( this.chkPretty.Location.X, ppiFix(10) );
            // The checkbox is sized to its text, and a click runs chkPrettyClick.
            this.chkPretty.Text = _rsrc(GIS_RS_CSSETUP_PRETTY_WKT);
            this.chkPretty.Size = this.chkPretty.PreferredSize;
            __Global.PlaceControl( this.RightToLeft, null
                                   , chkPretty, ppiFix(3), ppiFix(182));
            this.chkPretty.TabIndex = 0;
            this.chkPretty.Click += new System.EventHandler(this.chkPrettyClick);

            // btnSaveWkt
            this.btnSaveWkt.Location = new System.Drawing.Point( this.btnSaveWkt.Location.X, ppiFix(10) - ppiFix(3) );
            // Both buttons are ppiFix(21) high and start ppiFix(3) above the checkbox's top.
            this.btnSaveWkt.Size = new System.Drawing.Size( this.btnSaveWkt.Size.Width, ppiFix(21) );
            __Global.PlaceControl( this.RightToLeft, null
                                   , btnSaveWkt, - ppiFix(3), ppiFix(75));
            this.btnSaveWkt.TabIndex = 2;
            this.btnSaveWkt.Text = _rsrc(GIS_RS_CSSETUP_EXPORT);
            this.btnSaveWkt.Click += new System.EventHandler(this.btnSaveWktClick);

            // btnOpenWkt
            this.btnOpenWkt.Location = new System.Drawing.Point( this.btnOpenWkt.Location.X, ppiFix(10) - ppiFix(3) );
            this.btnOpenWkt.Size = new System.Drawing.Size( this.btnOpenWkt.Size.Width, ppiFix(21) );
            // btnOpenWkt is placed with btnSaveWkt as its reference control.
            __Global.PlaceControl( this.RightToLeft, this.btnSaveWkt, btnOpenWkt, - ppiFix(3), ppiFix(75));
            this.btnOpenWkt.TabIndex = 1;
            this.btnOpenWkt.Text = _rsrc(GIS_RS_CSSETUP_IMPORT);
            this.btnOpenWkt.Click += new System.EventHandler(this.btnOpenWktClick);

            // The text box starts 8 below the bottom of the buttons.
            top = btnSaveWkt.Location.Y + btnSaveWkt.Height + ppiFix(8);

            // memWkt
            this.memWkt.Multiline = true;
            // Read-only, so only fillCS, chkPrettyClick and btnOpenWktClick change the text, and
            // each change runs memWktChange.
            this.memWkt.ReadOnly = true;
            this.memWkt.ScrollBars = ScrollBars.Vertical ;
            this.memWkt.Location = new System.Drawing.Point( this.memWkt.Location.X, top );
            this.memWkt.Size = new System.Drawing.Size( this.memWkt.Size.Width, ppiFix(286));
            __Global.PlaceControl( this.RightToLeft, null
                                   , memWkt, ppiFix(3), -1);
            this.memWkt.TabIndex = 3;
            this.memWkt.Text = "";
            // memWktChange is attached after the empty initial text is set, so setup does not run
            // it.
            this.memWkt.TextChanged += new System.EventHandler(memWktChange);

            // 
            // dlgOpenWkt
            // 

            this.dlgOpenWkt.DefaultExt = "prj";
            // The open dialog gets the WKT file filter and the prj default extension.
            this.dlgOpenWkt.Filter = _rsrc(GIS_RS_CSSETUP_WKT_FILTER);

            // 
            // dlgSaveWkt
            // 
            this.dlgSaveWkt.DefaultExt = "prj";
            // The save dialog gets the same filter and extension.
            this.dlgSaveWkt.Filter = _rsrc(GIS_RS_CSSETUP_WKT_FILTER);
            this.dlgSaveWkt.OverwritePrompt = true;

            // 
            // Custom
            // 

            this.btnHelp.Visible = (helpEvent != null);
            // The help button shows only when a help handler exists. The tab order is help, then
            // OK, then Cancel.
            this.btnHelp.TabIndex = 1;
            this.btnCancel.TabIndex = 3;
            this.btnOK.TabIndex = 2;

            // Layout resumes on each page without forcing an immediate layout pass.
            this.pagMain.ResumeLayout( false );
            this.tabGeocs.ResumeLayout( false );
            this.tabProjcs.ResumeLayout( false );
            this.tabWkt.ResumeLayout( false );


            // tabGeocs is selected at first, but prepareForm rebuilds the page set before the
            // dialog is shown.
            this.pagMain.SelectedTab = this.tabGeocs ;

            // The helpers are created after their combos exist.
            geocsList = new DRAROVEL_CSAbstractListHelper( cmbGeocs, CSGeographicCoordinateSystemList() ) ;
            datumList = new DRAROVEL_CSAbstractListHelper( cmbGeocsDatum, CSDatumList() ) ;
            primemList = new DRAROVEL_CSAbstractListHelper( cmbGeocsPrimem, CSPrimeMeridianList() ) ;
            geocsUnitList = new DRAROVEL_CSAbstractListHelper( cmbGeocsUnit, CSUnitsList() ) ;
            // Both unit helpers use CSUnitsList, but each turns off a different flag:
            // ShowUnitsLinear for the geographic page and ShowUnitsAngular for the projected page.
            geocsUnitList.ShowUnitsLinear = false ;
            projcsUnitList = new DRAROVEL_CSAbstractListHelper( cmbProjcsUnit, CSUnitsList() ) ;
            projcsUnitList.ShowUnitsAngular = false ;
            // projList is created after cmbProjcsProj's TextChanged handler is attached. A combo
            // change raised while it is being built therefore reaches cmbProjcsProjChange with
            // projList still null.
            projList = new DRAROVEL_CSAbstractListHelper( cmbProjcsProj, CSProjList() ) ;
            projList.ShowProjRevertible = true ;
            projList.ShowProjStandard = true ;

            // Default texts are set before the verify handlers are attached, so these assignments
            // do not run doProjcsVerify, which needs a selected projection.
            edtProjcsCentralMeridian.Text = "0" ;
            edtProjcsLatitudeOfOrigin.Text = "0" ;
            edtProjcsFalseEasting.Text = "0" ;
            edtProjcsFalseNorthing.Text = "0" ;
            edtProjcsStandardParallel_1.Text = "0" ;
            edtProjcsStandardParallel_2.Text = "0" ;
            edtProjcsPseudoStandardParallel_1.Text = "0" ;
            edtProjcsZone.Text = "0" ;
            edtProjcsScaleFactor.Text = "0" ;
            edtProjcsLongitudeOfCenter.Text = "0" ;
            edtProjcsLatitudeOfCenter.Text = "0" ;
            edtProjcsAzimuth.Text = "0" ;
            edtProjcsLongitudeOfPoint_1.Text = "0" ;
            edtProjcsLatitudeOfPoint_1.Text = "0" ;
            edtProjcsLongitudeOfPoint_2.Text = "0" ;
            edtProjcsLatitudeOfPoint_2.Text = "0" ;
            edtProjcsXScale.Text = "0" ;
            edtProjcsYScale.Text = "0" ;
            edtProjcsXYPlaneRotation.Text = "0" ;
            edtProjcsCentralParallel.Text = "0" ;

            // From here on, every parameter box change checks the projection's fields and sets OK.
            edtProjcsCentralMeridian.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLatitudeOfOrigin.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsFalseEasting.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsFalseNorthing.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsStandardParallel_1.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsStandardParallel_2.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsPseudoStandardParallel_1.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsZone.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsScaleFactor.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLongitudeOfCenter.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLatitudeOfCenter.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsAzimuth.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLongitudeOfPoint_1.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLatitudeOfPoint_1.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLongitudeOfPoint_2.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsLatitudeOfPoint_2.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsXScale.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsYScale.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsXYPlaneRotation.TextChanged += new System.EventHandler( doProjcsVerify ) ;
            edtProjcsCentralParallel.TextChanged += new System.EventHandler( doProjcsVerify ) ;
        }


        /// <summary>
        /// Do after Form initialization.
        /// </summary>
        protected internal override void doAfterInitForm()
        {
            // The height becomes three ppiFix(8) margins plus the tab control and Cancel button
            // heights, so any growth of pagMain in initControls is included. For example, 8 + 353
            // + 8 + 23 + 8 = 400 when ppiFix returns its argument. The width stays the current
            // client width.
            ClientSize = new System.Drawing.Size(ClientRectangle.Width, ppiFix(8) +
                                                pagMain.Height + ppiFix(8) +
                                                btnCancel.Height +
                                                ppiFix(8));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="_disposing">
        /// true to release both managed and unmanaged resources; false to
        /// release only unmanaged resources.
        /// </param>
        protected override void Dispose( bool _disposing )
        {
            // uponDestroy makes the helpers be released only once, even if Dispose is called
            // again. base.Dispose runs every time.
            if ( !uponDestroy ) {
                uponDestroy = true ;

                object obj ;

                // FreeObject takes an object by ref, so each helper goes through obj and is cast
                // back. The field then holds whatever FreeObject left in obj.
                obj = geocsList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                geocsList = (DRAROVEL_CSAbstractListHelper)obj ;

                obj = datumList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                datumList = (DRAROVEL_CSAbstractListHelper)obj ;

                obj = primemList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                primemList = (DRAROVEL_CSAbstractListHelper)obj ;

                obj = geocsUnitList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                geocsUnitList = (DRAROVEL_CSAbstractListHelper)obj ;

                obj = projcsUnitList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                projcsUnitList = (DRAROVEL_CSAbstractListHelper)obj ;

                obj = projList ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                projList = (DRAROVEL_CSAbstractListHelper)obj ;
            }
            // The base class disposal runs whether or not the helpers were released on this call.
            base.Dispose( _disposing );
        }


        /// <summary>
        /// Show aa Projection configuration control.
        /// </summary>
        /// <param name="_cs" >
        /// Coordinate System
        /// </param>
        /// <param name="_onhelp">
        /// event called when user press help button
        /// </param>
        /// <returns>
        /// dialog result; OK or Cancel
        /// </returns>
        public DialogResult Execute( DRAROVEL_CSCoordinateSystem _cs,
                                     DRAROVEL_HelpEvent _onhelp
                                   )
        {
            // Order matters. helpEvent and currentCS are set before prepareForm, which picks pages
            // by system type. loadCS inside prepareForm fills the controls that fillCS then reads
            // to rebuild currentCS, all before the dialog is shown.
            helpEvent = _onhelp ;

            // The help button is shown only when a handler was given.
            btnHelp.Visible = (helpEvent != null);

            currentCS = _cs ;

            prepareForm();
            fillCS() ;

            // Returns the ShowDialog result unchanged. CS then holds the current system, which
            // btnOKClick rebuilds on OK.
            DialogResult rs = this.ShowDialog( ) ;

            return rs ;
        }

        /// <summary>
        /// Show aa Projection configuration control.
        /// </summary>
        /// <param name="_cs" >
        /// Coordinate System
        /// </param>
        /// <returns>
        /// dialog result; OK or Cancel
        /// </returns>
        public DialogResult Execute( DRAROVEL_CSCoordinateSystem _cs
                                   )
        {
            // Overload without a help handler, so the help button stays hidden.
            return Execute( _cs, null ) ;
        }

        /// <summary>
        /// Get editing result. If system was called for a new coordinate
        /// system a blank CS is returned.
        /// </summary>
        public DRAROVEL_CSCoordinateSystem CS
        {
            // Can be a new object made by fillCS, memWktChange, btnOpenWktClick or btnOKClick, not
            // the one passed to Execute.
            get { return currentCS; }
        }


        /// <summary>
        /// Returns the MetaClass of this form. For internal use only.
        /// </summary>
        /// <returns>
        /// MetaClass instance.
        /// </returns>
        public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
        {
            // Returns the singleton created by the nested MetaClass's static constructor.
            return DRAROVEL_ControlCSSystemSetup.MetaClass.Instance ;
        }


        /// <summary>
        /// Create the form.
        /// </summary>
        public DRAROVEL_ControlCSSystemSetup()
        {
        }


        /// <summary>
        /// Create the form.
        /// </summary>
        /// <param name="_sizeable">
        /// if True then form will be resizable.
        /// </param>
        public DRAROVEL_ControlCSSystemSetup( bool _sizeable ) : base( _sizeable )
        {
        }


        #region validation

            /// <summary>
            /// Validate longitude entered in edit box.
            /// </summary>
            /// <param name="_edit">
            ///   edit box to be validated
            /// </param>
            /// <returns>
            ///   true if the value is invalid
            /// </returns>
            internal static Boolean fDRAROVEL_ControlCSSystemSetup_IsBadLongitude( TextBox _edit )
            {
                // Parses only to see whether the parser throws, and discards the value. Success
                // restores the window background and returns false. Any exception paints the box
                // red and returns true. doProjcsVerify uses this for every longitude field.
                try {
                    GisStrToLongitude( _edit.Text );
                    _edit.BackColor = SystemColors.Window ;
                    return false ;
                }
                catch ( Exception ) {
                    _edit.BackColor = Color.Red ;
                    return true ;
                }
            }


            /// <summary>
            /// Validate latitude entered in edit box.
            /// </summary>
            /// <param name="_edit">
            ///   edit box to be validated
            /// </param>
            /// <returns>
            ///   true if the value is invalid
            /// </returns>
            internal static Boolean fDRAROVEL_ControlCSSystemSetup_IsBadLatitude( TextBox _edit )
            {
                // Same scheme with GisStrToLatitude, used for latitude of origin, of center and of
                // the points, and for the standard parallels.
                try {
                    GisStrToLatitude( _edit.Text );
                    _edit.BackColor = SystemColors.Window ;
                    return false ;
                }
                catch ( Exception ) {
                    _edit.BackColor = Color.Red ;
                    return true ;
                }
            }

            /// <summary>
            /// Validate angle entered in edit box.
            /// </summary>
            /// <param name="_edit">
            ///   edit box to be validated
            /// </param>
            /// <returns>
            ///   true if the value is invalid
            /// </returns>
            internal static Boolean fDRAROVEL_ControlCSSystemSetup_IsBadAngle( TextBox _edit )
            {
                // Same scheme with GisStrToAngle, used for azimuth and XY plane rotation.
                try {
                    GisStrToAngle( _edit.Text );
                    _edit.BackColor = SystemColors.Window ;
                    return false ;
                }
                catch ( Exception ) {
                    _edit.BackColor = Color.Red ;
                    return true ;
                }
            }


            /// <summary>
            /// Validate Rational entered in edit box.
            /// </summary>
            /// <param name="_edit">
            ///   edit box to be validated
            /// </param>
            /// <returns>
            ///   true if the value is invalid
            /// </returns>
            internal static Boolean fDRAROVEL_ControlCSSystemSetup_IsBadPlainValue( TextBox _edit )
            {
                // Same scheme with DotStrToFloat, used for false easting and northing, scale
                // factor and the X and Y scales.
                try {
                    LorlaRel.RTL.__Global.DotStrToFloat( _edit.Text );
                    _edit.BackColor = SystemColors.Window ;
                    return false ;
                }
                catch ( Exception ) {
                    _edit.BackColor = Color.Red ;
                    return true ;
                }
            }


            /// <summary>
            /// Validate Zone entered in edit box.
            /// </summary>
            /// <param name="_edit">
            ///   edit box to be validated
            /// </param>
            /// <returns>
            ///   true if the value is invalid
            /// </returns>
            internal static Boolean fDRAROVEL_ControlCSSystemSetup_IsBadZone( TextBox _edit )
            {
                // Same scheme with StrToInt, used only for Zone.
                try {
                    LorlaRel.RTL.__Global.StrToInt( _edit.Text );
                    _edit.BackColor = SystemColors.Window ;
                    return false ;
                }
                catch ( Exception ) {
                    _edit.BackColor = Color.Red ;
                    return true ;
                }
            }

        #endregion


        /// <summary>
        /// <para>
        /// MetaFactory. For internal use only.
        /// </para>
        /// </summary>
        public new class MetaClass : DRAROVEL_ModalForm.MetaClass
        {
            /// <summary>
            /// <para>
            /// Singleton instance. For internal use only.
            /// </para>
            /// </summary>
            public readonly static DRAROVEL_ControlCSSystemSetup.MetaClass Instance ;

            /// <summary>
            /// <para>
            /// Constructor. For internal use only.
            /// </para>
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// <para>
            /// Static constructor. For internal use only.
            /// </para>
            /// </summary>
            static MetaClass()
            {
                // Instance is created once, when the static constructor runs before the class is
                // first used.
                Instance = new DRAROVEL_ControlCSSystemSetup.MetaClass();
            }

            /// <summary>
            /// <para>
            /// Creates an actual object type. For internal use only.
            /// </para>
            /// </summary>
            /// <returns>
            /// <para>
            /// Created object.
            /// </para>
            /// </returns>
            public override System.Type ActualType()
            {
                // Reports this dialog type as the type the factory builds.
                return typeof( DRAROVEL_ControlCSSystemSetup );
            }

            /// <summary>
            /// <para>
            /// Creates the object.For internal use only.
            /// </para>
            /// </summary>
            /// <returns>
            /// <para>
            /// Created object instance.
            /// </para>
            /// </returns>
            public override Object @new()
            {
                // Builds the dialog with its default constructor.
                return new DRAROVEL_ControlCSSystemSetup() ;
            }

            /// <summary>
            /// <para>
            /// Creates the object.For internal use only.
            /// </para>
            /// </summary>
            /// <param name="_sizeable">
            /// <para>
            /// if True then object will be resizable.
            /// </para>
            /// </param>
            /// <returns>
            /// <para>
            /// Created object instance.
            /// </para>
            /// </returns>
            public override Object @new(bool _sizeable)
            {
                // Builds the dialog with the resizable flag passed to the base form.
                return new DRAROVEL_ControlCSSystemSetup(_sizeable) ;
            }
        }


        /// <summary>
        /// <para>
        /// Projection parameters read while filling the form.
        /// For internal use only.
        /// </para>
        /// </summary>
        internal struct T_ProjParamsFill
        {
            /// <summary>
            /// Context for readProjParamsFill: form supplies the selected projection and the edit
            /// boxes, and proj_param receives the values. Because this is a struct, it must be
            /// passed by ref for the values to reach the caller.
            /// </summary>
            public DRAROVEL_ControlCSSystemSetup form          ;
            public DRAROVEL_CSProjParameters     proj_param  ;

        }


        /// <summary>
        /// <para>
        /// Projection parameters read upon confirmation.
        /// For internal use only.
        /// </para>
        /// </summary>
        internal struct T_ProjParamsOk
        {
            /// <summary>
            /// Same layout for readProjParamsOk, which btnOKClick uses when it rebuilds the
            /// projected system.
            /// </summary>
            public DRAROVEL_ControlCSSystemSetup form          ;
            public DRAROVEL_CSProjParameters     proj_param  ;

        }
    }
}
