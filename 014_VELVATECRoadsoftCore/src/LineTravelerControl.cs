/*
 * Draws a road segment as a vertical scale in a LorlaRel viewer and lets the user drag the bottom
 * and top ends of a sub-range along it. The chosen ends are written back to a LineReferenceData
 * object as mile points. Assigning ReferenceData calls SetupTraveler, which builds the guideline,
 * intersection, guardrail, sideline and underline layers in that order; drag markers are created
 * later inside the underline layer. The mouse handlers turn screen Y into miles from the segment
 * bottom, clamp the value and pass it to UpdateTopDragPoint or UpdateBottomDragPoint. Those
 * methods update both the mile points and the shared TravelerPosition, then redraw. Changes raised
 * by LineReferenceData come back through its PropertyChanged handler, which redraws from the mile
 * points.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
	/// <summary>
	/// Windows Forms control hosting a LorlaRel viewer that draws one road segment as a vertical
	/// scale. Map Y runs from 0 at the segment's bottom end to 100000 at its top end, with 3000
	/// units of margin on each side, so every layer extent spans -3000 to 103000.
	/// </summary>
	public class LineTravelerControl : Control
	{
		/// <summary>
		/// Holds map-Y values, not miles. CurrentBot and CurrentTop mark the selected sub-range,
		/// and MapBot and MapTop mark the full drawn segment. The ReferenceData setter creates one
		/// instance with the full 0 to 100000 span, and the drawing and drag methods all read and
		/// write that instance.
		/// </summary>
		private class TravelerPosition
		{
			public double CurrentBot
			{
				get;
				set;
			}

			public double CurrentTop
			{
				get;
				set;
			}

			public double MapBot
			{
				get;
				set;
			}

			public double MapTop
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Describes one intersection point read from FW_Intersection. AddIntersections keys these
		/// by PTID and reads Name from them for line labels.
		/// </summary>
		public struct IntInfo
		{
			public string ID;

			public string Name;

			public byte PtType;

			public IntInfo(string id, string name, byte ptType)
			{
				ID = id;
				Name = name;
				PtType = ptType;
			}

			/// <summary>
			/// True only when PtType is 1 or 9; every other value gives false.
			/// </summary>
			public bool IsMigratablePoint
			{
				get
				{
					if (PtType != 1)
					{
						return PtType == 9;
					}
					return true;
				}
			}

			public override string ToString()
			{
				return $"{ID}: {Name}";
			}
		}

		/// <summary>
		/// Holds one FW_FWSegMst row: the begin and end mile points, the begin and end point IDs,
		/// and PRNo. AddIntersections builds it, and SetupTraveler keeps it in _CurrentFWSeg.
		/// </summary>
		private struct FWSeg
		{
			public double Bmp;

			public double Emp;

			public int ID;

			public int PRNo;

			public string Bpt;

			public string Ept;

			/// <summary>
			/// Distance between the end and begin mile points, for example 3.7 - 1.2 = 2.5. The
			/// value is negative if Emp is below Bmp.
			/// </summary>
			public double Length => Emp - Bmp;

			public FWSeg(int id, double bmp, double emp, string bpt, string ept, int prNo)
			{
				ID = id;
				Bmp = bmp;
				Emp = emp;
				Bpt = bpt;
				Ept = ept;
				PRNo = prNo;
			}

			public override string ToString()
			{
				return $"ID: {ID} {Bmp:0.000} to {Emp:0.000}";
			}
		}

		/// <summary>
		/// SetupTraveler reads this. EditExisting places the current range from the reference
		/// distance, and any other value uses the full segment bounds.
		/// </summary>
		private enum FormMode
		{
			AddNew = 0,
			EditExisting = 1
		}

		/// <summary>
		/// Margin, in map units, that every layer extent in this control adds below 0 and above
		/// 100000 on the Y axis, giving -3000 to 103000.
		/// </summary>
		internal const int EXTENT_BUFFER = 3000;

		/// <summary>
		/// Map-Y value of the top end of the segment; MapTop and the initial CurrentTop use the
		/// same 100000.
		/// </summary>
		internal const int MAX_SEGLEN = 100000;

		internal const int LINE_WIDTH = -4;

		internal const int LINE_OFFSET = 12000;

		internal const string TRAV_UNDERLN_LYR = "UNDERLN";

		/// <summary>
		/// The single viewer hosted by this control. Every layer method adds to it, and the mouse
		/// handlers listen to its events.
		/// </summary>
		private readonly DRAROVEL_ViewerWnd _Traveler;

		/// <summary>
		/// Segment row returned by AddIntersections during SetupTraveler.
		/// </summary>
		private FWSeg _CurrentFWSeg;

		/// <summary>
		/// The shared position object that TravelerPos returns. It is replaced each time
		/// ReferenceData is assigned.
		/// </summary>
		private TravelerPosition _CurrentPosition;

		private readonly string _EditCaption;

		private FormMode _FormMode;

		/// <summary>
		/// SetupTraveler replaces this with a new empty dictionary on each run.
		/// </summary>
		private Dictionary<string, IntInfo> _IntersectionInfoList;

		/// <summary>
		/// Set in MouseDown to the end that was nearer the press. MouseMove and MouseUp read it to
		/// decide which end they move.
		/// </summary>
		private bool _IsTopTraveler;

		/// <summary>
		/// Set by MouseDown and cleared by MouseUp. MouseMove does nothing while it is false.
		/// </summary>
		private bool _MouseIsDown;

		private LineReferenceData _ReferenceData;

		/// <summary>
		/// Created once in the static constructor and assigned as the coordinate system of every
		/// instance's viewer.
		/// </summary>
		private static readonly DRAROVEL_CSUnknownCoordinateSystem _DrarovelCSUnknownCoordinateSystem2;

		/// <summary>
		/// Marker for the bottom end while it is being dragged. It lives in the UNDERLN layer, and
		/// MouseUp deletes it and sets it to null.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerDragBottomPt;

		/// <summary>
		/// Marker for the top end while it is being dragged. It follows the same lifetime as the
		/// bottom drag marker.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerDragTopPt;

		/// <summary>
		/// Zero-size point at CurrentTop, rebuilt by each AddGuardrail call. MouseDown measures the
		/// press against it to decide whether the top end was grabbed.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerTopGrailPoint;

		/// <summary>
		/// Zero-size point at CurrentBot, the bottom counterpart of the top guardrail point used in
		/// MouseDown's hit test.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerBottomGrailPoint;

		/// <summary>
		/// Green marker at MapTop. UpdateReferencedIntersection shows it when the current point is
		/// not the begin point.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerTopIntPoint;

		/// <summary>
		/// Green marker at MapBot. It is shown only when CurrentPointID equals BegPointID.
		/// </summary>
		private DRAROVEL_ShapePoint _TravelerBottomIntPoint;

		/// <summary>
		/// AddUnderline sets this to null. MouseDown reads it only on the path where
		/// _TravelerUnderLine is null.
		/// </summary>
		private DRAROVEL_ShapeArc _TravelerTopLine;

		private DRAROVEL_ShapeArc _TravelerBottomLine;

		/// <summary>
		/// Invisible vertical line from MapBot to MapTop in the UNDERLN layer. MouseDown ignores
		/// presses farther than 15 from it after scaling by Zoom.
		/// </summary>
		private DRAROVEL_ShapeArc _TravelerUnderLine;

		public bool IsTopTraveler
		{
			get
			{
				return _IsTopTraveler;
			}
			private set
			{
				_IsTopTraveler = value;
			}
		}

		/// <summary>
		/// Assigning a value resets the range to the whole segment and rebuilds every layer. The
		/// handler moves from the old object to the new one.
		/// </summary>
		public LineReferenceData ReferenceData
		{
			get
			{
				return _ReferenceData;
			}
			set
			{
				// Unhooks the previous object so it no longer redraws this control.
				if (_ReferenceData != null)
				{
					_ReferenceData.PropertyChanged -= _ReferenceData_PropertyChanged;
				}
				_ReferenceData = value;
				// Starts the selection at the full segment: the top mile point is set to MaxLength
				// and the bottom to the segment's bottom mile point.
				_ReferenceData.CurrentTopMP = _ReferenceData.MaxLength;
				_ReferenceData.CurrentBottomMP = _ReferenceData.SegmentBottomMP;
				// Map positions restart at the full 0 to 100000 span, whatever the previous drag
				// left behind.
				_CurrentPosition = new TravelerPosition
				{
					CurrentBot = 0.0,
					CurrentTop = 100000.0,
					MapBot = 0.0,
					MapTop = 100000.0
				};
				// SetupTraveler reads ReferenceData, so the field has to be assigned before this
				// call.
				SetupTraveler();
				// The handler is attached only after SetupTraveler, so the mile-point assignments
				// SetupTraveler makes are not handled here.
				if (_ReferenceData != null)
				{
					_ReferenceData.PropertyChanged += _ReferenceData_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Short name for _CurrentPosition, used when the same object is passed into the layer and
		/// drag methods.
		/// </summary>
		private TravelerPosition TravelerPos => _CurrentPosition;

		public LineTravelerControl()
		{
			_EditCaption = "Edit the Length and/or Reference Distance using the traveler on the right." + Environment.NewLine + "Click 'OK' when finished.";
			// Builds the viewer in code and fills the whole control with it.
			DRAROVEL_ViewerWnd viewer = new DRAROVEL_ViewerWnd();
			viewer.AllowDrop = true;
			viewer.BackColor = SystemColors.Window;
			((Panel)viewer).BorderStyle = BorderStyle.Fixed3D;
			viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
			// Every instance shares the one coordinate system object from the static constructor.
			viewer.CS = (DRAROVEL_CSCoordinateSystem)_DrarovelCSUnknownCoordinateSystem2;
			((Control)viewer).Cursor = Cursors.Default;
			viewer.CursorForDrag = Cursors.Default;
			viewer.CursorForEdit = Cursors.Default;
			viewer.CursorForSelect = Cursors.Default;
			viewer.CursorForUserDefined = Cursors.Default;
			viewer.CursorForZoom = Cursors.Default;
			viewer.CursorForZoomEx = Cursors.Default;
			viewer.Device = (DRAROVEL_Device)1;
			((Control)viewer).Dock = DockStyle.Fill;
			viewer.FullPaint = true;
			((Control)viewer).Location = new Point(0, 0);

			viewer.MultiUserMode = (DRAROVEL_MultiUser)0;
			((Control)viewer).Name = "_Traveler";
			viewer.PrinterModeForceBitmap = false;
			viewer.PrinterTileSize = 1024;
			viewer.PrintFooter = null;
			viewer.PrintFooterFont = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			viewer.PrintFooterFontColor = SystemColors.WindowText;
			viewer.PrintSubtitle = null;
			viewer.PrintSubtitleFont = new Font("Arial", 14f, FontStyle.Bold, GraphicsUnit.Point, 0);
			viewer.PrintSubtitleFontColor = SystemColors.WindowText;
			viewer.PrintTitle = null;
			viewer.PrintTitleFont = new Font("Arial", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
			viewer.PrintTitleFontColor = SystemColors.WindowText;
			viewer.RotationAngle = 0.0;
			viewer.ScaleAsFloat = 1.0;
			viewer.ScaleAsText = "1:1";
			viewer.SelectionColor = Color.White;
			viewer.SelectionPattern = null;

			((Control)viewer).Size = new Size(300, 200);
			((Control)viewer).TabIndex = 4;
			viewer.TemporaryScaleInternal = 0.0;
			viewer.View3D = false;
			viewer.ViewportOffset = new Point(0, 0);
			viewer.Zoom = 0.0;
			viewer.ZoomEx = 0.0;
			_Traveler = viewer;

			ToolStripContainer toolStripContainer = new ToolStripContainer();
			toolStripContainer.Location = new Point(0, 0);
			toolStripContainer.Name = "_RootToolStripContainer";
			toolStripContainer.Size = new Size(654, 472);
			toolStripContainer.TabIndex = 3;
			toolStripContainer.Text = "_RootToolStripContainer";

			// Select mode is set before the MouseDown handler is attached. Dragging is done by
			// this control's own handlers, which turn mouse Y into miles.
			_Traveler.Mode = DRAROVEL_ViewerMode.Select;
			((Control)_Traveler).MouseDown += _Traveler_MouseDown;
			// The viewer is the only child added to the control.
			Controls.Add(_Traveler);
		}

		/// <summary>
		/// Rebuilds the GUIDES layer of light grey dashed horizontal lines, one per mile step, from
		/// mile 0 up to but not including maxLength.
		/// </summary>
		private static void AddGuidelines(DRAROVEL_ViewerWnd traveler, double maxLength)
		{
			// Deletes any earlier GUIDES layer so that repeated setups do not stack duplicate
			// lines.
			if (((DRAROVEL_Viewer)traveler).Get("GUIDES") != null)
			{
				((DRAROVEL_Viewer)traveler).Delete("GUIDES");
			}
			// Spans X 0 to 48000, and the viewer's visible extent is set to the same box.
			DRAROVEL_Extent extent = DRAROVEL_Utils.GisExtent(0.0, -3000.0, 48000.0, 103000.0);
			DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
			((DRAROVEL_Layer)layer).Name = "GUIDES";
			((DRAROVEL_Layer)layer).Extent = extent;
			((DRAROVEL_Viewer)traveler).Add((DRAROVEL_LayerAbstract)(object)layer);
			((DRAROVEL_Viewer)traveler).VisibleExtent = extent;
			((DRAROVEL_Layer)layer).Move(((DRAROVEL_Viewer)traveler).Items.Count);
			// Each line stores its map-Y value in the "offset" field.
			layer.AddField("offset", (DRAROVEL_FieldType)1, 4, 3);
			decimal step;
			// The step grows with segment length. Up to 1.1 it is 0.1; up to 3 it is 0.25; up to
			// 7.5 it is 0.5; up to 10 it is 0.75; up to 15 it is 1; otherwise it is 2. A negative
			// length falls to 2 and then draws nothing.
			if (maxLength >= 0.0 && maxLength <= 1.1)
			{
				step = new decimal(1, 0, 0, isNegative: false, 1);
			}
			else if (maxLength > 1.1 && maxLength <= 3.0)
			{
				step = new decimal(25, 0, 0, isNegative: false, 2);
			}
			else if (maxLength > 3.0 && maxLength <= 7.5)
			{
				step = new decimal(5, 0, 0, isNegative: false, 1);
			}
			else if (maxLength > 7.5 && maxLength <= 10.0)
			{
				step = new decimal(75, 0, 0, isNegative: false, 2);
			}
			else if (maxLength > 10.0 && maxLength <= 15.0)
			{
				step = decimal.One;
			}
			else
			{
				step = new decimal(2);
			}
			// Every branch gives a positive step, so this test always passes.
			if (step > 0m)
			{
				// For maxLength 2.0 the step is 0.25, giving 8 lines at 0, 0.25, ..., 1.75. A
				// maxLength of 0 gives no lines.
				for (double mile = 0.0; mile < maxLength; mile = (double)step + mile)
				{
					// Converts miles from the segment bottom to map Y for this maxLength.
					double offset = mile.ToTravelerFromMiles(maxLength);
					DRAROVEL_ShapeArc line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
					((DRAROVEL_Shape)line).AddPart();
					((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMin, offset));
					((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMax, offset));
					((DRAROVEL_Shape)line).SetField("offset", (object)offset);
					((DRAROVEL_Shape)line).Params.Line.Width = -1;
					((DRAROVEL_Shape)line).Params.Line.Style = (DRAROVEL_PenStyle)2;
					((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = Color.Gray;
				}
			}
		}

		/// <summary>
		/// Rebuilds the INTS layer with two labelled grey lines. One is at the segment bottom,
		/// named after the begin point, and one is at the segment length, named after the end
		/// point. The method returns the segment row it read.
		/// </summary>
		private static FWSeg AddIntersections(DRAROVEL_ViewerWnd traveler, double maxLength, int fwSegID, Dictionary<string, IntInfo> intersectionInfoList, TravelerPosition curPos)
		{
			if (((DRAROVEL_Viewer)traveler).Get("INTS") != null)
			{
				((DRAROVEL_Viewer)traveler).Delete("INTS");
			}
			DRAROVEL_Extent extent = DRAROVEL_Utils.GisExtent(0.0, -3000.0, 48000.0, 103000.0);
			DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
			((DRAROVEL_Layer)layer).Name = "INTS";
			((DRAROVEL_Layer)layer).Extent = extent;
			((DRAROVEL_Viewer)traveler).Add((DRAROVEL_LayerAbstract)(object)layer);
			// The "Name" field holds the label of each intersection line.
			layer.AddField("Name", (DRAROVEL_FieldType)0, 255, 0);
			// This assigns a new dictionary to the local parameter, and the loop below fills only
			// that local dictionary.
			intersectionInfoList = new Dictionary<string, IntInfo>();

			// Joins the segment to the intersections at both its begin and end points on the same
			// PRNo. UNION drops rows that are exact duplicates.
			using (DataTable dataTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT FW_Intersection.*, PtID, FW_FWSegMst.ID FROM FW_Intersection \r\n" + "                 INNER JOIN FW_FWSegMst ON FW_FWSegMst.BPT=FW_Intersection.PtID AND FW_FWSegMst.PRNo=FW_Intersection.PRNo\r\n" + "                 WHERE FW_FWSegMst.ID=@FWSegID\r\n" + "                 UNION\r\n" + "                   SELECT FW_Intersection.*, PtID, FW_FWSegMst.ID FROM FW_Intersection \r\n" + "                 INNER JOIN FW_FWSegMst ON FW_FWSegMst.EPT=FW_Intersection.PtID AND FW_FWSegMst.PRNo=FW_Intersection.PRNo\r\n" + "                 WHERE FW_FWSegMst.ID=@FWSegID\r\n" + "              ORDER BY FW_FWSegMst.ID", "@FWSegID", fwSegID))
			{
				foreach (DataRow row in dataTable.Rows)
				{
					// Dictionary.Add throws if two rows share a PTID. The unboxing cast to byte
					// throws unless the PtType column comes back as a byte.
					intersectionInfoList.Add(row["PTID"].ToString(), new IntInfo(row["PTID"].ToString(), row["Name"].ToString(), (byte)row["PtType"]));
				}
			}
			int count = 0;
			double distance = 0.0;
			string pointID = string.Empty;
			// Reads the segment row itself. Bmp and Emp are parsed from their string form with the
			// current culture.
			DataRow dataRow = DAL.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM dbo.FW_FWSegMst WHERE ID=@FWSegID", "@FWSegID", fwSegID);
			FWSeg result = new FWSeg((int)dataRow["ID"], double.Parse(dataRow["Bmp"].ToString()), double.Parse(dataRow["Emp"].ToString()), dataRow["BPT"].ToString(), dataRow["EPT"].ToString(), (int)dataRow["PRNo"]);
			double offset = 0.0;
			// count is 1 on this single pass, so the bottom line below is always drawn.
			count++;
			if (count == 1)
			{
				pointID = result.Bpt;
				// distance is still 0 here, so this line sits at the bottom of the scale.
				offset = distance.ToTravelerFromMiles(maxLength);
				DRAROVEL_ShapeArc firstLine = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
				((DRAROVEL_Shape)firstLine).AddPart();
				((DRAROVEL_Shape)firstLine).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMin, offset));
				((DRAROVEL_Shape)firstLine).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMax, offset));
				((DRAROVEL_Shape)firstLine).SetField("Name", (object)intersectionInfoList[pointID].Name);
				((DRAROVEL_Shape)firstLine).Params.Line.Width = -1;
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)firstLine).Params.Line).Color = Color.FromArgb(100, 100, 100);
				((DRAROVEL_Shape)firstLine).Params.Labels.Value = intersectionInfoList[pointID].Name;
				((DRAROVEL_Shape)firstLine).Params.Labels.Allocator = true;
				((DRAROVEL_Shape)firstLine).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)4;
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)firstLine).Params.Labels).Color = Color.Black;
			}
			// pointID equals Bpt at this point, so it switches to Ept for the top line.
			pointID = ((!(pointID == result.Bpt)) ? result.Bpt : result.Ept);
			// With Bmp 1.2 and Emp 3.7, distance becomes 2.5, and the end-point line is drawn at
			// 2.5 miles converted to map Y.
			distance += result.Length;
			offset = distance.ToTravelerFromMiles(maxLength);
			DRAROVEL_ShapeArc lastLine = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)lastLine).AddPart();
			((DRAROVEL_Shape)lastLine).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMin, offset));
			((DRAROVEL_Shape)lastLine).AddPoint(DRAROVEL_Utils.GisPoint(((DRAROVEL_Layer)layer).Extent.XMax, offset));
			((DRAROVEL_Shape)lastLine).SetField("Name", (object)intersectionInfoList[pointID].Name);
			((DRAROVEL_Shape)lastLine).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)lastLine).Params.Line).Color = Color.FromArgb(100, 100, 100);
			((DRAROVEL_Shape)lastLine).Params.Labels.Value = intersectionInfoList[pointID].Name;
			((DRAROVEL_Shape)lastLine).Params.Labels.Allocator = true;
			((DRAROVEL_Shape)lastLine).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)4;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)lastLine).Params.Labels).Color = Color.Black;
			return result;
		}

		/// <summary>
		/// Rebuilds the Guardrail layer along X = 0. Gold runs cover the parts of the segment
		/// outside the selected range, and an orange run covers the selected range. The method then
		/// rebuilds the sidelines, because their labels depend on the same positions.
		/// </summary>
		private void AddGuardrail(DRAROVEL_ViewerWnd traveler, TravelerPosition curPos, double maxLength)
		{
			if (((DRAROVEL_Viewer)traveler).Get("Guardrail") != null)
			{
				((DRAROVEL_Viewer)traveler).Delete("Guardrail");
			}
			// Narrow extent, X -3000 to 3000, centred on the scale.
			DRAROVEL_Extent extent = DRAROVEL_Utils.GisExtent(-3000.0, -3000.0, 3000.0, 103000.0);
			DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
			((DRAROVEL_Layer)layer).Name = "Guardrail";
			((DRAROVEL_Layer)layer).Extent = extent;
			((DRAROVEL_Viewer)traveler).Add((DRAROVEL_LayerAbstract)(object)layer);
			layer.AddField("label", (DRAROVEL_FieldType)0, 255, 0);
			((DRAROVEL_Layer)layer).Move(((DRAROVEL_Viewer)traveler).Items.Count);
			// Hidden hit-test point at the current top. Marker size 0 keeps it from drawing, but
			// MouseDown still measures distance to it.
			_TravelerTopGrailPoint = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerTopGrailPoint).AddPart();
			((DRAROVEL_Shape)_TravelerTopGrailPoint).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentTop));
			((DRAROVEL_Shape)_TravelerTopGrailPoint).Params.Marker.Size = 0;
			_TravelerBottomGrailPoint = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerBottomGrailPoint).AddPart();
			((DRAROVEL_Shape)_TravelerBottomGrailPoint).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentBot));
			((DRAROVEL_Shape)_TravelerBottomGrailPoint).Params.Marker.Size = 0;
			// The gold run below the range is drawn only when the bottom has moved up from MapBot.
			// It starts at literal 0, which equals MapBot.
			if (curPos.CurrentBot > curPos.MapBot)
			{
				DRAROVEL_ShapeArc bottomLine = (DRAROVEL_ShapeArc)(object)((DRAROVEL_LayerVector)layer).CreateShape((DRAROVEL_ShapeType)16);
				((DRAROVEL_Shape)bottomLine).AddPart();
				((DRAROVEL_Shape)bottomLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, 0.0));
				((DRAROVEL_Shape)bottomLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentBot));
				((DRAROVEL_Shape)bottomLine).Params.Line.Width = -2;
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)bottomLine).Params.Line).Color = Color.Gold;
			}
			// Orange run covering the currently selected range.
			DRAROVEL_ShapeArc currentLine = (DRAROVEL_ShapeArc)(object)((DRAROVEL_LayerVector)layer).CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)currentLine).AddPart();
			((DRAROVEL_Shape)currentLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentBot));
			((DRAROVEL_Shape)currentLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentTop));
			((DRAROVEL_Shape)currentLine).Params.Line.Width = -3;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)currentLine).Params.Line).Color = Color.FromArgb(213, 94, 0);
			// The gold run above the range is drawn only when the top is below MapTop.
			if (curPos.CurrentTop < curPos.MapTop)
			{
				DRAROVEL_ShapeArc topLine = (DRAROVEL_ShapeArc)(object)((DRAROVEL_LayerVector)layer).CreateShape((DRAROVEL_ShapeType)16);
				((DRAROVEL_Shape)topLine).AddPart();
				((DRAROVEL_Shape)topLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentTop));
				((DRAROVEL_Shape)topLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapTop));
				((DRAROVEL_Shape)topLine).Params.Line.Width = -2;
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)topLine).Params.Line).Color = Color.Gold;
			}
			// Sidelines are rebuilt on every guardrail redraw so that their distance labels follow
			// each drag step.
			AddSidelines(traveler, curPos, maxLength);
		}

		/// <summary>
		/// Draws measurement brackets. Orange on the left, at X -6000, measures to the current
		/// bottom, and blue on the right, at X 6000, measures to the current top. The label text
		/// comes from ReferenceData's distance strings, so a Units change only needs this method to
		/// run again.
		/// </summary>
		private void AddSidelines(DRAROVEL_ViewerWnd traveler, TravelerPosition curPos, double maxLength)
		{
			if (((DRAROVEL_Viewer)traveler).Get("Sidelines") != null)
			{
				((DRAROVEL_Viewer)traveler).Delete("Sidelines");
			}
			((DRAROVEL_Viewer)traveler).Invalidate();
			DRAROVEL_Extent extent = DRAROVEL_Utils.GisExtent(-12000.0, -3000.0, 12000.0, 103000.0);
			DRAROVEL_LayerVector layer = CreateSidelineLayer("Sidelines", extent);
			((DRAROVEL_Viewer)traveler).Add((DRAROVEL_LayerAbstract)(object)layer);
			((DRAROVEL_Layer)layer).Move(((DRAROVEL_Viewer)traveler).Items.Count);
			// Left-side bracket: ticks at MapBot, MapTop and CurrentBot, then two vertical runs.
			double leftX = -6000.0;
			DRAROVEL_ShapeArc line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			Color color = Color.FromArgb(213, 94, 0);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.MapBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapBot));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.MapTop));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.CurrentBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentBot));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			// Vertical run from the segment bottom to the current bottom, labelled with the
			// distance between them.
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.MapBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.CurrentBot));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			((DRAROVEL_Shape)line).SetField("label", (object)ReferenceData.SegBotToCurBottomDistanceString);
			((DRAROVEL_Shape)line).Params.Labels.Value = ReferenceData.SegBotToCurBottomDistanceString;
			((DRAROVEL_Shape)line).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)1;
			((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)8;
			((DRAROVEL_Shape)line).Params.Labels.Allocator = false;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Color = Color.White;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Pattern = (DRAROVEL_BrushStyle)0;
			((DRAROVEL_Shape)line).Params.Labels.FontColor = color;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineStyle = (DRAROVEL_PenStyle)5;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineColor = Color.Black;
			((DRAROVEL_Shape)line).Params.Labels.AssignSizeToFont(((DRAROVEL_Shape)line).Params.Labels.Font.Size + 2f);
			((DRAROVEL_Shape)line).Params.Labels.Width = 5000;
			// Vertical run from the current bottom to the segment top, labelled with the distance
			// from the segment top to the current bottom.
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.CurrentBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(leftX, curPos.MapTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			((DRAROVEL_Shape)line).Params.Labels.Value = ReferenceData.SegTopToCurBotDistanceString;
			((DRAROVEL_Shape)line).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)1;
			((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)8;
			((DRAROVEL_Shape)line).Params.Labels.Allocator = false;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Color = Color.White;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Pattern = (DRAROVEL_BrushStyle)0;
			((DRAROVEL_Shape)line).Params.Labels.FontColor = color;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineStyle = (DRAROVEL_PenStyle)5;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineColor = Color.Black;
			((DRAROVEL_Shape)line).Params.Labels.AssignSizeToFont(((DRAROVEL_Shape)line).Params.Labels.Font.Size + 2f);
			((DRAROVEL_Shape)line).Params.Labels.Width = 5000;
			// Right-side bracket in blue: ticks at MapBot, MapTop and CurrentTop.
			double rightX = 6000.0;
			bool labelAbove = true;
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			color = Color.FromArgb(0, 114, 178);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.MapBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapBot));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.MapTop));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.CurrentTop));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.CurrentTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			// Vertical run from the segment bottom to the current top, labelled with that
			// distance.
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.MapBot));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.CurrentTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			((DRAROVEL_Shape)line).Params.Labels.Value = ReferenceData.SegBotToCurTopDistanceString;
			((DRAROVEL_Shape)line).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)1;
			((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)8;
			((DRAROVEL_Shape)line).Params.Labels.Allocator = false;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Color = Color.White;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Pattern = (DRAROVEL_BrushStyle)0;
			((DRAROVEL_Shape)line).Params.Labels.FontColor = color;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineStyle = (DRAROVEL_PenStyle)5;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineColor = Color.Black;
			((DRAROVEL_Shape)line).Params.Labels.AssignSizeToFont(((DRAROVEL_Shape)line).Params.Labels.Font.Size + 2f);
			((DRAROVEL_Shape)line).Params.Labels.Width = 5000;
			// labelAbove is true here, so this label's position is changed from 8 to 32.
			if (labelAbove)
			{
				((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)32;
			}
			// Vertical run from the segment top down to the current top, labelled with the
			// distance between them.
			line = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)line).AddPart();
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.MapTop));
			((DRAROVEL_Shape)line).AddPoint(DRAROVEL_Utils.GisPoint(rightX, curPos.CurrentTop));
			((DRAROVEL_Shape)line).Params.Line.Width = -1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Line).Color = color;
			((DRAROVEL_Shape)line).Params.Labels.Value = ReferenceData.SegTopToCurTopDistanceString;
			((DRAROVEL_Shape)line).Params.Labels.Alignment = (DRAROVEL_LabelAlignment)1;
			((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)8;
			((DRAROVEL_Shape)line).Params.Labels.Allocator = false;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Color = Color.White;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).Pattern = (DRAROVEL_BrushStyle)0;
			((DRAROVEL_Shape)line).Params.Labels.FontColor = color;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineStyle = (DRAROVEL_PenStyle)5;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)line).Params.Labels).OutlineColor = Color.Black;
			((DRAROVEL_Shape)line).Params.Labels.AssignSizeToFont(((DRAROVEL_Shape)line).Params.Labels.Font.Size + 2f);
			((DRAROVEL_Shape)line).Params.Labels.Width = 5000;
			if (labelAbove)
			{
				((DRAROVEL_Shape)line).Params.Labels.Position = (DRAROVEL_LabelPosition)32;
			}
		}

		/// <summary>
		/// Rebuilds the UNDERLN layer, which holds the green reference-point markers, the invisible
		/// hit-test underline, and later the drag markers. It has to run before either
		/// ClearAndCreate method, because those find this layer by name.
		/// </summary>
		private void AddUnderline(DRAROVEL_ViewerWnd traveler, TravelerPosition curPos)
		{
			if (((DRAROVEL_Viewer)traveler).Get(TRAV_UNDERLN_LYR) != null)
			{
				((DRAROVEL_Viewer)traveler).Delete(TRAV_UNDERLN_LYR);
			}
			((DRAROVEL_Viewer)traveler).Invalidate();
			DRAROVEL_Extent extent = DRAROVEL_Utils.GisExtent(-6000.0, -3000.0, 6000.0, 103000.0);
			DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
			((DRAROVEL_Layer)layer).Name = TRAV_UNDERLN_LYR;
			((DRAROVEL_Layer)layer).Extent = extent;
			((DRAROVEL_Viewer)traveler).Add((DRAROVEL_LayerAbstract)(object)layer);
			((DRAROVEL_Layer)layer).Move(((DRAROVEL_Viewer)traveler).Items.Count);
			// Marker at the segment top. UpdateReferencedIntersection decides whether it is shown.
			_TravelerTopIntPoint = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerTopIntPoint).AddPart();
			((DRAROVEL_Shape)_TravelerTopIntPoint).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapTop));
			((DRAROVEL_Shape)_TravelerTopIntPoint).Params.Marker.Size = -15;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerTopIntPoint).Params.Marker).OutlineWidth = -1;
			((DRAROVEL_Shape)_TravelerTopIntPoint).Params.Marker.Style = (DRAROVEL_MarkerStyle)3;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerTopIntPoint).Params.Marker).Color = Color.Green;
			// Marker at the segment bottom, the counterpart of the top marker.
			_TravelerBottomIntPoint = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerBottomIntPoint).AddPart();
			((DRAROVEL_Shape)_TravelerBottomIntPoint).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapBot));
			((DRAROVEL_Shape)_TravelerBottomIntPoint).Params.Marker.Size = -15;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerBottomIntPoint).Params.Marker).OutlineWidth = -1;
			((DRAROVEL_Shape)_TravelerBottomIntPoint).Params.Marker.Style = (DRAROVEL_MarkerStyle)3;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerBottomIntPoint).Params.Marker).Color = Color.Green;
			// Clearing these makes MouseDown take the branch that tests against
			// _TravelerUnderLine.
			_TravelerBottomLine = null;
			_TravelerTopLine = null;
			// Spans the whole segment. Its line width is 0, and it serves as the press target for
			// dragging.
			_TravelerUnderLine = (DRAROVEL_ShapeArc)(object)layer.CreateShape((DRAROVEL_ShapeType)16);
			((DRAROVEL_Shape)_TravelerUnderLine).AddPart();
			((DRAROVEL_Shape)_TravelerUnderLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapBot));
			((DRAROVEL_Shape)_TravelerUnderLine).AddPoint(DRAROVEL_Utils.GisPoint(0.0, curPos.MapTop));
			((DRAROVEL_Shape)_TravelerUnderLine).Params.Line.Width = 0;
		}

		/// <summary>
		/// Replaces the bottom drag marker with a new one at CurrentBot. While DraggingLine is set
		/// the top marker is replaced as well, so both ends show as one moving unit. The layer
		/// lookup yields null, and CreateShape then throws, if UNDERLN has not been created.
		/// </summary>
		private void ClearAndCreateBottomDragPoint()
		{
			if (_TravelerDragBottomPt != null)
			{
				((DRAROVEL_Shape)_TravelerDragBottomPt).Delete();
				_TravelerDragBottomPt = null;
			}
			DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)((DRAROVEL_Viewer)_Traveler).Get(TRAV_UNDERLN_LYR);
			_TravelerDragBottomPt = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerDragBottomPt).AddPart();
			((DRAROVEL_Shape)_TravelerDragBottomPt).AddPoint(DRAROVEL_Utils.GisPoint(0.0, TravelerPos.CurrentBot));
			((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker.Size = -8;
			((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker.Style = (DRAROVEL_MarkerStyle)1;
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker).Color = Color.FromArgb(213, 94, 0);
			// DraggingLine moves the whole range at once, so the opposite end also needs a fresh
			// marker.
			if (ReferenceData.DraggingLine)
			{
				if (_TravelerDragTopPt != null)
				{
					((DRAROVEL_Shape)_TravelerDragTopPt).Delete();
					_TravelerDragTopPt = null;
				}
				_TravelerDragTopPt = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
				((DRAROVEL_Shape)_TravelerDragTopPt).AddPart();
				((DRAROVEL_Shape)_TravelerDragTopPt).AddPoint(DRAROVEL_Utils.GisPoint(0.0, TravelerPos.CurrentTop));
				((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker.Size = -8;
				((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker.Style = (DRAROVEL_MarkerStyle)1;
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker).Color = Color.FromArgb(213, 94, 0);
			}
		}

		/// <summary>
		/// Mirror of ClearAndCreateBottomDragPoint: it recreates the top marker at CurrentTop and,
		/// while DraggingLine is set, the bottom marker too. Colour is applied at the end, and the
		/// bottom marker is coloured only if one exists.
		/// </summary>
		private void ClearAndCreateTopDragPoint()
		{
			if (_TravelerDragTopPt != null)
			{
				((DRAROVEL_Shape)_TravelerDragTopPt).Delete();
				_TravelerDragTopPt = null;
			}
			DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)((DRAROVEL_Viewer)_Traveler).Get(TRAV_UNDERLN_LYR);
			_TravelerDragTopPt = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
			((DRAROVEL_Shape)_TravelerDragTopPt).AddPart();
			((DRAROVEL_Shape)_TravelerDragTopPt).AddPoint(DRAROVEL_Utils.GisPoint(0.0, TravelerPos.CurrentTop));
			((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker.Size = -8;
			((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker.Style = (DRAROVEL_MarkerStyle)1;
			if (ReferenceData.DraggingLine)
			{
				if (_TravelerDragBottomPt != null)
				{
					((DRAROVEL_Shape)_TravelerDragBottomPt).Delete();
					_TravelerDragBottomPt = null;
				}
				_TravelerDragBottomPt = (DRAROVEL_ShapePoint)(object)layer.CreateShape((DRAROVEL_ShapeType)4);
				((DRAROVEL_Shape)_TravelerDragBottomPt).AddPart();
				((DRAROVEL_Shape)_TravelerDragBottomPt).AddPoint(DRAROVEL_Utils.GisPoint(0.0, TravelerPos.CurrentBot));
				((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker.Size = -8;
				((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker.Style = (DRAROVEL_MarkerStyle)1;
			}
			if (_TravelerDragBottomPt != null)
			{
				((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerDragBottomPt).Params.Marker).Color = Color.FromArgb(213, 94, 0);
			}
			((DRAROVEL_ParamsFeature)((DRAROVEL_Shape)_TravelerDragTopPt).Params.Marker).Color = Color.FromArgb(213, 94, 0);
		}

		/// <summary>
		/// Builds an empty vector layer with a "label" field and default label settings.
		/// AddSidelines then overrides most of these settings shape by shape.
		/// </summary>
		private DRAROVEL_LayerVector CreateSidelineLayer(string sidelines, DRAROVEL_Extent extent)
		{
			DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
			((DRAROVEL_Layer)layer).Name = sidelines;
			((DRAROVEL_Layer)layer).Extent = extent;
			layer.AddField("label", (DRAROVEL_FieldType)0, 255, 0);
			layer.Params.Labels.Field = "label";
			layer.Params.Labels.Alignment = (DRAROVEL_LabelAlignment)1;
			layer.Params.Labels.Position = (DRAROVEL_LabelPosition)8;
			layer.Params.Labels.Allocator = false;
			((DRAROVEL_ParamsFeature)layer.Params.Labels).Color = Color.White;
			((DRAROVEL_ParamsFeature)layer.Params.Labels).Pattern = (DRAROVEL_BrushStyle)0;
			layer.Params.Labels.FontColor = Color.FromArgb(213, 94, 0);
			((DRAROVEL_ParamsFeature)layer.Params.Labels).OutlineStyle = (DRAROVEL_PenStyle)5;
			layer.Params.Labels.Width = 5000;
			layer.Params.Labels.Visible = true;
			return layer;
		}

		/// <summary>
		/// Rebuilds the whole view for the current ReferenceData between Lock and Unlock. Order
		/// matters: the mile points are set before the guardrail is drawn, and the underline must
		/// exist before UpdateReferencedIntersection toggles its markers.
		/// </summary>
		private void SetupTraveler()
		{
			((DRAROVEL_Viewer)_Traveler).Lock();
			AddGuidelines(_Traveler, ReferenceData.MaxLength);
			_IntersectionInfoList = new Dictionary<string, IntInfo>();
			// The returned segment is kept in _CurrentFWSeg. The dictionary passed in stays empty
			// after this call.
			_CurrentFWSeg = AddIntersections(_Traveler, ReferenceData.MaxLength, ReferenceData.FWSegID, _IntersectionInfoList, TravelerPos);
			if (_FormMode == FormMode.EditExisting)
			{
				double maxLength = ReferenceData.MaxLength;
				double referenceDistance = ReferenceData.ReferenceDistance;
				// Referenced from the end point: the top sits at the reference distance and the
				// bottom sits maxLength below it. With length 2 and reference 5, the range is 3 to
				// 5.
				if (ReferenceData.CurrentPointID == ReferenceData.EndPointID)
				{
					ReferenceData.CurrentTopMP = referenceDistance;
					ReferenceData.CurrentBottomMP = ReferenceData.CurrentTopMP - maxLength;
				}
				else if (ReferenceData.CurrentPointID == ReferenceData.BegPointID)
				{
					// Referenced from the begin point: the bottom is MaxLength minus the reference
					// distance, and the top is maxLength above that. With MaxLength 2 and
					// reference 0.5, the range is 1.5 to 3.5.
					ReferenceData.CurrentBottomMP = ReferenceData.MaxLength - referenceDistance;
					ReferenceData.CurrentTopMP = ReferenceData.CurrentBottomMP + maxLength;
				}
			}
			else
			{
				// Outside EditExisting the range is the whole segment.
				ReferenceData.CurrentBottomMP = ReferenceData.SegmentBottomMP;
				ReferenceData.CurrentTopMP = ReferenceData.SegmentTopMP;
			}
			// Draws from TravelerPos, which the ReferenceData setter has just reset to the full
			// span.
			AddGuardrail(_Traveler, TravelerPos, ReferenceData.MaxLength);
			AddUnderline(_Traveler, TravelerPos);
			// Needs the green markers created by AddUnderline on the line above.
			UpdateReferencedIntersection();
			((DRAROVEL_Viewer)_Traveler).Unlock();
			((DRAROVEL_Viewer)_Traveler).FullExtent();
			((Control)_Traveler).Visible = true;
			((DRAROVEL_Viewer)_Traveler).Update();
		}

		/// <summary>
		/// Public entry that refreshes which green end marker is visible. The caller changes
		/// CurrentPointID first.
		/// </summary>
		public void SwitchReferenceIntersection()
		{
			UpdateReferencedIntersection();
			((DRAROVEL_Viewer)_Traveler).Update();
		}

		/// <summary>
		/// relativeMP is in miles above the segment bottom. When DraggingLine is set, the top moves
		/// by the same amount. If that would pass SegmentTopMP, the top is pinned to the segment
		/// top and the bottom is recomputed from LockedLength. The method then stores the bottom
		/// mile point and redraws the bottom marker and the guardrail.
		/// </summary>
		private void UpdateBottomDragPoint(double relativeMP, TravelerPosition curPos, LineReferenceData referenceData)
		{
			if (referenceData.DraggingLine)
			{
				double newBottomMP = relativeMP + referenceData.SegmentBottomMP;
				double shift = referenceData.CurrentBottomMP - newBottomMP;
				// Example: segment 10 to 12, range 10.5 to 11.5, LockedLength 1, bottom dragged to
				// relative 1.8. The shift is 10.5 - 11.8 = -1.3, and the top would reach 12.8 >
				// 12. So the top becomes 12 and relativeMP becomes 12 - 1 - 10 = 1, which puts the
				// bottom at 11.
				if (referenceData.CurrentTopMP - shift > referenceData.SegmentTopMP)
				{
					referenceData.CurrentTopMP = referenceData.SegmentTopMP;
					relativeMP = referenceData.CurrentTopMP - referenceData.LockedLength - referenceData.SegmentBottomMP;
				}
				else
				{
					referenceData.CurrentTopMP -= shift;
				}
				// Repositions the top on the map from its new mile distance above the segment
				// bottom.
				curPos.CurrentTop = referenceData.SegBotToCurTopDistance.ToTravelerFromMiles(referenceData.MaxLength);
			}
			// The bottom mile point is set after the top, so it uses the relativeMP that the
			// pinning branch may have changed.
			referenceData.CurrentBottomMP = relativeMP + referenceData.SegmentBottomMP;
			curPos.CurrentBot = relativeMP.ToTravelerFromMiles(referenceData.MaxLength);
			ClearAndCreateBottomDragPoint();
			AddGuardrail(_Traveler, curPos, referenceData.MaxLength);
			((DRAROVEL_Viewer)_Traveler).Update();
		}

		/// <summary>
		/// Shows the bottom green marker when CurrentPointID is the begin point. Any other value,
		/// including one that matches neither point, shows the top marker.
		/// </summary>
		private void UpdateReferencedIntersection()
		{
			if (ReferenceData.CurrentPointID == ReferenceData.BegPointID)
			{
				((DRAROVEL_Shape)_TravelerBottomIntPoint).IsHidden = false;
				((DRAROVEL_Shape)_TravelerTopIntPoint).IsHidden = true;
			}
			else
			{
				((DRAROVEL_Shape)_TravelerBottomIntPoint).IsHidden = true;
				((DRAROVEL_Shape)_TravelerTopIntPoint).IsHidden = false;
			}
		}

		/// <summary>
		/// Mirror of UpdateBottomDragPoint. When DraggingLine is set the bottom follows the top by
		/// the same shift. It is pinned at SegmentBottomMP, and the top is then placed LockedLength
		/// above it.
		/// </summary>
		private void UpdateTopDragPoint(double relativeMP, TravelerPosition curPos, LineReferenceData referenceData)
		{
			if (referenceData.DraggingLine)
			{
				double newTopMP = relativeMP + referenceData.SegmentBottomMP;
				double shift = referenceData.CurrentTopMP - newTopMP;
				// Example: segment 10 to 12, range 10.5 to 11.5, LockedLength 1, top dragged to
				// relative 0.8. The shift is 11.5 - 10.8 = 0.7, and the bottom would fall to 9.8 <
				// 10. So the bottom becomes 10 and relativeMP becomes 10 + 1 - 10 = 1, which puts
				// the top at 11.
				if (referenceData.CurrentBottomMP - shift < referenceData.SegmentBottomMP)
				{
					referenceData.CurrentBottomMP = referenceData.SegmentBottomMP;
					relativeMP = referenceData.CurrentBottomMP + referenceData.LockedLength - referenceData.SegmentBottomMP;
				}
				else
				{
					referenceData.CurrentBottomMP -= shift;
				}
				curPos.CurrentBot = referenceData.SegBotToCurBotDistance.ToTravelerFromMiles(referenceData.MaxLength);
			}
			// The top mile point is stored after any pinning, so it agrees with the bottom and
			// LockedLength.
			referenceData.CurrentTopMP = relativeMP + referenceData.SegmentBottomMP;
			curPos.CurrentTop = relativeMP.ToTravelerFromMiles(referenceData.MaxLength);
			ClearAndCreateTopDragPoint();
			AddGuardrail(_Traveler, TravelerPos, ReferenceData.MaxLength);
			((DRAROVEL_Viewer)_Traveler).Update();
		}

		/// <summary>
		/// Keeps the drawing in step with outside edits. A Units change redraws only the sideline
		/// labels. A mile-point change recomputes both map positions from miles above the segment
		/// bottom, then redraws the guardrail and both drag markers.
		/// </summary>
		private void _ReferenceData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				if (e.PropertyName == "Units")
				{
					AddSidelines(_Traveler, TravelerPos, ReferenceData.MaxLength);
					((DRAROVEL_Viewer)_Traveler).Update();
				}
				if (e.PropertyName == "CurrentBottomMP" || e.PropertyName == "CurrentTopMP")
				{
					// Map positions are derived from the mile points here, because the mile points
					// are the values that were edited.
					TravelerPos.CurrentBot = (ReferenceData.CurrentBottomMP - ReferenceData.SegmentBottomMP).ToTravelerFromMiles(ReferenceData.MaxLength);
					TravelerPos.CurrentTop = (ReferenceData.CurrentTopMP - ReferenceData.SegmentBottomMP).ToTravelerFromMiles(ReferenceData.MaxLength);
					AddGuardrail(_Traveler, TravelerPos, ReferenceData.MaxLength);
					// Both markers are recreated even when no drag is in progress, so they stay
					// until the next MouseUp deletes them.
					ClearAndCreateBottomDragPoint();
					ClearAndCreateTopDragPoint();
					((DRAROVEL_Viewer)_Traveler).Update();
				}
			}
			catch (Exception ex)
			{
				// Errors are shown to the user rather than allowed to escape the event handler.
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Starts a drag with the left button only. It attaches MouseMove and MouseUp, picks the
		/// nearer end, and creates its marker at a clamped spot if none exists. It then replays a
		/// MouseMove at the marker's screen position so the drag begins from the marker.
		/// </summary>
		private void _Traveler_MouseDown(object sender, MouseEventArgs e)
		{
			if (ReferenceData == null)
			{
				return;
			}
			try
			{
				if (e.Button != MouseButtons.Left)
				{
					return;
				}
				((Control)_Traveler).MouseMove += _Traveler_MouseMove;
				((Control)_Traveler).MouseUp += _Traveler_MouseUp;
				_MouseIsDown = true;
				DRAROVEL_Point mapPoint = ((DRAROVEL_Viewer)_Traveler).ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
				IsTopTraveler = false;
				double distance;
				if (_TravelerUnderLine == null)
				{
					// Distances are scaled by the viewer's Zoom and then compared with the fixed
					// limit of 15.
					double bottomDistance = ((DRAROVEL_Viewer)_Traveler).Zoom * ((DRAROVEL_Shape)_TravelerBottomLine).Distance(mapPoint, 50.0);
					double topDistance = ((DRAROVEL_Viewer)_Traveler).Zoom * ((DRAROVEL_Shape)_TravelerTopLine).Distance(mapPoint, 50.0);
					if (topDistance < bottomDistance)
					{
						IsTopTraveler = true;
						distance = topDistance;
					}
					else
					{
						distance = bottomDistance;
					}
					if (distance > 15.0)
					{
						return;
					}
				}
				else
				{
					// A press farther than 15 from the underline is ignored. Otherwise the nearer
					// hidden guardrail point picks the end, and a tie goes to the bottom.
					distance = ((DRAROVEL_Viewer)_Traveler).Zoom * ((DRAROVEL_Shape)_TravelerUnderLine).Distance(mapPoint, 50.0);
					if (distance > 15.0)
					{
						return;
					}
					double topDistance = ((DRAROVEL_Viewer)_Traveler).Zoom * ((DRAROVEL_Shape)_TravelerTopGrailPoint).Distance(mapPoint, 50.0);
					double bottomDistance = ((DRAROVEL_Viewer)_Traveler).Zoom * ((DRAROVEL_Shape)_TravelerBottomGrailPoint).Distance(mapPoint, 50.0);
					if (topDistance < bottomDistance)
					{
						IsTopTraveler = true;
					}
				}
				// Converts the pressed map Y into miles above the segment bottom. absoluteMP adds
				// the segment's bottom mile point back.
				double relativeMP = mapPoint.Y.ToMileFromTravelers(ReferenceData.MaxLength);
				double absoluteMP = relativeMP + ReferenceData.SegmentBottomMP;
				if (IsTopTraveler)
				{
					// A top marker that already exists is used as it is, with no clamping; one
					// exists while DraggingLine is set or after a property change.
					if (_TravelerDragTopPt == null)
					{
						// The top is kept no lower than the current bottom and no higher than the
						// segment top.
						if (absoluteMP <= ReferenceData.CurrentBottomMP)
						{
							relativeMP = ReferenceData.CurrentBottomMP - ReferenceData.SegmentBottomMP;
						}
						if (absoluteMP > ReferenceData.SegmentTopMP)
						{
							relativeMP = ReferenceData.SegmentTopMP - ReferenceData.SegmentBottomMP;
						}
						UpdateTopDragPoint(relativeMP, TravelerPos, ReferenceData);
					}
					mapPoint = ((DRAROVEL_Shape)_TravelerDragTopPt).GetPoint(0, 0);
				}
				else
				{
					// The bottom is kept no lower than relative 0 and no higher than the current
					// top.
					if (_TravelerDragBottomPt == null)
					{
						if (relativeMP <= 0.0)
						{
							relativeMP = 0.0;
						}
						if (absoluteMP >= ReferenceData.CurrentTopMP)
						{
							relativeMP = ReferenceData.CurrentTopMP - ReferenceData.SegmentBottomMP;
						}
						UpdateBottomDragPoint(relativeMP, TravelerPos, ReferenceData);
					}
					mapPoint = ((DRAROVEL_Shape)_TravelerDragBottomPt).GetPoint(0, 0);
				}
				// Replays the move at the marker's screen position so the first drag step starts
				// from the marker, not from the raw click.
				Point screenPoint = ((DRAROVEL_Viewer)_Traveler).MapToScreen(mapPoint);
				MouseEventArgs moveArgs = new MouseEventArgs(MouseButtons.Left, 1, screenPoint.X, screenPoint.Y, 0);
				_Traveler_MouseMove(sender, moveArgs);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// While the button is down, moves the end picked in MouseDown to the pointer's Y. Moves
		/// outside the viewer's visible extent are ignored, and each step is clamped with the same
		/// limits MouseDown uses.
		/// </summary>
		private void _Traveler_MouseMove(object sender, MouseEventArgs e)
		{
			if (ReferenceData == null)
			{
				return;
			}
			double relativeMP = 0.0;
			if (!_MouseIsDown)
			{
				return;
			}
			DRAROVEL_Point mapPoint;
			if (IsTopTraveler)
			{
				if (_TravelerDragTopPt == null)
				{
					return;
				}
				mapPoint = ((DRAROVEL_Viewer)_Traveler).ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
				if (!DRAROVEL_Utils.GisIsPointInsideExtent(mapPoint, ((DRAROVEL_Viewer)_Traveler).VisibleExtent))
				{
					return;
				}
				relativeMP = mapPoint.Y.ToMileFromTravelers(ReferenceData.MaxLength);
				double absoluteMP = relativeMP + ReferenceData.SegmentBottomMP;
				// Top clamp: it is not allowed below the current bottom or above the segment top,
				// so the top can meet but not cross the bottom.
				if (absoluteMP <= ReferenceData.CurrentBottomMP)
				{
					relativeMP = ReferenceData.CurrentBottomMP - ReferenceData.SegmentBottomMP;
				}
				if (absoluteMP > ReferenceData.SegmentTopMP)
				{
					relativeMP = ReferenceData.SegmentTopMP - ReferenceData.SegmentBottomMP;
				}
				UpdateTopDragPoint(relativeMP, TravelerPos, ReferenceData);
			}
			else
			{
				if (_TravelerDragBottomPt == null)
				{
					return;
				}
				mapPoint = ((DRAROVEL_Viewer)_Traveler).ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
				if (!DRAROVEL_Utils.GisIsPointInsideExtent(mapPoint, ((DRAROVEL_Viewer)_Traveler).VisibleExtent))
				{
					return;
				}
				relativeMP = mapPoint.Y.ToMileFromTravelers(ReferenceData.MaxLength);
				double absoluteMP = relativeMP + ReferenceData.SegmentBottomMP;
				// Bottom clamp: it is not allowed below the segment bottom or above the current
				// top. absoluteMP is taken before the first clamp, so only a pointer above the top
				// triggers the second.
				if (relativeMP <= 0.0)
				{
					relativeMP = 0.0;
				}
				if (absoluteMP >= ReferenceData.CurrentTopMP)
				{
					relativeMP = ReferenceData.CurrentTopMP - ReferenceData.SegmentBottomMP;
				}
				UpdateBottomDragPoint(relativeMP, TravelerPos, ReferenceData);
			}
		}

		/// <summary>
		/// Ends the drag. The handlers are detached first so they are removed even when
		/// ReferenceData is null. The end is then placed at the release point, and both drag
		/// markers are deleted.
		/// </summary>
		private void _Traveler_MouseUp(object sender, MouseEventArgs e)
		{
			((Control)_Traveler).MouseMove -= _Traveler_MouseMove;
			((Control)_Traveler).MouseUp -= _Traveler_MouseUp;
			if (ReferenceData == null)
			{
				return;
			}
			_MouseIsDown = false;
			double relativeMP = 0.0;
			if (IsTopTraveler)
			{
				if (_TravelerDragTopPt == null)
				{
					return;
				}
				relativeMP = ((DRAROVEL_Viewer)_Traveler).ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y)).Y.ToMileFromTravelers(ReferenceData.MaxLength);
				double absoluteMP = relativeMP + ReferenceData.SegmentBottomMP;
				if (absoluteMP <= ReferenceData.CurrentBottomMP)
				{
					// On release the top is kept 0.001 above the bottom, so the two ends never
					// coincide. With SegmentBottomMP 10 and bottom 10.5, this gives relative 0.501
					// and a top of 10.501.
					relativeMP = ReferenceData.CurrentBottomMP - ReferenceData.SegmentBottomMP + 0.001;
				}
				if (absoluteMP > ReferenceData.SegmentTopMP)
				{
					relativeMP = ReferenceData.SegmentTopMP - ReferenceData.SegmentBottomMP;
				}
				UpdateTopDragPoint(relativeMP, TravelerPos, ReferenceData);
			}
			else
			{
				if (_TravelerDragBottomPt == null)
				{
					return;
				}
				relativeMP = ((DRAROVEL_Viewer)_Traveler).ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y)).Y.ToMileFromTravelers(ReferenceData.MaxLength);
				double absoluteMP = relativeMP + ReferenceData.SegmentBottomMP;
				// The release point is not checked against the visible extent, unlike MouseMove;
				// only these clamps limit it.
				if (relativeMP <= 0.0)
				{
					relativeMP = 0.0;
				}
				if (absoluteMP >= ReferenceData.CurrentTopMP)
				{
					// The bottom is likewise kept 0.001 below the top when released.
					relativeMP = ReferenceData.CurrentTopMP - ReferenceData.SegmentBottomMP - 0.001;
				}
				UpdateBottomDragPoint(relativeMP, TravelerPos, ReferenceData);
			}
			// Both markers are removed so that the next MouseDown creates fresh ones at clamped
			// positions.
			if (_TravelerDragTopPt != null)
			{
				((DRAROVEL_Shape)_TravelerDragTopPt).Delete();
				_TravelerDragTopPt = null;
			}
			if (_TravelerDragBottomPt != null)
			{
				((DRAROVEL_Shape)_TravelerDragBottomPt).Delete();
				_TravelerDragBottomPt = null;
			}
			((DRAROVEL_Viewer)_Traveler).Update();
		}

		/// <summary>
		/// Builds the one unknown coordinate system that every viewer in this class uses.
		/// </summary>
		static LineTravelerControl()
		{
			_DrarovelCSUnknownCoordinateSystem2 = new DRAROVEL_CSUnknownCoordinateSystem
			{
				DescriptionEx = null,
				ReversedCoordinates = false
			};
		}
	}
}
