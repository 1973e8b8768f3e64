/*
 * Serves the icon sets as image arrays read from resources embedded in the executing assembly.
 * Each property loads its set through ChartHelpers.LoadEmbeddedImages on first access and caches
 * it in a static field. A failed load leaves the field null, so the next access tries again.
 * ToolbarImages instead slices one strip image into tiles.
 */
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

internal class ChartImageResources
{
	/// <summary>
	/// Cached so the assembly is looked up once; all resource reads go through Asm.
	/// </summary>
	static System.Reflection.Assembly s_asm = null;
	static Image[] s_imgTree;
	static Image[] s_imgChartTypes;
	static Image[] s_imgLine;
	static Image[] s_imgXY;
	static Image[] s_imgBar;
	static Image[] s_imgArea;
	static Image[] s_imgStock;
	static Image[] s_imgPie;
	static Image[] s_imgPolar;
	static Image[] s_imgGantt;
	static Image[] s_imgStep;
	static Image[] s_imgCol;
	static Image[] s_imgDoughnut;
	static Image[] s_imgCyl;
	static Image[] s_imgCon;
	static Image[] s_imgPyr;
	static Image[] s_imgToolbar;
	static Image[] s_imgToolbarButton;

	static System.Reflection.Assembly Asm
	{
		get
		{
			if(s_asm == null)
				s_asm = System.Reflection.Assembly.GetExecutingAssembly();
			return s_asm;
		}
	}

	internal static Image[] TreeImages
	{
		get
		{
			if(s_imgTree == null)
				s_imgTree = ChartHelpers.LoadEmbeddedImages(Asm, "Tree", 15);
			return s_imgTree;
		}
	}

	internal static Image[] ChartTypeImages
	{
		get
		{
			if(s_imgChartTypes == null)
				s_imgChartTypes = ChartHelpers.LoadEmbeddedImages(Asm, "ChartTypes", 14);
			return s_imgChartTypes;
		}
	}

    internal static Image[] LineImages
    {
        get
        {
            if (s_imgLine == null)
                s_imgLine = ChartHelpers.LoadEmbeddedImages(Asm, "Line", 6);
            return s_imgLine;
        }
    }

	internal static Image[] XYImages
	{
		get
		{
			if(s_imgXY == null)
				s_imgXY = ChartHelpers.LoadEmbeddedImages(Asm, "XY", 7);
			return s_imgXY;
		}
	}

    internal static Image[] BarImages
    {
        get
        {
            if (s_imgBar == null)
                s_imgBar = ChartHelpers.LoadEmbeddedImages(Asm, "Bar", 6);
            return s_imgBar;
        }
    }        

	internal static Image[] AreaImages
	{
		get
		{
			if(s_imgArea == null)
				s_imgArea = ChartHelpers.LoadEmbeddedImages(Asm, "Area", 6);
			return s_imgArea;
		}
	}

	internal static Image[] StockImages
	{
		get
		{
			if(s_imgStock == null)
				s_imgStock = ChartHelpers.LoadEmbeddedImages(Asm, "Stock", 3);
			return s_imgStock;
		}
	}

	internal static Image[] PieImages
	{
		get
		{
			if(s_imgPie == null)
				s_imgPie = ChartHelpers.LoadEmbeddedImages(Asm, "Pie", 6);
			return s_imgPie;
		}
	}

	internal static Image[] PolarImages
	{
		get
		{
			if(s_imgPolar == null)
				s_imgPolar = ChartHelpers.LoadEmbeddedImages(Asm, "Polar", 6);
			return s_imgPolar;
		}
	}

	internal static Image[] GanttImages
	{
		get
		{
			if(s_imgGantt == null)
				s_imgGantt = ChartHelpers.LoadEmbeddedImages(Asm, "Gantt", 2);
			return s_imgGantt;
		}
	}

	internal static Image[] StepImages
	{
		get
		{
			if(s_imgStep == null)
				s_imgStep = ChartHelpers.LoadEmbeddedImages(Asm, "Step", 3);
			return s_imgStep;
		}
	}

	internal static Image[] ColumnImages
	{
		get
		{
			if(s_imgCol == null)
				s_imgCol = ChartHelpers.LoadEmbeddedImages(Asm, "Col", 6);
			return s_imgCol;
		}
	}

	internal static Image[] DoughnutImages
	{
		get
		{
			if(s_imgDoughnut == null)
				s_imgDoughnut = ChartHelpers.LoadEmbeddedImages(Asm, "Doughnut", 5);
			return s_imgDoughnut;
		}
	}

	internal static Image[] CylinderImages
	{
		get
		{
			if(s_imgCyl == null)
				s_imgCyl = ChartHelpers.LoadEmbeddedImages(Asm, "Cyl", 6);
			return s_imgCyl;
		}
	}

	internal static Image[] ConeImages
	{
		get
		{
			if(s_imgCon == null)
				s_imgCon = ChartHelpers.LoadEmbeddedImages(Asm, "Con", 6);
			return s_imgCon;
		}
	}

	internal static Image[] PyramidImages
	{
		get
		{
			if(s_imgPyr == null)
				s_imgPyr = ChartHelpers.LoadEmbeddedImages(Asm, "Pyr", 6);
			return s_imgPyr;
		}
	}

	internal static Image[] ToolbarImages
	{
		get
		{
			if(s_imgToolbar == null)
			{
				System.Windows.Forms.ImageList imglist = new ImageList();
				string resourceBase = null;
                resourceBase = "C1.Win" + ".C1Chart.Designer2.Images.toolbar.png";
				Stream stream = ChartImageResources.Asm.GetManifestResourceStream(resourceBase);
				// Copying into a second Bitmap detaches the image from the stream, so the stream
				// can be closed while the image remains usable.
				Image bigImage = new Bitmap(new Bitmap(stream));
				stream.Close();
				imglist.ColorDepth = ColorDepth.Depth32Bit;

				// The top-left pixel's color is treated as the strip's transparent background.
				imglist.TransparentColor = (bigImage as Bitmap).GetPixel(0,0);
				if(bigImage != null) 
				{
					// AddStrip cuts the strip into tiles of the ImageList's ImageSize, which is
					// left at its default here. The resulting images are then copied out into the
					// cached array.
					imglist.Images.AddStrip(bigImage);
					s_imgToolbar = new Image[imglist.Images.Count];

					for(int i=0; i<s_imgToolbar.Length; ++i)
					{
						s_imgToolbar[i] = imglist.Images[i];
					}
				}
			}
			return s_imgToolbar;
		}
	}

	internal static Image[] ToolbarButtonImages
	{
		get
		{
			if(s_imgToolbarButton == null)
				s_imgToolbarButton = ChartHelpers.LoadEmbeddedImages(Asm, "ToolbarButton", 2);
			return s_imgToolbarButton;
		}
	}
}
