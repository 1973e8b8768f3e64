/*
 * Runs a multi-page modal wizard that builds legend parameters for a vector layer, either as a
 * simple unique-value or continuous legend or as an advanced classification. Execute fills the
 * field combos from built-in names, layer fields and joined DataTable columns, stacks every page
 * panel at one position and shows the dialog. wizzardPage, starting at -1, and analyzeMode decide
 * which panel is visible; btnNextPageClick and btnPreviousPageClick first change the page, then
 * call actListUpdate to refresh which controls are enabled and visible. In simple mode, leaving
 * the formula page runs do_analyze, which scans shapes and collects distinct values plus the
 * minimum and maximum. On the last page btnOKClick calls do_simple_render or do_advanced_render,
 * each of which edits a copy of params_ and assigns the copy back before the base OK handling
 * runs.
 */
namespace LorlaRel.RENNORIX.WinForms
{
	using System;
	using LorlaRel.RENNORIX;
	using System.Diagnostics;
	using System.Collections.Generic;
	//$if PLATFORM == .NET Framework
	using System.Data;
	//$endif
	using System.Windows.Forms;
	using LorlaRel.RTL;
	using Global = LorlaRel.RENNORIX.__Global;
	using RtlGlobal = LorlaRel.RTL.__Global;
	/// <summary>
	///   Component for vector legend wizard.
	/// </summary>
	public class DRAROVEL_ControlLegendVectorWiz : DRAROVEL_ModalForm
	{
		/// <summary>
		/// Simple-mode page 0 panel; it holds the formula combo and the two scan-range radio
		/// buttons, and shares its position with every other page panel once Execute has run.
		/// </summary>
		public System.Windows.Forms.Panel pnlFormula;
		public System.Windows.Forms.Label lblFormula;
		/// <summary>
		/// Editable formula combo for simple mode. do_analyze prepares its text as an SQL
		/// expression, do_simple_render uses it as the left side of each unique-value query and as
		/// the render expression for continuous legends, and onColorCombo offers its items in the
		/// field dialog.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbFormula;
		public System.Windows.Forms.Panel pnlAnalyze;
		public System.Windows.Forms.RadioButton rdbAnalyzeUnique;
		public System.Windows.Forms.Label lblAnalyzeUnique;
		/// <summary>
		/// Read-only memo that do_analyze fills with one or two limit notes followed by every
		/// collected distinct value; it is only informational and nothing reads it back.
		/// </summary>
		public System.Windows.Forms.TextBox memAnalyzeUnique;
		/// <summary>
		/// Chooses a continuous legend; do_analyze disables it when the first non-null scanned
		/// value was a string.
		/// </summary>
		public System.Windows.Forms.RadioButton rdbAnalyzeContinous;
		public System.Windows.Forms.Label lblAnalyzeMin;
		/// <summary>
		/// The min, max and average edits are filled by do_analyze but stay editable;
		/// do_simple_render parses them as dot-decimal numbers, or as date-time text converted to
		/// OLE dates when isDate is set.
		/// </summary>
		public System.Windows.Forms.TextBox edtAnalyzeMin;
		public System.Windows.Forms.Label lblAnalyzeMax;
		public System.Windows.Forms.TextBox edtAnalyzeMax;
		/// <summary>
		/// When checked, do_simple_render splits the continuous range at the average value into two
		/// render ranges instead of one.
		/// </summary>
		public System.Windows.Forms.CheckBox chkAnalyzeAvg;
		public System.Windows.Forms.TextBox edtAnalyzeAvg;
		/// <summary>
		/// When checked, do_simple_render stores the zone counts as -5 instead of 5.
		/// </summary>
		public System.Windows.Forms.CheckBox chkAnalyzeLog;
		/// <summary>
		/// Render page panel; in simple mode it is page 2, in advanced mode page 1. Its radio
		/// buttons choose the feature kind and the property the legend varies.
		/// </summary>
		public System.Windows.Forms.Panel pnlRender;
		public System.Windows.Forms.GroupBox grpRenderFeature;
		public System.Windows.Forms.RadioButton rdbRenderMarker;
		public System.Windows.Forms.RadioButton rdbRenderLine;
		public System.Windows.Forms.RadioButton rdbRenderArea;
		public System.Windows.Forms.GroupBox grpRenderValue;
		/// <summary>
		/// Size is offered only for markers and lines; actListUpdate disables it when the area
		/// option is selected.
		/// </summary>
		public System.Windows.Forms.RadioButton rdbRenderSize;
		public System.Windows.Forms.RadioButton rdbRenderOutlineWidth;
		public System.Windows.Forms.RadioButton rdbRenderColor;
		public System.Windows.Forms.RadioButton rdbRenderOutlineColor;
		/// <summary>
		/// Previous and Next are page buttons; on the last page Next is hidden and btnOK, placed on
		/// Next's spot by Execute, is shown instead.
		/// </summary>
		public System.Windows.Forms.Button btnPreviousPage;
		public System.Windows.Forms.Button btnNextPage;
		/// <summary>
		/// Limited scan reads the first UniqueSearchLimit shapes in the viewer's visible extent;
		/// full scan reads the whole layer extent with no practical count limit.
		/// </summary>
		public System.Windows.Forms.RadioButton rdbLimitedScan;
		public System.Windows.Forms.RadioButton rdbFullScan;
		/// <summary>
		/// Page -1 panel where the user picks simple or advanced mode; actNextPageExecute copies
		/// that choice into analyzeMode.
		/// </summary>
		public System.Windows.Forms.Panel pnlChoose;
		public System.Windows.Forms.RadioButton rdbChooseSimple;
		public System.Windows.Forms.RadioButton rdbChooseAdvanced;
		/// <summary>
		/// Advanced-mode page 0 panel with the field, method, class count and interval combos.
		/// </summary>
		public System.Windows.Forms.Panel pnlFormulaAdvanced;
		public System.Windows.Forms.Label lblFormulaAdvanced;
		/// <summary>
		/// Non-editable list of numeric candidates built by Execute; do_advanced_render classifies
		/// on its selected item, and onCombo offers its items for field-driven sizes.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbFormulaAdvanced;
		public System.Windows.Forms.Label lblMethodAdvanced;
		/// <summary>
		/// Its items are the resource-translated method names; actListUpdate, actNextPageExecute
		/// and do_advanced_render compare the selected item's text with the method constants.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbMethodAdvanced;
		public System.Windows.Forms.Label lblClassesAdvanced;
		/// <summary>
		/// Items are "1" to "9", so the class count is SelectedIndex + 1; for example index 4 gives
		/// 5 classes.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbClassesAdvanced;
		public System.Windows.Forms.Label lblIntervalAdvanced;
		/// <summary>
		/// Switches between an editable numeric interval, used by the defined-interval method, and
		/// a fixed list of four STDEV fractions for the standard deviation methods; Tag keeps the
		/// last numeric text.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbIntervalAdvanced;
		/// <summary>
		/// Final style page panel (page 3 in simple mode, page 2 in advanced) with size range,
		/// color range and color ramp choices.
		/// </summary>
		public System.Windows.Forms.Panel pnlStyleParams;
		public System.Windows.Forms.RadioButton rdbStyleSize;
		public System.Windows.Forms.Label lblStyleSizeStart;
		/// <summary>
		/// Size combos hold textual size values such as "SIZE:1 twips"; their custom entries are
		/// resolved by onCombo.
		/// </summary>
		public DRAROVEL_SizeComboBox cmbStyleSizeStart;
		public System.Windows.Forms.Label lblStyleSizeEnd;
		public DRAROVEL_SizeComboBox cmbStyleSizeEnd;
		public System.Windows.Forms.RadioButton rdbStyleColorRange;
		public System.Windows.Forms.Label lblStyleColorStart;
		/// <summary>
		/// Color combos hold textual color values; their custom entries are resolved by
		/// onColorCombo.
		/// </summary>
		public DRAROVEL_ColorComboBox cmbStyleColorStart;
		public System.Windows.Forms.RadioButton rdbStyleColorRamp;
		public System.Windows.Forms.Label lblStyleColorEnd;
		public DRAROVEL_ColorComboBox cmbStyleColorEnd;
		public System.Windows.Forms.CheckBox chkStyleShowLegend;
		/// <summary>
		/// Ramp combo; its schema set, Mode, Reverse flag and SelectedIndex decide the color maps
		/// that Value(n) returns for rendering.
		/// </summary>
		public DRAROVEL_ColorRampComboBox cmbStyleRampList;
		public System.Windows.Forms.CheckBox chkReverseRamp;
		public System.Windows.Forms.CheckBox chkStyleDiscrete;
		public System.Windows.Forms.CheckBox chkShowAllRamps;

		/// <summary>
		/// Layer being styled, set by Execute; it supplies the extents, the scan through FindFirst
		/// and FindNext, the field lists, the supported shape bits and the classification source.
		/// </summary>
		internal DRAROVEL_LayerVector         layer ;
		/// <summary>
		/// Caller's params list, stored by reference. Both render methods work on a local copy and
		/// assign the result back only at their end, so an exception or a cancelled statistics
		/// dialog leaves it as it was.
		/// </summary>
		internal DRAROVEL_ParamsList          params_ ;
		/// <summary>
		/// Current wizard page: -1 is the mode chooser; simple mode then uses pages 0 to 3,
		/// advanced mode pages 0 to 2.
		/// </summary>
		internal int                      wizzardPage ;
		/// <summary>
		/// Boxed doubles holding the scanned range; do_analyze seeds them with ±1.7e+308 so the
		/// first numeric or date value replaces both.
		/// </summary>
		internal object minValVar, maxValVar ;
		/// <summary>
		/// Count of non-null, non-empty values seen by the last do_analyze scan; shown in the memo
		/// when the scan was not cut short.
		/// </summary>
		internal int                      recordCount ;
		/// <summary>
		/// isDate and isString describe only the first non-null value of the scan; later values of
		/// another kind do not change them.
		/// </summary>
		internal bool                     isDate ;
		internal bool                     isString ;
		/// <summary>
		/// Distinct scanned values in their native form, at most uniqueLimit of them, sorted after
		/// the scan; do_simple_render creates one legend section per entry.
		/// </summary>
		internal DRAROVEL_VariantList         values ;
		/// <summary>
		/// isUniqueTruncated is set when a new distinct value arrived after uniqueLimit was
		/// reached; isLimitTruncated when the scan stopped at the record limit.
		/// </summary>
		internal bool                     isUniqueTruncated ;
		internal bool                     isLimitTruncated;
		/// <summary>
		/// Shape type used to preselect the feature radio button and to choose which geometry
		/// fields are offered; Execute falls back to the layer's default when the caller passes
		/// Unknown.
		/// </summary>
		internal DRAROVEL_ShapeType        uiLayerShape;
		internal int                      uniqueLimit;
		internal int                      uniqueSearchLimit;
		/// <summary>
		/// 0 for the simple path, 1 for the advanced path; set only when leaving page -1.
		/// </summary>
		internal int                      analyzeMode;
		/// <summary>
		/// Schema set saved by actShowAllClick before it widens the ramp list, so unchecking Show
		/// all can restore it; 0 means nothing was saved yet.
		/// </summary>
		internal DRAROVEL_ColorSchema              rampSchema;

		/// <summary>
		///   Maximum number of elements that may be stored in Unique memo
		/// </summary>
		public int UniqueLimit
		{
			// Read by sform_store as the cap on distinct values and shown in the truncation
			// messages; initControls stores the default 256 in the backing field.
			get
			{
				return uniqueLimit;
			}
			set
			{
				uniqueLimit = value;
			}
		}

		/// <summary>
		///   Maximum number of first records to be checked in Analyze values
		///   procedure.
		/// </summary>
		public int UniqueSearchLimit
		{
			// Used as the record limit only when the limited scan is chosen; initControls stores
			// the default 16384 in the backing field.
			get
			{
				return uniqueSearchLimit;
			}
			set
			{
				uniqueSearchLimit = value;
			}
		}

		///<inheritdoc/>
		public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, whose ActualType and @new overloads report and
			// construct this wizard type.
			return MetaClass.Instance ;
		}
		// Class part -----------------------------------------------------
		/// <summary>
		/// MetaClass for DRAROVEL_ModalForm class.
		/// </summary>
		public new class MetaClass : DRAROVEL_ModalForm.MetaClass
		{
			/// <summary>
			/// Singleton for creating DRAROVEL_ControlLegendVectorWiz class (meta class internal use only)
			/// </summary>
			public readonly static new  MetaClass Instance = new MetaClass() ;

			/// <summary>
			/// constructor (internal use only)
			/// </summary>
			protected internal MetaClass()
						  : base()
			{

			}

			///<inheritdoc/>
			public override Type ActualType()
			{
				return typeof( DRAROVEL_ControlLegendVectorWiz ) ;
			}

			///<inheritdoc/>
			public override object @new()
			{
				// Each factory overload forwards to the matching constructor; the _sizeable
				// variant passes the flag on to the base modal form.
				return new DRAROVEL_ControlLegendVectorWiz() ;
			}

			///<inheritdoc/>
			public override object @new( bool _sizeable )
			{
				return new DRAROVEL_ControlLegendVectorWiz( _sizeable ) ;
			}
		}

		///<inheritdoc/>
		public DRAROVEL_ControlLegendVectorWiz (): base()
		{

		}

		///<inheritdoc/>
		public DRAROVEL_ControlLegendVectorWiz (bool _sizeable): base(_sizeable)
		{

		}
		//#endregion Class part

		private static void free_object<T>( ref T _obj ) where T : class
		{
			// FreeObject takes a ref object, so the typed reference is boxed into a local, freed,
			// and the local is cast back into the caller's variable; whatever FreeObject leaves in
			// the local, including null, reaches the caller.
			object obj = _obj;
			RtlGlobal.FreeObject(ref obj);
			_obj = (T)obj;
		}

