/// <summary>
/// Loads the designer's chart and toolbar pictures from PNG resources embedded in the executing
/// assembly and keeps each set in a static field. Each public property loads its set on first
/// access through a shared loader that reads numbered resources, or, for the toolbar, by cutting
/// one strip image into pieces. All properties share one cached assembly reference. A set that
/// fails to load stays null, so the next access tries again.
/// </summary>
internal class ChartImages
{
	/// <summary>
	/// Returns an array of exactly count images, or null if any single resource fails, so callers
	/// never get a partly filled array.
	/// </summary>
	private static System.Drawing.Image[] LoadImages(System.Reflection.Assembly assembly, string folderName, int count)
	{
		try
		{
			System.Drawing.Image[] images = new System.Drawing.Image[count];
			// For example, folderName "Bar64x64" with count 6 reads
			// "C1.Win.C1Chart3D.Designer.Images.Bar64x64-0.png" through "-5.png".
			var prefix = "C1.Win" + ".C1Chart3D" + ".Designer.Images." + folderName + "-";
			for (int i = 0; i < count; i++)
			{
				System.IO.Stream input = assembly.GetManifestResourceStream(prefix + i.ToString() + ".png");
				using (System.Drawing.Bitmap source = new System.Drawing.Bitmap(input))
				{
					// Copying into a new Bitmap lets the returned image outlive the disposed
					// source and the closed stream, which GDI+ would otherwise need to keep open.
					images[i] = new System.Drawing.Bitmap(source);
				}
				input.Close();
			}
			return images;
		}
		catch
		{
			// A missing resource gives a null stream, which makes the Bitmap constructor throw, so
			// the whole set ends up here.
			return null;
		}
	}
	private static System.Reflection.Assembly ExecutingAssembly
	{
		get
		{
			if (assembly == null)
			{
				assembly = System.Reflection.Assembly.GetExecutingAssembly();
			}
			return assembly;
		}
	}
	public static System.Drawing.Image[] ChartType32x32Images
	{
		get
		{
			if (chartType32x32Images == null)
			{
				// The folder names and counts must match the embedded resources, or the loader
				// returns null for the whole set.
				chartType32x32Images = LoadImages(ExecutingAssembly, "ChartType32x32", 3);
			}
			return chartType32x32Images;
		}
	}
	public static System.Drawing.Image[] ChartTypeImages
	{
		get
		{
			if (chartTypeImages == null)
			{
				chartTypeImages = LoadImages(ExecutingAssembly, "ChartType", 3);
			}
			return chartTypeImages;
		}
	}
	public static System.Drawing.Image[] Bar64x64Images
	{
		get
		{
			if (bar64x64Images == null)
			{
				bar64x64Images = LoadImages(ExecutingAssembly, "Bar64x64", 6);
			}
			return bar64x64Images;
		}
	}
	public static System.Drawing.Image[] Bar32x32Images
	{
		get
		{
			if (bar32x32Images == null)
			{
				bar32x32Images = LoadImages(ExecutingAssembly, "Bar32x32", 6);
			}
			return bar32x32Images;
		}
	}
	public static System.Drawing.Image[] Scatter32x32Images
	{
		get
		{
			if (scatter32x32Images == null)
			{
				scatter32x32Images = LoadImages(ExecutingAssembly, "Scatter32x32", 4);
			}
			return scatter32x32Images;
		}
	}
	public static System.Drawing.Image[] Scatter64x64Images
	{
		get
		{
			if (scatter64x64Images == null)
			{
				scatter64x64Images = LoadImages(ExecutingAssembly, "Scatter64x64", 4);
			}
			return scatter64x64Images;
		}
	}
	public static System.Drawing.Image[] Surface32x32Images
	{
		get
		{
			if (surface32x32Images == null)
			{
				surface32x32Images = LoadImages(ExecutingAssembly, "Surface32x32", 9);
			}
			return surface32x32Images;
		}
	}
	public static System.Drawing.Image[] Surface64x64Images
	{
		get
		{
			if (surface64x64Images == null)
			{
				surface64x64Images = LoadImages(ExecutingAssembly, "Surface64x64", 9);
			}
			return surface64x64Images;
		}
	}
	public static System.Drawing.Image[] ToolbarImages
	{
		get
		{
			if (toolbarImages == null)
			{
				System.Windows.Forms.ImageList imgList = new System.Windows.Forms.ImageList();
				System.Drawing.Image img = null;
				// Unlike the other properties, this path has no try block, so a missing or
				// unreadable resource throws to the caller.
				System.IO.Stream input = ExecutingAssembly.GetManifestResourceStream("C1.Win" + ".C1Chart3D.Designer.Images.toolbar.png");
				img = new System.Drawing.Bitmap(new System.Drawing.Bitmap(input));
				input.Close();
				imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
				// The top-left pixel of the strip sets the colour that is treated as transparent.
				imgList.TransparentColor = ((System.Drawing.Bitmap)img).GetPixel(0, 0);
				if (img != null)
				{
					// AddStrip cuts the strip into frames of the ImageList's ImageSize, left here
					// at its 16x16 default, so a 160-pixel-wide strip yields 10 images.
					imgList.Images.AddStrip(img);
					toolbarImages = new System.Drawing.Image[imgList.Images.Count];
					for (int i = 0; i < toolbarImages.Length; i++)
					{
						toolbarImages[i] = imgList.Images[i];
					}
				}
			}
			return toolbarImages;
		}
	}
	public static System.Drawing.Image[] ToolbarButtonImages
	{
		get
		{
			if (toolbarButtonImages == null)
			{
				toolbarButtonImages = LoadImages(ExecutingAssembly, "ToolbarButton", 2);
			}
			return toolbarButtonImages;
		}
	}
	/// <summary>
	/// Cached once by ExecutingAssembly and shared by every loader call.
	/// </summary>
	private static System.Reflection.Assembly assembly;
	private static System.Drawing.Image[] chartType32x32Images;
	private static System.Drawing.Image[] chartTypeImages;
	private static System.Drawing.Image[] bar64x64Images;
	private static System.Drawing.Image[] bar32x32Images;
	private static System.Drawing.Image[] scatter32x32Images;
	private static System.Drawing.Image[] scatter64x64Images;
	private static System.Drawing.Image[] surface32x32Images;
	private static System.Drawing.Image[] surface64x64Images;
	private static System.Drawing.Image[] toolbarImages;
	private static System.Drawing.Image[] toolbarButtonImages;
	public ChartImages()
	{
	}
}
