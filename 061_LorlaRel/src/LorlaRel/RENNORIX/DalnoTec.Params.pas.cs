/*
 * Holds the pixel settings of a parameter section. The pixel sub-object is created on first access
 * and freed in doDestroy. Assign copies it, and config load and save handle it after the base
 * section's data. The nested MetaClass singleton reports the concrete type and builds fresh
 * instances.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Runtime;
	using System.Runtime.ConstrainedExecution;

	using LorlaRel.RTL;
	using LorlaRel.XML;

	/// <summary>
	///   Pixel section parameters.
	/// </summary>
	public class DRAROVEL_ParamsSectionPixel : DRAROVEL_ParamsSection
	{
		/// <summary>
		///   Information.
		/// </summary>
		internal DRAROVEL_ParamsPixel fPixel;

		internal DRAROVEL_ParamsPixel getPixel()
		{
			// The child is created here and not in the constructor, so every member that uses
			// Pixel goes through this check; Parent links it back to this section.
			if ( fPixel == null )
			{
				fPixel = new DRAROVEL_ParamsPixel();
				fPixel.Parent = this;
			}
			return fPixel;
		}

		///<inheritdoc/>
		protected internal override void doDestroy()
		{
			// FreeObject takes a ref object, so the field goes through an object temporary and the
			// result is written back into fPixel afterwards.
			object _dummy1 = fPixel;
			LorlaRel.RTL.__Global.FreeObject( ref _dummy1 );
			fPixel = (DRAROVEL_ParamsPixel)_dummy1;
			base.doDestroy();
		}

		/// <summary>
		///    Create a instance of DRAROVEL_ParamsSection.
		/// </summary>
		public DRAROVEL_ParamsSectionPixel() : base()
		{
			fPixel     = null;
		}

		///<inheritdoc/>
		public override void Assign( TPersistent _source )
		{
			// A source of another type is replaced by a fresh default instance, so assigning one
			// resets both Pixel and the base data to defaults.
			TPersistent _src = (_source is DRAROVEL_ParamsSectionPixel) ? _source : new DRAROVEL_ParamsSectionPixel();
			try {
				if ( _src is DRAROVEL_ParamsSectionPixel )
					Pixel.Assign( (( _src as DRAROVEL_ParamsSectionPixel ).Pixel ));
				base.Assign( _src );
			}
			finally {
				// Only the temporary default built above is freed; a caller's source is never
				// freed here.
				if ( _src != _source ) {
					object _dummy2 = _src;
					LorlaRel.RTL.__Global.FreeObject( ref _dummy2 );
					_src = (TPersistent)_dummy2 ;
				}
			}
		}

		///<inheritdoc/>
		public override void LoadFromConfig( DRAROVEL_ConfigAbstract _cfg )
		{
			// Base data comes first, and SaveToConfig uses the same order, so both directions stay
			// symmetric.
			base.LoadFromConfig( _cfg );
			Pixel.LoadFromConfig( _cfg );
		}

		///<inheritdoc/>
		public override void SaveToConfig( DRAROVEL_ConfigAbstract _cfg )
		{
			base.SaveToConfig( _cfg );
			Pixel.SaveToConfig( _cfg );
		}

		/// <summary>
		///   Information.
		/// </summary>
		public DRAROVEL_ParamsPixel Pixel
		{
			get
			{
				return getPixel();
			}
		} // Pixel

		///<inheritdoc/>
		public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		} // GetMetaClass

		/// <summary>
		///   MetaClass.
		/// </summary>
		new public class MetaClass : DRAROVEL_ParamsSection.MetaClass
		{
			/// <summary>
			/// A single shared instance; GetMetaClass returns it for every object of this class.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			///   Create an instance.
			/// </summary>
			protected internal MetaClass() : base()
			{
			}

			///<inheritdoc/>
			public override Type ActualType()
			{
				return typeof(DRAROVEL_ParamsSectionPixel);
			} // ActualType

			///<inheritdoc/>
			public override object @new()
			{
				return new DRAROVEL_ParamsSectionPixel();
			} // new

		} // class MetaClass
	}
}
