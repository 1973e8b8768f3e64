/*
 * Reads an ASCII elevation-model file into an in-memory float grid and serves it as a one-band
 * pixel layer. setUp drives the load: it opens a buffered stream, setHdrInfo parses fixed-offset
 * header fields into extent, cell sizes, units and grid size, prepareImage walks the profiles from
 * byte 894 onward and fills grid column by column, and setProjection builds a coordinate system
 * from the datum, reference-system and zone codes. Once loaded, getLine colours grid rows into
 * 3-byte pixels through the colour ramp, while getNativeValue and getNativeLine return raw
 * elevations, with FNoDataValue marking empty cells. A separate small class registers a DGN vector
 * layer type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SkiaSharp;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
public class DRAROVEL_LayerDEM : DRAROVEL_LayerPixel
{
	public class MetaClass : DRAROVEL_LayerPixel.MetaClass
	{
		public static readonly DRAROVEL_LayerDEM.MetaClass Instance;
		protected internal MetaClass()
		{
		}
		static MetaClass()
		{
			DRAROVEL_LayerDEM.MetaClass.Instance = new DRAROVEL_LayerDEM.MetaClass();
		}
		public override Type ActualType()
		{
			return typeof(DRAROVEL_LayerDEM);
		}
		public override object @new()
		{
			return new DRAROVEL_LayerDEM();
		}
	}
	/// <summary>
	/// Cursor state shared by skipToProfile, readProfileField, readProfileHeader and prepareImage.
	/// inbuffer is the count of valid bytes in strBuffer, maxsize the bytes left in the file after
	/// that block, buf_idx the read position, first stays true until the first profile is found,
	/// rowno counts elevations still to store for the current profile and lastcol holds the
	/// previous profile's column.
	/// </summary>
	internal struct ProfileReader
	{
		public int inbuffer;
		public byte[] strBuffer;
		public bool first;
		public long maxsize;
		public bool str_empty;
		public int buf_idx;
		public string workStr;
		public int row;
		public int col;
		public int lastcol;
		public int rowno;
		public int colno;
		public double firstX;
		public double firstY;
		public double locZ;
		public double locMinZ;
		public double locMaxZ;
	}
	/// <summary>
	/// Holds the raw header block (1025 bytes from the start of the file) and the last field text
	/// cut from it.
	/// </summary>
	internal struct HeaderReader
	{
		public byte[] inbuf;
		public string workStr;
	}
	internal int demLevel;
	internal int accuracyCode;
	internal double zResolution;
	internal int profileSize;
	/// <summary>
	/// Elevations indexed as grid[row][column]; each profile fills one column from the bottom row
	/// upward.
	/// </summary>
	internal float[][] grid;
	internal float[] lineBuffer;
	internal int lastLine;
	internal int elevationUnits;
	internal int elevationUnitsEpsg;
	internal int groundUnits;
	internal int groundUnitsEpsg;
	internal int horizontalDatum;
	internal int referenceSystem;
	internal int zone;
	internal bool hasDatumCode;
	/// <summary>
	/// Parses the header block by fixed byte offsets and sets the extent, cell size, grid size and
	/// unit and datum codes. It expects fileStream to be positioned at the start of the file and
	/// must run before prepareImage, which relies on FBitWidth, FBitHeight, scaleY and Extent.
	/// </summary>
	protected internal void setHdrInfo()
	{
		DRAROVEL_LayerDEM layer = this;
		DRAROVEL_LayerDEM.HeaderReader reader = default(DRAROVEL_LayerDEM.HeaderReader);
		DRAROVEL_Extent extent = default(DRAROVEL_Extent);
		int rows;
		int columns;
		reader.inbuf = new byte[1025];
		double[][] corners = new double[4][];
		for (int k = 0; k <= 3; k++)
		{
			corners[k] = new double[2];
		}
		layer.fileStream.Read(reader.inbuf, reader.inbuf.Length);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 144, 6);
		if (LorlaRel.RTL.__Global.IsStringEmpty(reader.workStr))
		{
			this.demLevel = 0;
		}
		else
		{
			this.demLevel = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		}
		// Four corners, each an X and a Y text field of 24 bytes, occupy bytes 546 to 737.
		int offset = 546;
		for (int corner = 0; corner <= 3; corner++)
		{
			corners[corner] = new double[2];
			for (int axis = 0; axis <= 1; axis++)
			{
				DRAROVEL_LayerDEM.readHeaderField(ref reader, offset, 24);
				corners[corner][axis] = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
				offset += 24;
			}
		}
		// The extent starts at the first corner and grows to cover the rest; else-if is enough
		// because a value below the current minimum cannot also exceed the maximum.
		extent.XMin = corners[0][0];
		extent.XMax = corners[0][0];
		extent.YMax = corners[0][1];
		extent.YMin = corners[0][1];
		for (int corner = 1; corner <= 3; corner++)
		{
			if (corners[corner][0] < extent.XMin)
			{
				extent.XMin = corners[corner][0];
			}
			else if (corners[corner][0] > extent.XMax)
			{
				extent.XMax = corners[corner][0];
			}
			if (corners[corner][1] < extent.YMin)
			{
				extent.YMin = corners[corner][1];
			}
			else if (corners[corner][1] > extent.YMax)
			{
				extent.YMax = corners[corner][1];
			}
		}
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 528, 6);
		this.groundUnits = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 534, 6);
		this.elevationUnits = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		// Header Z limits are used only when the current range is empty or inverted, so a range
		// set earlier is kept.
		if (this.FMinZ >= this.FMaxZ)
		{
			DRAROVEL_LayerDEM.readHeaderField(ref reader, 738, 24);
			this.FMinZ = (float)LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
			DRAROVEL_LayerDEM.readHeaderField(ref reader, 762, 24);
			this.FMaxZ = (float)LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		}
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 810, 6);
		this.accuracyCode = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 816, 12);
		this.scaleX = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 828, 12);
		// scaleY is stored negative; the later code divides by -scaleY to get a positive cell
		// height.
		this.scaleY = -LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 840, 12);
		this.zResolution = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 852, 6);
		rows = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		// Row count comes from the Y extent rather than the header row field. Example: YMax 4000,
		// YMin 1000, scaleY -30 gives floor(133.3)=133 and ceil(33.3)=34, so FBitHeight is
		// 1+133-34 = 100.
		this.FBitHeight = 1 + LorlaRel.RTL.__Global.FloorS(extent.YMax / -this.scaleY) - LorlaRel.RTL.__Global.CeilS(extent.YMin / -this.scaleY);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 858, 6);
		columns = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		this.FBitWidth = columns;
		// Average bytes per profile: with a file of 1,024,894 bytes and 1000 columns this gives
		// 1024.
		this.profileSize = (int)((LorlaRel.RTL.TStreamExtender.Size(layer.fileStream) - 894L) / this.FBitWidth);
		layer.Extent = extent;
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 156, 6);
		this.referenceSystem = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		DRAROVEL_LayerDEM.readHeaderField(ref reader, 162, 6);
		this.zone = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		// The datum field is read only when the header row and column counts are not both 1;
		// otherwise horizontalDatum keeps its previous value.
		this.hasDatumCode = (rows != 1 || columns != 1);
		if (this.hasDatumCode)
		{
			DRAROVEL_LayerDEM.readHeaderField(ref reader, 890, 2);
			if (!LorlaRel.RTL.__Global.IsStringEmpty(reader.workStr))
			{
				this.horizontalDatum = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
			}
		}
		LorlaRel.RTL.__Global.SetLengthStr(ref reader.workStr, 0);
	}
	/// <summary>
	/// Chooses a geographic system from horizontalDatum (falling back to the default code when the
	/// datum is absent or not in the switch), then builds either a UTM projected system when
	/// referenceSystem is 1 or a geographic one otherwise. groundUnitsEpsg must already be set,
	/// which setUp does just before calling this.
	/// </summary>
	protected internal void setProjection()
	{
		DRAROVEL_LayerDEM layer = this;
		int datumEpsg = 4267;
		if (this.hasDatumCode)
		{
			switch (this.horizontalDatum)
			{
			case 1:
				datumEpsg = 4267;
				break;
			case 2:
				datumEpsg = 4322;
				break;
			case 3:
				datumEpsg = 4326;
				break;
			case 4:
				datumEpsg = 4269;
				break;
			case 5:
				datumEpsg = 4135;
				break;
			case 6:
				datumEpsg = 4139;
				break;
			}
		}
		DRAROVEL_CSGeographicCoordinateSystem geographicCS = __Global.CSGeographicCoordinateSystemList().ByEPSG(datumEpsg);
		if (this.referenceSystem == 1)
		{
			DRAROVEL_CSAbstract projection = __Global.CSProjList().ByEPSG(9807);
			DRAROVEL_CSProjParameters projParams = __Global.CSProjectedCoordinateSystemList().DefaultParamsForUTM(this.zone);
			DRAROVEL_CSUnits units = __Global.CSUnitsList().ByEPSG(this.groundUnitsEpsg);
			string name;
			// The zone sign selects the N or S suffix in the generated name.
			if (this.zone >= 0)
			{
				name = LorlaRel.RTL.__Global.Format("UTM Zone %dN %s", new object[]
				{
					this.zone,
					units.WKT
				});
			}
			else
			{
				name = LorlaRel.RTL.__Global.Format("UTM Zone %dS %s", new object[]
				{
					this.zone,
					units.WKT
				});
			}
			layer.CS = __Global.CSProjectedCoordinateSystemList().Prepare(-1, name, geographicCS.EPSG, this.groundUnitsEpsg, projection.EPSG, projParams);
		}
		else
		{
			DRAROVEL_CSUnits units = __Global.CSUnitsList().ByEPSG(this.groundUnitsEpsg);
			string name = LorlaRel.RTL.__Global.Format("%s %s", new object[]
			{
				geographicCS.WKT,
				units.WKT
			});
			layer.CS = __Global.CSGeographicCoordinateSystemList().Prepare(-1, name, geographicCS.Datum.EPSG, geographicCS.PrimeMeridian.EPSG, this.groundUnitsEpsg);
		}
	}
	public DRAROVEL_LayerDEM()
	{
		this.FSubType |= 1;
		this.FIsGridImage = true;
		this.FIsNativeGridImage = true;
		this.FBandsCount = 1;
	}
	/// <summary>
	/// Declines the file when a file with the same base name and a .hdr extension exists, even if
	/// the base class accepted it.
	/// </summary>
	public override bool PreRecognize(string _path, ref string _new_path)
	{
		bool result = base.PreRecognize(_path, ref _new_path);
		if (__Global.SafeFileExists(__Global.GetPathNoExt(_path) + ".hdr"))
		{
			result = false;
		}
		return result;
	}
	public override DRAROVEL_Layer.MetaClass GetMetaClass()
	{
		return DRAROVEL_LayerDEM.MetaClass.Instance;
	}
	/// <summary>
	/// Loads header and grid eagerly, so the whole model is in memory after this returns; any
	/// failure along the way is rethrown as a file-read EGIS_Exception carrying the path.
	/// </summary>
	protected internal override void setUp()
	{
		DRAROVEL_LayerDEM layer = this;
		DRAROVEL_Extent savedExtent = __Global.GisExtent(0.0, 0.0, 0.0, 0.0);
		try
		{
			this.fileStream = layer.openBufferedFileStream(layer.Path);
			layer.setHdrInfo();
			this.realBitCount = 24;
			this.colorsNo = 0u;
			this.FAntialias = true;
			layer.Params.Pixel.GridNoValue = -32767.0;
			this.FNoDataValue = (float)layer.Params.Pixel.GridNoValue;
			// Bytes per 24-bit line rounded up to whole bytes, e.g. 1000 columns give (24000+7)/8
			// = 3000.
			this.realLineWidth = (this.FBitWidth * this.realBitCount + 7) / 8;
			this.intLineWidth = this.FBitWidth * 3;
			Array.Resize<float>(ref this.lineBuffer, this.FBitHeight);
			this.lastLine = -1;
			layer.prepareImage();
			// The extent is captured here and written back after setProjection, so Extent3D and
			// later code use the header extent.
			savedExtent = layer.Extent;
			// Header unit codes 0 to 3 map to coordinate-unit codes; any other value falls back to
			// the same code as 2. Elevation units follow the same table.
			switch (this.groundUnits)
			{
			case 0:
				this.groundUnitsEpsg = 9101;
				break;
			case 1:
				this.groundUnitsEpsg = 9002;
				break;
			case 2:
				this.groundUnitsEpsg = 9001;
				break;
			case 3:
				this.groundUnitsEpsg = 9104;
				break;
			default:
				this.groundUnitsEpsg = 9001;
				break;
			}
			switch (this.elevationUnits)
			{
			case 0:
				this.elevationUnitsEpsg = 9101;
				break;
			case 1:
				this.elevationUnitsEpsg = 9002;
				break;
			case 2:
				this.elevationUnitsEpsg = 9001;
				break;
			case 3:
				this.elevationUnitsEpsg = 9104;
				break;
			default:
				this.elevationUnitsEpsg = 9001;
				break;
			}
			layer.setProjection();
			layer.Extent = savedExtent;
			this.Extent3D = __Global.GisExtent3D(layer.Extent.XMin, layer.Extent.YMin, (double)this.FMinZ, layer.Extent.XMax, layer.Extent.YMax, (double)this.FMaxZ);
			this.redTransp[0] = 1L;
			this.greenTransp[0] = 1L;
			this.blueTransp[0] = 1L;
			base.setUp();
			if (__Global.SafeFileExists(layer.Path))
			{
				this.FAge = __Global.GisFileAge(layer.Path);
			}
			this.FFileInfo = LorlaRel.RTL.__Global.Format("USGS Digital Elevation Model ASCII Grid (DEM)\r\n%d x %d", new object[]
			{
				this.FBitWidth,
				this.FBitHeight
			});
		}
		catch (Exception)
		{
			throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), layer.Path, 0);
		}
	}
	/// <summary>
	/// Copies length bytes from start into a trimmed string, replacing each 'D' byte (68) with 'E'
	/// so exponent text in Fortran style parses as a number. start+length must stay within inbuf.
	/// </summary>
	internal static void readHeaderField(ref DRAROVEL_LayerDEM.HeaderReader reader, int start, int length)
	{
		StringBuilder field = new StringBuilder();
		try
		{
			field.Length = length;
			for (int i = 0; i <= length - 1; i++)
			{
				if (reader.inbuf[start] == 68)
				{
					field[i] = 'E';
				}
				else
				{
					field[i] = (char)reader.inbuf[start];
				}
				start++;
			}
		}
		finally
		{
			reader.workStr = LorlaRel.RTL.__Global.Trim(field.ToString());
			object obj = field;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			field = (StringBuilder)obj;
		}
	}
	/// <summary>
	/// Finds where the next profile begins in strBuffer and shortens inbuffer and maxsize by the
	/// bytes before it, without moving the buffer; prepareImage then seeks back and rereads so the
	/// profile starts at index 0. It sets inbuffer to 0 when no start is found in the block.
	/// </summary>
	internal static void skipToProfile(ref DRAROVEL_LayerDEM.ProfileReader reader)
	{
		int pos = 0;
		while (true)
		{
			// Scanning starts at index 1; a profile start is a nonzero digit byte ('1' to '9').
			pos++;
			if (pos >= reader.inbuffer)
			{
				reader.inbuffer = 0;
				return;
			}
			if (reader.strBuffer[pos] >= 49 && reader.strBuffer[pos] <= 57)
			{
				if (!reader.first)
				{
					break;
				}
				// For the first profile only, the match must look like two right-aligned 6-byte
				// fields: a digit, five spaces, then a nonzero digit at pos+6.
				if (reader.strBuffer[pos + 6] >= 49 && reader.strBuffer[pos + 6] <= 57)
				{
					int spaces = 1;
					while (spaces <= 6 && reader.strBuffer[pos + spaces] == 32)
					{
						spaces++;
					}
					if (spaces >= 6)
					{
						reader.first = false;
						break;
					}
				}
			}
		}
		// Walks to the end of the digit run, remembering the last CR or LF met. Without a line
		// break the cut backs up 6 bytes to the start of the 6-byte field ending before pos; with
		// one it lands just past the break.
		int cut = 0;
		while (reader.strBuffer[pos] != 32)
		{
			pos++;
			if (reader.strBuffer[pos] == 13 || reader.strBuffer[pos] == 10)
			{
				cut = pos;
			}
		}
		if (cut == 0)
		{
			cut = pos - 6;
		}
		else
		{
			cut++;
		}
		if (cut > 0)
		{
			reader.inbuffer -= cut;
			reader.maxsize -= (long)cut;
		}
	}
	/// <summary>
	/// Reads a fixed-width field at start into workStr and sets str_empty when every byte is a
	/// space or 'D'. A digit directly preceded by '-' pulls the start back one byte and also moves
	/// buf_idx back, so the sign is kept and the caller's cursor stays in step.
	/// </summary>
	internal static void readProfileField(ref DRAROVEL_LayerDEM.ProfileReader reader, int start, int length)
	{
		reader.str_empty = true;
		StringBuilder field = new StringBuilder();
		try
		{
			if (start > 0 && reader.strBuffer[start] >= 48 && reader.strBuffer[start] <= 57 && reader.strBuffer[start - 1] == 45)
			{
				start--;
				reader.buf_idx--;
			}
			field.Length = length;
			for (int i = 0; i <= length - 1; i++)
			{
				if (reader.strBuffer[start] == 68)
				{
					field[i] = 'E';
				}
				else
				{
					field[i] = (char)reader.strBuffer[start];
					if (reader.strBuffer[start] != 32)
					{
						reader.str_empty = false;
					}
				}
				start++;
			}
			// Working from the end, trailing non-digit characters are blanked to NUL until the
			// first digit is reached.
			for (int i = length - 1; i >= 0; i--)
			{
				if (field[i] != '\0')
				{
					if ((byte)field[i] < 48 || (byte)field[i] > 57)
					{
						field[i] = '\0';
					}
					else
					{
						break;
					}
				}
			}
		}
		finally
		{
			reader.workStr = LorlaRel.RTL.__Global.Trim(field.ToString());
			object obj = field;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			field = (StringBuilder)obj;
		}
	}
	/// <summary>
	/// Reads the profile header at fixed offsets 0 to 143 of strBuffer. It returns false, ending
	/// the load, when the column number is lower than the previous profile's; row and column are
	/// made zero-based.
	/// </summary>
	internal static bool readProfileHeader(ref DRAROVEL_LayerDEM.ProfileReader reader)
	{
		DRAROVEL_LayerDEM.readProfileField(ref reader, 0, 6);
		reader.row = LorlaRel.RTL.__Global.StrToInt(reader.workStr) - 1;
		DRAROVEL_LayerDEM.readProfileField(ref reader, 6, 6);
		reader.col = LorlaRel.RTL.__Global.StrToInt(reader.workStr) - 1;
		if (reader.col < reader.lastcol)
		{
			return false;
		}
		DRAROVEL_LayerDEM.readProfileField(ref reader, 12, 6);
		reader.rowno = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 18, 6);
		reader.colno = LorlaRel.RTL.__Global.StrToInt(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 24, 24);
		reader.firstX = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 48, 24);
		reader.firstY = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 72, 24);
		reader.locZ = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 96, 24);
		reader.locMinZ = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		DRAROVEL_LayerDEM.readProfileField(ref reader, 120, 24);
		reader.locMaxZ = LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
		return true;
	}
	/// <summary>
	/// Sizes grid to FBitHeight by FBitWidth, keeping existing rows whose width already matches,
	/// then reads one profile per column in 1024-byte blocks. Cells below a profile's first Y and
	/// above its last value are set to FNoDataValue.
	/// </summary>
	protected internal void prepareImage()
	{
		DRAROVEL_LayerDEM.ProfileReader reader = default(DRAROVEL_LayerDEM.ProfileReader);
		try
		{
			int existingRows = 0;
			if (this.grid != null)
			{
				existingRows = this.grid.Length;
			}
			if (existingRows > 0 && this.grid[0].Length != this.FBitWidth)
			{
				existingRows = 0;
			}
			Array.Resize<float[]>(ref this.grid, this.FBitHeight);
			for (int row = existingRows; row <= this.FBitHeight - 1; row++)
			{
				Array.Resize<float>(ref this.grid[row], this.FBitWidth);
			}
			Array.Resize<byte>(ref reader.strBuffer, 1024);
			this.fileStream.Seek(894L, SeekOrigin.Begin);
			reader.lastcol = 0;
			reader.maxsize = LorlaRel.RTL.TStreamExtender.Size(this.fileStream) - 894L;
			reader.first = true;
			for (int col = 0; col <= this.FBitWidth - 1; col++)
			{
				if (reader.maxsize >= 1024L)
				{
					reader.inbuffer = 1024;
				}
				else
				{
					reader.inbuffer = (int)reader.maxsize;
				}
				int readSize = reader.inbuffer;
				this.fileStream.Read(reader.strBuffer, reader.inbuffer);
				DRAROVEL_LayerDEM.skipToProfile(ref reader);
				if (reader.inbuffer == 0)
				{
					break;
				}
				if (reader.inbuffer < readSize)
				{
					this.fileStream.Seek((long)(-reader.inbuffer), SeekOrigin.Current);
					if (reader.maxsize >= 1024L)
					{
						reader.inbuffer = 1024;
					}
					else
					{
						reader.inbuffer = (int)reader.maxsize;
					}
					this.fileStream.Read(reader.strBuffer, reader.inbuffer);
				}
				reader.maxsize -= (long)reader.inbuffer;
				bool lineBreak = false;
				if (!DRAROVEL_LayerDEM.readProfileHeader(ref reader))
				{
					break;
				}
				// Rows to leave empty at the bottom of this column. Example: firstY 1300, YMin
				// 1000, scaleY -30 gives 10 no-data rows, capped at FBitHeight.
				int skippedRows = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs((reader.firstY - this.FExtent.YMin) / -this.scaleY));
				if (skippedRows > this.FBitHeight)
				{
					skippedRows = this.FBitHeight;
				}
				// Elevation values start at byte 144 after the profile header, 6 bytes each.
				reader.buf_idx = 144;
				int row = this.FBitHeight - 1;
				for (int k = 0; k < skippedRows; k++)
				{
					this.grid[row][col] = this.FNoDataValue;
					row--;
				}
				for (int k = skippedRows; k <= this.FBitHeight - 1; k++)
				{
					DRAROVEL_LayerDEM.readProfileField(ref reader, reader.buf_idx, 6);
					reader.buf_idx += 6;
					if (reader.str_empty)
					{
						break;
					}
					float value = (float)LorlaRel.RTL.__Global.DotStrToFloat(reader.workStr);
					// Once rowno reaches zero, further fields are consumed and row still moves up,
					// but nothing more is stored.
					if (reader.rowno > 0)
					{
						if (value != this.FNoDataValue)
						{
							// Stored elevation is value times zResolution plus the profile's locZ,
							// e.g. 120 at resolution 0.5 with locZ 300 gives 360; no-data values
							// are kept unscaled.
							this.grid[row][col] = (float)((double)value * this.zResolution + reader.locZ);
						}
						else
						{
							this.grid[row][col] = value;
						}
						reader.rowno--;
					}
					row--;
					// The next 6-byte field would run past the block, so a new block is read; when
					// the unread tail contains a line break, the stream seeks back over its
					// non-break bytes so they are read again.
					if (reader.buf_idx + 6 > reader.inbuffer)
					{
						if (reader.rowno <= 0)
						{
							break;
						}
						int carried = 0;
						for (int idx = 0; idx <= reader.inbuffer - reader.buf_idx - 1; idx++)
						{
							if (reader.strBuffer[reader.buf_idx + idx] != 13 && reader.strBuffer[reader.buf_idx + idx] != 10)
							{
								carried++;
							}
							else
							{
								lineBreak = true;
							}
						}
						if (lineBreak)
						{
							reader.maxsize += (long)carried;
						}
						if (reader.maxsize >= 1024L)
						{
							reader.inbuffer = 1024;
						}
						else
						{
							reader.inbuffer = (int)reader.maxsize;
						}
						reader.maxsize -= (long)reader.inbuffer;
						if (lineBreak)
						{
							this.fileStream.Seek((long)(-carried), SeekOrigin.Current);
						}
						this.fileStream.Read(reader.strBuffer, reader.inbuffer);
						reader.buf_idx = 0;
					}
				}
				// Rewinds the stream to just after the last consumed field so the next column's
				// search starts there, and restores maxsize to match.
				if (lineBreak)
				{
					this.fileStream.Seek((long)(reader.buf_idx - reader.inbuffer), SeekOrigin.Current);
					reader.maxsize = reader.maxsize + (long)reader.inbuffer - (long)reader.buf_idx;
				}
				reader.lastcol = reader.col;
				while (row >= 0)
				{
					this.grid[row][col] = this.FNoDataValue;
					row--;
				}
			}
		}
		finally
		{
			reader.strBuffer = null;
		}
	}
	/// <summary>
	/// Fills _buffer with BGR triples for row _linenr, treating _start and _bytes as byte counts (3
	/// per pixel). No-data cells get colorNoData and set makeTransparent; others go through
	/// GetColorRamp. The final pixel is written after the loop. Returns _bytes.
	/// </summary>
	protected internal override int getLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
	{
		DRAROVEL_LayerDEM layer = this;
		int result;
		try
		{
			int pixelCount = _bytes / 3;
			int line = _linenr;
			int firstPixel = _start / 3;
			int pos = 0;
			DRAROVEL_Color color;
			for (int pixel = firstPixel; pixel <= firstPixel + pixelCount - 2; pixel++)
			{
				if (this.grid[line][pixel] == this.FNoDataValue)
				{
					color = this.colorNoData;
					_buffer[_offset + pos] = color.B;
					_buffer[_offset + pos + 1] = color.G;
					_buffer[_offset + pos + 2] = color.R;
					this.makeTransparent = true;
				}
				else
				{
					color = this.GetColorRamp(this.grid[line][pixel]);
					_buffer[_offset + pos] = color.B;
					_buffer[_offset + pos + 1] = color.G;
					_buffer[_offset + pos + 2] = color.R;
				}
				pos += 3;
			}
			if (this.grid[line][firstPixel + pixelCount - 1] == this.FNoDataValue)
			{
				this.makeTransparent = true;
				color = this.colorNoData;
			}
			else
			{
				color = this.GetColorRamp(this.grid[line][firstPixel + pixelCount - 1]);
			}
			_buffer[_offset + pos] = color.B;
			_buffer[_offset + pos + 1] = color.G;
			_buffer[_offset + pos + 2] = color.R;
			result = _bytes;
		}
		catch (Exception)
		{
			throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), layer.Path, 0);
		}
		return result;
	}
	/// <summary>
	/// Writes the raw elevation into _ar[0] and returns false when it is the no-data value; the
	/// value is written either way.
	/// </summary>
	protected internal override bool getNativeValue(Point _pt, double[] _ar)
	{
		DRAROVEL_LayerDEM layer = this;
		bool result;
		try
		{
			result = true;
			_ar[0] = (double)this.grid[_pt.Y][_pt.X];
			if (_ar[0] == this.FNoDataValue)
			{
				result = false;
			}
		}
		catch (Exception)
		{
			throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), layer.Path, 0);
		}
		return result;
	}
	/// <summary>
	/// Copies _count raw values of row _linenr starting at column _startIdx; the return value is
	/// always 0.
	/// </summary>
	protected internal override int getNativeLine(float[] _buffer, int _linenr, int _startIdx, int _count)
	{
		DRAROVEL_LayerDEM layer = this;
		int result;
		try
		{
			result = 0;
			if (_linenr >= 0 && _linenr <= this.FBitHeight)
			{
				for (int i = 0; i <= _count - 1; i++)
				{
					_buffer[i] = this.grid[_linenr][i + _startIdx];
				}
			}
		}
		catch (Exception)
		{
			throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), layer.Path, 0);
		}
		return result;
	}
	/// <summary>
	/// Makes the layer dormant, then shrinks grid to zero length before the base class cleanup.
	/// </summary>
	protected internal override void doDestroy()
	{
		this.Dormant();
		int row = 0;
		int existingRows = 0;
		existingRows = 0;
		if (this.grid != null)
		{
			existingRows = this.grid.Length;
		}
		if (existingRows > 0 && this.grid[0].Length != 0)
		{
			existingRows = 0;
		}
		Array.Resize<float[]>(ref this.grid, 0);
		int lastRow = 0 - 1;
		row = existingRows;
		if (row <= lastRow)
		{
			lastRow++;
			do
			{
				Array.Resize<float>(ref this.grid[row], 0);
				row++;
			}
			while (row != lastRow);
		}
		base.doDestroy();
	}
}
/// <summary>
/// Registers the DGN vector layer type under the .dgn extension with the global layer registry.
/// </summary>
public class Unit_GisLayerDGN
{
	public static void SelfRegisterLayer()
	{
		__Global.RegisterLayer("DK-DGN", "MicroStation Native Format", DRAROVEL_LayerDGN.MetaClass.Instance, ".dgn", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 1, true);
	}
	public Unit_GisLayerDGN()
	{
	}
}
}