		/// <summary>
		///  List of actions that need to be updated when controls are  are clicked
		///  are entered or control's value is changed.
		/// </summary>
		/// <param name="_sender">
		///  sender object
		/// </param>
		/// <param name="_e">
		///  event data
		/// </param>
		public void actListUpdate(object _sender, System.EventArgs _e)
		{
			// Recomputes enabled and visible states for the current page only; it is hooked to
			// many control events, called after every page change and once by Execute before the
			// dialog opens, so it must tolerate being run repeatedly.
			bool b;
			switch (wizzardPage)
			{
				case 0:
					// Simple page 0: Next stays disabled until the formula combo holds non-blank
					// text after trimming.
					if (analyzeMode == 0)
						btnNextPage.Enabled = !RtlGlobal.IsStringEmpty(RtlGlobal.Trim(cmbFormula.Text));
					else
					{
						// Advanced page 0: Next needs both a field and a method; the next line
						// reads SelectedItem, which relies on initControls preselecting a method.
						btnNextPage.Enabled = (cmbFormulaAdvanced.SelectedIndex >= 0 && cmbMethodAdvanced.SelectedIndex >= 0);

						String method = cmbMethodAdvanced.SelectedItem.ToString() ;

						// For methods other than the two standard deviation ones the interval
						// combo becomes editable again; if it still shows an "STDEV" entry, the
						// list is emptied and the numeric text saved in Tag is put back.
						if (method != Global.GIS_RS_CLASSIFY_METHOD_SD &&
							method != Global.GIS_RS_CLASSIFY_METHOD_SDC)
						{
							cmbIntervalAdvanced.DropDownStyle = ComboBoxStyle.DropDown ;
							if (RtlGlobal.Pos("STDEV", cmbIntervalAdvanced.Text) > 0)
							{
								cmbIntervalAdvanced.Items.Clear() ;
								cmbIntervalAdvanced.Text = cmbIntervalAdvanced.Tag.ToString() ;
							}
						}

						// Defined interval uses the typed interval and ignores the class count;
						// quartile uses neither control.
						if (method == Global.GIS_RS_CLASSIFY_METHOD_DI)
						{
							cmbIntervalAdvanced.Enabled = true ;
							cmbClassesAdvanced.Enabled = false;
						}
						else if (method == Global.GIS_RS_CLASSIFY_METHOD_QR)
						{
							cmbIntervalAdvanced.Enabled = false ;
							cmbClassesAdvanced.Enabled = false;
						}
						else if (method == Global.GIS_RS_CLASSIFY_METHOD_SD ||
							method == Global.GIS_RS_CLASSIFY_METHOD_SDC)
						{
							// Before switching to the STDEV list, the current text is kept in Tag
							// when DotStrToFloat accepts it; when parsing throws, Tag falls back
							// to "100".
							try
							{
								double tag = RtlGlobal.DotStrToFloat(cmbIntervalAdvanced.Text);
								cmbIntervalAdvanced.Tag = (object)cmbIntervalAdvanced.Text;
							}
							catch (Exception)
							{
								cmbIntervalAdvanced.Tag = (object)"100";
							}

							// DropDownList forces a choice from the four fractions;
							// do_advanced_render maps their indexes 0 to 3 to intervals of 1, 1/2,
							// 1/3 and 1/4.
							cmbIntervalAdvanced.DropDownStyle = ComboBoxStyle.DropDownList ;

							// The list is filled only when empty, so repeated updates neither
							// duplicate entries nor reset the user's choice.
							if (cmbIntervalAdvanced.Items.Count == 0)
							{
								cmbIntervalAdvanced.Items.Add("1 STDEV") ;
								cmbIntervalAdvanced.Items.Add("1/2 STDEV") ;
								cmbIntervalAdvanced.Items.Add("1/3 STDEV") ;
								cmbIntervalAdvanced.Items.Add("1/4 STDEV") ;
								cmbIntervalAdvanced.SelectedIndex = 0 ;
							}

							cmbIntervalAdvanced.Enabled = true ;
							cmbClassesAdvanced.Enabled = false;
						}
						else
						{
							// All remaining methods classify into a chosen number of classes and
							// take no interval.
							cmbIntervalAdvanced.Enabled = false ;
							cmbClassesAdvanced.Enabled = true;
						}
					}
					break ;
				case 1:
					if (analyzeMode == 0)
					{
						// Simple page 1: each option's companion controls are shown only when that
						// option is enabled, and are editable only when it is checked.
						b = rdbAnalyzeUnique.Enabled;
						lblAnalyzeUnique.Visible = b ;
						memAnalyzeUnique.Visible = b ;

						b = rdbAnalyzeUnique.Checked;
						lblAnalyzeUnique.Enabled = b ;
						memAnalyzeUnique.Enabled = b ;

						// do_analyze disables the continuous option for string data, which hides
						// min, max, average and log controls together.
						b = rdbAnalyzeContinous.Enabled;
						lblAnalyzeMin.Visible = b ;
						edtAnalyzeMin.Visible = b ;
						lblAnalyzeMax.Visible = b ;
						edtAnalyzeMax.Visible = b ;
						chkAnalyzeAvg.Visible = b ;
						edtAnalyzeAvg.Visible = b ;
						chkAnalyzeLog.Visible = b ;

						b = rdbAnalyzeContinous.Checked;
						lblAnalyzeMin.Enabled = b ;
						edtAnalyzeMin.Enabled = b ;
						lblAnalyzeMax.Enabled = b ;
						edtAnalyzeMax.Enabled = b ;
						chkAnalyzeAvg.Enabled = b ;

						// The average edit also requires the average checkbox, because its value
						// is used only when the range is split.
						edtAnalyzeAvg.Enabled = b && chkAnalyzeAvg.Checked;
						chkAnalyzeLog.Enabled = b ;
					}
					else
					{
						// Advanced page 1 is the render page; feature options follow bits of
						// SupportedShapesAll: bit 4 or 8 for markers, 16 for lines, 32 for areas.
						rdbRenderMarker.Enabled = (((int)layer.SupportedShapesAll & 4) != 0 || ((int)layer.SupportedShapesAll & 8) != 0);
						rdbRenderLine.Enabled = ((int)layer.SupportedShapesAll & 16) != 0;
						rdbRenderArea.Enabled = ((int)layer.SupportedShapesAll & 32) != 0;
						// Size applies only to markers and lines, so it is disabled while the area
						// option is checked.
						rdbRenderSize.Enabled = rdbRenderMarker.Checked || rdbRenderLine.Checked;
					}
					break ;
				case 2:
					if (analyzeMode == 0)
					{
						// Simple page 2 is the render page and uses the same shape-bit rules as
						// the advanced render page.
						rdbRenderMarker.Enabled = ((int)layer.SupportedShapesAll & 4) != 0 || ((int)layer.SupportedShapesAll & 8) != 0 ;
						rdbRenderLine.Enabled   = ( (int)layer.SupportedShapesAll & 16 ) != 0 ;
						rdbRenderArea.Enabled   = ( (int)layer.SupportedShapesAll & 32 ) != 0 ;
						rdbRenderSize.Enabled   = rdbRenderMarker.Checked || rdbRenderLine.Checked ;
					}
					else
					{
						// Advanced page 2 is the style page: the checked style option enables only
						// its own group, so size, two-color range and ramp inputs never appear
						// enabled together.
						if ( rdbStyleColorRange.Checked )
						{
						lblStyleSizeStart .Enabled         = false;
						lblStyleSizeEnd .Enabled           = false;
						cmbStyleSizeStart .Enabled         = false;
						cmbStyleSizeEnd .Enabled           = false;
						lblStyleColorStart .Enabled        = true;
						lblStyleColorEnd .Enabled          = true;
						cmbStyleColorStart .Enabled        = true;
						cmbStyleColorEnd .Enabled          = true;
						cmbStyleRampList .Enabled          = false;
						chkReverseRamp .Enabled            = false;
						chkStyleDiscrete .Enabled          = false;
						chkShowAllRamps .Enabled           = false;

						}
						else if ( rdbStyleColorRamp .Checked )
						{
						lblStyleSizeStart .Enabled         = false;
						lblStyleSizeEnd .Enabled           = false;
						cmbStyleSizeStart .Enabled         = false;
						cmbStyleSizeEnd .Enabled           = false;
						lblStyleColorStart .Enabled        = false;
						lblStyleColorEnd .Enabled          = false;
						cmbStyleColorStart .Enabled        = false;
						cmbStyleColorEnd .Enabled          = false;
						cmbStyleRampList .Enabled          = true;
						chkReverseRamp .Enabled            = true;
						chkStyleDiscrete .Enabled          = true;
						chkShowAllRamps .Enabled           = true;
						}
						else if ( rdbStyleSize .Checked )
						{
						lblStyleSizeStart .Enabled         = true;
						lblStyleSizeEnd .Enabled           = true;
						cmbStyleSizeStart .Enabled         = true;
						cmbStyleSizeEnd .Enabled           = true;
						lblStyleColorStart .Enabled        = false;
						lblStyleColorEnd .Enabled          = false;
						cmbStyleColorStart .Enabled        = false;
						cmbStyleColorEnd .Enabled          = false;
						cmbStyleRampList .Enabled          = false;
						chkReverseRamp .Enabled            = false;
						chkStyleDiscrete .Enabled          = false;
						chkShowAllRamps .Enabled           = false;
						}
					}
					break ;
			}
			// Previous is enabled on every page except the chooser page -1.
			btnPreviousPage .Enabled = wizzardPage >= 0;
		}

		/// <summary>
		///   Process go to previous page action.
		/// </summary>
		/// <param name="_sender">
		///  sender object
		/// </param>
		/// <param name="_e">
		///  event data
		/// </param>
		public void actPreviousPageExecute(object _sender, System.EventArgs _e)
		{
			// Moves one page back, reversing the panel and button changes of actNextPageExecute;
			// nothing collected on later pages is cleared, so returning forward reuses the earlier
			// choices.
			switch ( wizzardPage )
			{
				// Page -1 is the first page, so there is nothing to go back to.
				case -1:
					return ;
				// From either mode's page 0 back to the chooser; both formula panels and the
				// analyze panel are hidden.
				case 0:
					wizzardPage -- ;
					pnlChoose .Visible = true;
					pnlAnalyze .Visible = false;
					pnlFormula .Visible = false;
					pnlFormulaAdvanced .Visible = false;
					break;
				case 1:
					wizzardPage -- ;
					if (analyzeMode == 0)
					{
						pnlAnalyze .Visible = false;
						pnlFormula .Visible = true;
					}
					else
					{
						pnlRender .Visible = false;
						pnlFormulaAdvanced .Visible = true;
					}
					break ;
				// Leaving the final advanced page (or simple page 2) restores Next and hides OK,
				// which were swapped when that page was entered.
				case 2:
					wizzardPage -- ;
					if (analyzeMode == 0)
					{
						pnlRender .Visible = false;
						pnlAnalyze .Visible = true;
						btnOK .Visible = false;
						btnNextPage .Visible = true;
					}
					else
					{
						pnlRender .Visible = true;
						pnlStyleParams .Visible = false;
						btnOK .Visible = false;
						btnNextPage .Visible = true;
					}
					break ;
				// Page 3 exists only in simple mode, so the advanced branch has nothing to undo
				// here.
				case 3:
					wizzardPage -- ;
					if (analyzeMode == 0)
					{
						pnlRender .Visible = true;
						pnlStyleParams .Visible = false;
						btnOK .Visible = false;
						btnNextPage .Visible = true;
					}
					break ;
			}
		}

		/// <summary>
		///   Process <b>Previous</b> button click action.
		/// </summary>
		/// <param name="_sender">
		///  sender object
		/// </param>
		/// <param name="_e">
		///  event data
		/// </param>
		public void btnPreviousPageClick(object _sender, System.EventArgs _e)
		{
			// The page changes first so that the following actListUpdate evaluates the states of
			// the page just shown.
			actPreviousPageExecute(_sender, _e);
			actListUpdate(_sender,  _e);
		}

		/// <summary>
		///   Process go to next page action.
		/// </summary>
		/// <param name="_sender">
		///  sender object
		/// </param>
		/// <param name="_e">
		///  event data
		/// </param>
		public void actNextPageExecute(object _sender, System.EventArgs _e)
		{
			// Advances one page according to analyzeMode, preparing the next panel; a validation
			// failure returns early and leaves wizzardPage unchanged.
			string method;
			switch ( wizzardPage )
			{
				// The mode is fixed here and nowhere else; going back to page -1 and forward again
				// can switch it.
				case -1:
					if (rdbChooseSimple.Checked)
					{
						analyzeMode = 0;
						pnlFormulaAdvanced .Visible = false;
						pnlFormula .Visible = true;
						pnlAnalyze .Visible = false;
					}
					else
					{
						analyzeMode = 1;
						pnlFormulaAdvanced .Visible = true;
						pnlFormula .Visible = false;
						pnlAnalyze .Visible = false;
					}
					pnlChoose.Visible = false;
					wizzardPage ++ ;
					break;
				case 0:
					if (analyzeMode == 0)
					{
						// do_analyze scans the layer; when it returns false (a cancelled
						// statistics dialog) the wizard stays on the formula page.
						if ( !do_analyze() )
							return ;
						pnlFormula .Visible = false;
						pnlAnalyze .Visible = true;
					}
					else
					{
						pnlFormulaAdvanced .Visible = false;
						pnlRender .Visible = true;
						// Preselects the feature kind from the layer shape; for example an Arc
						// layer checks the line option, and unmatched shape types fall back to
						// markers.
						switch ( uiLayerShape )
						{
							case DRAROVEL_ShapeType.Point:
							case DRAROVEL_ShapeType.MultiPoint:
								rdbRenderMarker .Checked = true;
								break;
							case DRAROVEL_ShapeType.Arc:
								rdbRenderLine .Checked = true;
								break;
							case DRAROVEL_ShapeType.Polygon:
							case DRAROVEL_ShapeType.MultiPatch:
								rdbRenderArea .Checked = true;
								break;
							default :
								rdbRenderMarker .Checked = true;
								break;
						}
						// Ramp checkboxes are reset because the ramp list is reconfigured below
						// for the chosen method.
						chkReverseRamp.Checked = false;
						chkStyleDiscrete.Checked = false;
						chkShowAllRamps.Checked = false;

						// Quartile and standard deviation classes lie on both sides of a centre
						// value, so those methods get diverging ramps; all other methods get
						// sequential ramps.
						method = cmbMethodAdvanced.SelectedItem.ToString();
						if (method == Global.GIS_RS_CLASSIFY_METHOD_QR ||
							method == Global.GIS_RS_CLASSIFY_METHOD_SD ||
							method == Global.GIS_RS_CLASSIFY_METHOD_SDC)
						{
							cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Diverging ;
						}
						else
						{
							cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Sequential;
						}
						cmbStyleRampList.SelectedIndex = 0;
					}
					wizzardPage ++ ;
					break;
				case 1:
					if ( analyzeMode == 0)
					{
						// A unique legend over a truncated value list asks for confirmation;
						// answering No keeps the user on the analyze page.
						if (rdbAnalyzeUnique.Checked && isUniqueTruncated)
						{
							if ( MessageBox.Show( RtlGlobal.Format(Global._rsrc(Global.GIS_RS_LEGEND_TOO_MANY_UNIQUE),
													new object[] { uniqueLimit }),
												Global._rsrc(Global.GIS_RS_DLG_QUESTION_CAPTION),
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Question
											)==DialogResult.No )
								return;
						}

						// Empty range edits block the step silently, and the average edit counts
						// only when the average split is checked.
						if (RtlGlobal.IsStringEmpty(edtAnalyzeMin.Text)) return ;
						if (RtlGlobal.IsStringEmpty(edtAnalyzeMax.Text)) return ;
						if (chkAnalyzeAvg.Checked && RtlGlobal.IsStringEmpty(edtAnalyzeAvg.Text)) return ;

						chkReverseRamp.Checked = false;
						chkShowAllRamps.Checked = false;
						// Unique legends use discrete qualitative ramps, selecting the entry four
						// from the end of the list; continuous legends use sequential ramps.
						if ( rdbAnalyzeUnique.Checked )
						{
							chkStyleDiscrete.Checked = true;
							cmbStyleRampList.Mode = DRAROVEL_ColorMapMode.Discrete ;
							cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Qualitative ;
							cmbStyleRampList.SelectedIndex = cmbStyleRampList.Items.Count - 4 ;
						}
						else
						{
							chkStyleDiscrete.Checked = false;
							cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Sequential ;
						}

						wizzardPage ++ ;
						pnlAnalyze .Visible = false;
						pnlRender .Visible = true;
						btnNextPage .Visible = true;
						btnOK .Visible = false;

						// Same shape-based preselection as the advanced path, since in simple mode
						// the render page comes one step later.
						switch ( uiLayerShape )
						{
							case DRAROVEL_ShapeType.Point:
							case DRAROVEL_ShapeType.MultiPoint:
								rdbRenderMarker .Checked = true;
								break;
							case DRAROVEL_ShapeType.Arc:
								rdbRenderLine .Checked = true;
								break;
							case DRAROVEL_ShapeType.Polygon:
							case DRAROVEL_ShapeType.MultiPatch:
								rdbRenderArea .Checked = true;
								break;
							default :
								rdbRenderMarker .Checked = true;
								break;
						}
					}
					else
					{
						// Advanced page 1 to 2: the style page is final, so Next is hidden and OK
						// shown.
						wizzardPage ++ ;
						pnlRender .Visible = false;
						pnlStyleParams .Visible = true;
						btnNextPage .Visible = false;
						btnOK .Visible = true;


						// Size and outline width take a size range, so the size style is forced
						// and color controls are disabled; the range defaults run from 1 twip to
						// 24 points.
						if ( rdbRenderSize .Checked || rdbRenderOutlineWidth .Checked )
						{
							rdbStyleSize .Checked = true;
							rdbStyleSize .Enabled = true;
							rdbStyleColorRange .Enabled = false;
							rdbStyleColorRamp .Enabled = false;
							cmbStyleSizeStart .Enabled = true;
							cmbStyleSizeEnd .Enabled = true;
							cmbStyleColorStart .Enabled = false;
							cmbStyleColorEnd .Enabled = false;
							cmbStyleRampList .Enabled = false;
							chkReverseRamp .Enabled = false;
							chkStyleDiscrete .Enabled = false;
							chkShowAllRamps .Enabled = false;

							cmbStyleSizeStart.Value = "SIZE:1 twips";
							cmbStyleSizeEnd.Value = "SIZE:24 pt";
						}
						else if ( rdbRenderColor .Checked || rdbRenderOutlineColor .Checked )
						{
							rdbStyleColorRange .Enabled = true;
							rdbStyleColorRamp .Enabled = true;
							rdbStyleSize .Enabled = false;
							rdbStyleColorRange .Checked = true;
							cmbStyleSizeStart .Enabled = false;
							cmbStyleSizeEnd .Enabled = false;
							cmbStyleColorStart .Enabled = true;
							cmbStyleColorEnd .Enabled = true;
							cmbStyleRampList .Enabled = true;
							chkReverseRamp .Enabled = true;
							chkStyleDiscrete .Enabled = true;
							chkShowAllRamps .Enabled = true;

							cmbStyleColorStart.Value = "ARGB:FFEDF8E9";
							cmbStyleColorEnd.Value = "ARGB:FF008000";

							// This branch sits inside the advanced path, where analyzeMode is 1,
							// so its inner choices take effect only in the simple-mode copy below.
							if (analyzeMode == 0)
							{
								if ( rdbAnalyzeUnique.Checked )
								{
									rdbStyleColorRange .Enabled = false;
									rdbStyleColorRamp .Checked = true;
									cmbStyleColorStart .Enabled = false;
									cmbStyleColorEnd .Enabled = false;
								}
								else
								{
									rdbStyleColorRamp .Enabled = false;
									rdbStyleColorRange .Checked = true;
									cmbStyleRampList .Enabled = false;
									chkReverseRamp .Enabled = false;
									chkStyleDiscrete .Enabled = false;
									chkShowAllRamps .Enabled = false;
								}
							}
						}
					}
					break ;
				case 2:
					// Simple page 2 to 3 repeats the style setup; here the unique choice forces a
					// ramp and a continuous choice forces a two-color range.
					if (analyzeMode == 0)
					{
						wizzardPage ++ ;
						pnlRender .Visible = false;
						pnlStyleParams .Visible = true;
						btnNextPage .Visible = false;
						btnOK .Visible = true;

						if ( rdbRenderSize .Checked || rdbRenderOutlineWidth .Checked )
						{
							rdbStyleSize .Checked = true;
							rdbStyleSize .Enabled = true;
							rdbStyleColorRange .Enabled = false;
							rdbStyleColorRamp .Enabled = false;
							cmbStyleSizeStart .Enabled = true;
							cmbStyleSizeEnd .Enabled = true;
							cmbStyleColorStart .Enabled = false;
							cmbStyleColorEnd .Enabled = false;
							cmbStyleRampList .Enabled = false;
							chkReverseRamp .Enabled = false;
							chkStyleDiscrete .Enabled = false;
							chkShowAllRamps .Enabled = false;

							cmbStyleSizeStart.Value = "SIZE:1 twips";
							cmbStyleSizeEnd.Value = "SIZE:24 pt";
						}
						else if ( rdbRenderColor .Checked || rdbRenderOutlineColor .Checked )
						{
							rdbStyleColorRange .Enabled = true;
							rdbStyleColorRamp .Enabled = true;
							rdbStyleSize .Enabled = false;
							rdbStyleColorRange .Checked = true;
							cmbStyleSizeStart .Enabled = false;
							cmbStyleSizeEnd .Enabled = false;
							cmbStyleColorStart .Enabled = true;
							cmbStyleColorEnd .Enabled = true;
							cmbStyleRampList .Enabled = true;
							chkReverseRamp .Enabled = true;
							chkStyleDiscrete .Enabled = true;
							chkShowAllRamps .Enabled = true;

							cmbStyleColorStart.Value = "ARGB:FFEDF8E9";
							cmbStyleColorEnd.Value = "ARGB:FF008000";

							if (analyzeMode == 0)
							{
								// A unique legend colors each value separately, so only the ramp
								// style is allowed; a continuous legend needs a start and end
								// color.
								if ( rdbAnalyzeUnique .Checked )
								{
									rdbStyleColorRange .Enabled = false;
									rdbStyleColorRamp .Checked = true;
									cmbStyleColorStart .Enabled = false;
									cmbStyleColorEnd .Enabled = false;
								}
								else
								{
									rdbStyleColorRamp .Enabled = false;
									rdbStyleColorRange .Checked = true;
									cmbStyleRampList .Enabled = false;
									chkReverseRamp .Enabled = false;
									chkStyleDiscrete .Enabled = false;
									chkShowAllRamps .Enabled = false;
								}
							}
						}
					}
					break ;
			}
		}

