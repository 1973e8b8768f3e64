/*
 * Defines six pipeline operations, each wrapping one pixel filter: a convolution with a preset or
 * custom mask, a Sobel magnitude, and range, midpoint, minimum and maximum block filters. Each
 * class declares its parameters in Initialize after the base class has declared its own. In
 * Execute, each class resolves the Source and Destination names to pipeline variables through
 * Parent.GetVar and reads Band and ColorSpace, plus BlockSize or the mask settings. It copies
 * these onto a newly created filter, routes the filter's busy events to DoBusyEvent and runs it.
 * The filter is freed in a finally block, and base.Execute runs only if the filter's Execute
 * returns without throwing. Each class also has a nested singleton MetaClass that reports the
 * concrete type and builds new instances from a pipeline, a name and a line number.
 */
using System;

using LorlaRel.RTL;
using ADODB;

using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Pipeline step that runs a DRAROVEL_PixelFilterConvolution from Source to Destination on one
	/// band, using a preset mask chosen by Type or a user-supplied Custom mask.
	/// </summary>
	internal class PipelineOperationConvolution : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// Calls base.Initialize before defining anything, so the inherited parameter definitions
		/// exist before Band, ColorSpace, Type and Custom are added; their default strings are "1",
		/// "HSL", "" and the nine-value mask.
		/// </summary>
		public override void Initialize () {
			PipelineOperationConvolution __categoryVariable1 = this;
			base.Initialize () ;
			__categoryVariable1.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable1.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
			// Type is the only parameter in this file declared with true as its fifth argument,
			// and its default is empty. The last argument lists the accepted mask names separated
			// by "|", and they are the same names tested one by one in Execute.
			__categoryVariable1.defineParam ("Type", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true, "", "!LowPass3x3|LowPass5x5|LowPass7x7|HighPass3x3|HighPass5x5|HighPass7x7|Gaussian3x3|Gaussian5x5|Gaussian7x7|Laplacian3x3|Laplacian5x5|GradientNorth|GradientEast|GradientSouth|GradientWest|GradientNorthwest|GradientNortheast|GradientSouthwest|GradientSoutheast|PointDetector|LineDetectorHorizontal|LineDetectorVertical|LineDetectorLeftDiagonal|LineDetectorRightDiagonal|Custom") ;
			// The default holds nine comma-separated values with 1 in the centre; read as a 3x3
			// convolution kernel, it reproduces each pixel unchanged. Execute reads this parameter
			// only when Type is Custom.
			__categoryVariable1.defineParam ("Custom", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "0,0,0,0,1,0,0,0,0", "") ;
		}

		/// <summary>
		/// Resolves both layers, reads Band and ColorSpace, maps the Type text to a mask enum,
		/// configures and runs a new convolution filter, frees it, and only then calls
		/// base.Execute.
		/// </summary>
		public override void Execute () {
			PipelineOperationConvolution __categoryVariable2 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterConvolution _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType _t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LowPass3x3 ;
			// Stays null unless Type is Custom; this null never reaches the filter, because
			// CustomMask is assigned only in the Custom case.
			string _custom_mask_value = null ;
			string _type = "" ;
			// The Source parameter holds a variable name, not a layer; Parent.GetVar turns that
			// name into the object it refers to.
			string _layer_name = __categoryVariable2.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable2.Parent.GetVar ((string)(_layer_name)) ;
			// Only a null result from GetVar goes to the logging branch; a non-null variable of
			// another type goes through the as cast instead.
			if ( _layer_var != null )
			{
				// The as cast yields null rather than throwing when the variable is not a
				// DRAROVEL_LayerPixel.
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				// After logging, execution continues with _source still null, and that null is
				// later assigned to the filter's SourceLayer.
				__categoryVariable2.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// Reuses _layer_name and _layer_var for Destination; the Source result is already held
			// in _source, so overwriting them loses nothing.
			_layer_name = __categoryVariable2.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable2.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable2.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// The fallback 1 matches the declared default "1". No range check happens here, so a
			// Band of 0 or 5 reaches the filter unchanged.
			_band = __categoryVariable2.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable2.ParamAsString ((string)("ColorSpace")) ;
			// Only text that CompareText reports as equal to "RGB" selects RGB. Everything else,
			// including "HSL", an empty string or a misspelt value, selects HSL, which is also the
			// declared default.
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			_type = __categoryVariable2.ParamAsString ((string)("Type")) ;
			// Resetting to LowPass3x3 before the chain means any text that matches no name falls
			// back to this mask. For example, an empty Type or "Sobel" leaves _t as LowPass3x3,
			// and no error is logged.
			_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LowPass3x3;
			// The branches test one name each and stop at the first match; the enum member chosen
			// always carries the same name as the text. Adding a mask needs a new branch here and
			// a new entry in the option list in Initialize.
			if ( LorlaRel.RTL.__Global.CompareText (_type, "LowPass3x3") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LowPass3x3;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LowPass5x5") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LowPass5x5;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LowPass7x7") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LowPass7x7;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "HighPass3x3") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.HighPass3x3;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "HighPass5x5") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.HighPass5x5;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "HighPass7x7") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.HighPass7x7;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Gaussian3x3") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Gaussian3x3;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Gaussian5x5") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Gaussian5x5;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Gaussian7x7") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Gaussian7x7;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Laplacian3x3") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Laplacian3x3;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Laplacian5x5") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Laplacian5x5;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientNorth") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientNorth;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientEast") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientEast;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientSouth") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientSouth;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientWest") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientWest;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientNorthwest") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientNorthwest;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientNortheast") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientNortheast;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientSouthwest") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientSouthwest;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "GradientSoutheast") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.GradientSoutheast;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "PointDetector") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.PointDetector;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LineDetectorHorizontal") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LineDetectorHorizontal;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LineDetectorVertical") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LineDetectorVertical;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LineDetectorLeftDiagonal") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LineDetectorLeftDiagonal;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "LineDetectorRightDiagonal") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.LineDetectorRightDiagonal;
			}
			else if ( LorlaRel.RTL.__Global.CompareText (_type, "Custom") == 0 )
			{
				_t = LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Custom;
				// The mask text is read only on this path and handed to the filter as an unparsed
				// string; this method does no parsing or validation of it.
				_custom_mask_value = __categoryVariable2.ParamAsString ((string)("Custom")) ;
			}
			// The filter is created outside the try, so the finally block only ever frees an
			// object that was actually constructed.
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterConvolution();
			try {
				// Every setting is placed on the filter before _filter.Execute is called.
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				_filter.MaskType = _t;
				// Preset masks leave CustomMask as the filter was constructed; only the Custom
				// case passes the user text.
				if ( _t == LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaskType.Custom )
				{
					_filter.CustomMask = _custom_mask_value;
				}
				// Busy notifications raised by the filter go to this operation's DoBusyEvent. The
				// handler is attached to a new filter on each run, so handlers do not pile up
				// across runs.
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// FreeObject takes a ref object, and C# requires a ref argument to match that
					// type exactly. The filter is therefore passed through an object local, and
					// whatever FreeObject leaves there is cast back into _filter.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterConvolution)(value);
				}
			}
			// Reached only when the filter's Execute returns normally. If it throws, the finally
			// block frees the filter and the exception propagates, skipping base.Execute.
			base.Execute () ;
		}
		/// <summary>
		/// Passes the pipeline, name and line straight to the base constructor; the parameter
		/// definitions come from Initialize, not from here.
		/// </summary>
		public PipelineOperationConvolution( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		/// <summary>
		/// Returns the shared static Instance, so every call, from any instance, yields the same
		/// MetaClass object.
		/// </summary>
		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			return PipelineOperationConvolution.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// Created once during type initialisation. The protected internal constructor
			/// restricts further instances to this assembly and to derived classes.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationConvolution);
			}

			/// <summary>
			/// Returns object, so callers must cast the result. It calls only the constructor, not
			/// Initialize.
			/// </summary>
			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new PipelineOperationConvolution(_pipeline, _name, _line);
			}
		}
	}

	/// <summary>
	/// Pipeline step that runs DRAROVEL_PixelFilterSobelMagnitude on one band. It has no mask or block
	/// size, only Band and ColorSpace on top of the inherited parameters.
	/// </summary>
	internal class PipelineOperationSobelMagnitude : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// Base parameters are defined first; then only Band (default "1") and ColorSpace (default
		/// "HSL") are added.
		/// </summary>
		public override void Initialize () {
			PipelineOperationSobelMagnitude __categoryVariable3 = this;
			base.Initialize () ;
			__categoryVariable3.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable3.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
		}

		/// <summary>
		/// Follows the same layer lookup and colour-space steps as the convolution operation, but
		/// has no mask selection; the filter receives four settings before it runs.
		/// </summary>
		public override void Execute () {
			PipelineOperationSobelMagnitude __categoryVariable4 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterSobelMagnitude _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			string _layer_name = __categoryVariable4.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable4.Parent.GetVar ((string)(_layer_name)) ;
			// A null from GetVar leads to the error log below and leaves _source null; any other
			// value goes through the as cast.
			if ( _layer_var != null )
			{
				// The as cast yields null for a variable that is not a DRAROVEL_LayerPixel.
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable4.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// Reuses the lookup variables for Destination after the Source result has been stored
			// in _source.
			_layer_name = __categoryVariable4.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable4.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable4.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// Falls back to 1 when the parameter yields no integer; the value is passed to the
			// filter without a range check.
			_band = __categoryVariable4.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable4.ParamAsString ((string)("ColorSpace")) ;
			// Any ColorSpace text other than a CompareText match for "RGB" results in HSL.
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			// Constructed before the try, so the finally block below always has a real filter to
			// free.
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterSobelMagnitude();
			try {
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				// The handler is attached before Execute, so busy events raised during the run
				// reach DoBusyEvent.
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// Routed through an object local because FreeObject's ref parameter is typed
					// object; the result is cast back to the Sobel filter type.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterSobelMagnitude)(value);
				}
			}
			// Skipped if the filter's Execute throws, since the exception leaves the method after
			// the finally block runs.
			base.Execute () ;
		}
		public PipelineOperationSobelMagnitude( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		/// <summary>
		/// Hands back the single shared MetaClass rather than creating one per call.
		/// </summary>
		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			return PipelineOperationSobelMagnitude.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// One instance per type, created during type initialisation and returned by
			/// GetMetaClass.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationSobelMagnitude);
			}

			/// <summary>
			/// Factory used in place of the constructor; it returns object and does not call
			/// Initialize.
			/// </summary>
			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new PipelineOperationSobelMagnitude(_pipeline, _name, _line);
			}
		}
	}

	/// <summary>
	/// Pipeline step that runs DRAROVEL_PixelFilterRange over blocks of BlockSize. Under the usual
	/// definition of a range filter, a block whose values run from 10 to 50 gives 40.
	/// </summary>
	internal class PipelineOperationRange : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// Adds Band, ColorSpace and BlockSize after the base parameters; BlockSize defaults to
		/// "3", and 3 is also passed as the numeric argument.
		/// </summary>
		public override void Initialize () {
			PipelineOperationRange __categoryVariable5 = this;
			base.Initialize () ;
			__categoryVariable5.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable5.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
			__categoryVariable5.defineParam ("BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "") ;
		}

		/// <summary>
		/// Same sequence as the other block filters: resolve both layers, read Band, ColorSpace and
		/// BlockSize, run a new filter, free it, then call base.Execute.
		/// </summary>
		public override void Execute () {
			PipelineOperationRange __categoryVariable6 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterRange _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			int _block_size = 0 ;
			string _layer_name = __categoryVariable6.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable6.Parent.GetVar ((string)(_layer_name)) ;
			// Only a null variable is logged; a non-null variable of another type becomes a null
			// _source through the as cast.
			if ( _layer_var != null )
			{
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				// Logging does not stop the method, so a missing Source still leads to the filter
				// being built and run with a null SourceLayer.
				__categoryVariable6.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			_layer_name = __categoryVariable6.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable6.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable6.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			_band = __categoryVariable6.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable6.ParamAsString ((string)("ColorSpace")) ;
			// A CompareText result of 0 against "RGB" selects RGB; every other value, including an
			// empty one, selects HSL.
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			// The fallback 3 matches the declared default. This method does not check the value,
			// so an even, zero or negative size reaches the filter as it is.
			_block_size = __categoryVariable6.ParamAsInt ((string)("BlockSize"), (int)(3)) ;
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterRange();
			try {
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				// BlockSize is set only on the four block filters; the convolution and Sobel
				// filters never receive it.
				_filter.BlockSize = _block_size;
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// The typed filter is boxed into an object local for FreeObject's ref
					// parameter and cast back afterwards.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterRange)(value);
				}
			}
			// Runs only after the filter has completed without throwing and has already been
			// freed.
			base.Execute () ;
		}
		public PipelineOperationRange( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			// Always the same static MetaClass object for this operation.
			return PipelineOperationRange.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationRange);
			}

			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				// Builds a new operation from the three constructor values; Initialize is not
				// called here.
				return new PipelineOperationRange(_pipeline, _name, _line);
			}
		}
	}

	/// <summary>
	/// Pipeline step that runs DRAROVEL_PixelFilterMidpoint. Under the usual definition, a block whose
	/// values run from 10 to 50 gives (10 + 50) / 2 = 30.
	/// </summary>
	internal class PipelineOperationMidpoint : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// BlockSize is defined last, after Band and ColorSpace, with default "3".
		/// </summary>
		public override void Initialize () {
			PipelineOperationMidpoint __categoryVariable7 = this;
			base.Initialize () ;
			__categoryVariable7.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable7.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
			__categoryVariable7.defineParam ("BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "") ;
		}

		/// <summary>
		/// Collects the layers and settings, hands them to a new midpoint filter, and frees the
		/// filter whether or not its Execute throws.
		/// </summary>
		public override void Execute () {
			PipelineOperationMidpoint __categoryVariable8 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterMidpoint _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			int _block_size = 0 ;
			string _layer_name = __categoryVariable8.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable8.Parent.GetVar ((string)(_layer_name)) ;
			// A null from GetVar is logged below; otherwise the as cast decides whether _source is
			// set.
			if ( _layer_var != null )
			{
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable8.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// The Source lookup result is already in _source, so the name and variable locals are
			// reused for Destination.
			_layer_name = __categoryVariable8.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable8.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable8.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// Falls back to 1 and passes the value on unchecked.
			_band = __categoryVariable8.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable8.ParamAsString ((string)("ColorSpace")) ;
			// Text other than a match for "RGB" results in HSL, the declared default.
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			// Falls back to 3, the same as the declared default; for example, an unset BlockSize
			// gives 3 here.
			_block_size = __categoryVariable8.ParamAsInt ((string)("BlockSize"), (int)(3)) ;
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterMidpoint();
			try {
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				_filter.BlockSize = _block_size;
				// DoBusyEvent is attached before Execute so that busy events from the whole run
				// reach this operation.
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// FreeObject needs a ref object, so the filter passes through an object local
					// and is cast back to the midpoint type.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMidpoint)(value);
				}
			}
			// Skipped when the filter throws, because the exception propagates once the finally
			// block has freed the filter.
			base.Execute () ;
		}
		public PipelineOperationMidpoint( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			return PipelineOperationMidpoint.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// Single shared instance returned by GetMetaClass for every midpoint operation.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationMidpoint);
			}

			/// <summary>
			/// Returns a new midpoint operation as object; the caller must cast it and run
			/// Initialize separately.
			/// </summary>
			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new PipelineOperationMidpoint(_pipeline, _name, _line);
			}
		}
	}

	/// <summary>
	/// Pipeline step that runs DRAROVEL_PixelFilterMinimum over blocks of BlockSize on one band.
	/// </summary>
	internal class PipelineOperationMinimum : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// The parameters match the range and midpoint operations: Band, ColorSpace and BlockSize,
		/// defined after the base set.
		/// </summary>
		public override void Initialize () {
			PipelineOperationMinimum __categoryVariable9 = this;
			base.Initialize () ;
			__categoryVariable9.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable9.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
			__categoryVariable9.defineParam ("BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "") ;
		}

		/// <summary>
		/// Resolves both layers, reads Band, ColorSpace and BlockSize, then runs and frees a
		/// minimum filter before base.Execute.
		/// </summary>
		public override void Execute () {
			PipelineOperationMinimum __categoryVariable10 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterMinimum _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			int _block_size = 0 ;
			string _layer_name = __categoryVariable10.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable10.Parent.GetVar ((string)(_layer_name)) ;
			// Only the null case is logged; a variable of another type reaches _source as null
			// through the as cast.
			if ( _layer_var != null )
			{
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable10.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			_layer_name = __categoryVariable10.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable10.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable10.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			// A missing Band gives 1, with no range check before it reaches the filter.
			_band = __categoryVariable10.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable10.ParamAsString ((string)("ColorSpace")) ;
			// Anything not matching "RGB" through CompareText falls through to HSL.
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			// The value passes to the filter as read; the fallback 3 mirrors the declared default.
			_block_size = __categoryVariable10.ParamAsInt ((string)("BlockSize"), (int)(3)) ;
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterMinimum();
			try {
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				_filter.BlockSize = _block_size;
				// Busy events from this run go to DoBusyEvent on this operation.
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// The object local lets the typed filter be passed to FreeObject's ref object
					// parameter and cast back afterwards.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMinimum)(value);
				}
			}
			// Called only after the filter has run without throwing and has been freed.
			base.Execute () ;
		}
		public PipelineOperationMinimum( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			return PipelineOperationMinimum.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// Created once and shared by every minimum operation through GetMetaClass.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationMinimum);
			}

			/// <summary>
			/// Constructs the operation only; Initialize must still be called by whoever uses the
			/// result.
			/// </summary>
			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new PipelineOperationMinimum(_pipeline, _name, _line);
			}
		}
	}

	/// <summary>
	/// Pipeline step that runs DRAROVEL_PixelFilterMaximum over blocks of BlockSize on one band.
	/// </summary>
	internal class PipelineOperationMaximum : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// Defines the same three parameters as the minimum operation after the base parameters,
		/// with BlockSize defaulting to "3".
		/// </summary>
		public override void Initialize () {
			PipelineOperationMaximum __categoryVariable11 = this;
			base.Initialize () ;
			__categoryVariable11.defineParam ("Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "") ;
			__categoryVariable11.defineParam ("ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL") ;
			__categoryVariable11.defineParam ("BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "") ;
		}

		/// <summary>
		/// Mirrors the minimum operation's Execute with a maximum filter: the layers and settings
		/// are copied onto a new filter, which is run, freed, and then followed by base.Execute.
		/// </summary>
		public override void Execute () {
			PipelineOperationMaximum __categoryVariable12 = this;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaximum _filter;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _source = null;
			LorlaRel.RENNORIX.DRAROVEL_LayerPixel _destination = null;
			int _band = 0 ;
			string _color_space = "" ;
			LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace _cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
			int _block_size = 0 ;
			string _layer_name = __categoryVariable12.ParamAsString ((string)("Source")) ;
			object _layer_var = __categoryVariable12.Parent.GetVar ((string)(_layer_name)) ;
			// A null variable triggers the log call; a variable of the wrong type yields a null
			// _source without a log.
			if ( _layer_var != null )
			{
				_source = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable12.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			_layer_name = __categoryVariable12.ParamAsString ((string)("Destination")) ;
			_layer_var = __categoryVariable12.Parent.GetVar ((string)(_layer_name)) ;
			if ( _layer_var != null )
			{
				_destination = _layer_var as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
			}
			else
			{
				__categoryVariable12.LogError (LorlaRel.RTL.__Global.Format (((string)("Layer \"%s\" does not exists or is wrong type")), new object[]{_layer_name, })) ;
			}
			_band = __categoryVariable12.ParamAsInt ((string)("Band"), (int)(1)) ;
			_color_space = __categoryVariable12.ParamAsString ((string)("ColorSpace")) ;
			if ( LorlaRel.RTL.__Global.CompareText (_color_space, "RGB") == 0 )
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB;
			}
			else
			{
				_cs = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
			}
			// The fallback 3 matches the declared default; no check on size or parity happens
			// before the value is assigned.
			_block_size = __categoryVariable12.ParamAsInt ((string)("BlockSize"), (int)(3)) ;
			_filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaximum();
			try {
				_filter.SourceLayer = _source;
				_filter.DestinationLayer = _destination;
				_filter.Band = _band;
				_filter.ColorSpace = _cs;
				_filter.BlockSize = _block_size;
				// Attached before Execute so that busy notifications during the run reach
				// DoBusyEvent.
				_filter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
				_filter.Execute();
			} finally {
				{
					// FreeObject's ref parameter is typed object, so the filter is boxed into this
					// local and cast back to the maximum filter type.
					object value = _filter;
					LorlaRel.RTL.__Global.FreeObject (ref value);
					_filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMaximum)(value);
				}
			}
			// Not reached if the filter's Execute throws; the finally block still frees the filter
			// first.
			base.Execute () ;
		}
		public PipelineOperationMaximum( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			: base(  _pipeline, _name, _line) {
		}

		public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( )
		{
			return PipelineOperationMaximum.MetaClass.Instance;
		}

		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// Single shared instance returned by GetMetaClass for every maximum operation.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() {
			}
			public override Type ActualType() {
				return typeof(PipelineOperationMaximum);
			}

			/// <summary>
			/// Returns a new maximum operation as object, built only through the constructor.
			/// </summary>
			public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line)
			{
				return new PipelineOperationMaximum(_pipeline, _name, _line);
			}
		}
	}
}
