namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;
	
	/// <summary>
	/// 	<para>
	/// 		DRAROVEL_ParamsPixel stores all configuration parameters for a raster images 
	/// 	proper drawing and displaying. Changing them lead to e.g. alpha-channel setting,
	/// 	images red-gray-green-blue band exchanging, setting of 
	/// 	backgrounds, drawing shadows etc. 
	/// 	</para>
	/// 	<para>
	/// 		Changing of properties describes the way in which the 
	/// 	raster image should be handled and improves in this way image adjustments.
	/// 	</para>
	/// </summary>
	public class DRAROVEL_ParamsPixel : DRAROVEL_ParamsSpecific
	{
		internal bool FShowLegend;

		internal DRAROVEL_Bitmap FLegendImage;

		internal int FPage;

		internal int FRedBand;

		internal int FGreenBand;

		internal int FBlueBand;

		internal int FAlphaBand;

		internal int FGridBand;

		internal double FGridNoValue;

		internal bool FGridShadow;

		internal double FGridShadowAngle;

		internal bool FGridSmoothColors;

		internal int FGreen;

		internal int FBlue;

		internal int FRed;

		internal int FBrightness;

		internal int FContrast;

		internal bool FInversion;

		internal bool FGrayScale;

		internal bool FHistogram;

		internal bool FContrastEnhanced;

		internal string FHistogramPath;

		internal float FMinZ;

		internal float FMaxZ;

		internal float FMinHeightThreshold;

		internal float FMaxHeightThreshold;

		internal bool FAntialias;

		internal LorlaRel.RTL.TStringList FTransparentZones;

		internal LorlaRel.RTL.TStringList FGrayMapZones;

		internal LorlaRel.RTL.TStringList FRedMapZones;

		internal LorlaRel.RTL.TStringList FGreenMapZones;

		internal LorlaRel.RTL.TStringList FBlueMapZones;

		internal LorlaRel.RTL.TStringList FFullRGBMapZones;

		internal LorlaRel.RTL.TStringList FAltitudeMapZones;

		internal DRAROVEL_ColorMap[] FColorRamp;

		internal void fset_ShowLegend(
		  bool a)
		{
			// Assigning the current value does nothing, so no change notification is raised.
			if (FShowLegend == a)
				return;
			FShowLegend = a;
			// The owning section is touched before this instance whenever parent is set. Every other
			// setter follows the same order.
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_Page(
		  int a)
		{
			if (FPage == a)
				return;
			// Negative pages are floored to 0, so -5 is stored as 0. The constructor default is 1.
			if (a < 0)
				FPage = 0;
			else
				FPage = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_RedBand(
		  int a)
		{
			// The early return compares the raw argument. Setting -3 while -1 is stored passes
			// this check, stores -1 again and still touches the section and this instance.
			if (FRedBand == a)
				return;
			// Any negative band number collapses to -1, which the property docs describe as no
			// value. For example, -7 is stored as -1.
			if (a < 0)
				FRedBand = -1;
			else
				FRedBand = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_GreenBand(
		  int a)
		{
			if (FGreenBand == a)
				return;
			if (a < 0)
				FGreenBand = -1;
			else
				FGreenBand = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_BlueBand(
		  int a)
		{
			if (FBlueBand == a)
				return;
			if (a < 0)
				FBlueBand = -1;
			else
				FBlueBand = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_AlphaBand(
		  int a)
		{
			if (FAlphaBand == a)
				return;
			if (a < 0)
				FAlphaBand = -1;
			else
				FAlphaBand = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_GridBand(
		  int a)
		{
			if (FGridBand == a)
				return;
			if (a < 0)
				FGridBand = -1;
			else
				FGridBand = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_GridNoValue(
		  double a)
		{
			if (FGridNoValue == a)
				return;
			FGridNoValue = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_GridShadow(
		  bool a)
		{
			if (FGridShadow == a)
				return;
			FGridShadow = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_GridShadowAngle(
		  double a)
		{
			if (FGridShadowAngle == a)
				return;
			FGridShadowAngle = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_GridSmoothColors(
		  bool a)
		{
			if (FGridSmoothColors == a)
				return;
			FGridSmoothColors = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_Red(
		  int a)
		{
			if (FRed == a)
				return;
			// Channel amounts are clamped to the range -100 to 100. For example, 250 is stored as
			// 100 and -130 as -100.
			if (a > 100)
				FRed = 100;
			else if (a < -100)
				FRed = -100;
			else
				FRed = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_Green(
		  int a)
		{
			if (FGreen == a)
				return;
			if (a > 100)
				FGreen = 100;
			else if (a < -100)
				FGreen = -100;
			else
				FGreen = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_Blue(
		  int a)
		{
			if (FBlue == a)
				return;
			if (a > 100)
				FBlue = 100;
			else if (a < -100)
				FBlue = -100;
			else
				FBlue = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_Brightness(
		  int a)
		{
			if (FBrightness == a)
				return;
			// Brightness is clamped the same way as the colour channels: 150 becomes 100 and -150
			// becomes -100.
			if (a > 100)
				FBrightness = 100;
			else if (a < -100)
				FBrightness = -100;
			else
				FBrightness = a;

			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_Contrast(
		  int a)
		{
			if (FContrast == a)
				return;
			// Contrast is clamped to the range -100 to 100 as well.
			if (a > 100)
				FContrast = 100;
			else if (a < -100)
				FContrast = -100;
			else
				FContrast = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_ContrastEnhanced(
		  bool a)
		{
			if (FContrastEnhanced == a)
				return;
			FContrastEnhanced = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_Inversion(
		  bool a)
		{
			if (FInversion == a)
				return;
			FInversion = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_GrayScale(
		  bool a)
		{
			if (FGrayScale == a)
				return;
			FGrayScale = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_Histogram(
		  bool a)
		{
			if (FHistogram == a)
				return;
			FHistogram = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_HistogramPath(
		  string a)
		{
			// This setter touches only this instance. The section held in parent is not touched.
			if (FHistogramPath == a)
				return;
			FHistogramPath = a;
			Touch();
		}

		internal void fset_MinHeightThreshold(
		  float a)
		{
			if (FMinHeightThreshold == a)
				return;
			FMinHeightThreshold = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_MaxHeightThreshold(
		  float a)
		{
			if (FMaxHeightThreshold == a)
				return;
			FMaxHeightThreshold = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void fset_Antialias(
		  bool a)
		{
			if (FAntialias == a)
				return;
			FAntialias = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void fset_LegendImage(
		  DRAROVEL_Bitmap a)
		{
			// Setting the same bitmap again returns early and so never frees the image being kept.
			if (FLegendImage == a)
				return;

			// The old image is released before the new reference is stored, so this instance holds
			// at most one bitmap at a time.
			object old_image = FLegendImage;
			RTL.__Global.FreeObject(ref old_image);
			FLegendImage = (DRAROVEL_Bitmap)old_image;
			FLegendImage = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

		}

		internal void fset_ColorRamp(
		  DRAROVEL_ColorMap[] a)
		{
			// There is no equality check here, so assigning the same array again still touches the
			// section and this instance.
			FColorRamp = a;
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		/// <summary>
		/// A change to the transparent zones touches only this instance, unlike the other zone
		/// lists, which touch the section as well.
		/// </summary>
		internal void doTransparentZonesChange(
		  object a)
		{
			Touch();
		}

		/// <summary>
		/// The sender argument is ignored. Any change to the list's contents is reported in the
		/// same way.
		/// </summary>
		internal void doGrayMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();

			Touch();
		}

		internal void doRedMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void doGreenMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void doBlueMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void doFullRGBMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void doAltitudeMapZonesChange(
		  object a)
		{
			if (parent != null)
			 ((DRAROVEL_ParamsSection)parent).Touch();
			Touch();
		}

		internal void assignLegendImage(
		  DRAROVEL_Bitmap a)
		{

			// Assigning the image already held returns at once. Going on would free the very
			// bitmap that is to be kept.
			if (a != FLegendImage)
			{

				// FreeObject takes a ref object, so the field goes through a local and is written
				// back with whatever FreeObject leaves in it.
				object old_image = FLegendImage;
				RTL.__Global.FreeObject(ref old_image);
				FLegendImage = (DRAROVEL_Bitmap)old_image;

				// A null argument leaves this instance with no legend image once the old one is
				// freed.
				if (a == null)
				{
					return;
				}

				// A new bitmap is created and filled from a, so the caller keeps ownership of a
				// and may free it independently.
				FLegendImage = new DRAROVEL_Bitmap();

				if (a != null)
				{
					FLegendImage.Assign(a);
				}
			}
		}

		/// inherited jdoc
		/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract" />
		protected internal override void doDestroy()
		{
			// Every zone list and the legend image are owned by this instance and are released
			// here, before the base part is destroyed.
			object obj = FFullRGBMapZones;
			RTL.__Global.FreeObject(ref obj);
			FFullRGBMapZones = (LorlaRel.RTL.TStringList)obj;
			obj = FBlueMapZones;
			RTL.__Global.FreeObject(ref obj);
			FBlueMapZones = (LorlaRel.RTL.TStringList)obj;
			obj = FGreenMapZones;
			RTL.__Global.FreeObject(ref obj);
			FGreenMapZones = (LorlaRel.RTL.TStringList)obj;
			obj = FRedMapZones;
			RTL.__Global.FreeObject(ref obj);
			FRedMapZones = (LorlaRel.RTL.TStringList)obj;
			obj = FGrayMapZones;
			RTL.__Global.FreeObject(ref obj);
			FGrayMapZones = (LorlaRel.RTL.TStringList)obj;
			obj = FTransparentZones;
			RTL.__Global.FreeObject(ref obj);
			FTransparentZones = (LorlaRel.RTL.TStringList)obj;
			obj = FAltitudeMapZones;
			RTL.__Global.FreeObject(ref obj);
			FAltitudeMapZones = (LorlaRel.RTL.TStringList)obj;

			obj = FLegendImage;
			RTL.__Global.FreeObject(ref obj);
			FLegendImage = (DRAROVEL_Bitmap)obj;

			// The base part is destroyed last, after this class has released everything it owns.
			base.doDestroy();
		}

		/// <summary>
		/// 	Create an instance of DRAROVEL_ParamsPixel 
		/// </summary>
		public DRAROVEL_ParamsPixel()
		{
		
			// Settings start neutral: no colour shifts, no contrast change and no inversion.
			FInversion = false;
			FGrayScale = false;
			FHistogram = false;
			FHistogramPath = "";
			FPage = 1;

			// Bands default to 0, not to -1. The setters use -1 for no value, so a new instance
			// never starts in that state.
			FRedBand = 0;
			FGreenBand = 0;
			FBlueBand = 0;
			FAlphaBand = 0;
			FGridBand = 0;
			// This is the grid cell value treated as no-value until another is set or loaded.
			FGridNoValue = -99999.0;
			FGridShadow = true;
			FGridSmoothColors = false;
			FGridShadowAngle = 90.0;

			FRed = 0;
			FGreen = 0;
			FBlue = 0;
			FBrightness = 0;
			FContrast = 0;
			FContrastEnhanced = false;
			// MinZ starts near the largest float and MaxZ near the most negative one, so the pair
			// begins inverted.
			FMinZ = 3.4e+38f;
			FMaxZ = -3.4e+38f;
			// The thresholds span nearly the whole float range by default, matching the -3.4e38
			// and 3.4e38 documented on the properties.
			FMinHeightThreshold = -3.4e+38f;
			FMaxHeightThreshold = 3.4e+38f;

			FLegendImage = null;
			FAntialias = true;
			// All seven zone lists are created here and live as long as this instance. The
			// properties expose them without setters.
			FTransparentZones = new LorlaRel.RTL.TStringList();
			FGrayMapZones = new LorlaRel.RTL.TStringList();
			FRedMapZones = new LorlaRel.RTL.TStringList();
			FGreenMapZones = new LorlaRel.RTL.TStringList();
			FBlueMapZones = new LorlaRel.RTL.TStringList();
			FFullRGBMapZones = new LorlaRel.RTL.TStringList();
			FAltitudeMapZones = new LorlaRel.RTL.TStringList();
			FColorRamp = null;
			// Handlers are attached only after every list exists, so a change notification can
			// always reach a fully built instance.
			FTransparentZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doTransparentZonesChange);
			FGrayMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doGrayMapZonesChange);
			FRedMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doRedMapZonesChange);
			FGreenMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doGreenMapZonesChange);
			FBlueMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doBlueMapZonesChange);
			FFullRGBMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doFullRGBMapZonesChange);
			FAltitudeMapZones.OnChange =
				new LorlaRel.RTL.TNotifyEvent(doAltitudeMapZonesChange);
		}

		/// inherited jdoc
		/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract" />
		override public void Assign(
		  LorlaRel.RTL.TPersistent _source
		)
		{
			DRAROVEL_ParamsPixel p = this;

			// A null source is replaced by a freshly built default instance, so Assign(null)
			// resets every setting here to its default instead of leaving them untouched.
			LorlaRel.RTL.TPersistent s =
				(_source == null) ? new DRAROVEL_ParamsPixel() : _source;

			try
			{
				DRAROVEL_ParamsPixel src =
					s as DRAROVEL_ParamsPixel;

				if (src != null)
				{
					// Fields are copied directly rather than through the properties. No clamping
					// is applied and no Touch is raised per field, so values arrive exactly as the
					// source holds them.
					FPage = src.FPage;
					FShowLegend = src.FShowLegend;
					FRedBand = src.FRedBand;
					FGreenBand = src.FGreenBand;
					FBlueBand = src.FBlueBand;
					FAlphaBand = src.FAlphaBand;
					FGridBand = src.FGridBand;
					FGridNoValue = src.FGridNoValue;
					FGridShadow = src.FGridShadow;
					FGridShadowAngle = src.FGridShadowAngle;
					FGridSmoothColors = src.FGridSmoothColors;
					FRed = src.FRed;
					FGreen = src.FGreen;
					FBlue = src.FBlue;
					FBrightness = src.FBrightness;
					FContrast = src.FContrast;
					FContrastEnhanced = src.FContrastEnhanced;
					FMinHeightThreshold = src.FMinHeightThreshold;
					FMaxHeightThreshold = src.FMaxHeightThreshold;
					FAntialias = src.FAntialias;
					FInversion = src.FInversion;
					FGrayScale = src.FGrayScale;
					FHistogram = src.FHistogram;
					FHistogramPath = src.FHistogramPath;
					// Only the array reference is copied, so both instances share one ColorRamp
					// array afterwards.
					FColorRamp = src.FColorRamp;
					// The legend image goes through assignLegendImage, so this instance ends up
					// owning its own bitmap copy rather than the source's object.
					p.assignLegendImage(src.LegendImage);

					// Zone lists are filled in place rather than replaced. Each instance keeps its
					// own list objects, so the OnChange handlers wired in the constructor stay
					// attached.
					FTransparentZones.Assign(src.TransparentZones);
					FGrayMapZones.Assign(src.GrayMapZones);
					FRedMapZones.Assign(src.RedMapZones);
					FGreenMapZones.Assign(src.GreenMapZones);
					FBlueMapZones.Assign(src.BlueMapZones);
					FFullRGBMapZones.Assign(src.FullRGBMapZones);
					FAltitudeMapZones.Assign(src.AltitudeMapZones);
				}

				// The base part is given s, not _source, so for a null source the inherited
				// settings are reset to defaults too.
				base.Assign(s);
			}
			finally
			{
				// Only the temporary default instance built above is freed. A source passed in by
				// the caller stays the caller's, and this runs even if a copy step throws.
				if (s != _source)
				{
					object obj = s;
					RTL.__Global.FreeObject(ref obj);
					s = (LorlaRel.RTL.TPersistent)obj;
				}
			}
		}

		/// inherited jdoc
		/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract" />
		override public void LoadFromConfig(
			DRAROVEL_ConfigAbstract _cfg
		)
		{
			DRAROVEL_ParamsPixel p = this;

			DRAROVEL_Config cfg = _cfg as DRAROVEL_Config; oCfgBkp = _cfg as DRAROVEL_Config;

			// With a version of zero or less, nothing is read and every setting keeps its current
			// value.
			if (cfg.Version > 0)
			{
				// Values are read through the properties, so the setters clamp them and touch the
				// section. For example, a stored Brightness of 150 becomes 100 and a RedBand of -4
				// becomes -1. The current value is passed as the fallback for each key.
				p.Page = cfg.ReadInteger("Pixel.Page", p.Page);
				p.ShowLegend = cfg.ReadBoolean("Pixel.ShowLegend", p.ShowLegend);

				p.RedBand = cfg.ReadInteger("Pixel.RedBand", p.RedBand);
				p.GreenBand = cfg.ReadInteger("Pixel.GreenBand", p.GreenBand);
				p.BlueBand = cfg.ReadInteger("Pixel.BlueBand", p.BlueBand);
				p.AlphaBand = cfg.ReadInteger("Pixel.AlphaBand", p.AlphaBand);

				p.GridBand = cfg.ReadInteger("Pixel.GridBand", p.GridBand);
				p.GridNoValue = cfg.ReadFloat("Pixel.GridNoValue", p.GridNoValue);
				p.GridShadow = cfg.ReadBoolean("Pixel.GridShadow", p.GridShadow);
				p.GridShadowAngle = cfg.ReadFloat("Pixel.GridShadowAngle", p.GridShadowAngle);
				p.GridSmoothColors = cfg.ReadBoolean("Pixel.GridSmoothColors", p.GridSmoothColors);

				p.Red = cfg.ReadInteger("Pixel.Red", p.Red);
				p.Green = cfg.ReadInteger("Pixel.Green", p.Green);
				p.Blue = cfg.ReadInteger("Pixel.Blue", p.Blue);
				p.Brightness = cfg.ReadInteger("Pixel.Brightness", p.Brightness);
				p.Contrast = cfg.ReadInteger("Pixel.Contrast", p.Contrast);
				p.ContrastEnhanced = cfg.ReadBoolean("Pixel.ContrastEnhanced", p.ContrastEnhanced);

				// ReadFloat gives a double, which is narrowed to float for the threshold
				// properties.
				p.MinHeightThreshold = (float)cfg.ReadFloat("Pixel.MinHeightThreshold", p.MinHeightThreshold);
				p.MaxHeightThreshold = (float)cfg.ReadFloat("Pixel.MaxHeightThreshold", p.MaxHeightThreshold);
				p.Antialias = cfg.ReadBoolean("Pixel.Antialias", p.Antialias);

				p.Inversion = cfg.ReadBoolean("Pixel.Inversion", p.Inversion);
				p.GrayScale = cfg.ReadBoolean("Pixel.GrayScale", p.GrayScale);
				p.Histogram = cfg.ReadBoolean("Pixel.Histogram", p.Histogram);
				p.HistogramPath = cfg.ReadString("Pixel.HistogramPath", p.HistogramPath);

				p.LegendImage = cfg.ReadBitmap("Pixel.LegendImage", p.LegendImage);
				p.ColorRamp = cfg.ReadColorRamp("Pixel.ColorRamp", p.ColorRamp);
				// Zones are read into the existing lists, so their OnChange handlers fire as the
				// lists are filled.
				cfg.ReadZone("Pixel.TransparentZone", p.TransparentZones);
				cfg.ReadZone("Pixel.GrayMapZone", p.GrayMapZones);
				cfg.ReadZone("Pixel.RedMapZone", p.RedMapZones);
				cfg.ReadZone("Pixel.GreenMapZone", p.GreenMapZones);
				cfg.ReadZone("Pixel.BlueMapZone", p.BlueMapZones);
				cfg.ReadZone("Pixel.FullRGBMapZone", p.FullRGBMapZones);
				cfg.ReadZone("Pixel.AltitudeMapZone", p.AltitudeMapZones);
			}
			// oCfgBkp refers to the configuration only for the duration of this call.
			oCfgBkp = null;
		}

		/// inherited jdoc
		/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract" />
		override public void SaveToConfig(
		  DRAROVEL_ConfigAbstract _cfg
		)
		{
			DRAROVEL_ParamsPixel p = this;

			// A default-built instance supplies the default value passed alongside each key. It is
			// freed in the finally block even if a write throws.
			DRAROVEL_ParamsPixel def = new DRAROVEL_ParamsPixel();
			try
			{
				DRAROVEL_Config cfg = _cfg as DRAROVEL_Config;

				// Nothing is written unless the configuration version is above zero, the same
				// guard LoadFromConfig uses.
				if (cfg.Version > 0)
				{
					cfg.WriteBoolean("Pixel.ShowLegend", p.ShowLegend, def.ShowLegend);
					cfg.WriteInteger("Pixel.Page", p.Page, def.Page);

					cfg.WriteInteger("Pixel.RedBand", p.RedBand, def.RedBand);
					cfg.WriteInteger("Pixel.GreenBand", p.GreenBand, def.GreenBand);
					cfg.WriteInteger("Pixel.BlueBand", p.BlueBand, def.BlueBand);
					cfg.WriteInteger("Pixel.AlphaBand", p.AlphaBand, def.AlphaBand);

					cfg.WriteInteger("Pixel.GridBand", p.GridBand, def.GridBand);
					cfg.WriteFloat("Pixel.GridNoValue", p.GridNoValue, def.GridNoValue);
					cfg.WriteBoolean("Pixel.GridShadow", p.GridShadow, def.GridShadow);
					cfg.WriteFloat("Pixel.GridShadowAngle", p.GridShadowAngle, def.GridShadowAngle);
					cfg.WriteBoolean("Pixel.GridSmoothColors", p.GridSmoothColors, def.GridSmoothColors);

					cfg.WriteInteger("Pixel.Red", p.Red, def.Red);
					cfg.WriteInteger("Pixel.Green", p.Green, def.Green);
					cfg.WriteInteger("Pixel.Blue", p.Blue, def.Blue);
					cfg.WriteInteger("Pixel.Brightness", p.Brightness, def.Brightness);
					cfg.WriteInteger("Pixel.Contrast", p.Contrast, def.Contrast);
					cfg.WriteBoolean("Pixel.ContrastEnhanced", p.ContrastEnhanced, def.ContrastEnhanced);

					cfg.WriteFloat("Pixel.MinHeightThreshold", p.MinHeightThreshold, def.MinHeightThreshold);
					cfg.WriteFloat("Pixel.MaxHeightThreshold", p.MaxHeightThreshold, def.MaxHeightThreshold);
					cfg.WriteBoolean("Pixel.Antialias", p.Antialias, def.Antialias);

					cfg.WriteBoolean("Pixel.Inversion", p.Inversion, def.Inversion);
					cfg.WriteBoolean("Pixel.GrayScale", p.GrayScale, def.GrayScale);
					cfg.WriteBoolean("Pixel.Histogram", p.Histogram, def.Histogram);
					cfg.WriteString("Pixel.HistogramPath", p.HistogramPath, def.HistogramPath);

					cfg.WriteColorRamp("Pixel.ColorRamp", p.ColorRamp, def.ColorRamp);
					cfg.WriteZone("Pixel.TransparentZone", p.TransparentZones, def.TransparentZones);
					cfg.WriteZone("Pixel.GrayMapZone", p.GrayMapZones, def.GrayMapZones);
					cfg.WriteZone("Pixel.RedMapZone", p.RedMapZones, def.RedMapZones);
					cfg.WriteZone("Pixel.GreenMapZone", p.GreenMapZones, def.GreenMapZones);
					cfg.WriteZone("Pixel.BlueMapZone", p.BlueMapZones, def.BlueMapZones);
					cfg.WriteZone("Pixel.FullRGBMapZone", p.FullRGBMapZones, def.FullRGBMapZones);
					cfg.WriteZone("Pixel.AltitudeMapZone", p.AltitudeMapZones, def.AltitudeMapZones);
					// The legend image is written with the same key and arguments on both of these
					// lines.
					cfg.WriteBitmap("Pixel.LegendImage", p.LegendImage, def.LegendImage);
					cfg.WriteBitmap("Pixel.LegendImage", p.LegendImage, def.LegendImage);
				}
			}
			finally
			{
				object obj = def;
				RTL.__Global.FreeObject(ref obj);
				def = (DRAROVEL_ParamsPixel)obj;
			}
		}

		/// <summary>
		/// 	If true legend in the layer will be visible. 
		/// </summary>
		public bool ShowLegend
		{
			get
			{
				return FShowLegend;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_ShowLegend(value);
			}
		}

		/// <summary>
		/// 	Legend image.
		/// </summary>
		public DRAROVEL_Bitmap LegendImage
		{
			get
			{
				return FLegendImage;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_LegendImage(value);
			}
		}

		/// <summary>
		/// 	Page (layer) of the image to be painted.
		/// 	Negative values are treated as 0. Default value is 1.
		/// </summary>
		public int Page
		{
			get
			{
				return FPage;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Page(value);
			}
		}

		/// <summary>
		/// 	Specifies the band that should be used as red channel.
		/// 	Should not be used (e.g. left defaults) unless you plan to use an actual 
		/// 	value before the actual image is loaded into the memory. Value lower then
		/// 	zero means no value.
		/// </summary>
		public int RedBand
		{
			get
			{
				return FRedBand;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_RedBand(value);
			}
		}

		/// <summary>
		/// 	Specifies the band that should be used as green channel.
		/// 	Should not be used (e.g. left defaults) unless you plan to use an actual 
		/// 	value before the actual image is loaded into the memory. Value lower then
		/// 	zero means no value.
		/// </summary>
		public int GreenBand
		{
			get
			{
				return FGreenBand;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GreenBand(value);
			}
		}

		/// <summary>
		/// 	Specifies the band that should be used as blue channel.
		/// 	Should not be used (e.g. left defaults) unless you plan to use an actual 
		/// 	value before the actual image is loaded into the memory. Value lower then
		/// 	zero means no value.
		/// </summary>
		public int BlueBand
		{
			get
			{
				return FBlueBand;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_BlueBand(value);
			}
		}

		/// <summary>
		/// 	Specifies the band which should be used as alpha channel.
		/// 	Should not be used (e.g. left defaults) unless you plan to use an actual 
		/// 	value before the actual image is loaded into the memory. Value lower then
		/// 	zero means no value.
		/// </summary>
		public int AlphaBand
		{
			get
			{
				return FAlphaBand;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_AlphaBand(value);
			}
		}

		/// <summary>
		/// 	Specifies the band that should be used as height map .
		/// 	Should not be used (e.g. left defaults) unless you plan to use an actual 
		/// 	value before the actual image is loaded into the memory. Value lower then
		/// 	zero means no value.
		/// </summary>
		public int GridBand
		{
			get
			{
				return FGridBand;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GridBand(value);
			}
		}

		/// <summary>
		/// 	Specifies the value which should be used as a no-value.
		/// </summary>
		public double GridNoValue
		{
			get
			{
				return FGridNoValue;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GridNoValue(value);
			}
		}

		/// <summary>
		/// 	If present the grid shadows will be painted.
		/// </summary>
		public bool GridShadow
		{
			get
			{
				return FGridShadow;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GridShadow(value);
			}
		}

		/// <summary>
		/// 	Specifies the angle in degress from which shadow should be
		/// 	casted.
		/// </summary>
		public double GridShadowAngle
		{
			get
			{
				return FGridShadowAngle;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GridShadowAngle(value);
			}
		}

		/// <summary>
		/// 	If true colors will be smoothed.
		/// </summary>
		public bool GridSmoothColors
		{
			get
			{
				return FGridSmoothColors;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GridSmoothColors(value);
			}
		}

		/// <summary>
		/// 	Specifies the amount in red-channel of a layer which should be included 
		/// 	in rendering. Accept -100 to 100 range. Default value is 0.
		/// </summary>
		public int Red
		{
			get
			{
				return FRed;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Red(value);
			}
		}

		/// <summary>
		/// 	Specifies the amount in green-channel of a layer which should be included 
		/// 	in rendering. Accept -100 to 100 range. Default value is 0.
		/// </summary>
		public int Green
		{
			get
			{
				return FGreen;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Green(value);
			}
		}

		/// <summary>
		/// 	Specifies the amount in blue-channel of a layer which should be included 
		/// 	in rendering. Accept -100 to 100 range. Default value is 0.
		/// </summary>
		public int Blue
		{
			get
			{
				return FBlue;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Blue(value);
			}
		}

		/// <summary>
		/// 	Specifies the Brightness of the layers bitmap image to show.
		/// 	Accept -100 to 100 range.
		/// </summary>
		public int Brightness
		{
			get
			{
				return FBrightness;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Brightness(value);
			}
		}

		/// <summary>
		/// 	Specifies the Contrast of the layers bitmap image to show.
		/// 	Accept -100 to 100 range.
		/// </summary>
		public int Contrast
		{
			get
			{
				return FContrast;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Contrast(value);
			}
		}

		/// <summary>
		/// 	If true inversion will be done.
		/// </summary>
		public bool Inversion
		{
			get
			{
				return FInversion;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Inversion(value);
			}
		}

		/// <summary>
		/// 	If true contrast will be enchanced by a simple algorithm.
		/// </summary>
		public bool ContrastEnhanced
		{
			get
			{
				return FContrastEnhanced;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_ContrastEnhanced(value);
			}
		}

		/// <summary>
		/// 	Threshold for hillshading algorithm which keep positive values in color
		/// 	ramp. This option has been introduced to keep higher values in color
		/// 	ramp parameters. Effective if two directions enabled. Default value is -3.4e38.
		/// </summary>
		public float MinHeightThreshold
		{
			get
			{
				return FMinHeightThreshold;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_MinHeightThreshold(value);
			}
		}

		/// <summary>
		/// 	Threshold for hillshading algorithm which keep negative values in color
		/// 	ramp. This option has been introduced to keep lower values in color
		/// 	ramp parameters. Effective if two directions enabled. Default value is 3.4e38.
		/// </summary>
		public float MaxHeightThreshold
		{
			get
			{
				return FMaxHeightThreshold;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_MaxHeightThreshold(value);
			}
		}

		/// <summary>
		/// 	If true antialias will be done (does not apply to Altitude). 
		/// 	If Antialias is switched off the drawing may speed up a little bit, but the
		/// 	quality will be lower. Default value is true.
		/// </summary>
		public bool Antialias
		{
			get
			{
				return FAntialias;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Antialias(value);
			}
		}

		/// <summary>
		/// 	If true image will be gray scaled.
		/// </summary>
		public bool GrayScale
		{
			get
			{
				return FGrayScale;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_GrayScale(value);
			}
		}

		/// <summary>
		/// 	If true histogram should be drawn.
		/// </summary>
		public bool Histogram
		{
			get
			{
				return FHistogram;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_Histogram(value);
			}
		}

		/// <summary>
		/// 	Path in INI file for manual enchancing parameters. If not empty override
		/// 	current parameters with one from INI file.
		/// </summary>
		public string HistogramPath
		{
			get
			{
				return FHistogramPath;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_HistogramPath(value);
			}
		}

		/// <summary>
		/// The returned list is the live one. Editing it fires OnChange and touches this instance.
		/// </summary>
		public LorlaRel.RTL.TStringList TransparentZones
		{
			get
			{
				return FTransparentZones;
			}
		}

		public LorlaRel.RTL.TStringList GrayMapZones
		{
			get
			{
				return FGrayMapZones;
			}
		}

		public LorlaRel.RTL.TStringList RedMapZones
		{
			get
			{
				return FRedMapZones;
			}
		}

		public LorlaRel.RTL.TStringList GreenMapZones
		{
			get
			{
				return FGreenMapZones;
			}
		}

		public LorlaRel.RTL.TStringList BlueMapZones
		{
			get
			{
				return FBlueMapZones;
			}
		}

		public LorlaRel.RTL.TStringList FullRGBMapZones
		{
			get
			{
				return FFullRGBMapZones;
			}
		}

		public LorlaRel.RTL.TStringList AltitudeMapZones
		{
			get
			{
				return FAltitudeMapZones;
			}
		}

		/// <summary>
		/// 	Color map build from current parameters.
		/// </summary>
		public DRAROVEL_ColorMap[] ColorRamp
		{
			get
			{
				return FColorRamp;
			}
			set
			{
				DRAROVEL_ParamsPixel p = this;
				p.fset_ColorRamp(value);
			}
		}

		/// inherited jdoc
		/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract" />
		override public DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
		{
			// Every instance returns the one shared MetaClass object.
			return MetaClass.Instance;
		}

		/// <summary>
		/// 	A Meta class.
		/// </summary>
		public class MetaClass : DRAROVEL_ParamsSpecific.MetaClass
		{
			/// <summary>
			/// 	The only instance of meta class.
			/// </summary>
			public static readonly DRAROVEL_ParamsPixel.MetaClass Instance;

			/// <summary>
			/// 	A Meta class.
			/// </summary>
			protected internal MetaClass()
			{
				
			}

			/// <summary>
			/// The static constructor creates the single Instance before the class is first used.
			/// </summary>
			static MetaClass()
			{
				Instance =
					new DRAROVEL_ParamsPixel.MetaClass();
			}

			/// inherited jdoc
			/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass" />
			override public System.Type ActualType()
			{
				return typeof(DRAROVEL_ParamsPixel);
			}

			/// inherited jdoc
			/// <seealso cref="LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass" />
			override public object @new()
			{
				// @new creates a default-built DRAROVEL_ParamsPixel, the same as the public
				// constructor gives.
				return new DRAROVEL_ParamsPixel();
			}
		}
	}
}