		/// <summary>
		///   Process <b>Next</b> button click action.
		/// </summary>
		/// <param name="_sender">
		///  sender object
		/// </param>
		/// <param name="_e">
		///  event data
		/// </param>
		public void btnNextPageClick(object _sender, System.EventArgs _e)
		{
			// Same order as the Previous handler: change the page, then refresh control states for
			// it.
			actNextPageExecute(_sender, _e);
			actListUpdate(_sender,  _e);
		}

		/// <summary>
		///  Control event handler
		/// </summary>
		/// <param name="_sender">
		///
		/// </param>
		/// <param name="_e">
		///
		/// </param>
		public void actReverseClick(object _sender, System.EventArgs _e)
		{
			// Changing Reverse can rebuild the ramp list, so the selected index is captured first
			// and restored afterwards to keep the same ramp chosen.
			var old_idx = cmbStyleRampList.SelectedIndex;
			cmbStyleRampList.Reverse = chkReverseRamp.Checked;
			cmbStyleRampList.SelectedIndex = old_idx;
		}

		/// <summary>
		/// Control event handler
		/// </summary>
		/// <param name="_sender">
		///
		/// </param>
		/// <param name="_e">
		///
		/// </param>
		public void actDiscreteClick(object _sender, System.EventArgs _e)
		{
			// Switching between discrete and continuous modes rebuilds the ramp entries; the old
			// index is restored so the selection does not jump.
			var old_idx = cmbStyleRampList.SelectedIndex;

			if (chkStyleDiscrete.Checked)
				cmbStyleRampList.Mode = DRAROVEL_ColorMapMode.Discrete;
			else
				cmbStyleRampList.Mode = DRAROVEL_ColorMapMode.Continuous;

			cmbStyleRampList.SelectedIndex = old_idx;
		}

		/// <summary>
		/// Control event handler
		/// </summary>
		/// <param name="_sender">
		///
		/// </param>
		/// <param name="_e">
		///
		/// </param>
		public void actShowAllClick(object _sender, System.EventArgs _e)
		{
			// Checking Show all saves the current schema set and lists every schema; unchecking
			// restores the saved set, or all schemas when none was saved, and the selection
			// returns to the first ramp.
			if (chkShowAllRamps.Checked)
			{
				rampSchema = cmbStyleRampList.ColorSchemas;
				cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Diverging |
					DRAROVEL_ColorSchema.Miscellaneous |
					DRAROVEL_ColorSchema.Qualitative |
					DRAROVEL_ColorSchema.Sequential;
			}
			else
			{
				if (rampSchema == 0)
				{
					cmbStyleRampList.ColorSchemas = DRAROVEL_ColorSchema.Diverging |
						DRAROVEL_ColorSchema.Miscellaneous|
						DRAROVEL_ColorSchema.Qualitative|
						DRAROVEL_ColorSchema.Sequential;
				}
				else
				{
					cmbStyleRampList.ColorSchemas = rampSchema;
				}
			}

			cmbStyleRampList.SelectedIndex = 0;
		}

		/// <summary>
		/// Custom-entry handler for the two size combos: "FIELD" builds a field-driven size from
		/// the field dialog, "CUSTOM" builds a fixed size or angle; any other request yields an
		/// empty string.
		/// </summary>
		internal string onCombo( object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{

			string val = "";

			// val is captured by the dialog callback and read after Execute returns, so it holds
			// the dialog result only when the callback has already run; otherwise the empty
			// default is returned.
			if (_e.Value == "FIELD")
			{
				LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor dlg = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this);

				// The field dialog is offered the numeric candidates from the advanced field
				// combo; the temporary list is freed in finally even if filling fails.
				var lst = new LorlaRel.RTL.TStringList();
				try
				{
					foreach (var item in cmbFormulaAdvanced.Items)
					{
						lst.Add(item.ToString());
					}

					dlg.FillFields(lst);
				}
				finally { free_object(ref lst); }

				dlg.FillUnits(LorlaRel.RENNORIX.PVL.DRAROVEL_FieldFactorUnitsType.Size);

				dlg.Execute(pOnHelp, (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) =>
				{

					if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
						return;

					// On OK the field, factor and unit texts are combined by ConstructParamAsText
					// into the size value text.
					val = Global.ConstructParamAsText(dlg.cmbFields.Text, dlg.spnFactor.Text, dlg.cmbUnits.Text);
				});
				return val;
			}

			// The size form reports through isRotation whether the user entered an angle, which
			// selects the "ANGLE:" or "SIZE:" prefix; for example factor 12 with unit pt gives
			// "SIZE:12 pt".
			if (_e.Value == "CUSTOM")
			{
				LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm dlg = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(this);

				dlg.FillUnits(false);
				dlg.Execute(pOnHelp, (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) =>
				{

					if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
						return;

					if (dlg.isRotation)
						val = "ANGLE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
					else
						val = "SIZE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
				});

				return val;
			}
			return "" ;
		}

		/// <summary>
		/// Custom-entry handler for the two color combos: "FIELD" produces a field-driven color
		/// text, "CUSTOM" opens a color dialog; anything else, or a cancelled dialog, returns an
		/// empty string.
		/// </summary>
		internal string onColorCombo(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{

			string val = "";

			if (_e.Value == "FIELD")
			{
				LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor dlg = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this);

				var lst = new LorlaRel.RTL.TStringList();
				try
				{
					// Unlike onCombo, the field list comes from the simple formula combo, which
					// includes non-numeric fields.
					foreach (var item in cmbFormula.Items)
					{
						lst.Add(item.ToString());
					}

					dlg.FillFields(lst);
				}
				finally { free_object(ref lst); }

				dlg.FillUnits(LorlaRel.RENNORIX.PVL.DRAROVEL_FieldFactorUnitsType.NoScale);

				dlg.Execute(pOnHelp, (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) =>
				{

					if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
						return;

					// Builds a "FIELD" parameter naming the chosen field with no extra part.
					val = Global.ConstructParamAsText("FIELD", dlg.cmbFields.Text, "");
				});

				return val;
			}
			else if (_e.Value == "CUSTOM")
			{
				// The color dialog opens on white; its ARGB value is written as hexadecimal with
				// at least two digits under an "ARGB" key, and the dialog is freed in finally.
				DRAROVEL_ColorDialog dlg = new DRAROVEL_ColorDialog();
				try
				{
					if (dlg.Execute(DRAROVEL_Color.White, pOnHelp) == DialogResult.OK)
					{
						val = Global.ConstructParamAsText("ARGB", RtlGlobal.IntToHex((int)dlg.AlphaColor.ARGB, 2), "");
					}
				}
				finally { free_object(ref dlg); }
			}

			return val;
		}

