/*
 * The outer class and its nested subclasses each supply BarCodeBase with a renderer for one
 * symbology. Types that have options create them in the constructor and register through
 * SetNotify, so a change to an option forces a rebuild. CreateRenderer reads the options only at
 * build time and copies them onto the new renderer. Most of these types pass CompositeType and
 * force ASCII, while DataMatrix and MicroPDF417 take their encoding from the options.
 */
using System;
using C1.Win.BarCode.Localization;
using System.Text;
using C1.BarCode;

class CompositeBarCodeGroup : BarCodeBase
{
	/// <summary>
	/// No options object is created for this type, so Options stays null; the renderer is
	/// Rss14StackedOmnidirectional.
	/// </summary>
	protected override BarCodeRenderer CreateRenderer()
	{
		return new Rss14StackedOmnidirectional
		{
			CompositeType = this.CompositeType,
			Encoding = Encoding.ASCII
		};
	}

	internal class CompositePlainBarCode : BarCodeBase
	{
		protected override BarCodeRenderer CreateRenderer()
		{
			return new CompositePlainRenderer
			{
				CompositeType = this.CompositeType,
				Encoding = Encoding.ASCII
			};
		}
	}

	internal class RssExpandedStackedBarCode : BarCodeBase
	{
		public RssExpandedStackedBarCode()
		{
			C1.BarCode.RssExpandedStackedOptions options = new C1.BarCode.RssExpandedStackedOptions();
			options.SetNotify(this);
			this.options = options;
		}

		protected override BarCodeRenderer CreateRenderer()
		{
			C1.BarCode.RssExpandedStackedOptions options = (C1.BarCode.RssExpandedStackedOptions)Options;

			// Module ratio is fixed at 1, and the row count comes from the options on each
			// rebuild.
			return new RssExpandedStackedRenderer
			{
				CompositeType = this.CompositeType,

				ModuleRatio = 1d,

				Encoding = Encoding.ASCII,

				RowCount = options.RowCount
			};
		}
	}

	internal class CompositeLinearBarCode : BarCodeBase
	{
		protected override BarCodeRenderer CreateRenderer()
		{
			return new CompositeLinearRenderer
			{
				CompositeType = this.CompositeType,
				Encoding = Encoding.ASCII
			};
		}
	}

	internal class DataMatrixBarCode : BarCodeBase
	{
		public DataMatrixBarCode()
		{
			C1.BarCode.DataMatrixOptions options = new C1.BarCode.DataMatrixOptions();
			options.SetNotify(this);
			this.options = options;
		}

		protected override BarCodeRenderer CreateRenderer()
		{
			C1.BarCode.DataMatrixOptions options = (C1.BarCode.DataMatrixOptions)Options;
			// The global qualifier is needed because this nested class hides the top-level
			// DataMatrixBarCode type of the same name.
			global::DataMatrixBarCode result;
			// ECC200 selects DataMatrixBarCode2 and any other mode selects the ECC 000-140
			// renderer; either one receives the settings for both modes.
			if (options.EccMode == C1.BarCode.DataMatrixEccMode.ECC200)
			{
				result = new DataMatrixBarCode2();
			}
			else
			{
				result = new DataMatrixEcc000140Renderer();
			}

			result.SymbolSize2 = options.Ecc200SymbolSize;
			result.LegacySymbolSize = options.Ecc000_140SymbolSize;
			result.EncodingMode = options.Ecc200EncodingMode;
			result.EccMode = options.EccMode;

			result.DataMode = options.FileIdentifier;
			result.IsEnabled = options.StructuredAppend;
			result.ModuleCount = options.StructureNumber;

			result.Encoding = options.CodePageEncoding;

			return result;
		}
	}

	internal class MicroPdf417BarCode : BarCodeBase
	{
		public MicroPdf417BarCode()
		{
			C1.BarCode.MicroPDF417Options options = new C1.BarCode.MicroPDF417Options();
			options.SetNotify(this);
			this.options = options;
		}

		protected override BarCodeRenderer CreateRenderer()
		{
			BarcodeImageControl result = new BarcodeImageControl();

			C1.BarCode.MicroPDF417Options options = (C1.BarCode.MicroPDF417Options)Options;

			result.CompactionMode = options.CompactionMode;

			result.ErrorCorrectionLevel = options.FileID;
			result.Rows = options.SegmentCount;
			result.Columns = options.SegmentIndex;

			result.SymbolVersion = options.Version;

			result.Encoding = options.Encoding;

			return result;
		}
	}

	internal class Gs1CompositeIndexedBarCode : BarCodeBase
	{
		/// <summary>
		/// Passed to the TextBarCode constructor on every rebuild; the options object is not read
		/// here but still triggers invalidation when it changes.
		/// </summary>
		private readonly int index;

		public Gs1CompositeIndexedBarCode(int index)
		{
			this.index = index;
			C1.BarCode.GS1CompositeOptions options = new C1.BarCode.GS1CompositeOptions();
			options.SetNotify(this);
			this.options = options;
		}

		protected override BarCodeRenderer CreateRenderer()
		{
			return new TextBarCode(this.index)
			{
				Encoding = Encoding.ASCII
			};
		}
	}

	internal class Gs1CompositeCountedBarCode : BarCodeBase
	{
		/// <summary>
		/// Passed to the BarCodeEncoder constructor on every rebuild; as with the indexed variant,
		/// the options only serve to invalidate.
		/// </summary>
		private readonly int count;

		public Gs1CompositeCountedBarCode(int count)
		{
			this.count = count;
			C1.BarCode.GS1CompositeOptions options = new C1.BarCode.GS1CompositeOptions();
			options.SetNotify(this);
			this.options = options;
		}

		protected override BarCodeRenderer CreateRenderer()
		{
			return new BarCodeEncoder(this.count)
			{
				Encoding = Encoding.ASCII
			};
		}
	}
}
