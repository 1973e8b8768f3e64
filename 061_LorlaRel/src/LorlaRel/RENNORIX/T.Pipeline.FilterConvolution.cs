/*
 * Runs a convolution filter as one pipeline operation: Initialize declares the Band, ColorSpace,
 * Type and Custom parameters, and Execute reads them back, resolves the source and destination
 * layers by name from the parent's variables, and copies everything onto a
 * DRAROVEL_PixelFilterConvolution before running it. Execute maps the ColorSpace and Type strings
 * onto enum values, falling back to HSL and LowPass3x3 when a string is not recognised. The nested
 * MetaClass singleton gives the pipeline the operation's runtime type and a factory that builds
 * instances from a pipeline, a name and a line.
 */
using System;

namespace LorlaRel.RENNORIX
{
	internal class T_Pipeline_FilterConvolution : DRAROVEL_PipelineOperationExtendedAbstract
	{ /// <inheritdoc/>
		/// <summary>
		/// Calls the base first, so whatever parameters the base declares exist before these four
		/// are added.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			// Band defaults to "1", the same value Execute passes to ParamAsInt as its second
			// argument.
			defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1.0, double.NaN, false, "1", "");
			defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
			// Type is the only parameter here declared with true in that flag and with an empty
			// default; its choice list holds the same names the if-chain in Execute tests.
			defineParam("Type", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "", "!LowPass3x3|LowPass5x5|LowPass7x7|HighPass3x3|HighPass5x5|HighPass7x7|Gaussian3x3|Gaussian5x5|Gaussian7x7|Laplacian3x3|Laplacian5x5|GradientNorth|GradientEast|GradientSouth|GradientWest|GradientNorthwest|GradientNortheast|GradientSouthwest|GradientSoutheast|PointDetector|LineDetectorHorizontal|LineDetectorVertical|LineDetectorLeftDiagonal|LineDetectorRightDiagonal|Custom");
			// The default holds nine comma-separated values with a single 1 in the middle
			// position; Execute reads this string only when Type is Custom.
			defineParam("Custom", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "0,0,0,0,1,0,0,0,0", "");
		}

		/// <inheritdoc/>
		public override void Execute()
		{
			// Builds a fresh filter on every call, so nothing from one run carries over to the
			// next.
			DRAROVEL_PixelFilterConvolution filter;
			DRAROVEL_LayerPixel srcLayer;
			DRAROVEL_LayerPixel dstLayer;
			int band;
			String par;
			DRAROVEL_PixelFilterColorSpace colorSpace;
			DRAROVEL_PixelFilterMaskType maskType;
			String customMask;
			String name;
			object val;

			// customMask stays null unless Type is Custom, and it is only handed to the filter in
			// that case.
			customMask = null;
			srcLayer = null;
			dstLayer = null;

			// A null variable is logged and leaves the layer null. A non-null value of another
			// type also becomes null through the as cast, but without a log entry.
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

			// Only a match with "RGB" selects RGB; "HSL", an empty string or any other text gives
			// HSL.
			par = ParamAsString("ColorSpace");
			if (LorlaRel.RTL.__Global.CompareText(par, "RGB") == 0)
				colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
			else
				colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

			par = ParamAsString("Type");
			// Preset so that an empty or unmatched Type falls through every branch and still runs
			// LowPass3x3; for example, "Sharpen" yields LowPass3x3.
			maskType = DRAROVEL_PixelFilterMaskType.LowPass3x3;
			if (LorlaRel.RTL.__Global.CompareText(par, "LowPass3x3") == 0)
				maskType = DRAROVEL_PixelFilterMaskType.LowPass3x3;
			else
				if (LorlaRel.RTL.__Global.CompareText(par, "LowPass5x5") == 0)
					maskType = DRAROVEL_PixelFilterMaskType.LowPass5x5;
				else
					if (LorlaRel.RTL.__Global.CompareText(par, "LowPass7x7") == 0)
						maskType = DRAROVEL_PixelFilterMaskType.LowPass7x7;
					else
						if (LorlaRel.RTL.__Global.CompareText(par, "HighPass3x3") == 0)
							maskType = DRAROVEL_PixelFilterMaskType.HighPass3x3;
						else
							if (LorlaRel.RTL.__Global.CompareText(par, "HighPass5x5") == 0)
								maskType = DRAROVEL_PixelFilterMaskType.HighPass5x5;
							else
								if (LorlaRel.RTL.__Global.CompareText(par, "HighPass7x7") == 0)
									maskType = DRAROVEL_PixelFilterMaskType.HighPass7x7;
								else
									if (LorlaRel.RTL.__Global.CompareText(par, "Gaussian3x3") == 0)
										maskType = DRAROVEL_PixelFilterMaskType.Gaussian3x3;
									else
										if (LorlaRel.RTL.__Global.CompareText(par, "Gaussian5x5") == 0)
											maskType = DRAROVEL_PixelFilterMaskType.Gaussian5x5;
										else
											if (LorlaRel.RTL.__Global.CompareText(par, "Gaussian7x7") == 0)
												maskType = DRAROVEL_PixelFilterMaskType.Gaussian7x7;
											else
												if (LorlaRel.RTL.__Global.CompareText(par, "Laplacian3x3") == 0)
													maskType = DRAROVEL_PixelFilterMaskType.Laplacian3x3;
												else
													if (LorlaRel.RTL.__Global.CompareText(par, "Laplacian5x5") == 0)
														maskType = DRAROVEL_PixelFilterMaskType.Laplacian5x5;
													else
														if (LorlaRel.RTL.__Global.CompareText(par, "GradientNorth") == 0)
															maskType = DRAROVEL_PixelFilterMaskType.GradientNorth;
														else
															if (LorlaRel.RTL.__Global.CompareText(par, "GradientEast") == 0)
																maskType = DRAROVEL_PixelFilterMaskType.GradientEast;
															else
																if (LorlaRel.RTL.__Global.CompareText(par, "GradientSouth") == 0)
																	maskType = DRAROVEL_PixelFilterMaskType.GradientSouth;
																else
																	if (LorlaRel.RTL.__Global.CompareText(par, "GradientWest") == 0)
																		maskType = DRAROVEL_PixelFilterMaskType.GradientWest;
																	else
																		if (LorlaRel.RTL.__Global.CompareText(par, "GradientNorthwest") == 0)
																			maskType = DRAROVEL_PixelFilterMaskType.GradientNorthwest;
																		else
																			if (LorlaRel.RTL.__Global.CompareText(par, "GradientNortheast") == 0)
																				maskType = DRAROVEL_PixelFilterMaskType.GradientNortheast;
																			else
																				if (LorlaRel.RTL.__Global.CompareText(par, "GradientSouthwest") == 0)
																					maskType = DRAROVEL_PixelFilterMaskType.GradientSouthwest;
																				else
																					if (LorlaRel.RTL.__Global.CompareText(par, "GradientSoutheast") == 0)
																						maskType = DRAROVEL_PixelFilterMaskType.GradientSoutheast;
																					else
																						if (LorlaRel.RTL.__Global.CompareText(par, "PointDetector") == 0)
																							maskType = DRAROVEL_PixelFilterMaskType.PointDetector;
																						else
																							if (LorlaRel.RTL.__Global.CompareText(par, "LineDetectorHorizontal") == 0)
																								maskType = DRAROVEL_PixelFilterMaskType.LineDetectorHorizontal;
																							else
																								if (LorlaRel.RTL.__Global.CompareText(par, "LineDetectorVertical") == 0)
																									maskType = DRAROVEL_PixelFilterMaskType.LineDetectorVertical;
																								else
																									if (LorlaRel.RTL.__Global.CompareText(par, "LineDetectorLeftDiagonal") == 0)
																										maskType = DRAROVEL_PixelFilterMaskType.LineDetectorLeftDiagonal;
																									else
																										if (LorlaRel.RTL.__Global.CompareText(par, "LineDetectorRightDiagonal") == 0)
																											maskType = DRAROVEL_PixelFilterMaskType.LineDetectorRightDiagonal;
																										else
																											if (LorlaRel.RTL.__Global.CompareText(par, "Custom") == 0)
																											{
																												// Custom is the last branch; its mask text comes
																												// from the separate Custom parameter rather than
																												// from Type.
																												maskType = DRAROVEL_PixelFilterMaskType.Custom;
																												customMask = ParamAsString("Custom");
																											}

			// The finally block frees the filter even when a setter or Execute throws, and the
			// exception then skips base.Execute.
			filter = new DRAROVEL_PixelFilterConvolution();
			try
			{
				filter.SourceLayer = srcLayer;		// obtain source parameter
				filter.DestinationLayer = dstLayer;	// obtain destination parameter
				filter.Band = band;
				filter.ColorSpace = colorSpace;
				filter.MaskType = maskType;
				// For every built-in mask type, CustomMask is left untouched on the new filter.
				if (maskType == DRAROVEL_PixelFilterMaskType.Custom)
					filter.CustomMask = customMask;

				// Routes the filter's busy notifications to this operation's DoBusyEvent while it
				// runs.
				filter.FOnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
				filter.Execute();
			}
			finally
			{
				object obj = filter;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
			// Reached only after the filter ran and was freed without an exception.
			base.Execute();
		}

		/// <summary>
		/// Passes the pipeline, name and line straight to the base; the parameters are declared
		/// later by Initialize.
		/// </summary>
		public T_Pipeline_FilterConvolution(DRAROVEL_Pipeline _pipeline, String _name, int _line) : base(_pipeline, _name, _line )
		{
		}

		/// <summary>
		/// Returns the one shared MetaClass instance rather than creating a new one per operation.
		/// </summary>
		public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#region MetaClass
		/// <summary>
		/// Runs AssemblyLicense._LicenseVtable2 once, before the first instance is created or a
		/// static member is used.
		/// </summary>
		static T_Pipeline_FilterConvolution()
		{
			AssemblyLicense._LicenseVtable2();
		}

		public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// Declared new to hide the base MetaClass's Instance, so MetaClass.Instance here is
			/// typed as this nested class.
			/// </summary>
			public static readonly new MetaClass Instance;

			/// <summary>
			/// Protected internal, so code outside this assembly and outside derived classes cannot
			/// construct another one alongside Instance.
			/// </summary>
			protected internal MetaClass() : base() { }

			/// <summary>
			/// Instance is assigned last, so it stays null until the license call and
			/// GisInternalGetType have both returned; if either throws, the type initializer fails.
			/// </summary>
			static MetaClass()
			{
				LorlaRel.RENNORIX.AssemblyLicense._LicenseVtable2();

				DRAROVEL_Utils.GisInternalGetType(typeof(T_Pipeline_FilterConvolution));

				Instance = new MetaClass();
			}

			/// <summary>
			/// Reports the concrete operation type, not the metaclass type.
			/// </summary>
			public override Type ActualType()
			{
				return typeof(T_Pipeline_FilterConvolution);
			}

			/// <summary>
			/// Factory taking the same three arguments as the operation's constructor and returning
			/// the new operation as Object.
			/// </summary>
			public Object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new T_Pipeline_FilterConvolution(_pipeline, _name, _line);
			}
		}

		#endregion

	}
}