		#region UserFunctions
		/// <summary>
		///  Generates result params based on user inputs.
		/// </summary>
		internal  void do_simple_render()
		{
			// Builds a simple legend into a local copy of params_; nothing reaches the caller's
			// list until the final Assign.
			int  i ;
			string query;
			DRAROVEL_ParamsList params_ = new DRAROVEL_ParamsList();
			try
			{
				// Copying first and then deleting sections from the back down to index 1 leaves
				// only section 0, which becomes the fallback section for unique legends or the
				// single continuous section.
				params_.Assign( this.params_ );

			int j ;
			j = 1  ;
			for( i=params_.Count - 1;i>=j;i-- ) {
				params_.Selected = i ;
				params_.Delete() ;
			}

			DRAROVEL_Color clr;
			DRAROVEL_ParamsSectionVector prm;
			if (analyzeMode == 0)
			{
				// Unique legend: one new section per collected value, each with an equality query,
				// a legend caption and a style value chosen by position.
				if ( rdbAnalyzeUnique.Checked )
				{
					prm = (DRAROVEL_ParamsSectionVector)params_[0] ;
					prm.Visible = true ;
					prm.Render.Expression = "" ;

					// Asks the ramp for one color map per value; count is 0 when none are
					// returned.
					DRAROVEL_ColorMap[] mps = cmbStyleRampList.Value(values.Count);
					int count = mps != null ? mps.Length : 0;
					for( i=0;i<=values.Count-1;i++ ) {
						query = "" ;
						// String values are quoted with single quotes; for example field NAME with
						// value Oak gives the query NAME='Oak'.
						if (isString)
							query = RtlGlobal.Format("%s=%s", new object[] { cmbFormula.Text, RtlGlobal.QuotedStr(RtlGlobal.VarToString(values[i]), '\'')});
						else
						{
							try
							{
								// Non-string values are formatted by variant type code; one listed
								// group is printed as text, code 17 goes through the date-time SQL
								// macro, and the rest are converted to dot-decimal floats.
								switch (RtlGlobal.VarType(values[i]))
								{
									case 2:
									case 5:
									case 6:
									case 7:
									case 9:
									case 10:
									case 11:
									case 12:
										query = RtlGlobal.Format("%s=%s", new object[] { cmbFormula.Text, RtlGlobal.VarToString(values[i]) });
										break;
									case 17:
										query = RtlGlobal.Format("%s=%s", new object[] { cmbFormula.Text, Global.DecodeDateTimeToSqlMacro(values[i]) });
										break;
									default:
										query = RtlGlobal.Format("%s=%s", new object[] { cmbFormula.Text, RtlGlobal.DotFloatToStr(RtlGlobal.VarToDouble(values[i])) });
										break;
								}
							}
							catch (Exception)
							{
								// A value that cannot be formatted gets no section at all, so it
								// falls into the fallback section 0.
								continue;
							}
						}
						params_.Add() ;
						prm = (DRAROVEL_ParamsSectionVector)params_[params_.Count-1] ;
						prm.Visible = true ;
						prm.Render.Expression = "" ;

						// Spreads sizes over 1 to 250 by position; with 10 values, i = 0 gives
						// max(1, 0) = 1, i = 4 gives 100, i = 9 gives 225.
						int val = Math.Max(1, i*250/values.Count);

						int index;
						// Discrete ramps are sampled at every second map, cycling through half the
						// list; with 10 maps, i = 1 takes map 2 and i = 5 wraps to map 0.
						// Continuous ramps cycle through every map.
						if (cmbStyleRampList.Mode == DRAROVEL_ColorMapMode.Discrete)
							index = 2 * (i % (count / 2));
						else
							index = i % count;
						clr = mps[index].RGB;
						if (rdbRenderMarker .Checked )
						{
							if (rdbRenderSize.Checked)
							{
								// Marker sizes get 15 added to the spread value; line and outline
								// widths use it unchanged.
								prm.Marker.Size = val + 15;
							}
							else if (rdbRenderColor.Checked)
							{
								prm.Marker.Color = clr;
							}
							else if (rdbRenderOutlineWidth.Checked)
							{
								prm.Marker.OutlineWidth = val;
							}
							else if (rdbRenderOutlineColor.Checked)
							{
								prm.Marker.OutlineColor = clr;
							}
							// Each section's legend visibility follows the Show in legend
							// checkbox.
							prm.Marker.ShowLegend = chkStyleShowLegend.Checked;
						}
						else if (rdbRenderLine.Checked)
						{
							if (rdbRenderSize.Checked)
							{
								prm.Line.Width= val;
							}
							else if ( rdbRenderColor.Checked )
							{
								prm.Line.Color = clr;
							}
							else if (rdbRenderOutlineWidth.Checked)
							{
								prm.Line.OutlineWidth = val;
							}
							else if (rdbRenderOutlineColor.Checked)
							{
								prm.Line.OutlineColor = clr;
							}
							prm.Line.ShowLegend = chkStyleShowLegend.Checked;
						}
						else if (rdbRenderArea.Checked)
						{
							if (rdbRenderColor.Checked)
							{
								prm.Area.Color = clr;
							}
							else if (rdbRenderOutlineWidth.Checked)
							{
								prm.Area.OutlineWidth = val;
							}
							else if (rdbRenderOutlineColor.Checked)
							{
								prm.Area.OutlineColor = clr;
							}
							prm.Area.ShowLegend = chkStyleShowLegend.Checked;
						}
						// Caption is the value's text, and any query the new section already
						// carries is ANDed with the equality query instead of being replaced.
						prm.Legend = RtlGlobal.VarToString(values[i]);
						if (!RtlGlobal.IsStringEmpty(prm.Query) && !RtlGlobal.IsStringEmpty(query))
							prm.Query = RtlGlobal.Format("(%s) AND (%s)", new object[] { prm.Query, query });
						else
							prm.Query = query;
					}
					// Section 0 becomes the catch-all for unmatched values, with a fixed neutral
					// style for the chosen property.
					prm = (DRAROVEL_ParamsSectionVector)params_[0] ;
					if (rdbRenderMarker .Checked )
					{
						if (rdbRenderSize.Checked)
						{
							prm.Marker.Size = 150;
						}
						else if (rdbRenderColor.Checked)
						{
							prm.Marker.Color = DRAROVEL_Color.Red;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Marker.OutlineWidth = 0;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Marker.OutlineColor = DRAROVEL_Color.Black;
						}
						// The fallback entry appears in the legend only when values were left out,
						// by the unique cap or the record limit, and the legend checkbox is on.
						prm.Marker.ShowLegend = (isUniqueTruncated || isLimitTruncated) && chkStyleShowLegend.Checked;
					}
					else if (rdbRenderLine.Checked)
					{
						if (rdbRenderSize.Checked)
						{
							prm.Line.Width = 1;
						}
						else if ( rdbRenderColor.Checked )
						{
							prm.Line.Color = DRAROVEL_Color.Black;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Line.OutlineWidth = 0;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Line.OutlineColor = DRAROVEL_Color.Black;
						}
						prm.Line.ShowLegend = (isUniqueTruncated || isLimitTruncated) && chkStyleShowLegend.Checked;
					}
					else if (rdbRenderArea.Checked)
					{
						if (rdbRenderColor.Checked)
						{
							prm.Area.Color = DRAROVEL_Color.Gray;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Area.OutlineWidth = 1;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Area.OutlineColor = DRAROVEL_Color.Black;
						}
						prm.Area.ShowLegend = (isUniqueTruncated || isLimitTruncated) && chkStyleShowLegend.Checked;
					}
					prm.Legend = Global.GIS_RS_LEGEND_TEXT_OTHER ;
				}
				else
				{
					// Continuous legend: the single remaining section renders the formula between
					// a start and end color and size, taken as text from the style combos.
					prm = (DRAROVEL_ParamsSectionVector)params_[ params_.Count-1] ;
					prm.Visible = true ;
					prm.Render.Expression = "" ;

					prm.Render.Expression = cmbFormula.Text;
					prm.Render.StartColorAsText = cmbStyleColorStart.Value;
					prm.Render.EndColorAsText = cmbStyleColorEnd.Value;
					prm.Render.StartSizeAsText = cmbStyleSizeStart.Value;
					prm.Render.EndSizeAsText = cmbStyleSizeEnd.Value;
					// With the average split, the main range runs from average to maximum and the
					// extra range from minimum to average; for example min 0, avg 30, max 100
					// gives 30..100 and 0..30.
					if (chkAnalyzeAvg.Checked)
					{
						if (isDate)
						{
							prm.Render.MinVal = RtlGlobal.StrToDateTime(edtAnalyzeAvg.Text).ToOADate();
							prm.Render.MaxVal = RtlGlobal.StrToDateTime(edtAnalyzeMax.Text).ToOADate();
						}
						else
						{
							prm.Render.MinVal = RtlGlobal.DotStrToFloat(edtAnalyzeAvg.Text);
							prm.Render.MaxVal = RtlGlobal.DotStrToFloat(edtAnalyzeMax.Text);
						}

						// Each range gets 5 zones, stored as -5 when the log option is checked.
						if (chkAnalyzeLog.Checked)
						{
							prm.Render.Zones = -5;
						}
						else
						{
							prm.Render.Zones = 5;
						}

						// Date ranges are parsed from the edits and stored as OLE automation dates
						// so they compare as numbers.
						if (isDate)
						{
							prm.Render.MinValEx = RtlGlobal.StrToDateTime(edtAnalyzeMin.Text).ToOADate();
							prm.Render.MaxValEx = RtlGlobal.StrToDateTime(edtAnalyzeAvg.Text).ToOADate();
						}
						else
						{
							prm.Render.MinValEx = RtlGlobal.DotStrToFloat(edtAnalyzeMin.Text);
							prm.Render.MaxValEx = RtlGlobal.DotStrToFloat(edtAnalyzeAvg.Text);
						}


						if (chkAnalyzeLog.Checked)
						{
							prm.Render.ZonesEx = -5;
						}
						else
						{
						   prm.Render.ZonesEx = 5;
						}
					}
					else
					{
						// Without the split, one range covers minimum to maximum and the extra
						// range is zeroed.
						if (isDate)
						{
							prm.Render.MinVal = RtlGlobal.StrToDateTime(edtAnalyzeMin.Text).ToOADate();
							prm.Render.MaxVal = RtlGlobal.StrToDateTime(edtAnalyzeMax.Text).ToOADate();
						}
						else
						{
							prm.Render.MinVal = RtlGlobal.DotStrToFloat(edtAnalyzeMin.Text);
							prm.Render.MaxVal = RtlGlobal.DotStrToFloat(edtAnalyzeMax.Text);
						}

						if (chkAnalyzeLog.Checked)
						{
							prm.Render.Zones = -5;
						}
						else
						{
							prm.Render.Zones = 5;
						}

						prm.Render.MinValEx= 0;
						prm.Render.MaxValEx= 0;
						prm.Render.ZonesEx = 0;
					}


					// The chosen property gets these values for marker, line or area sizes and
					// colors; they are assigned unchanged, and the other properties keep what
					// section 0 had.
					int  autoSizeMarker = -268435455;
					DRAROVEL_Color autoFillColor = DRAROVEL_Color.RenderColor;

					if (rdbRenderMarker .Checked )
					{
						if (rdbRenderSize.Checked)
						{
							prm.Marker.Size = autoSizeMarker;
						}
						else if (rdbRenderColor.Checked)
						{
							prm.Marker.Color = autoFillColor;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Marker.OutlineWidth = autoSizeMarker;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Marker.OutlineColor = autoFillColor;
						}
						prm.Marker.ShowLegend = chkStyleShowLegend.Checked;
					}
					else if (rdbRenderLine.Checked)
					{
						if (rdbRenderSize.Checked)
						{
							prm.Line.Width = autoSizeMarker;
						}
						else if ( rdbRenderColor.Checked )
						{
							prm.Line.Color = autoFillColor;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Line.OutlineWidth = autoSizeMarker;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Line.OutlineColor = autoFillColor;
						}
						prm.Line.ShowLegend = chkStyleShowLegend.Checked;
					}
					else if (rdbRenderArea.Checked)
					{
						if (rdbRenderColor.Checked)
						{
							prm.Area.Color = autoFillColor;
						}
						else if (rdbRenderOutlineWidth.Checked)
						{
							prm.Area.OutlineWidth = autoSizeMarker;
						}
						else if (rdbRenderOutlineColor.Checked)
						{
							prm.Area.OutlineColor = autoFillColor;
						}
						prm.Area.ShowLegend = chkStyleShowLegend.Checked;
					}
				}
			}
			// Copies the finished list back into the caller's list; the local copy is always freed
			// by the finally block.
			this.params_.Assign(params_);
			}
			finally { free_object(ref params_); }
		}

		/// <summary>
		/// Builds an advanced classification into a local copy of params_ and returns true; it
		/// returns false, leaving params_ unchanged, only when the statistics dialog is cancelled.
		/// </summary>
		internal bool do_advanced_render()
		{
			int  i ;
			string mthd;
			DRAROVEL_ParamsList params_ = new DRAROVEL_ParamsList();

			bool res = false;
			try
			{
				params_.Assign( this.params_ );

			int j ;
			j = 1  ;
			for( i=params_.Count - 1;i>=j;i-- ) {
				params_.Selected = i ;
				params_.Delete() ;
			}

			DRAROVEL_ParamsSectionVector prm;
			// As in do_simple_render, only section 0 survives the trimming, and the classifier
			// writes its sections into this list.
			prm = (DRAROVEL_ParamsSectionVector)params_[0] ;
			prm.Visible = true ;
			prm.Render.Expression = "" ;

			// The classifier is bound to the layer and freed in the inner finally, also on the
			// early return.
			DRAROVEL_ClassificationVector cls = new DRAROVEL_ClassificationVector(layer);

			try
			{
				String field = cmbFormulaAdvanced.SelectedItem.ToString();
				// Field names are shown normalized in the combo and denormalized back before
				// classification.
				cls.Field = Global.GisDeNormalizedSQLName(field);
				cls.NumClasses = cmbClassesAdvanced.SelectedIndex + 1;
				// Each color and size text is parsed by assigning it to section 0's Render and
				// reading the typed value back for the classifier.
				prm.Render.StartColorAsText = cmbStyleColorStart.Value;
				cls.StartColor = prm.Render.StartColor;
				prm.Render.EndColorAsText = cmbStyleColorEnd.Value;
				cls.EndColor = prm.Render.EndColor;
				prm.Render.StartSizeAsText = cmbStyleSizeStart.Value;
				cls.StartSize = prm.Render.StartSize;
				prm.Render.EndSizeAsText = cmbStyleSizeEnd.Value;
				cls.EndSize = prm.Render.EndSize;
				cls.ShowLegend = chkStyleShowLegend.Checked ;
				// The selected item text is matched against the method constants; any unmatched
				// text falls back to natural breaks.
				mthd = cmbMethodAdvanced.SelectedItem.ToString();
				if (mthd == Global.GIS_RS_CLASSIFY_METHOD_DI)
				{
					cls.Method = DRAROVEL_ClassificationMethod.DefinedInterval;
					// Defined interval takes its interval from the editable combo text as a
					// dot-decimal number.
					cls.Interval = RtlGlobal.DotStrToFloat(cmbIntervalAdvanced.Text);
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_EI)
				{
					cls.Method = DRAROVEL_ClassificationMethod.EqualInterval;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_GI)
				{
					cls.Method = DRAROVEL_ClassificationMethod.GeometricalInterval;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_KM)
				{
					cls.Method = DRAROVEL_ClassificationMethod.KMeans;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_NB)
				{
					cls.Method = DRAROVEL_ClassificationMethod.NaturalBreaks;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_QN)
				{
					cls.Method = DRAROVEL_ClassificationMethod.Quantile;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_QR)
				{
					cls.Method = DRAROVEL_ClassificationMethod.Quartile;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_SD)
				{
					cls.Method = DRAROVEL_ClassificationMethod.StandardDeviation;
				}
				else if (mthd == Global.GIS_RS_CLASSIFY_METHOD_SDC)
				{
					cls.Method = DRAROVEL_ClassificationMethod.StandardDeviationWithCentral;
				}
				else
				{
					cls.Method = DRAROVEL_ClassificationMethod.NaturalBreaks;
				}

				if (mthd == Global.GIS_RS_CLASSIFY_METHOD_SD ||
					mthd == Global.GIS_RS_CLASSIFY_METHOD_SDC)
				{
					// Standard deviation methods map the list index to a fraction of one
					// deviation; index 2 gives 1/3, and any other index gives 1.
					int i_idx = cmbIntervalAdvanced.SelectedIndex;
					switch (i_idx)
					{
						case 0:
							cls.Interval = 1.0;
							break;
						case 1:
							cls.Interval = 1.0/2.0;
							break;
						case 2:
							cls.Interval = 1.0/3.0;
							break;
						case 3:
							cls.Interval = 1.0/4.0;
							break;
						default:
							cls.Interval = 1;
							break;
					}
				}

				if (rdbStyleColorRamp.Checked)
				{

					int clr_cnt;

					// For these four methods the color count is read back from the classifier
					// after Method and Interval are set; the others use the chosen class count.
					if (mthd == Global.GIS_RS_CLASSIFY_METHOD_QR
						|| mthd == Global.GIS_RS_CLASSIFY_METHOD_SD
						|| mthd == Global.GIS_RS_CLASSIFY_METHOD_SDC
						|| mthd == Global.GIS_RS_CLASSIFY_METHOD_DI)
					{
						clr_cnt = cls.NumClasses;
					}
					else
					{
						clr_cnt = cmbClassesAdvanced.SelectedIndex + 1;
					}

					cls.ColorRamp = cmbStyleRampList.Value(clr_cnt);
				}
				else
				{
					// Without the ramp style, a null ramp leaves coloring to the start and end
					// colors given above.
					cls.ColorRamp = null;
				}

				// The checked value option becomes the render type; with none checked, color is
				// used.
				if (rdbRenderSize.Checked)
				{
					cls.RenderType = DRAROVEL_ClassificationRenderType.Size;
				}
				else if (rdbRenderColor.Checked)
				{
					cls.RenderType = DRAROVEL_ClassificationRenderType.Color;
				}
				else if (rdbRenderOutlineWidth.Checked)
				{
					cls.RenderType = DRAROVEL_ClassificationRenderType.OutlineWidth;
				}
				else if (rdbRenderOutlineColor.Checked)
				{
					cls.RenderType = DRAROVEL_ClassificationRenderType.OutlineColor;
				}
				else
				{
					cls.RenderType = DRAROVEL_ClassificationRenderType.Color;
				}


				// When the classifier reports that layer statistics are needed, a statistics
				// dialog runs first; cancelling it returns false before Classify, and all finally
				// blocks still free the objects.
				if (cls.MustCalculateStatistics())
				{
					var frm_stats = new DRAROVEL_ControlStatistics();
					try
					{
						if (frm_stats.Execute(layer, this.pOnHelp) == DialogResult.Cancel)
						{
							return res;
						}
					}
					finally { free_object(ref frm_stats); }
				}

				// Classify fills the local list, which the next statement copies into the caller's
				// list.
				cls.Classify(params_);
			}
			finally { free_object(ref cls); }
			this.params_.Assign(params_);

			}
			finally { free_object(ref params_); }

			res = true;

			return res;
		}

