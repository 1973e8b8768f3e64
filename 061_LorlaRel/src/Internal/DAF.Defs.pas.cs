/*
 * Defines record classes whose TmsQ overrides fill their fields from a vgy buffer in a fixed
 * order, reading or skipping some fields according to checks of deckPage against TPv values.
 * Table-style records derive from Jgq, and their jmsy sets defaults and the KWdT kind before
 * calling base.jmsy. Entity records derive from Nge and set entityType in their constructors.
 * Their TmsQ starts with mWtA, reads geometry, then calls ReadHandleData, which seeks to
 * handleStreamPosition and reads the linked handles. Each TmsQ returns false as soon as a step
 * fails; otherwise it returns the result of buffer.wtz7.
 */
namespace Internal
{
	using System;
	using System.Runtime.InteropServices;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	
	/// <summary>
	/// Plain holder of counters, ranges and an entity dictionary keyed by uint; it has no reading
	/// logic of its own.
	/// </summary>
	internal class Hga
	{
		/// <summary>
		/// layerNo starts at -1 and watchStuck at 1; every other numeric field starts at zero, and
		/// entitiesTable starts empty.
		/// </summary>
		public Hga()
		{
			watchStuck = 1;
			dataCntr = 0;
			e1 = 0;
			layerNo = -1;
			entitiesTable = new LorlaRel.RTL.TDictionary<uint, object>();
		}
		public int layerNo;
		public string aLayer;
		public uint watchStuck;
		public uint dataCntr;
		public ulong start;
		public ulong end;
		public ulong s1;
		public ulong e1;
		public LorlaRel.RTL.TDictionary<uint, object> entitiesTable;
	}
	internal class ngT : Jgq
	{
		public ngT()
		{
			readTable = new LorlaRel.RTL.TList<ulong>();
			jmsy();
		}
		/// <summary>
		/// Reads one record: the common part through yWdl, then a count-driven list of handles,
		/// keeping only the nonzero ones in readTable.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			int nConditional = 0;
			bool Result = yWdl(deckPage, buffer, null, hsize);

			if (!Result)
				return Result;

			// The count read here, plus 2 when iWdp is 48 or 56, sets how many handle reads
			// follow; for example, iWdp 48 with a count of 3 gives 5 reads.
			int nSize = buffer.YtOL();

			// The conditional count is read only when iWdp is 68 and the R14 check holds;
			// otherwise it stays 0 and its loop below does not run.
			if (iWdp == 68 && LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14))
				nConditional = buffer.htOO();

			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
				_ = buffer.LtOJ();

			KPz PairAB = buffer.ptzQ();
			// An extra handle read happens whenever YWd7 is not 1; its value is discarded.
			if (YWd7 != 1)
				_ = buffer.ptzQ();

			if (iWdp == 48 || iWdp == 56)
				nSize += 2;

			// Handles are read relative to mWd9, and entries whose BtOq is 0 are skipped, so
			// readTable can hold fewer entries than nSize.
			for (int i = 0, stop = nSize - 1 ; i <= stop; i++)
			{
				PairAB = buffer.mtze(mWd9);
				if (PairAB.BtOq != 0 )
				{
					readTable.Add(PairAB.BtOq);
				}
			}

			// These handles are read only to move past them; nothing is stored.
			for (int i = 0, stop = nConditional - 1 ; i <= stop; i++)
			{
				PairAB = buffer.mtze(mWd9);
			}

