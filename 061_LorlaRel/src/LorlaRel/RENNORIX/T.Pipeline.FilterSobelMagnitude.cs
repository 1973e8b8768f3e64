/*
 * Wraps a DRAROVEL_PixelFilterSobelMagnitude as a pipeline operation. Beyond the base parameters
 * it declares only Band and ColorSpace, with no block size or mask. Execute resolves the source
 * and destination layers from the parent's variables, sets the layers and parameters on a new
 * filter, runs it, and frees it. MetaClass supplies the singleton metaclass and a factory.
 */
using System;

namespace LorlaRel.RENNORIX
{
	internal class T_Pipeline_FilterSobelMagnitude : DRAROVEL_PipelineOperationExtendedAbstract
	{ /// <inheritdoc/>
		public override void Initialize()
		{
			base.Initialize();
			// Band defaults to "1", the same fallback Execute gives ParamAsInt.
			defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1.0, double.NaN, false, "1", "");
			defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			DRAROVEL_PixelFilterSobelMagnitude filter;
			DRAROVEL_LayerPixel srcLayer = null;
			DRAROVEL_LayerPixel dstLayer = null;
			int band;
			String par;
			DRAROVEL_PixelFilterColorSpace colorSpace;
			String name;
			object val;

			// A null variable is logged; a non-null value of another type becomes a null layer
			// through as without a log entry.
			name = ParamAsString("Source");
			val = Parent.GetVar(name);
			if (val != null)
				srcLayer = val as DRAROVEL_LayerPixel;
			else
				LogError(LorlaRel.RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", new object[] { name }));

			name = ParamAsString("Destination");
			val = Parent.GetVar(name);
			if (val != null)
				dstLayer = val as DRAROVEL_LayerPixel;
			else
				LogError(LorlaRel.RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", new object[] { name }));

			band = ParamAsInt("Band", 1);

			// Any ColorSpace text other than "RGB" selects HSL, including the default "HSL" and an
			// empty value.
			par = ParamAsString("ColorSpace");
			if (LorlaRel.RTL.__Global.CompareText(par, "RGB") == 0)
				colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
			else
				colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

			filter = new DRAROVEL_PixelFilterSobelMagnitude();
			// FreeObject runs even if the filter throws; in that case the exception propagates and
			// base.Execute is not reached.
			try
			{
				filter.SourceLayer = srcLayer;		// obtain source parameter
				filter.DestinationLayer = dstLayer;	// obtain destination parameter
				filter.Band = band;
				filter.ColorSpace = colorSpace;

				// Busy notifications from the running filter are forwarded to DoBusyEvent.
				filter.FOnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
				filter.Execute();
			}
			finally
			{
				object obj = filter;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
			base.Execute();
		}

		public T_Pipeline_FilterSobelMagnitude(DRAROVEL_Pipeline _pipeline, String _name, int _line) : base(_pipeline, _name, _line )
		{
		}

		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#region MetaClass
		static T_Pipeline_FilterSobelMagnitude()
		{
			AssemblyLicense._LicenseVtable2();
		}

		public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			public static readonly new MetaClass Instance;

			protected internal MetaClass() : base() { }

			/// <summary>
			/// Instance is set last, after the license call and GisInternalGetType have both
			/// completed.
			/// </summary>
			static MetaClass()
			{
				LorlaRel.RENNORIX.AssemblyLicense._LicenseVtable2();

				DRAROVEL_Utils.GisInternalGetType(typeof(T_Pipeline_FilterSobelMagnitude));

				Instance = new MetaClass();
			}

			public override Type ActualType()
			{
				return typeof(T_Pipeline_FilterSobelMagnitude);
			}

			/// <summary>
			/// Factory taking the same arguments as the constructor and returning the new operation
			/// as Object.
			/// </summary>
			public Object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new T_Pipeline_FilterSobelMagnitude(_pipeline, _name, _line);
			}
		}

		#endregion

	}
}