		/// <summary>
		///  Parse for uniqueness.
		/// </summary>
		/// <returns>
		///   True if successful 
		/// </returns>
		internal bool do_analyze()
		{

			// Scans the layer with the formula, fills values, the min and max edits and the memo,
			// then chooses the default legend kind. Returns true when the scan finishes and false
			// when the statistics dialog is cancelled.
			StringFormats sf;
			DRAROVEL_Shape shp;
			DRAROVEL_SqlQuery sqlExec;
			DRAROVEL_Extent extent;
			object cur;
			bool result = false;

			// Sentinels: any real value replaces them; if no non-null value is found, the numeric
			// edits show ±1.7e+308 and an average of 0.
			minValVar = 1.7e+308;
			maxValVar = - 1.7e+308;
			recordCount = 0;
			isUniqueTruncated = false;
			isLimitTruncated = false;
			isDate = false;
			isString = false;

			sf = new StringFormats();

			// values is reused across runs, so it is cleared; the sorted string list in sf is new
			// for each run and freed in the outer finally.
			values.Clear();

			try
			{
				sqlExec = new DRAROVEL_SqlQuery();
				try
				{
					// Prepares the formula once; each shape is later evaluated through Parse.
					sqlExec.Prepare(cmbFormula.Text);

					bool first_run = true;
					int limit;

					// Limited scan counts down from uniqueSearchLimit over the visible extent;
					// full scan uses Int32.MaxValue over the whole extent.
					if (rdbLimitedScan.Checked)
					{
						limit = uniqueSearchLimit;
						extent = layer.Viewer.Ref.VisibleExtent;
					}
					else
					{
						limit = Int32.MaxValue;
						extent = layer.Viewer.Ref.Extent;
					}

					shp = layer.FindFirst(extent, "");
					if (shp != null)
					{
						// The first shape is parsed once before the statistics check, and then
						// parsed again inside the loop.
						sqlExec.Parse(shp, 0);

						// The statistics dialog runs only when at least one shape was found and
						// the layer needs statistics; cancelling returns false after sqlExec and
						// the string list are freed.
						if (layer.MustCalculateStatistics())
						{
							var frm_stats = new DRAROVEL_ControlStatistics();
							try
							{
								if (frm_stats.Execute(layer, pOnHelp) == DialogResult.Cancel)
								{
									return result;
								}
							}
							finally { free_object(ref frm_stats); }
						}

					}

					// The limit is counted down before each shape is processed, so exactly limit
					// shapes are read; with limit 3, the third shape sets isLimitTruncated, is
					// still processed, and ends the loop.
					while (shp != null && !isLimitTruncated)
					{
						--limit;
						if (limit <= 0)
							isLimitTruncated = true;

						cur = sqlExec.Parse(shp, 0);

						// Null and empty results are skipped and not counted.
						if (!RtlGlobal.VarIsNull(cur) && !RtlGlobal.VarIsEmpty(cur))
						{
							recordCount = recordCount + 1;

							// Strings only feed the distinct list; they never change min or max.
							if (RtlGlobal.IsVariantString(cur))
							{
								sform_store(sf, cur);

								// first_run makes the kind of the first non-null value decide
								// isString or isDate for the whole scan.
								if (first_run)
									isString = true;

							}
							else if (Global.GetVariantType(cur) == DRAROVEL_VariantType.DateTime)
							{

								if (first_run)
									isDate = true;

								// Dates are stored in their original form for display, then
								// converted to a double so min and max compare as numbers.
								sform_store(sf, cur);

								cur = RtlGlobal.VarToDouble(cur);

								if (RtlGlobal.VarToDouble(cur) < RtlGlobal.VarToDouble(minValVar))
								{
									minValVar = cur;
								}
								if (RtlGlobal.VarToDouble(cur) > RtlGlobal.VarToDouble(maxValVar))
								{
									maxValVar = cur;
								}
							}
							else
							{

								// Numbers are stored and compared the same way as dates, after
								// conversion to double.
								if (first_run)
									isString = false;

								sform_store(sf, cur);

								cur = RtlGlobal.VarToDouble(cur);

								if (RtlGlobal.VarToDouble(cur) < RtlGlobal.VarToDouble(minValVar))
								{
									minValVar = cur;
								}

								if (RtlGlobal.VarToDouble(cur) > RtlGlobal.VarToDouble(maxValVar))
								{
									maxValVar = cur;
								}
							}
							first_run = false;
						}

						shp = layer.FindNext();
					}
				}
				finally { free_object(ref sqlExec); }

				// Sorting after the scan gives the memo and the unique legend sections an ordered
				// value list.
				values.Sort();

				// The average is the midpoint of min and max; for example min 10 and max 30 give
				// 20. Date values are turned back from OLE dates and formatted by sform_format.
				if (isDate)
				{
					edtAnalyzeMin.Text = sform_format(sf, DateTime.FromOADate(RtlGlobal.VarToDouble(minValVar)));
					edtAnalyzeAvg.Text = sform_format(sf, DateTime.FromOADate((RtlGlobal.VarToDouble(maxValVar) + RtlGlobal.VarToDouble(minValVar))/2));
					edtAnalyzeMax.Text = sform_format(sf, DateTime.FromOADate(RtlGlobal.VarToDouble(maxValVar)));
				}
				else
				{
					edtAnalyzeMin.Text = RtlGlobal.DotFloatToStr(RtlGlobal.VarToDouble(minValVar));
					edtAnalyzeMax.Text = RtlGlobal.DotFloatToStr(RtlGlobal.VarToDouble(maxValVar));
					edtAnalyzeAvg.Text = RtlGlobal.DotFloatToStr((RtlGlobal.VarToDouble(maxValVar) + RtlGlobal.VarToDouble(minValVar)) / 2);
				}

				memAnalyzeUnique.Clear();

				// The value-cap note is added only when values were dropped; the record note shows
				// the search limit when the scan stopped early, otherwise the number of counted
				// values.
				if (isUniqueTruncated)
				{
					string tmpStr = RtlGlobal.Format(Global.GIS_RS_LEGEND_WIZARD_VALLIMIT, new object[] { uniqueLimit });
					memAnalyzeUnique.AppendText(tmpStr + "\r\n");
				}

				if (isLimitTruncated)
				{
					string tmpStr = RtlGlobal.Format(Global.GIS_RS_LEGEND_WIZARD_RECLIMIT, new object[] { uniqueSearchLimit });
					memAnalyzeUnique.AppendText(tmpStr + "\r\n");
				}
				else
				{
					string tmpStr = RtlGlobal.Format(Global.GIS_RS_LEGEND_WIZARD_RECLIMIT, new object[] { recordCount });
					memAnalyzeUnique.AppendText(tmpStr + "\r\n");
				}

				// Date values are formatted for display; other values are appended as their string
				// form.
				for (var i = 0; i <= values.Count - 1; i++)
				{
					if (isDate)
					{
						memAnalyzeUnique.AppendText(sform_format(sf, values[i]) + "\r\n");
					}
					else
					{
						memAnalyzeUnique.AppendText(values[i] + "\r\n");
					}
				}

				// Both options are cleared so exactly one of them ends up checked below.
				rdbAnalyzeUnique.Checked = false;
				rdbAnalyzeContinous.Checked = false;

				rdbAnalyzeContinous.Enabled = !isString;

				// Strings force a unique legend; numeric or date data defaults to unique only when
				// neither limit was hit, otherwise to continuous.
				if (isString || !(isUniqueTruncated || isLimitTruncated))
				{
					rdbAnalyzeUnique.Checked = true;
				}
				else
				{
					rdbAnalyzeContinous.Checked = true;
				}

				result = true;
			}
			finally { free_object(ref sf.lst); }

			return result ;
		}

		/// <summary>
		/// Records a value when its text form is new: it is added to the sorted lookup list and to
		/// values while under uniqueLimit, otherwise isUniqueTruncated is set. Duplicates are
		/// detected by text, so two values with the same text count once. Returns the current size
		/// of values.
		/// </summary>
		internal int sform_store(StringFormats sf, object val)
		{
			int i = 0;
			string value = RtlGlobal.VarToString(val);
			// Find on the sorted list searches for the text and reports whether it is present; the
			// index it writes back is not used.
			if (!sf.lst.Find(value, ref i))
			{
				// With uniqueLimit 256, the 257th distinct text is dropped and sets the flag,
				// while repeats of the stored 256 change nothing.
				if (sf.lst.Count < uniqueLimit)
				{
					sf.lst.Add(value);
					values.Add(val);
				}
				else
				{
					isUniqueTruncated = true;
				}
			}

			var result = values.Count;
			return result;
		}

		/// <summary>
		/// Formats a value as a date: date only when the time part is exactly midnight, otherwise
		/// the full date and time in the current culture; the sf argument is not read.
		/// </summary>
		internal string sform_format(StringFormats sf, object val)
		{
			DateTime dt = RtlGlobal.VarToDateTime(val);

			string result;

			if (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0)
				result = dt.ToShortDateString();
			else
				result = dt.ToString();

			return result;
		}
		#endregion UserFunctions
		#region Init