			Result = buffer.wtz7();
			return Result;
		}

		override internal void jmsy()
		{
		}
		public LorlaRel.RTL.TList<ulong> readTable	;
	}
	internal class ggP : Jgq
	{
		public ggP()
		{
			dashLengths = new LorlaRel.RTL.TList<double>();
			jmsy();
		}

		override internal void jmsy()
		{
			KWdT = jgX.LineType;
			description = "";
			dashCount = 0;
			patternLength = 0;
			spareValue = 0;
			base.jmsy();
		}
		/// <summary>
		/// Sets dashCount to the list size and patternLength to the sum of absolute dash values;
		/// for example, [0.5, -0.25, 0] gives 3 and 0.75. An empty list gives 0 and 0.
		/// </summary>
		internal void UpdatePatternLength()
		{
			double nSums = 0 ;

			dashCount = (int)dashLengths.Count ;

			for (int i = 0 , stop = dashCount - 1 ; i <= stop; i++)
				nSums += LorlaRel.RTL.__Global.Abs( dashLengths[ i ] ) ;

			patternLength = nSums ;
		}
		public string description;
		public int dashCount;
		public double patternLength;
		public LorlaRel.RTL.TList<double> dashLengths;
		public string patternText;
		private int spareValue;
	}
	internal class Bgg : Jgq
	{
		public Bgg()
		{
			jmsy();
		}
		/// <summary>
		/// Layer defaults: line type name "CONTINUOUS", color IgM(pgc.Index, 256), on, and
		/// lineWeight 31.
		/// </summary>
		override internal void jmsy()
		{
			KWdT = jgX.Layer;
			lineTypeName = "CONTINUOUS";
			color = new IgM(pgc.Index, 256);
			isOn = true;
			lineWeight = 31;
			base.jmsy();
		}
		public string lineTypeName;
		public string name;
		public IgM color;
		public bool isOn;
		public int lineWeight;
		public string plotStyleName;
		public string materialName;
		public KPz lineTypeHandle;
	}
	internal class VgE : Jgq
	{
		public VgE()
		{
			jmsy();
		}
		override internal void jmsy()
		{
			KWdT = jgX.TextStyle;
			fixedHeight = 0;
			obliqueAngle = 0;
			widthFactor = 1;
			lastHeight = 1;
			fontName = "txt";
			generationFlags = 0;
			styleFlags = 0;
			base.jmsy();
		}
		public double fixedHeight;
		public double widthFactor;
		public double obliqueAngle;
		public int generationFlags;
		public double lastHeight;
		public string fontName;
		public string bigFontName;
		public int styleFlags;
	}
	internal class Hgi : Jgq
	{
		public Hgi()
		{
			jmsy();
		}
		/// <summary>
		/// Viewport defaults. gridSpacing copies snapSpacing after snapSpacing is set to 10,10, so
		/// these assignments must keep this order.
		/// </summary>
		override internal void jmsy()
		{
			KWdT = jgX.Viewport;
			upperRight.ttOT = 1;
			upperRight.rtO9 = 1;
			snapSpacing.ttOT = 10;
			snapSpacing.rtO9 = 10;
			gridSpacing = snapSpacing;
			viewCenter.ttOT = 0.651828;
			viewCenter.rtO9 = -0.16;
			viewDirection.QtOM = 1;
			viewHeight = 5.13732;
			aspectRatio = 2.4426877;
			lensLength = 50;
			frontClip = 0;
			backClip = 0;
			snapRotation = 0;
			viewTwist = 0;
			viewMode = 0;
			snapOn = 0;
			gridOn = 0;
			snapStyle = 0;
			snapIsoPair = 0;
			fastZoom = 1;
			circleZoom = 100;
			ucsIcon = 3;
			renderMode = 7;
			base.jmsy();
		}
		public fP0 lowerLeft;
		public fP0 upperRight;
		public fP0 viewCenter;
		public fP0 snapBase;
		public fP0 snapSpacing;
		public fP0 gridSpacing;
		public fP0 viewDirection;
		public fP0 viewTarget;
		public double viewHeight;
		public double aspectRatio;
		public double lensLength;
		public double frontClip;
		public double backClip;
		public double snapRotation;
		public double viewTwist;
		public int viewMode;
		public int circleZoom;
		public int fastZoom;
		public int ucsIcon;
		public int snapOn;
		public int gridOn;
		public int snapStyle;
		public int snapIsoPair;
		public int renderMode;
	}
	internal class ogC : Jgq
	{
		/// <summary>
		/// jmsy runs before entityHandles is created, which works only because jmsy here and its
		/// callers do not touch entityHandles.
		/// </summary>
		public ogC()
		{
			jmsy();
			entityHandles = new LorlaRel.RTL.TList<ulong>();
		}
		override internal void jmsy()
		{
			KWdT = jgX.BlockRecord;
			eWdH = 0;
			blockEntity = 0;
			endBlockEntity = 0;
			base.jmsy();
		}
		internal ulong firstEntity;
		internal ulong lastEntity;
		internal ulong blockEntity;
		internal ulong endBlockEntity;
		internal LorlaRel.RTL.TList<ulong> entityHandles;
		
		public int insertUnits;
		public fP0 basePoint;
	}
	internal class tgA : Jgq
	{
		/// <summary>
		/// Reads color through Dtzs. Under the R2004 check it then positions the buffer from EWdy,
		/// reads one handle relative to mWd9 into iWdM, and skips MWdx reactor-style handles, plus
		/// one more unless YWd7 is 1.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = yWdl(deckPage, buffer, null, hsize);
			if (!Result)
				return Result;

			color = buffer.Dtzs(deckPage);

			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
			{
				// EWdy >> 3 and EWdy & 7 split EWdy into its quotient and remainder by 8 for CtOf
				// and rtOY; for example, 19 gives 2 and 3.
				buffer.CtOf(EWdy >> 3);
				buffer.rtOY((byte)(EWdy & 7));
			}

			KPz PairAB = buffer.mtze(mWd9);
			iWdM = PairAB.BtOq;

			for (int i = 0, stop = MWdx - 1 ; i <= stop; i++)
				_ = buffer.ptzQ();

			if (YWd7 != 1)
				_ = buffer.ptzQ();

			Result = buffer.wtz7();
			return Result;
		}
		internal IgM color;
	}
	internal class Ng8 : Jgq
	{
		public Ng8()
		{
			jmsy();
			viewportHandles = new LorlaRel.RTL.TList<KPz>();
		}

		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0 )
		{
			bool Result ;

			// A copy of buffer is made so that, under the R2004 check, strings can be read from it
			// separately while numbers and handles keep coming from buffer.
			vgy localBuffer = new vgy(buffer);
			try
			{
				vgy bufferForRead = buffer;
				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
					bufferForRead = localBuffer;

				// yWdl receives both buffers, so it can set up bufferForRead before any string is
				// read from it.
				Result = yWdl(deckPage, buffer, bufferForRead, hsize);
				if (!Result)
					return Result;

				// Every string in this record comes from bufferForRead; every number and handle
				// comes from buffer. Swapping the two would misread both.
				pageSetupName = bufferForRead.gtzX(deckPage, false);
				printerConfig = bufferForRead.gtzX(deckPage, false);
				plotLayoutFlags = (uint)buffer.PtOP();
				leftMargin = buffer.LtOv();
				bottomMargin = buffer.LtOv();
				rightMargin = buffer.LtOv();
				topMargin = buffer.LtOv();
				paperWidth = buffer.LtOv();
				paperHeight = buffer.LtOv();
				paperSize = bufferForRead.gtzX(deckPage, false);
				plotOrigin.ttOT = buffer.LtOv();
				plotOrigin.rtO9 = buffer.LtOv();
				paperUnits = (uint)buffer.PtOP();
				plotRotation = (uint)buffer.PtOP();
				plotType = (uint)buffer.PtOP();
				windowMin.ttOT = buffer.LtOv();
				windowMin.rtO9 = buffer.LtOv();
				windowMax.ttOT = buffer.LtOv();
				windowMax.rtO9 = buffer.LtOv();
				// plotViewName uses the ibp check rather than obH, so it is read only in the cases
				// that check selects.
				if (LorlaRel.RENNORIX.__Global.ibp(deckPage, TPv.R2004))
				{
					plotViewName = bufferForRead.gtzX(deckPage, false);
				}
				realWorldUnits = buffer.LtOv();
				drawingUnits = buffer.LtOv();
				styleSheet = bufferForRead.gtzX(deckPage, false);
				scaleType = (uint)buffer.PtOP();
				scaleFactor = buffer.LtOv();
				paperImageOrigin.ttOT = buffer.LtOv();
				paperImageOrigin.rtO9 = buffer.LtOv();
				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2000))
				{
					shadePlotMode = (uint)buffer.PtOP();
					shadePlotResolution = (uint)buffer.PtOP();
					shadePlotDpi = (uint)buffer.PtOP();
				}
				layoutName = bufferForRead.gtzX(deckPage, false);
				tabOrder = (uint)buffer.PtOP();
				layoutFlags = (uint)buffer.PtOP();
				ucsOrigin.ttOT = buffer.LtOv();
				ucsOrigin.rtO9 = buffer.LtOv();
				ucsOrigin.QtOM = buffer.LtOv();
				// The limits are read with ctzd as two coordinates each, unlike the surrounding
				// LtOv reads.
				limitsMin.ttOT = buffer.ctzd();
				limitsMin.rtO9 = buffer.ctzd();
				limitsMax.ttOT = buffer.ctzd();
				limitsMax.rtO9 = buffer.ctzd();
				insertionBase.ttOT = buffer.LtOv();
				insertionBase.rtO9 = buffer.LtOv();
				insertionBase.QtOM = buffer.LtOv();
				ucsXAxis.ttOT = buffer.LtOv();
				ucsXAxis.rtO9 = buffer.LtOv();
				ucsXAxis.QtOM = buffer.LtOv();
				ucsYAxis.ttOT = buffer.LtOv();
				ucsYAxis.rtO9 = buffer.LtOv();
				ucsYAxis.QtOM = buffer.LtOv();
				elevation = buffer.LtOv();
				orthoViewType = (uint)buffer.PtOP();
				extentsMin.ttOT = buffer.LtOv();
				extentsMin.rtO9 = buffer.LtOv();
				extentsMin.QtOM = buffer.LtOv();
				extentsMax.ttOT = buffer.LtOv();
				extentsMax.rtO9 = buffer.LtOv();
				extentsMax.QtOM = buffer.LtOv();

				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2000))
				{
					// viewportCount is set only under the R2000 check; otherwise it keeps its
					// previous value, and the handle loop below is skipped by the same check.
					viewportCount = (uint)buffer.YtOL();
				}

				// This repositions the buffer from EWdy before the handle section, the same way
				// tgA does.
				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
				{
					buffer.CtOf(EWdy >> 3);
					buffer.rtOY((byte)(EWdy & 7));
				}

				KPz PairAB = buffer.ptzQ();
				iWdM = PairAB.BtOq;

				for (int i = 0, stop = MWdx - 1 ; i <= stop; i++)
					_ = buffer.ptzQ();

				if (YWd7 != 1)
					_ = buffer.ptzQ();

				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2000))
					plotViewHandle = buffer.ptzQ();

				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
					visualStyleHandle = buffer.ptzQ();

				paperSpaceBlockHandle = buffer.ptzQ();
				lastActiveViewportHandle = buffer.ptzQ();
				baseUcsHandle = buffer.ptzQ();
				namedUcsHandle = buffer.ptzQ();

				// The viewportCount > 0 test keeps the uint subtraction viewportCount - 1 from
				// wrapping around to a huge stop value.
				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2000) && viewportCount > 0 )
				{
					for (int i = 0, stop = (int)( viewportCount - 1) ; i <= stop; i++)
						viewportHandles.Add( buffer.ptzQ()) ;
				}

				Result = buffer.wtz7();
			}
			finally
			{
				// The finally block frees the local copy on every path, including the early return
				// after a failed yWdl.
				object _localBuffer = localBuffer;
				LorlaRel.RTL.__Global.FreeObject( ref _localBuffer ) ; localBuffer = _localBuffer as vgy ;
			}

			return Result;
		}
		
		override internal void jmsy()
		{
			KWdT = jgX.Layout;
			base.jmsy();
		}

		#region internal

		internal string pageSetupName;
		internal string printerConfig;
		internal uint	plotLayoutFlags;
		internal double leftMargin;
		internal double bottomMargin;
		internal double rightMargin;
		internal double topMargin;
		internal double paperWidth;
		internal double paperHeight;
		internal string paperSize;
		internal fP0 plotOrigin;
		internal uint	paperUnits;
		internal uint  plotRotation;
		internal uint  plotType;
		internal fP0 windowMin;
		internal fP0 windowMax;
		internal string plotViewName;
		internal double realWorldUnits;
		internal double drawingUnits;
		internal string styleSheet;
		internal uint  scaleType;
		internal double scaleFactor;
		internal fP0 paperImageOrigin;
		internal uint  shadePlotMode;
		internal uint  shadePlotResolution;
		internal uint  shadePlotDpi;
		internal string layoutName;
		internal uint	tabOrder;
		internal uint	layoutFlags;
		internal fP0 ucsOrigin;
		internal fP0 limitsMin;
		internal fP0 limitsMax;
		internal fP0 insertionBase;
		internal fP0 ucsXAxis;
		internal fP0 ucsYAxis;
		internal double elevation;
		internal uint  orthoViewType;
		internal fP0 extentsMin;
		internal fP0 extentsMax;
		internal uint   viewportCount;

		internal KPz plotViewHandle;
		internal KPz visualStyleHandle;
		internal KPz paperSpaceBlockHandle;
		internal KPz lastActiveViewportHandle;
		internal KPz baseUcsHandle;
		internal KPz namedUcsHandle;
		internal LorlaRel.RTL.TList<KPz> viewportHandles;

		#endregion
	}
	internal class fgL : Jgq
	{
		internal override void jmsy()
		{
			base.jmsy();
		}
	}
	internal partial class Nge
	{
		/// <summary>
		/// Entity defaults: layer "0", line type "BYLAYER", color IgM(pgc.Index, 256), scale 1,
		/// visible, and no owner or reactors.
		/// </summary>
		public Nge()
		{
			entityType = NgN.Unknown;
			handle = 0;
			ownerHandle = 0;
			entityMode = default(jgB);
			layerName = "0";
			lineTypeName = "BYLAYER";
			lineWeight = 0;
			color = new IgM(pgc.Index, 256);
			drawOrder = 0;
			lineTypeScale = 1;
			visible = true;
			groupId = 0;
			plotStyleName = "";
			transparency = 0;
			shadowMode = 0;
			visualStyle = 0;
			nextEntity = 0;
			previousEntity = 0;
			hasOwner = false;
			xDictionaryMissing = 0;
			reactorCount = 0;
		}

		/// <summary>
		/// Always returns false; each entity class supplies its own reading by overriding this
		/// method.
		/// </summary>
		internal virtual bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
        {
            bool Result = false;
            return Result;
        }

		/// <summary>
		/// Reads the entity's handle section in a fixed order: owner, reactors, the optional
		/// dictionary handle, layer and line type, links, color book, and material, shadow and
		/// plot-style handles. It returns buffer.wtz7.
		/// </summary>
		internal bool ReadHandleData(TPv deckPage, vgy buffer  )
		{
			// Under the R2004 check, reading moves to handleStreamPosition, split into quotient
			// and remainder by 8 as in tgA.
			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
			{
				buffer.CtOf(handleStreamPosition >> 3);
				buffer.rtOY((byte)(handleStreamPosition & 7));
			}

			// The owner handle is read relative to this entity's own handle, and only when
			// hasOwner is set.
			if (hasOwner)
			{
				KPz PairAB = buffer.mtze(handle) ;
				ownerHandle = PairAB.BtOq;
			}

			// Reactor handles, and the dictionary handle when xDictionaryMissing is not 1, are
			// read only to move past them.
			for (int i = 0, stop = reactorCount - 1 ; i <= stop; i++)
				_ = buffer.ptzQ();

			if (xDictionaryMissing != 1)
				_ = buffer.ptzQ();

			if (LorlaRel.RENNORIX.__Global.ibp(deckPage, TPv.R2000))
			{
				layerHandle = buffer.mtze(handle);
				// A line type handle is present only when lineTypeFlags is 3; any other value
				// means no handle is read.
				if (lineTypeFlags == 3)
					lineTypeHandle = buffer.mtze(handle);
			}

			if (LorlaRel.RENNORIX.__Global.ibp(deckPage, TPv.R2004))
			{
				// When noLinks is set, the neighbours are taken as handle + 1 and handle - 1
				// instead of being read; for example, handle 40 gives 41 and 39.
				if (noLinks == 0)
				{
					KPz PairAB = buffer.mtze(handle);
					previousEntity = PairAB.BtOq;
					PairAB = buffer.mtze(handle);
					nextEntity = PairAB.BtOq;
				}
				else
				{
					nextEntity = handle + 1;
					previousEntity = handle - 1;
				}
			}

			// For a ColorBook color, the handle read here is stored as a uint in color.ItOD.
			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2000) && color.vtOa == pgc.ColorBook)
			{
				KPz PairAB = buffer.mtze(handle);
				color.ItOD = (uint)PairAB.BtOq;
			}

			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14))
			{
				layerHandle = buffer.mtze(handle);
				if (lineTypeFlags == 3)
					lineTypeHandle = buffer.mtze(handle);
			}

			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14))
			{
				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2004))
				{
					// Material and shadow handles are read only under both checks and only when
					// their flag is 3; plot style needs only the R14 check. None of these values
					// is kept.
					if (materialFlags == 3)
						_ = buffer.mtze(handle);

					if (shadowFlags == 3)
						_ = buffer.mtze(handle);
				}

				if (plotStyleFlags == 3)
					_ = buffer.mtze(handle);
			}

			bool Result = buffer.wtz7();
			return Result;
		}

		internal byte noLinks;
		internal byte plotStyleFlags;
		internal byte lineTypeFlags;
		internal byte materialFlags;
		internal byte shadowFlags;
		internal KPz lineTypeHandle;
		internal KPz layerHandle;
		internal ulong nextEntity;
		internal ulong previousEntity;
		internal bool hasOwner;
		internal byte xDictionaryMissing;
		internal int reactorCount;
		internal uint handleStreamPosition;
		internal short entityFlags;
		private fP0 boundsMin;
		private fP0 boundsMax;
		private object userTag;

		public NgN entityType;
		public ulong handle;
		public ulong ownerHandle;
		public jgB entityMode;
		public string layerName;
		public string lineTypeName;
		public uint lineWeight;
		public IgM color;
		public int drawOrder;
		public double lineTypeScale;
		public bool visible;
		public int groupId;
		public string plotStyleName;
		public string materialName;
		public int transparency;
		public int shadowMode;
		public int visualStyle;
		public LorlaRel.RTL.TStringList extendedData;
	}
	
	internal class ngD : Nge
	{
		public ngD()
		{
			entityType = NgN.Point;
			position.QtOM = 0;
			extrusion.ttOT = 0;
			extrusion.rtO9 = 0;
			extrusion.QtOM = 1;
			thickness = 0;
		}
		/// <summary>
		/// Reads the point as three LtOv values, then thickness and extrusion, whose reads depend
		/// on the R14 check. One more double is discarded before the handle section.
		/// </summary>
		internal override bool TmsQ( TPv deckPage , vgy buffer , uint hsize = 0 )
		{
			bool Result = mWtA( deckPage , buffer, null , hsize ) ;

			if (!Result)
				return Result;

			position.ttOT = buffer.LtOv();
			position.rtO9 = buffer.LtOv();
			position.QtOM = buffer.LtOv();
			thickness = buffer.ktzM(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			extrusion = buffer.CtzT(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			_ = buffer.LtOv();
			Result  = ReadHandleData(deckPage, buffer);
			if (!Result)
				return Result;

			// wtz7 is called again after ReadHandleData, and its result becomes the return value.
			Result = buffer.wtz7();
			return Result;

		}
		public fP0 position;
		public double thickness;
		public fP0 extrusion;
	}
	internal class Wgx : bg5
	{
		public Wgx()
		{
			entityType = NgN.Ray;
		}
		#region protected

		/// <summary>
		/// Reads position and then SWtI as three LtOv values each; Vgk inherits this unchanged.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = mWtA(deckPage, buffer, null, hsize);
			if (!Result)
				return Result;

			position.ttOT = buffer.LtOv();
			position.rtO9 = buffer.LtOv();
			position.QtOM = buffer.LtOv();
			SWtI.ttOT = buffer.LtOv();
			SWtI.rtO9 = buffer.LtOv();
			SWtI.QtOM = buffer.LtOv();
			Result = ReadHandleData(deckPage, buffer);
			if (!Result)
				return Result;

			Result = buffer.wtz7();
			return Result;

		}
		#endregion
	}
	internal class Vgk : Wgx
	{
		public Vgk()
		{
			entityType = NgN.XLine;
		}
	}
	internal class ggK : gg2
	{
		public ggK()
		{
			entityType = NgN.Arc;
			direction = 1;
		}
		#region protected

		/// <summary>
		/// Reads centre, IWtY, thickness, extrusion, and the start and end angles in that order;
		/// direction keeps its constructor value of 1.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = mWtA(deckPage, buffer, null, hsize);
			if (!Result)
				return Result;

			position.ttOT = buffer.LtOv();
			position.rtO9 = buffer.LtOv();
			position.QtOM = buffer.LtOv();
			IWtY = buffer.LtOv();
			thickness = buffer.ktzM(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			extrusion = buffer.CtzT(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			startAngle = buffer.LtOv();
			endAngle = buffer.LtOv();
			Result = ReadHandleData(deckPage, buffer);
			if (!Result)
				return Result;

			Result = buffer.wtz7();
			return Result;

		}


		#endregion

		#region internal
		public double startAngle;
		public double endAngle;
		public int direction;
		#endregion
	}
	internal class igH : bg5
	{
		public igH()
		{
			entityType = NgN.Ellipse;
			direction = 1;
		}
		#region protected

		/// <summary>
		/// Unlike the others, this reads position, SWtI and extrusion as whole values through btOU,
		/// then the ratio and the two angles.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = mWtA(deckPage, buffer, null, hsize);

			if (!Result)
				return Result;

			position = buffer.btOU();
			SWtI = buffer.btOU();
			extrusion = buffer.btOU();
			axisRatio = buffer.LtOv();
			startAngle = buffer.LtOv();
			endAngle = buffer.LtOv();
			Result = ReadHandleData(deckPage, buffer);

			if (!Result)
				return Result;

			Result = buffer.wtz7();

			return Result;
		}


		#endregion

		#region internal
		
		public double startAngle;
		public double endAngle;
		public double axisRatio;
		public int direction;
		#endregion
	}
	internal class Egb : bg5
	{
		public Egb()
		{
			entityType = NgN.Trace;
			corner3.QtOM = 0;
			corner4.QtOM = 0;
		}

		#region protected

		/// <summary>
		/// One LtOv value is shared as QtOM by all four corners. Each corner's other two
		/// coordinates come from ctzd, and extrusion is read last.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = mWtA(deckPage, buffer, null, hsize);
			if (!Result)
				return  Result;

			thickness = buffer.ktzM(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			position.QtOM = buffer.LtOv();
			position.ttOT = buffer.ctzd();
			position.rtO9 = buffer.ctzd();
			SWtI.ttOT = buffer.ctzd();
			SWtI.rtO9 = buffer.ctzd();
			SWtI.QtOM = position.QtOM;
			corner3.ttOT = buffer.ctzd();
			corner3.rtO9 = buffer.ctzd();
			corner3.QtOM = position.QtOM;
			corner4.ttOT = buffer.ctzd();
			corner4.rtO9 = buffer.ctzd();
			corner4.QtOM = position.QtOM;
			extrusion = buffer.CtzT(LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R14));
			Result = ReadHandleData(deckPage, buffer);
			if (!Result)
				return  Result;

			Result = buffer.wtz7();
			return Result;
		}

		#endregion

		#region internal
		public fP0 corner3;
		public fP0 corner4;

		#endregion
	}
	internal class Jgs : Egb
	{
		public Jgs()
		{
			entityType = NgN.Solid;
		}
		#region protected

		/// <summary>
		/// Solid reads exactly like Trace by delegating to Egb.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = base.TmsQ(deckPage, buffer, hsize);
			return Result;
		}

		#endregion
	}
	internal class XgJ : Nge
	{
		public XgJ()
		{
			entityType = NgN.LwPolyline;
			elevation = 0.0;
			thickness = 0.0;
			constWidth = 0.0;
			flags = 0;
			normal.ttOT = 0.0;
			normal.rtO9 = 0.0;
			normal.QtOM = 1.0;
			points = new LorlaRel.RTL.TList<sP3>();
		}
		/// <summary>
		/// Reads a polyline whose optional fields are controlled by bits in flags: 4 constWidth, 8
		/// elevation, 2 thickness, 1 normal, 16 bulges, 32 widths. Bit 1024 adds vertex ids under
		/// the R2007 check.
		/// </summary>
		internal override bool TmsQ(TPv deckPage, vgy buffer, uint hsize = 0)
		{
			bool Result = mWtA(deckPage, buffer, null, hsize);
			if (!Result)
				return Result;

			flags = buffer.jtO2();

			if ((flags & 4) != 0 )
				constWidth = buffer.LtOv();
			if ((flags & 8) != 0 )
				elevation = buffer.LtOv();
			if ((flags & 2) != 0 )
				thickness = buffer.LtOv();
			if ((flags & 1) != 0 )
				normal = buffer.CtzT(false);

			pointCount = buffer.YtOL();
			bulgeCount = 0;
			if ((flags & 16) != 0 )
				bulgeCount = (uint)buffer.YtOL();
			int vertexIdCount = 0;
			if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2007) && (flags & 1024) != 0 )
				vertexIdCount = buffer.YtOL();
			uint widthCount = 0;
			if ((flags & 32) != 0 )
				widthCount = (uint)buffer.YtOL();
			// Bit 0x1 is then rebuilt from bit 512, and only bits 1 and 128 are kept; for example,
			// 516 becomes 517, then 1.
			if ((flags & 512) != 0 )
				flags |= 0x1 ;
			else
				flags &= ~0x1 ;
			flags &= 129;
			if (pointCount > 0 )
			{
				// The first point always uses ctzd. Later points use ctzd under the ibp R2000
				// check; otherwise they use ltz9 with the previous point's coordinate.
				point = new sP3();
				point.StOs = buffer.ctzd();
				point.TtOH = buffer.ctzd();
				points.Add(point);
				sP3 previous = point;
				for (int i = 1 , stop = pointCount - 1 ; i <= stop; i++)
				{
					point = new sP3();
					if (LorlaRel.RENNORIX.__Global.ibp(deckPage, TPv.R2000))
					{
						point.StOs = buffer.ctzd();
						point.TtOH = buffer.ctzd();
					}
					else
					{
						point.StOs = buffer.ltz9(previous.StOs);
						point.TtOH = buffer.ltz9(previous.TtOH);
					}

					previous = point;
					points.Add(point);
				}

				if (bulgeCount > 0 )
				{
					// Bulges past the number of points are still read but dropped, so the buffer
					// stays in step.
					for (int i = 0 , stop = (int)(bulgeCount - 1) ; i <= stop; i++)
					{
						double bulge = buffer.LtOv();
						if (points.Count > i )
							points[i].GtOx = bulge;
					}
				}

				if (LorlaRel.RENNORIX.__Global.obH(deckPage, TPv.R2007))
				{
					// Vertex ids are read and discarded; vertexIdCount is nonzero only under this
					// same check.
					for (int i = 0 , stop = vertexIdCount - 1 ; i <= stop; i++)
						_ = buffer.YtOL();
				}

				// Each width entry holds a start and an end value for point i; entries beyond the
				// points are read and dropped.
				if (widthCount > 0 )
				{
					for (int i = 0 , stop = (int)(widthCount - 1) ; i <= stop; i++)
					{
						double startWidth = buffer.LtOv();
						double endWidth = buffer.LtOv();
						if (points.Count > i ) 
						{
							points[i].ttOp = startWidth;
							points[i].MtO7 = endWidth;
						}
					}
				}
			}

			// When pointCount is 0 or less, no point data is read and reading goes straight to the
			// handle section.
			Result = ReadHandleData(deckPage, buffer);
			if (!Result)
				return Result;

			Result = buffer.wtz7();
			return Result;
		}
		
		public int pointCount;
		public uint bulgeCount;
		public int flags;
		public double constWidth;
		public double elevation;
		public double thickness;
		public fP0 normal;
		public sP3 point;
		public LorlaRel.RTL.TList<sP3> points;

	}
}
