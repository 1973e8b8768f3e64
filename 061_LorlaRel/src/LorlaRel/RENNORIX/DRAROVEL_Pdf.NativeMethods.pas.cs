using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Dynamic;
using System.IO;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Represents the Pdf document.
	/// </summary>
	public class DRAROVEL_Pdf : DRAROVEL_PdfObject
	{
		internal TList<DRAROVEL_PdfObject> fObjects;
		internal TList<DRAROVEL_PdfPage> fPages;
		internal TList<DRAROVEL_PdfLayer> fLayers;
		internal TDictionary<String, DRAROVEL_PdfFont> fFonts ;
		internal TDictionary<Guid, DRAROVEL_PdfImage> fImages ;
		internal object fExportContext ;
		internal bool fClosed;

		/// <summary>
		///   Creates a new Pdf document.
		/// </summary>
		public DRAROVEL_Pdf(
		)
			: this( null )
		{
		}

		/// <summary>
		///   Creates a new Pdf document.
		/// </summary>
		/// <param name="_stream">Stream where PDF document will be saved.
		///   If null, no PDF output is written to a stream.</param>
		public DRAROVEL_Pdf(
			System.IO.Stream _stream
		)
			: base( null, _stream )
		{
			fClosed = false;
			fObjects = new TList<DRAROVEL_PdfObject>();
			fPages = new TList<DRAROVEL_PdfPage>();
			fLayers = new TList<DRAROVEL_PdfLayer>();
			fFonts = new TDictionary<String, DRAROVEL_PdfFont>();
			fImages = new TDictionary<Guid, DRAROVEL_PdfImage>();

			// Object ids 1 and 2 are reserved by these placeholders for the catalog and page tree
			// that writeContent writes as fixed objects 1 and 2.
			var dummy1 = new DRAROVEL_PdfObject( null );
			AddObject( dummy1 );

			var dummy2 = new DRAROVEL_PdfObject( null );
			AddObject( dummy2 );

			AddRawPdf( "%PDF-1.7" );
		}

		/// <inheritdoc/>
		protected internal override  void doDestroy()
		{
			Close();

			object obj = fExportContext ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fExportContext = obj ;
			obj = fImages ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fImages = (TDictionary<Guid, DRAROVEL_PdfImage>)obj ;
			obj = fFonts ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fFonts = (TDictionary<String, DRAROVEL_PdfFont>)obj ;
			obj = fLayers ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fLayers = (TList<DRAROVEL_PdfLayer>)obj ;
			obj = fPages ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fPages = (TList<DRAROVEL_PdfPage>)obj ;
			if( fObjects != null )
			{
				foreach( var item in fObjects )
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil( item ) ;
				}
			}
			obj = fObjects ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fObjects = (TList<DRAROVEL_PdfObject>)obj ;
			base.doDestroy()  ;
		}
		internal int objectsCount(
			 )
		{
			int res;
			res = fObjects.Count;
			return res;
		}
		/// <inheritdoc/>
		protected 		internal override  string fget_ObjectName(
			 )
		{
			string res = "PDF-1.7";
			return res;
		}
		/// <inheritdoc/>
		protected 		internal override  DRAROVEL_Pdf fget_Pdf(
			 )
		{
			DRAROVEL_Pdf res;
			res = this;
			return res;
		}
		/// <inheritdoc/>
		protected 		internal override  void renderContent(
			 )
		{
			// do nothing - content is in other objects.
		}

		/// <inheritdoc/>
		protected 		internal override  void writeContent(
			 )
		{
			// Closing is done only once; Save, Close and destruction can all call this, and later
			// calls add nothing.
			if( fClosed )
			{
				return;
			}

			// Indexing the first page throws when there are no pages, so a document needs at least
			// one page before it is closed.
			var page = fPages[(int)( 0 )];

			var ocgs = "";
			if( fLayers != null )
			{
				foreach( var layer in fLayers )
				{
					ocgs += LorlaRel.RTL.__Global.Format( "%d 0 R ", layer.ObjectId );
				}
			}

			// --- Catalog
			AddRawPdf( "1 0 obj" );
			AddRawPdf( "<< /Type /Catalog /Pages 2 0 R" );
			AddRawPdf( "/OCProperties <<" );
			// The same list of layer ids serves as the groups, their display order and the
			// view-event state, so all layers start visible.
			AddRawPdf( "/OCGs[" + ocgs + "]" );
			AddRawPdf( "/D <<" );
			AddRawPdf( "/Order[" + ocgs + "]" );
			AddRawPdf( "/OFF[]" );
			AddRawPdf( "/AS[<< /Event /View /OCGs[" + ocgs + "] >>]" );
			AddRawPdf( ">>" );
			AddRawPdf( ">>" );
			AddRawPdf( ">>" );
			AddRawPdf( "endobj" );

			// --- Pages
			AddRawPdf( "2 0 obj" );
			AddRawPdf( "<< /Type /Pages /Kids[" );
			if( fPages != null )
			{
				foreach( var p in fPages )
				{
					AddRawPdf( LorlaRel.RTL.__Global.Format( "%d 0 R ", p.ObjectId ) );
				}
			}
			AddRawPdf( LorlaRel.RTL.__Global.Format( "] /Count %d >>", fPages.Count ) );
			AddRawPdf( "endobj" );

			if( fPages != null )
			{
				foreach( var p in fPages )
				{
					// Each page renders its canvases into its content before writing itself, so
					// drawing must finish before the document is closed.
					p.writeBody();
					p.writeContent();
				}
			}

			if( fLayers != null )
			{
				foreach( var lay in fLayers )
				{
					lay.writeContent();
				}
			}

			AddRawPdf( "trailer" );
			AddRawPdf( "<<" );
			AddRawPdf( "/Root 1 0 R" );
			// The trailer size is one more than the highest object id, which counts every
			// registered object, including the two reserved placeholders.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "/Size %d", ObjectsCount + 1 ) );
			AddRawPdf( ">>" );
			AddRawPdf( "%%EOF" );
			fClosed = true;
		}

		/// <summary>
		///   Adds an object to the PDF.
		/// </summary>
		/// <param name="_object">Object to be added to the document.</param>
		public void AddObject(
			DRAROVEL_PdfObject _object
		)
		{
			// Ids are assigned in order of registration starting at 1, so the order of AddObject
			// calls fixes the object numbers.
			_object.iId = (uint)( fObjects.Count + 1 );
			fObjects.Add( _object );
		}

		/// <summary>
		///   Adds a layer to the PDF document.
		/// </summary>
		/// <param name="_name">Layer name.</param>
		/// <param name="_caption">Layer caption.</param>
		/// <returns> Newly created layer. </returns>
		public DRAROVEL_PdfLayer AddLayer(
			String _name,
			String _caption
		)
		{
			var result = new DRAROVEL_PdfLayer( this, _name, _caption );
			AddObject( result );
			fLayers.Add( result );
			return result;
		}

		/// <summary>
		///   Adds a page to the PDF document.
		/// </summary>
		/// <param name="_width">Page width.</param>
		/// <param name="_height">Page height.</param>
		/// <returns> Newly created page. </returns>
		public DRAROVEL_PdfPage AddPage(
			float _width,
			float _height
		)
		{
			var res = new DRAROVEL_PdfPage( this, _width, _height );
			AddObject( res );
			// The page content object is registered right after its page and receives the next id.
			res.content = new DRAROVEL_PdfPageContent( res );
			AddObject( res.content );
			fPages.Add( res );
			return res;
		}

		/// <summary>
		///   Closes a PDF document.
		/// </summary>
		public void Close(
			 )
		{
			writeContent() ;
		}

		/// <summary>
		///   Saves a PDF document to a file.
		/// </summary>
		/// <param name="_path">Destination file path.</param>
		public void Save(
			String _path
		)
		{
			Close();
			using( var fs = new DRAROVEL_FileStream( _path, (int)( DRAROVEL_FileStreamMode.Create ) ) )
			{
				// The document stream is rewound and copied in full after closing, so the file
				// receives the complete output.
				oStream.Position = 0;
				LorlaRel.RTL.TStreamExtender.CopyFrom( fs, oStream, LorlaRel.RTL.TStreamExtender.Size( oStream ) ) ;
			}
		}

		/*=== Properties - Object =========================================*/

		/// <summary>
		///   Returns number of objects in the document.
		/// </summary>
		public int ObjectsCount
		{
			get
			{
				return objectsCount();
			}
		}
	}

}