		/// <summary>
		///   Initialization of the form.
		/// </summary>
		protected internal override void initForm()
		{
			// Sizes and names the form and sets its caption from resources; ppiFix scales the
			// pixel sizes.
			this.ClientSize = new System.Drawing.Size(ppiFix(734), (ppiFix(411)));
			this.ActiveControl = btnOK;
			this.Name = "DRAROVEL_ControlLegendVectorWiz";
			this.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RENDER );
		}

		/// <summary>
		///   Initialization for all controls.
		/// </summary>
		protected internal override void initControls()
		{
			// Creates every wizard control, lays out all page panels with a running tmpTop per
			// column, tracks the tallest content in tmpBottom and finally sets the default state
			// fields.
			this.pnlFormula = new System.Windows.Forms.Panel();
			this.lblFormula = new System.Windows.Forms.Label();
			this.cmbFormula = new System.Windows.Forms.ComboBox();
			this.pnlAnalyze = new System.Windows.Forms.Panel();
			this.rdbAnalyzeUnique = new System.Windows.Forms.RadioButton();
			this.lblAnalyzeUnique = new System.Windows.Forms.Label();
			this.memAnalyzeUnique = new System.Windows.Forms.TextBox();
			this.rdbAnalyzeContinous = new System.Windows.Forms.RadioButton();
			this.lblAnalyzeMin = new System.Windows.Forms.Label();
			this.edtAnalyzeMin = new System.Windows.Forms.TextBox();
			this.lblAnalyzeMax = new System.Windows.Forms.Label();
			this.edtAnalyzeMax = new System.Windows.Forms.TextBox();
			this.chkAnalyzeAvg = new System.Windows.Forms.CheckBox();
			this.edtAnalyzeAvg = new System.Windows.Forms.TextBox();
			this.chkAnalyzeLog = new System.Windows.Forms.CheckBox();
			this.pnlRender = new System.Windows.Forms.Panel();
			this.grpRenderFeature = new System.Windows.Forms.GroupBox();
			this.rdbRenderMarker = new System.Windows.Forms.RadioButton();
			this.rdbRenderLine = new System.Windows.Forms.RadioButton();
			this.rdbRenderArea = new System.Windows.Forms.RadioButton();
			this.grpRenderValue = new System.Windows.Forms.GroupBox();
			this.rdbRenderSize = new System.Windows.Forms.RadioButton();
			this.rdbRenderOutlineWidth = new System.Windows.Forms.RadioButton();
			this.rdbRenderColor = new System.Windows.Forms.RadioButton();
			this.rdbRenderOutlineColor = new System.Windows.Forms.RadioButton();
			this.btnPreviousPage = new System.Windows.Forms.Button();
			this.btnNextPage = new System.Windows.Forms.Button();
			this.rdbLimitedScan = new System.Windows.Forms.RadioButton();
			this.rdbFullScan = new System.Windows.Forms.RadioButton();
			this.chkStyleShowLegend = new System.Windows.Forms.CheckBox();
			this.pnlChoose = new System.Windows.Forms.Panel();
			this.rdbChooseSimple = new System.Windows.Forms.RadioButton();
			this.rdbChooseAdvanced = new System.Windows.Forms.RadioButton();
			this.pnlFormulaAdvanced = new System.Windows.Forms.Panel();
			this.lblFormulaAdvanced = new System.Windows.Forms.Label();
			this.cmbFormulaAdvanced = new System.Windows.Forms.ComboBox();
			this.lblMethodAdvanced = new System.Windows.Forms.Label();
			this.cmbMethodAdvanced = new System.Windows.Forms.ComboBox();
			this.lblClassesAdvanced = new System.Windows.Forms.Label();
			this.cmbClassesAdvanced = new System.Windows.Forms.ComboBox();
			this.lblIntervalAdvanced = new System.Windows.Forms.Label();
			this.cmbIntervalAdvanced = new System.Windows.Forms.ComboBox();
			this.pnlStyleParams = new System.Windows.Forms.Panel();
			this.rdbStyleSize = new System.Windows.Forms.RadioButton();
			this.lblStyleSizeStart = new System.Windows.Forms.Label();
			this.cmbStyleSizeStart = new DRAROVEL_SizeComboBox();
			this.lblStyleSizeEnd = new System.Windows.Forms.Label();
			this.cmbStyleSizeEnd = new DRAROVEL_SizeComboBox();
			this.rdbStyleColorRange = new System.Windows.Forms.RadioButton();
			this.lblStyleColorStart = new System.Windows.Forms.Label();
			this.cmbStyleColorStart = new DRAROVEL_ColorComboBox();
			this.lblStyleColorEnd = new System.Windows.Forms.Label();
			this.cmbStyleColorEnd = new DRAROVEL_ColorComboBox();
			this.rdbStyleColorRamp = new System.Windows.Forms.RadioButton();
			this.cmbStyleRampList = new DRAROVEL_ColorRampComboBox();
			this.chkReverseRamp = new System.Windows.Forms.CheckBox();
			this.chkStyleDiscrete = new System.Windows.Forms.CheckBox();
			this.chkShowAllRamps = new System.Windows.Forms.CheckBox();
			// Layout is suspended on each container while children are added and positioned, and
			// resumed at the end.
			this.grpRenderValue.SuspendLayout();
			this.grpRenderFeature.SuspendLayout();
			this.pnlRender.SuspendLayout();
			this.pnlAnalyze.SuspendLayout();
			this.pnlFormula.SuspendLayout();
			this.pnlChoose.SuspendLayout();
			this.pnlFormulaAdvanced.SuspendLayout();
			this.pnlStyleParams.SuspendLayout();

			// All six page panels are children of the form; Execute later moves them to one spot
			// and shows one at a time.
			this.Controls.Add(this.btnNextPage) ;
			this.Controls.Add(this.btnPreviousPage) ;
			this.Controls.Add(this.pnlRender) ;
			this.Controls.Add(this.pnlAnalyze) ;
			this.Controls.Add(this.pnlFormula) ;
			this.Controls.Add(this.pnlChoose) ;
			this.Controls.Add(this.pnlFormulaAdvanced) ;
			this.Controls.Add(this.pnlStyleParams) ;
			//
			// pnlFormula
			//
			this.pnlFormula.BorderStyle = System.Windows.Forms.BorderStyle.None ;
			this.pnlFormula.Controls.Add(this.cmbFormula);
			this.pnlFormula.Controls.Add(this.lblFormula);
			this.pnlFormula.Controls.Add(this.rdbLimitedScan);
			this.pnlFormula.Controls.Add(this.rdbFullScan);
			this.pnlFormula.Location = new System.Drawing.Point((ppiFix(8)), (ppiFix(8)));
			this.pnlFormula.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
			this.pnlFormula.Name = "pnlFormula";
			this.pnlFormula.TabIndex = 1;

			// lblFormula
			//
			var tmpTop = ppiFix(16);
			lblFormula.Top = tmpTop;
			lblFormula.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_FORMULA ) ;
			lblFormula.Size = lblFormula.PreferredSize;
			__Global.PlaceControl(this.RightToLeft, null, lblFormula, ppiFix(8), -1);
			lblFormula.TabIndex = 0;
			// cmbFormula
			//
			tmpTop=tmpTop+lblFormula.Height+ppiFix(2);
			cmbFormula.Top = tmpTop;
			__Global.PlaceControl(this.RightToLeft, null, cmbFormula, ppiFix(8), -1);
			// Limits the drop-down to eight items before scrolling.
			cmbFormula.DropDownHeight = 8 * cmbFormula.ItemHeight  ;
			cmbFormula.TabIndex = 1;
			// Typing into the formula re-evaluates whether Next is enabled.
			cmbFormula.TextChanged += new System.EventHandler(this.actListUpdate);
			// rdbLimitedScan
			//
			tmpTop=tmpTop+cmbFormula.Size.Height+ppiFix(16);
			rdbLimitedScan.Top = tmpTop;
			rdbLimitedScan.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBLIMITSCAN ) ;
			rdbLimitedScan.Size = rdbLimitedScan.PreferredSize;
			__Global.PlaceControl(this.RightToLeft, null, rdbLimitedScan, ppiFix(8), -1);
			rdbLimitedScan.TabIndex = 1;
			// Limited scan is the default.
			rdbLimitedScan.Checked = true;
			// rdbFullScan
			//
			tmpTop=tmpTop+rdbLimitedScan.Size.Height+ppiFix(2);
			rdbFullScan.Top = tmpTop;
			rdbFullScan.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBFULLSCAN ) ;
			rdbFullScan.Size = rdbFullScan.PreferredSize;
			__Global.PlaceControl(this.RightToLeft, null, rdbFullScan, ppiFix(8), -1);
			rdbFullScan.TabIndex = 2;
			// Bottom of the formula page content, the first candidate for the shared panel height.
			var tmpBottom = rdbFullScan.Top + rdbFullScan.Size.Height;

			//'Analyze panel
			this.pnlAnalyze.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.pnlAnalyze.Controls.Add(this.chkAnalyzeLog);
			this.pnlAnalyze.Controls.Add(this.edtAnalyzeAvg);
			this.pnlAnalyze.Controls.Add(this.chkAnalyzeAvg);
			this.pnlAnalyze.Controls.Add(this.edtAnalyzeMax);
			this.pnlAnalyze.Controls.Add(this.lblAnalyzeMax);
			this.pnlAnalyze.Controls.Add(this.edtAnalyzeMin);
			this.pnlAnalyze.Controls.Add(this.lblAnalyzeMin);
			this.pnlAnalyze.Controls.Add(this.rdbAnalyzeContinous);
			this.pnlAnalyze.Controls.Add(this.memAnalyzeUnique);
			this.pnlAnalyze.Controls.Add(this.lblAnalyzeUnique);
			this.pnlAnalyze.Controls.Add(this.rdbAnalyzeUnique);
			this.pnlAnalyze.Location = new System.Drawing.Point((ppiFix(370)), (ppiFix(8)));
			this.pnlAnalyze.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
			this.pnlAnalyze.Name = "pnlAnalyze";
			this.pnlAnalyze.TabIndex = 2;

		   // rdbAnalyzeUnique
		   //
		   tmpTop=ppiFix(8);
		   rdbAnalyzeUnique.Top = tmpTop;
		   rdbAnalyzeUnique.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBUNIQUE ) ;
		   rdbAnalyzeUnique.Size = rdbAnalyzeUnique.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbAnalyzeUnique, ppiFix(16), ppiFix(161));
		   rdbAnalyzeUnique.TabIndex = 0;
		   // Option changes call actListUpdate so the dependent controls follow at once.
		   rdbAnalyzeUnique.Click += new System.EventHandler(this.actListUpdate);
		   // lblAnalyzeUnique
		   //
		   tmpTop=tmpTop+rdbAnalyzeUnique.Height+ppiFix(7);
		   lblAnalyzeUnique.Top = tmpTop;
		   lblAnalyzeUnique.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_LBLUNIQUE ) ;
		   lblAnalyzeUnique.Size = lblAnalyzeUnique.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblAnalyzeUnique, ppiFix(16), ppiFix(81));
		   lblAnalyzeUnique.TabIndex = 1;
		   // memAnalyzeUnique
		   //
		   tmpTop = tmpTop + lblAnalyzeUnique.Height + ppiFix(2);
		   memAnalyzeUnique.Top = tmpTop;
		   memAnalyzeUnique.Size = new System.Drawing.Size(memAnalyzeUnique.Size.Width, (ppiFix(113)));
		   __Global.PlaceControl(this.RightToLeft, null, memAnalyzeUnique, ppiFix(16), ppiFix(153));
		   // Multiline, read-only and scrollable, since do_analyze can append hundreds of lines.
		   memAnalyzeUnique.Multiline = true;
		   memAnalyzeUnique.ReadOnly = true;
		   memAnalyzeUnique.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		   memAnalyzeUnique.TabIndex = 2;
		   memAnalyzeUnique.Text = "";
		   // rdbAnalyzeContinous
		   //
		   tmpTop=ppiFix(8);
		   rdbAnalyzeContinous.Top = tmpTop;
		   rdbAnalyzeContinous.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBCONTINOUS ) ;
		   rdbAnalyzeContinous.Size = rdbAnalyzeContinous.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbAnalyzeContinous, ppiFix(184), ppiFix(161));
		   rdbAnalyzeContinous.TabIndex = 3;
		   rdbAnalyzeContinous.Click += new System.EventHandler(this.actListUpdate);
		   // lblAnalyzeMin
		   //
		   tmpTop=tmpTop+rdbAnalyzeContinous.Height+ppiFix(7);
		   lblAnalyzeMin.Top = tmpTop;
		   lblAnalyzeMin.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_LBLMIN ) ;
		   lblAnalyzeMin.Size = lblAnalyzeMin.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblAnalyzeMin, ppiFix(184), ppiFix(153));
		   lblAnalyzeMin.TabIndex = 4;
		   // edtAnalyzeMin
		   //
		   tmpTop = tmpTop + lblAnalyzeMin.Height + ppiFix(2);
		   edtAnalyzeMin.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, edtAnalyzeMin, ppiFix(184), ppiFix(153));
		   edtAnalyzeMin.TabIndex = 5;
		   // lblAnalyzeMax
			//
		   tmpTop = tmpTop + edtAnalyzeMin.Height + ppiFix(3);
		   lblAnalyzeMax.Top = tmpTop;
		   lblAnalyzeMax.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_LBLMAX ) ;
		   lblAnalyzeMax.Size = lblAnalyzeMax.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblAnalyzeMax, ppiFix(184), ppiFix(153));
		   lblAnalyzeMax.TabIndex = 6;
		   // edtAnalyzeMax
		   //
		   tmpTop = tmpTop + lblAnalyzeMax.Height + ppiFix(2);
		   edtAnalyzeMax.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, edtAnalyzeMax, ppiFix(184), ppiFix(153));
		   edtAnalyzeMax.TabIndex = 7;
		   // chkAnalyzeAvg
		   //
		   tmpTop = tmpTop + edtAnalyzeMax.Height + ppiFix(3);
		   chkAnalyzeAvg.Top = tmpTop;
		   chkAnalyzeAvg.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_CHKAVG ) ;
		   chkAnalyzeAvg.Size = chkAnalyzeAvg.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, chkAnalyzeAvg, ppiFix(184), ppiFix(153));
		   chkAnalyzeAvg.TabIndex = 8;
		   chkAnalyzeAvg.CheckedChanged += new System.EventHandler(this.actListUpdate);
		   // edtAnalyzeAvg
		   //
		   tmpTop = tmpTop + chkAnalyzeAvg.Height + ppiFix(1);
		   edtAnalyzeAvg.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, edtAnalyzeAvg, ppiFix(184), ppiFix(153));
		   edtAnalyzeAvg.TabIndex = 9;
		   // chkAnalyzeLog
		   //
		   tmpTop = tmpTop + edtAnalyzeAvg.Height + ppiFix(3);
		   chkAnalyzeLog.Top = tmpTop;
		   chkAnalyzeLog.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_CHKLOG ) ;
		   chkAnalyzeLog.Size = chkAnalyzeLog.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, chkAnalyzeLog, ppiFix(184), ppiFix(153));
		   chkAnalyzeLog.TabIndex = 10;
		   chkAnalyzeLog.CheckedChanged += new System.EventHandler(this.actListUpdate);

		   // The analyze page has two columns; the taller one raises tmpBottom when it exceeds the
		   // formula page.
		   var bottom1 = memAnalyzeUnique.Top + memAnalyzeUnique.Height;
		   var bottom2 = chkAnalyzeLog.Top + chkAnalyzeLog.Height;
		   var bottom = Math.Max(bottom1, bottom2);

		   if (bottom > tmpBottom)
			   tmpBottom = bottom;

		   //renderPanel
		   this.pnlRender.BorderStyle = System.Windows.Forms.BorderStyle.None;
		   this.pnlRender.Controls.Add(this.grpRenderValue);
		   this.pnlRender.Controls.Add(this.grpRenderFeature);
		   this.pnlRender.Controls.Add(this.chkStyleShowLegend);
		   this.pnlRender.Location = new System.Drawing.Point((ppiFix(370)), (ppiFix(191)));
		   this.pnlRender.Name = "pnlRender";
		   this.pnlRender.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
		   this.pnlRender.TabIndex = 3;

		   // grpRenderFeature
		   this.grpRenderFeature.Controls.Add(this.rdbRenderArea);
		   this.grpRenderFeature.Controls.Add(this.rdbRenderLine);
		   this.grpRenderFeature.Controls.Add(this.rdbRenderMarker);
		   this.grpRenderFeature.Top = ppiFix(8);
		   // The group height starts at a fixed value and grows below if its three buttons need
		   // more.
		   this.grpRenderFeature.Size = new System.Drawing.Size(this.grpRenderFeature.Width, (ppiFix(121)));
		   __Global.PlaceControl(this.RightToLeft, null, grpRenderFeature, ppiFix(16), ppiFix(153));
		   this.grpRenderFeature.Name = "grpRenderFeature";
		   this.grpRenderFeature.TabIndex = 0;
		   this.grpRenderFeature.TabStop = false;
		   this.grpRenderFeature.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_GRPSHAPE );
		   //
		   // rdbRenderMarker
		   //
		   tmpTop=ppiFix(24);
		   rdbRenderMarker.Top = tmpTop;
		   rdbRenderMarker.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBMARKER ) ;
		   rdbRenderMarker.Size = rdbRenderMarker.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderMarker, ppiFix(8), ppiFix(137));
		   rdbRenderMarker.TabIndex = 0;
		   rdbRenderMarker.Click += new System.EventHandler(this.actListUpdate);
		   // rdbRenderLine
		   //
		   tmpTop=tmpTop+rdbRenderMarker.Height+ppiFix(7);
		   rdbRenderLine.Top = tmpTop;
		   rdbRenderLine.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBLINE ) ;
		   rdbRenderLine.Size = rdbRenderLine.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderLine, ppiFix(8), ppiFix(137));
		   rdbRenderLine.TabIndex = 1;
		   rdbRenderLine.Click += new System.EventHandler(this.actListUpdate);
		   // rdbRenderArea
		   //
		   tmpTop=tmpTop+rdbRenderLine.Height+ppiFix(7);
		   rdbRenderArea.Top = tmpTop;
		   rdbRenderArea.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RDBAREA ) ;
		   rdbRenderArea.Size = rdbRenderArea.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderArea, ppiFix(8), ppiFix(137));
		   rdbRenderArea.TabIndex = 2;
		   rdbRenderArea.Click += new System.EventHandler(this.actListUpdate);
		   // Grows the feature group when its stacked buttons are taller than the group.
		   tmpTop=tmpTop+rdbRenderArea.Height+ppiFix(3);
		   if ( tmpTop>grpRenderFeature.Height )
			   grpRenderFeature.Height=tmpTop;

		   //
		   // grpRenderValue
		   //
		   this.grpRenderValue.Controls.Add(this.rdbRenderOutlineColor);
		   this.grpRenderValue.Controls.Add(this.rdbRenderOutlineWidth);
		   this.grpRenderValue.Controls.Add(this.rdbRenderColor);
		   this.grpRenderValue.Controls.Add(this.rdbRenderSize);
		   this.grpRenderValue.Top = ppiFix(8);
		   // The value group starts at the feature group's height so both boxes line up.
		   this.grpRenderValue.Size = new System.Drawing.Size(this.grpRenderValue.Width, grpRenderFeature.Height);
		   __Global.PlaceControl(this.RightToLeft, null, grpRenderValue, ppiFix(184), ppiFix(153));
		   this.grpRenderValue.Name = "grpRenderValue";
		   this.grpRenderValue.TabIndex = 1;
		   this.grpRenderValue.TabStop = false;
		   this.grpRenderValue.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_GRPVALUE ) ;
		  //
		  // rdbRenderSize
		  //
		   tmpTop=ppiFix(24);
		   rdbRenderSize.Top = tmpTop;
		   rdbRenderSize.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RBDSIZE ) ;
		   rdbRenderSize.Size = rdbRenderSize.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderSize, ppiFix(8), ppiFix(137));
		   rdbRenderSize.TabIndex = 0;
		   rdbRenderSize.Click += new System.EventHandler(this.actListUpdate);
		  // rdbRenderColor
		   //
		   tmpTop=tmpTop+rdbRenderSize.Height+ppiFix(7);
		   // Color is the default value option.
		   rdbRenderColor.Checked = true;
		   rdbRenderColor.Top = tmpTop;
		   rdbRenderColor.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RBDCOLOR ) ;
		   rdbRenderColor.Size = rdbRenderColor.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderColor, ppiFix(8), ppiFix(137));
		   rdbRenderColor.TabIndex = 1;
		   rdbRenderColor.TabStop = true;
		   rdbRenderColor.Click += new System.EventHandler(this.actListUpdate);
		   // rdbRenderOutlineWidth
		   //
		   tmpTop=tmpTop+rdbRenderColor.Height+ppiFix(7);
		   rdbRenderOutlineWidth.Top = tmpTop;
		   rdbRenderOutlineWidth.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_OUTLINEWIDTH ) ;
		   rdbRenderOutlineWidth.Size = rdbRenderOutlineWidth.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderOutlineWidth, ppiFix(8), ppiFix(137));
		   rdbRenderOutlineWidth.TabIndex = 2;
		   rdbRenderOutlineWidth.Click += new System.EventHandler(this.actListUpdate);
		   // rdbRenderOutlineColor
		   //
		   tmpTop=tmpTop+rdbRenderOutlineWidth.Height+ppiFix(7);
		   rdbRenderOutlineColor.Top = tmpTop;
		   rdbRenderOutlineColor.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_OUTLINECOLOR ) ;
		   rdbRenderOutlineColor.Size = rdbRenderOutlineColor.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbRenderOutlineColor, ppiFix(8), ppiFix(137));
		   rdbRenderOutlineColor.TabIndex = 3;
		   rdbRenderOutlineColor.Click += new System.EventHandler(this.actListUpdate);
		   // If the four value buttons need more height, both groups grow together to stay equal.
		   tmpTop=tmpTop+rdbRenderOutlineColor.Height+ppiFix(3);
		   if ( tmpTop>grpRenderFeature.Height )
		   {
			   grpRenderFeature.Height=tmpTop;
			   grpRenderValue.Height=tmpTop;
		   }
		   //
		   // chkStyleShowLegend
		   //
		   this.chkStyleShowLegend.Top = grpRenderValue.Top + grpRenderValue.Height + ppiFix(16);
		   this.chkStyleShowLegend.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND );
		   this.chkStyleShowLegend.Size = chkStyleShowLegend.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, chkStyleShowLegend, ppiFix(16), -1);
		   this.chkStyleShowLegend.TabIndex = 5;
		   this.chkStyleShowLegend.Checked = true;
		   this.chkStyleShowLegend.Click += new System.EventHandler(this.actListUpdate);

		  //'pnlChoose'
		  //
		   this.pnlChoose.BorderStyle = System.Windows.Forms.BorderStyle.None;
		   this.pnlChoose.Controls.Add(this.rdbChooseSimple);
		   this.pnlChoose.Controls.Add(this.rdbChooseAdvanced);
		   this.pnlChoose.Location = new System.Drawing.Point((ppiFix(8)), (ppiFix(8)));
		   this.pnlChoose.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
		   this.pnlChoose.Name = "pnlChoose";
		   this.pnlChoose.TabIndex = 1;

		   // rdbChooseSimple
		   this.rdbChooseSimple.Top = ppiFix(70);
		   this.rdbChooseSimple.Text = Global._rsrc(Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_SIMPLE);
		   // The simple option is sized from the advanced option's preferred size, then AutoSize
		   // takes over for both.
		   rdbChooseSimple.Size = rdbChooseAdvanced.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbChooseSimple, ppiFix(100), -1);
		   rdbChooseSimple.TabIndex = 1;
		   rdbChooseSimple.Checked = true;
		   this.rdbChooseSimple.AutoSize = true;

		   // rdbChooseAdvanced
		   this.rdbChooseAdvanced.Top = ppiFix(95);
		   this.rdbChooseAdvanced.Text = Global._rsrc(Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_ADVANCED) ;
		   rdbChooseAdvanced.Size = rdbChooseAdvanced.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbChooseAdvanced, ppiFix(100), -1);
		   rdbChooseAdvanced.TabIndex = 1;
		   rdbChooseAdvanced.Checked = false;
		   this.rdbChooseAdvanced.AutoSize = true;

		  //'advanced formula'panel
		  //
		   this.pnlFormulaAdvanced.BorderStyle = System.Windows.Forms.BorderStyle.None;
		   this.pnlFormulaAdvanced.Controls.Add(this.lblFormulaAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.cmbFormulaAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.lblMethodAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.cmbMethodAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.lblClassesAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.cmbClassesAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.lblIntervalAdvanced);
		   this.pnlFormulaAdvanced.Controls.Add(this.cmbIntervalAdvanced);
		   this.pnlFormulaAdvanced.Location = new System.Drawing.Point((ppiFix(8)), (ppiFix(8)));
		   this.pnlFormulaAdvanced.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
		   this.pnlFormulaAdvanced.Name = "pnlFormulaAdvanced";
		   this.pnlFormulaAdvanced.TabIndex = 1;

		   //'Field combo
		   tmpTop=ppiFix(16);
		   this.lblFormulaAdvanced.Top = tmpTop;
		   this.lblFormulaAdvanced.Text = Global._rsrc(Global.GIS_RS_FIELDFACTOR_FIELD) ;
		   lblFormulaAdvanced.Size = lblFormulaAdvanced.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblFormulaAdvanced, ppiFix(8), -1);
		   // cmbFormulaAdvanced
		   //
		   tmpTop= tmpTop + lblFormulaAdvanced.Size.Height + ppiFix(2);
		   this.cmbFormulaAdvanced.Top = tmpTop;
		   this.cmbFormulaAdvanced.TabIndex = 0;
		   this.cmbFormulaAdvanced.DropDownHeight = 8 * cmbFormulaAdvanced.ItemHeight  ;
		   // A fixed list forces the field to be one of the candidates that Execute fills.
		   this.cmbFormulaAdvanced.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
		   __Global.PlaceControl(this.RightToLeft, null, cmbFormulaAdvanced, ppiFix(8), -1);
		   this.cmbFormulaAdvanced.SelectedIndexChanged += new System.EventHandler(this.actListUpdate);

		   //'multi mode combo list'
		   tmpTop=ppiFix(62);
		   this.lblMethodAdvanced.Top = tmpTop;;
		   lblMethodAdvanced.Size = lblMethodAdvanced.PreferredSize;
		   lblMethodAdvanced.Text = Global._rsrc(Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_METHOD) ;
		   __Global.PlaceControl(this.RightToLeft, null, lblMethodAdvanced, ppiFix(8), ppiFix(75));
			   this.lblMethodAdvanced.AutoSize = true;

		   tmpTop= tmpTop + lblMethodAdvanced.Size.Height+ppiFix(2);
		   this.cmbMethodAdvanced.Top = tmpTop;
		   this.cmbMethodAdvanced.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		   __Global.PlaceControl(this.RightToLeft, null, cmbMethodAdvanced, ppiFix(8), ppiFix(160));
		   this.cmbMethodAdvanced.TabIndex = 0;
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_DI));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_EI));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_GI));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_NB));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_KM));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_QN));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_QR));
		   this.cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_SD));
		   cmbMethodAdvanced.Items.Add(Global._rsrc(Global.GIS_RS_CLASSIFY_METHOD_SDC));
			// Index 3 preselects the fourth method added above, natural breaks; it also keeps
			// SelectedItem non-null for actListUpdate.
			this.cmbMethodAdvanced.SelectedIndex = 3;
			this.cmbMethodAdvanced.SelectedIndexChanged += new System.EventHandler(this.actListUpdate);

		   //'combo'list'
		   tmpTop=ppiFix(62);
		   this.lblClassesAdvanced.Top = tmpTop;
		   this.lblClassesAdvanced.Text = Global._rsrc(Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_CLASSES) ;
		   __Global.PlaceControl(this.RightToLeft, null, lblClassesAdvanced, ppiFix(182), ppiFix(75));
		   this.lblClassesAdvanced.AutoSize = true;

		   tmpTop= tmpTop + lblClassesAdvanced.Size.Height+ppiFix(2);
		   this.cmbClassesAdvanced.Top = tmpTop;
		   this.cmbClassesAdvanced.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		   __Global.PlaceControl(this.RightToLeft, null, cmbClassesAdvanced, ppiFix(182), ppiFix(75));
		   this.cmbClassesAdvanced.TabIndex = 1;
		   // Class counts 1 to 9; the default index 4 means 5 classes.
		   for (int i = 1; i <= 9; i++)
			   this.cmbClassesAdvanced.Items.Add(RtlGlobal.IntToStr(i)) ;
		   this.cmbClassesAdvanced.SelectedIndex = 4;
		   this.cmbClassesAdvanced.SelectedIndexChanged += new System.EventHandler(this.actListUpdate);

		   //'combo'list'
		   tmpTop=ppiFix(62);
		   this.lblIntervalAdvanced.Top = tmpTop;
		   this.lblIntervalAdvanced.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_INTERVAL ) ;
		   __Global.PlaceControl(this.RightToLeft, null, lblIntervalAdvanced, ppiFix(270), ppiFix(75));
		   this.lblIntervalAdvanced.AutoSize = true;

		   tmpTop= tmpTop + lblIntervalAdvanced.Size.Height+ppiFix(2);
		   this.cmbIntervalAdvanced.Top = tmpTop;
			   __Global.PlaceControl(this.RightToLeft, null, cmbIntervalAdvanced, ppiFix(270), ppiFix(75));
			   this.cmbIntervalAdvanced.TabIndex = 2;
			   // The interval starts as editable text "100", the same fallback actListUpdate
			   // stores in Tag.
			   this.cmbIntervalAdvanced.Text = "100" ;
			   this.cmbIntervalAdvanced.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;

		  //'pnlStyleParams'
		  //

		   this.pnlStyleParams.BorderStyle = System.Windows.Forms.BorderStyle.None;
		   this.pnlStyleParams.Controls.Add(this.rdbStyleSize);
		   this.pnlStyleParams.Controls.Add(this.lblStyleSizeStart);
		   this.pnlStyleParams.Controls.Add(this.cmbStyleSizeStart);
		   this.pnlStyleParams.Controls.Add(this.lblStyleSizeEnd);
		   this.pnlStyleParams.Controls.Add(this.cmbStyleSizeEnd);
		   this.pnlStyleParams.Controls.Add(this.rdbStyleColorRange);
		   this.pnlStyleParams.Controls.Add(this.lblStyleColorStart);
		   this.pnlStyleParams.Controls.Add(this.cmbStyleColorStart);
		   this.pnlStyleParams.Controls.Add(this.lblStyleColorEnd);
		   this.pnlStyleParams.Controls.Add(this.cmbStyleColorEnd);
		   this.pnlStyleParams.Controls.Add(this.rdbStyleColorRamp);
		   this.pnlStyleParams.Controls.Add(this.cmbStyleRampList);
		   this.pnlStyleParams.Controls.Add(this.chkReverseRamp);
		   this.pnlStyleParams.Controls.Add(this.chkStyleDiscrete);
		   this.pnlStyleParams.Controls.Add(this.chkShowAllRamps);
		   this.pnlStyleParams.Location = new System.Drawing.Point((ppiFix(8)), (ppiFix(8)));
		   this.pnlStyleParams.Size = new System.Drawing.Size((ppiFix(353)), (ppiFix(176)));
		   this.pnlStyleParams.Name = "pnlStyleParams";
		   this.pnlStyleParams.TabIndex = 1;

		   // rdbStyleSize
		   this.rdbStyleSize.Top = ppiFix(30);
		   this.rdbStyleSize.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_SIZE ) ;
		   rdbStyleSize.Size = rdbStyleSize.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbStyleSize, ppiFix(8), ppiFix(90));
		   rdbStyleSize.TabIndex = 1;
		   rdbStyleSize.Checked = true;
		   // lblStyleSizeStart
		   //
		   tmpTop=ppiFix(16);
		   this.lblStyleSizeStart.Top = tmpTop;
		   this.lblStyleSizeStart.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_STARTSIZE ) ;
		   lblStyleSizeStart.Size = lblStyleSizeStart.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblStyleSizeStart, ppiFix(100), ppiFix(120));
		   // cmbStyleSizeStart
		   //
		   tmpTop=tmpTop+lblStyleSizeStart.Size.Height+ppiFix(2);
		   this.cmbStyleSizeStart.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, cmbStyleSizeStart, ppiFix(100), ppiFix(100));
		   // Each size combo reports custom requests to onCombo, and each color combo to
		   // onColorCombo, which return the value text to store.
		   cmbStyleSizeStart.Fill(true, false, true, true);
		   cmbStyleSizeStart.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(onCombo);
		   // lblStyleSizeEnd
		   //
		   tmpTop=ppiFix(16);
		   this.lblStyleSizeEnd.Top = tmpTop;
		   this.lblStyleSizeEnd.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_ENDSIZE ) ;
		   lblStyleSizeEnd.Size = lblStyleSizeEnd.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblStyleSizeEnd, ppiFix(230), ppiFix(120));
		   // cmbStyleSizeEnd
		   //
		   tmpTop=tmpTop+lblStyleSizeEnd.Size.Height+ppiFix(2);
		   this.cmbStyleSizeEnd.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, cmbStyleSizeEnd, ppiFix(230), ppiFix(100));
		   cmbStyleSizeEnd.Fill(true, false, true, true);
		   cmbStyleSizeEnd.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(onCombo);
		   // rdbStyleColorRange
		   this.rdbStyleColorRange.Top = ppiFix(76);
		   this.rdbStyleColorRange.Text = Global._rsrc(Global.GIS_RS_LEGEND_PRM_COLOR) ;
		   rdbStyleColorRange.Size = rdbStyleColorRange.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbStyleColorRange, ppiFix(8), ppiFix(90));
		   rdbStyleColorRange.TabIndex = 1;
		   rdbStyleColorRange.Click += new System.EventHandler(this.actListUpdate);
		   //
		   // lblStyleColorStart
		   //
		   tmpTop=ppiFix(60);
		   this.lblStyleColorStart.Top = tmpTop;
		   this.lblStyleColorStart.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_STARTCOLOR ) ;
		   lblStyleColorStart.Size = lblStyleColorStart.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblStyleColorStart, ppiFix(100), ppiFix(121));
		   // cmbStyleColorStart
		   //
		   tmpTop=tmpTop+lblStyleColorStart.Size.Height+ppiFix(2);
		   this.cmbStyleColorStart.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, cmbStyleColorStart, ppiFix(100), ppiFix(100));
		   cmbStyleColorStart.Fill(true, true);
		   cmbStyleColorStart.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(onColorCombo);
		   // lblStyleColorEnd
		   //
		   tmpTop=ppiFix(60);
		   this.lblStyleColorEnd.Top = tmpTop;
		   this.lblStyleColorEnd.Text = Global._rsrc( Global.GIS_RS_LEGEND_PRM_ENDCOLOR ) ;
		   lblStyleColorEnd.Size = lblStyleColorEnd.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, lblStyleColorEnd, ppiFix(230), ppiFix(121));
		   // cmbStyleColorEnd
		   //
		   tmpTop=tmpTop+lblStyleColorEnd.Size.Height+ppiFix(2);
		   this.cmbStyleColorEnd.Top = tmpTop;
		   __Global.PlaceControl(this.RightToLeft, null, cmbStyleColorEnd, ppiFix(230), ppiFix(100));
		   cmbStyleColorEnd.Fill(true, true);
		   cmbStyleColorEnd.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(onColorCombo);
		   // rdbStyleColorRamp
		   this.rdbStyleColorRamp.Top = ppiFix(119);
		   this.rdbStyleColorRamp.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RAMPS ) ;
		   rdbStyleColorRamp.Size = rdbStyleColorRamp.PreferredSize;
		   __Global.PlaceControl(this.RightToLeft, null, rdbStyleColorRamp, ppiFix(8), ppiFix(90));
		   rdbStyleColorRamp.TabIndex = 1;
		   rdbStyleColorRamp.Click += new System.EventHandler(this.actListUpdate);
		   rdbStyleColorRamp.Checked = false;

		   // cmbStyleRampList
		   //
		   this.cmbStyleRampList.Top = ppiFix(119);
		   __Global.PlaceControl(this.RightToLeft, null, cmbStyleRampList, ppiFix(100), ppiFix(230));
		   this.cmbStyleRampList.TabIndex = 5;
		   // chkReverseRamp
		   this.chkReverseRamp.Top = ppiFix(145);
		   __Global.PlaceControl(this.RightToLeft, null, chkReverseRamp, ppiFix(100),ppiFix(90));
		   this.chkReverseRamp.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RAMP_REVERSE ) ;
		   this.chkReverseRamp.Checked = false;
		   // Each ramp checkbox has its own handler that rebuilds the ramp list while keeping or
		   // resetting the selection.
		   this.chkReverseRamp.Click += new System.EventHandler(this.actReverseClick);
		   this.chkReverseRamp.AutoEllipsis = true;
		   //
		   // chkStyleDiscrete
		   //
		   this.chkStyleDiscrete.Top = ppiFix(145);
		   __Global.PlaceControl(this.RightToLeft, null, chkStyleDiscrete, ppiFix(191), ppiFix(90));
		   this.chkStyleDiscrete.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RAMP_DISCRETE ) ;
		   this.chkStyleDiscrete.Click += new System.EventHandler(this.actDiscreteClick);
		   this.chkStyleDiscrete.AutoEllipsis = true;
		   // chkShowAllRamps
		   //
		   this.chkShowAllRamps.Top = ppiFix(145);
		   __Global.PlaceControl(this.RightToLeft, null, chkShowAllRamps, ppiFix(282), ppiFix(90));
		   this.chkShowAllRamps.Text = Global._rsrc( Global.GIS_RS_LEGEND_WIZARD_RAMP_SHOWALL ) ;
		   this.chkShowAllRamps.Click += new System.EventHandler(this.actShowAllClick);
		   chkShowAllRamps.AutoEllipsis = true;


		   // The render groups' bottom is the last candidate for the shared panel height.
		   tmpTop=grpRenderFeature.Top+grpRenderFeature.Height;
		   if ( tmpTop>tmpBottom )
				tmpBottom	= tmpTop;

		   //
		   // System.Windows.Forms.Panel size
			   //
		   if ( tmpBottom > pnlRender.Size.Height )
		   {
			   // Every page panel gets the same height, so switching pages never changes the form
			   // layout.
			   pnlRender.Size = new System.Drawing.Size(pnlRender.Size.Width, tmpBottom);
			   pnlAnalyze.Size = new System.Drawing.Size(pnlAnalyze.Size.Width, tmpBottom);
			   pnlFormula.Size = new System.Drawing.Size(pnlFormula.Size.Width, tmpBottom);
			   pnlChoose.Size = new System.Drawing.Size(pnlChoose.Size.Width, tmpBottom);
			   pnlFormulaAdvanced.Size = new System.Drawing.Size(pnlFormulaAdvanced.Size.Width, tmpBottom);
			   pnlStyleParams.Size = new System.Drawing.Size(pnlStyleParams.Size.Width, tmpBottom);
		   }

		   // Tab order puts Cancel first and Help after the panels, and the page buttons and OK
		   // after that.
		   btnHelp.TabIndex = 4;
		   btnCancel.TabIndex = 0;

		   // btnNextPage
		   //
		   if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
			   this.btnNextPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		   else
			   this.btnNextPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		   this.btnNextPage.Size = new System.Drawing.Size(btnNextPage.Size.Width, btnCancel.Height);
		   // Next is anchored to the bottom corner that matches the reading direction and placed
		   // beside Cancel; Previous is placed beside Next.
		   this.btnNextPage.Location = new System.Drawing.Point(btnNextPage.Location.X, ClientRectangle.Height - btnNextPage.Height - ppiFix(8));
			   __Global.PlaceControl(this.RightToLeft, btnCancel, btnNextPage, -ppiFix(8), btnCancel.Width);
		   this.btnNextPage.Name = "btnNextPage";
		   this.btnNextPage.TabIndex = 6;
		   this.btnNextPage.Text = Global._rsrc( Global.GIS_RS_BTN_NEXT ) ;
		   this.btnNextPage.Click += new System.EventHandler(this.btnNextPageClick);
		   //
		   // btnPreviousPage
		   //
		   if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
			   this.btnPreviousPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		   else
			   this.btnPreviousPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		   this.btnPreviousPage.Size = new System.Drawing.Size(btnPreviousPage.Size.Width, btnCancel.Height);
		   this.btnPreviousPage.Location = new System.Drawing.Point(btnPreviousPage.Location.X, ClientRectangle.Height - btnPreviousPage.Height - ppiFix(8));
			   __Global.PlaceControl(this.RightToLeft, btnNextPage, btnPreviousPage, -ppiFix(8), btnCancel.Width);
		   this.btnPreviousPage.Name = "btnPreviousPage";
		   this.btnPreviousPage.TabIndex = 5;
		   this.btnPreviousPage.Text = Global._rsrc(Global.GIS_RS_BTN_PREVIOUS) ;
		   this.btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPageClick);
		   // OK is first put just above Next; Execute later moves it onto Next's position, where
		   // it replaces Next on the last page.
		   this.btnOK.Left = this.btnNextPage.Left;
		   this.btnOK.Top = this.btnNextPage.Top - this.btnOK.Height;
		   this.btnOK.TabIndex = 7;

		   this.grpRenderValue.ResumeLayout(false);
		   this.grpRenderFeature.ResumeLayout(false);
		   this.pnlRender.ResumeLayout(false);
		   this.pnlAnalyze.ResumeLayout(false);
		   this.pnlFormula.ResumeLayout(false);
		   this.pnlChoose.ResumeLayout(false);
		   this.pnlFormulaAdvanced.ResumeLayout(false);
		   this.pnlStyleParams.ResumeLayout(false);

		   // Default state: an empty value list, a 256-value cap, a 16384-record search limit, the
		   // chooser page and simple mode.
		   values = new DRAROVEL_VariantList();
		   uniqueLimit = 256;
		   uniqueSearchLimit = 16384;
		   wizzardPage = -1;
		   analyzeMode = 0;
		   isDate = false;
		   isString = false;
		}

		/// <summary>
		/// uponDestroy makes freeing values happen once even if Dispose is called again, before the
		/// base form disposes.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			if (!uponDestroy)
			{
				uponDestroy = true;
				free_object(ref values);
			}

			base.Dispose( _disposing );
		}
		#endregion Init

		#region execute
		/// <summary>
		///   Generates all the needed parameter'ss based on shape type.
		/// </summary>
		/// <param name="_layer">
		///  vector layer <see cref="DRAROVEL_LayerVector"/>
		/// </param>
		/// <param name="_type">
		///  shape type <see cref="DRAROVEL_ShapeType"/>
		/// </param>
		/// <param name="_params">
		///  list of params <see cref="DRAROVEL_ParamsList"/>
		/// </param>
		/// <param name="_onhelp">
		///  Event handler for handling context help; Might be null <see cref="DRAROVEL_HelpEvent"/>
		/// </param>
		/// <returns>
		///   DialogResult, which is returned by modal form
		/// </returns>
		public DialogResult Execute(DRAROVEL_LayerVector _layer, DRAROVEL_ShapeType _type, DRAROVEL_ParamsList _params, DRAROVEL_HelpEvent _onhelp)
		{

			// Binds the wizard to a layer and a caller-owned params list, fills the field combos,
			// resets panels to the chooser page and shows the dialog modally; params_ is changed
			// only when OK completes rendering.
			this.layer = _layer;

			// Unknown means the caller has no preference, so the layer's default shape type drives
			// the preselection and the geometry fields.
			if (_type == DRAROVEL_ShapeType.Unknown)
			{
				uiLayerShape = layer.DefaultShapeType;
			}
			else
			{
				uiLayerShape = _type;
			}


			// Stored by reference; the render methods assign their result into this same object.
			this.params_ = _params;
			this.pOnHelp = _onhelp;
			// Help is visible only when a help handler is supplied.
			this.btnHelp .Visible = pOnHelp!=null ;

			var fields = new TStringList();
			var joinFields = new TStringList();
			try
			{
				// Built-in names are offered to the simple formula whatever the layer; the
				// advanced list gets only a subset chosen by shape and dimension below.
				fields.Text = "GIS_UID" + "\r\n" +
							"GIS_SELECTED" + "\r\n" +
							"GIS_AREA" + "\r\n" +
							"GIS_LENGTH" + "\r\n" +
							"GIS_COORD_Z" + "\r\n" +
							"GIS_COORD_M" + "\r\n" +
							"GIS_NOW" + "\r\n" +
							"GIS_MIN_X" + "\r\n" +
							"GIS_MIN_Y" + "\r\n" +
							"GIS_MIN_Z" + "\r\n" +
							"GIS_MIN_M" + "\r\n" +
							"GIS_MAX_X" + "\r\n" +
							"GIS_MAX_Y" + "\r\n" +
							"GIS_MAX_Z" + "\r\n" +
							"GIS_MAX_M" + "\r\n" +
							"GIS_CENTER_X" + "\r\n" +
							"GIS_CENTER_Y" + "\r\n" +
							"GIS_CENTER_Z" + "\r\n" +
							"GIS_CENTER_M" + "\r\n" +
							"GIS_CENTROID_X" + "\r\n" +
							"GIS_CENTROID_Y" + "\r\n" +
							"GIS_NUM_PARTS" + "\r\n" +
							"GIS_NUM_POINTS" + "\r\n" +
							"GIS_AGGREGATED_COUNT" + "\r\n" +
							"GIS_AGGREGATED_VALUE" + "\r\n" +
							"GIS_SHAPE_TYPE" + "\r\n" +
							"GIS_VIEWER_SCALE" + "\r\n" +
							"GIS_VIEWER_LEVEL" ;

				// Area and length are offered only for polygon-like layers, length also for arcs,
				// and Z and M variants only for 3D layers.
				if ( uiLayerShape == DRAROVEL_ShapeType.Polygon ||
					 uiLayerShape == DRAROVEL_ShapeType.MultiPatch)
				{
					joinFields.Add( "GIS_AREA" );
					joinFields.Add( "GIS_LENGTH" );
				}
				else if ( uiLayerShape == DRAROVEL_ShapeType.Arc)
				{
					joinFields.Add( "GIS_LENGTH" );
				}

				if ( layer.IsVector3D() )
				{
					joinFields.Add( "GIS_COORD_Z" );
					joinFields.Add( "GIS_COORD_M" );
				}

				joinFields.Add( "GIS_MIN_X" );
				joinFields.Add( "GIS_MIN_Y" );

				if ( layer.IsVector3D() )
				{
					joinFields.Add( "GIS_MIN_Z" );
					joinFields.Add( "GIS_MIN_M" );
				}

				joinFields.Add( "GIS_MAX_X" );
				joinFields.Add( "GIS_MAX_Y" );

				if ( layer.IsVector3D() )
				{
					joinFields.Add( "GIS_MAX_Z" );
					joinFields.Add( "GIS_MAX_M" );
				}

				joinFields.Add( "GIS_CENTER_X" );
				joinFields.Add( "GIS_CENTER_Y" );

				if ( layer.IsVector3D() )
				{
					joinFields.Add( "GIS_CENTER_Z" );
					joinFields.Add( "GIS_CENTER_M" );
				}

				joinFields.Add( "GIS_CENTROID_X" );
				joinFields.Add( "GIS_CENTROID_Y" );
				joinFields.Add( "GIS_NUM_PARTS" );
				joinFields.Add( "GIS_NUM_POINTS" );
				joinFields.Add( "GIS_AGGREGATED_COUNT" );
				joinFields.Add( "GIS_AGGREGATED_VALUE" );

				//'char fields'
				int i=0;
				var vl_ = layer;
				for( i=0;i<=vl_.Fields.Count-1;i++ ) {
					// Only layer fields whose flags have bit 8 set are offered; numeric and float
					// fields also become advanced candidates.
					if ((vl_.FieldInfo(i).Flags & 8) == 0)
						  continue;

					fields.Add((DRAROVEL_Utils.GisNormalizedSQLName(vl_.FieldInfo(i).NewName)));
					if (vl_.FieldInfo(i).FieldType == DRAROVEL_FieldType.Number
						|| vl_.FieldInfo(i).FieldType == DRAROVEL_FieldType.Float)
						joinFields.Add(DRAROVEL_Utils.GisNormalizedSQLName(vl_.FieldInfo(i).NewName));
				}

				bool fld_jnt = false;
				if (!fld_jnt)
				{
					// A joined DataTable adds its columns: those accepted by JoinFieldInfo go to
					// the formula list, and those of a listed numeric .NET type go to the advanced
					// list.
					if (vl_.JoinNET != null)
					{
						fld_jnt = true;
						System.Data.DataTable dt = (System.Data.DataTable)vl_.JoinNET;

						for (i = 0; i <= dt.Columns.Count - 1; i++)
						{
							if (Global.JoinFieldInfo(dt.Columns[i].DataType))
							{
								fields.Add(Global.ToJoinFieldName(dt.Columns[i].ColumnName));
							}
							Type[] numbers = {typeof(System.Byte),
								typeof(System.Decimal),
								typeof(System.Double),
								typeof(System.Int16),
								typeof(System.Int32),
								typeof(System.Int64),
								typeof(System.SByte),
								typeof(System.Single),
								typeof(System.UInt16),
								typeof(System.UInt32),
								typeof(System.UInt64)};
							if (Array.IndexOf(numbers, dt.Columns[i].DataType) >= 0)
							{
								joinFields.Add(Global.ToJoinFieldName(dt.Columns[i].ColumnName));
							}
						}
					}

				}

				// Combos are refilled on each Execute, so a reused wizard does not keep fields
				// from an earlier layer.
				cmbFormula.Items.Clear();
				for (i = 0; i <= fields.Count - 1; i++)
				{
					cmbFormula.Items.Add(fields[i]);
				}
				// With at least one item, Min(0, Count - 1) is 0, so the first field is
				// preselected.
				if (cmbFormula.Items.Count > 0)
					cmbFormula.SelectedIndex = cmbFormula.Items.Count > 0 ? RtlGlobal.Min(0,  cmbFormula.Items.Count - 1) : -1;

				// An empty advanced list leaves SelectedIndex at -1, which keeps Next disabled on
				// advanced page 0.
				cmbFormulaAdvanced.Items.Clear();
				for (i = 0; i <= joinFields.Count - 1; i++)
				{
					cmbFormulaAdvanced.Items.Add(joinFields[i]);
				}
				if (cmbFormulaAdvanced.Items.Count > 0)
					cmbFormulaAdvanced.SelectedIndex = cmbFormulaAdvanced.Items.Count > 0 ? RtlGlobal.Min(0, cmbFormulaAdvanced.Items.Count - 1) : -1;
			}
			finally { free_object(ref fields); free_object(ref joinFields); }

			// Every page panel is moved to the formula panel's position and hidden except the
			// chooser, so the pages replace each other in one area.
			pnlChoose.Visible = true;
			pnlChoose.Left = pnlChoose.Left;
			pnlChoose.Top = pnlChoose.Top;
			this.pnlFormula .Visible = false;
			this.pnlFormula.Left = pnlFormula.Left;
			this.pnlFormula.Top = pnlFormula.Top;
			this.pnlFormulaAdvanced.Visible = false;
			this.pnlFormulaAdvanced.Left = pnlFormula.Left;
			this.pnlFormulaAdvanced.Top = pnlFormula.Top;
			this.pnlAnalyze .Visible = false;
			this.pnlAnalyze.Left = pnlFormula.Left;
			this.pnlAnalyze.Top = pnlFormula.Top;
			this.pnlRender .Visible = false;
			this.pnlRender.Left = pnlFormula.Left;
			this.pnlRender.Top = pnlFormula.Top;
			this.pnlStyleParams .Visible = false;
			this.pnlStyleParams.Left = pnlFormula.Left;
			this.pnlStyleParams.Top = pnlFormula.Top;
			this.btnOK .Visible = false;
			// OK now shares Next's position and stays hidden until the last page.
			this.btnOK .Left = this.btnNextPage.Left;
			this.btnOK .Top = this.btnNextPage.Top;
			// Width is the panel width plus equal margins on both sides; height adds the panel
			// bottom, the button row and two 8-pixel gaps.
			ClientSize = new System.Drawing.Size(pnlFormula.Left+pnlFormula.Width+pnlFormula.Left, pnlFormula .Top+ pnlFormula.Height+ppiFix(8)+btnCancel.Height+ppiFix(8));

			// Sets the initial page states before the dialog is shown.
			this.actListUpdate(null, new System.EventArgs());

			var result = ShowDialog();

			return result;
		}

		/// <summary>
		///   Generates all the needed parameter'ss based on shape type.
		/// </summary>
		/// <param name="_layer">
		///  vector layer <see cref="DRAROVEL_LayerVector"/>
		/// </param>
		/// <param name="_type">
		///  shape type <see cref="DRAROVEL_ShapeType"/>
		/// </param>
		/// <param name="_params">
		///  list of params <see cref="DRAROVEL_ParamsList"/>
		/// </param>
		/// <returns>
		///   DialogResult, which is returned by modal form
		/// </returns>
		public DialogResult Execute(DRAROVEL_LayerVector _layer, DRAROVEL_ShapeType _type, DRAROVEL_ParamsList _params)
		{
			// Same as the four-argument Execute with no help handler, which hides the Help button.
			return Execute(_layer, _type, _params, null);
		}
		#endregion Execute

		internal class StringFormats
		{
			/// <summary>
			/// Holds the sorted lookup list that sform_store uses to detect repeated value texts
			/// during one do_analyze run; do_analyze frees it in its finally block.
			/// </summary>
			public StringFormats()
			{
				lst = new LorlaRel.RTL.TStringList();
				// Sorted order lets Find locate a text without scanning every entry.
				lst.Sorted = true;
			}

			internal LorlaRel.RTL.TStringList lst;
		}

		/// <summary>
		/// OK acts as Next while Next is visible; on the last page it renders and then hands off to
		/// the base OK handling.
		/// </summary>
		protected internal override void btnOKClick( object _sender,
												 EventArgs _e
                                          ) {
			if (btnNextPage.Visible == true)
			{
				btnNextPageClick(_sender, _e);
				return;
			}
			else
			{
				// A cancelled statistics dialog in the advanced path returns without calling the
				// base handler, so the wizard stays open with params_ unchanged.
				if (analyzeMode == 0)
					do_simple_render();
				else if (!do_advanced_render())
					return;
			}
			base.btnOKClick(_sender, _e);
		}

		/// <summary>
		///   Event handler fired when user clicks a Help button.
		/// </summary>
		protected internal DRAROVEL_HelpEvent pOnHelp;
	}
}
//##gen end
