/*
 * Runs on a worker thread to fetch one tile's bytes for its T_subLayer and turn them into a PNG or
 * JPG layer. It tries the shared T_tilesCache first, then either a SQLite database or an HTTP
 * request, and records the outcome in oParent.State. State 3 means a finished load or nothing to
 * load, 2 a failed HTTP status or a layer that would not open, and 4 an exception or unknown
 * content. Bytes that came from outside the cache are stored back into it, which hands the stream
 * over to the cache.
 */
using System;
using System.IO;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	internal class T_thread : TThread
	{

		internal T_subLayer oParent ;

		// Loading worker thread
		protected internal override void Execute()
		{
			System.IO.Stream Strm = null ;

			DRAROVEL_HttpResponse resp;
			resp = default(DRAROVEL_HttpResponse) ;

			string sTpe = null ;
			bool fromCache = false ;
			bool cached = false ;

			try
			{
				try
				{
					Strm = null ;
					if ((oParent.Parent.oExtendedCache as T_tilesCache).GetUrl(oParent.Uid, oParent.Parent.FProxyUrl + oParent.Url, ref Strm, ref sTpe))
					{
						fromCache = true ;
						cached = true ;
						// A cached stream is owned by its cache item, so cached is set to keep the
						// finally block from freeing it. The stream is rewound so the layer reads
						// from the first byte.
						Strm.Position = 0 ;
					}
					else
					{
						fromCache = false ;
						if ( oParent.Parent.bIsDbActive )
						{
							Strm = null ;
							DRAROVEL_DbSqlite sqldb = new DRAROVEL_DbSqlite() ;
							try
							{
								sqldb.InitializeProvider() ;
								sqldb.sqlInitialize( oParent.Parent.oDbCfg, oParent.Parent.oDbCfg ) ;
								// The connect call runs with the working directory set to
								// Parent.Path, and the previous directory is restored even if
								// connecting throws.
								string savedir = __Global.ChangeDir( oParent.Parent.Path ) ;
								try
								{
									sqldb.sqlConnect( (TStrings) oParent.Parent.oDbCfg ) ;
								}
								finally
								{
									__Global.RestoreDir( savedir ) ;
								}
								// The tile's Url is passed as the query text, and the first row's
								// tile_data column holds the tile bytes. With no row, State
								// becomes 3 and nothing is cached.
								sqldb.sqlQueryOpen( oParent.Url, 0 ) ;
								try
								{
									if ( !sqldb.sqlQueryEof( 0 ) )
									{
										Strm = sqldb.sqlQueryGetBlob( "tile_data",0 ) ;
									}
									else
									{
										oParent.State = 3 ;
										return ; // no need to continue
									}
								}
								finally
								{
									sqldb.sqlQueryClose( 0 ) ;
								}
							}
							finally
							{
								__Global.FreeObject( ref sqldb ) ;
							}
							sTpe = "" ;
							// The database gives no content type, so it is derived from the
							// layer's configured format.
							switch ( oParent.Parent.iFormat )
							{
								case DRAROVEL_TilesServerFormat.Jpg : sTpe = "image/jpg" ;    break ;
								case DRAROVEL_TilesServerFormat.Png : sTpe = "image/png" ;    break ;
								default :                   sTpe = "x-protobuf" ; break ;
							}
						}
						else
						{
							if (oParent.Parent.bOffline)
							{
								oParent.State = 3;
								return;
							}

							// get from www, not from cache
							Strm = new System.IO.MemoryStream();
							sTpe = "";
							resp = DRAROVEL_WebUtils.HttpFetch(oParent.Parent.FProxyUrl + oParent.Url, Strm, null,
								true, oParent.Parent.iTimeOut,
								oParent.Parent.FUserAgent, oParent.Parent.FReferer,
								oParent.Parent.FUserName, oParent.Parent.FUserPass);


							if (resp.Status == 2)
							{
								oParent.State = 3;
								return;
							}
							else if (resp.Status == 3)
							{
								oParent.State = 3;
								return;
							}
							else if (resp.Status == 503 /* service unavailable */)
							{
								oParent.State = 3;
								return;
							}
							else if (resp.Status == 504)
							{
								oParent.State = 3;
								return;
							}
							else if (resp.Status == 200 /* success */)
							{
								sTpe = resp.ContentType;
							}
							else if (resp.Status != 200)
							{
								// Any status not handled above sets State 2. While RetryCnt is
								// below 4 the thread also waits 500 ms and counts the attempt, so
								// the fifth failure finds RetryCnt at 4 and returns without
								// waiting.
								if (oParent.RetryCnt >= 4)
									oParent.State = 2;
								else
								{
									oParent.State = 2;
									LorlaRel.RTL.__Global.Sleep(500);
									oParent.RetryCnt++;
								}
								return;
							}

						}
					}
				}
				catch (System.Exception E)
				{
					// Any exception while reading the cache, the database or the network ends with
					// State 4. The finally block still frees a stream the cache does not own.
					oParent.State = 4;
					return;
				}

				if (oParent.Parent == null)
					return;

				// create layer
				switch (__Global.DecodeContentType( sTpe, true ))
				{
					case DRAROVEL_ContentType.Png:
						oParent.Layer = new DRAROVEL_LayerPNG();
						break;

					case DRAROVEL_ContentType.Jpg:
						oParent.Layer = new DRAROVEL_LayerJPG();
						break;

					default:
						oParent.State = 4;
						return;
				}

				// create layer
				try
				{
					// In batch mode the layer object is created but is neither opened nor given
					// the stream.
					if (!oParent.Parent.bBatch)
					{
						oParent.Layer.Stream = Strm;
						// The caption is built from level, column and row: Level 5, Col 10 and Row
						// 7 give "5-10-7".
						oParent.Layer.Caption = LorlaRel.RTL.__Global.Format("%d-%d-%d", oParent.Level, oParent.Col, oParent.Row);
						oParent.Layer.Open();
						oParent.Layer.Extent = oParent.Extent;
						oParent.Layer.Viewer = oParent.Parent.Viewer ;
					}
				}
				catch (System.Exception ex)
				{
					__Global.FreeObject(ref oParent.Layer);
					oParent.State = 2;
					return;
				}


				// Only bytes that did not come from the cache are stored. PutUrl takes the stream
				// as the item's content, so cached is set to stop the finally block from freeing
				// it.
				if (!fromCache)
				{
					cached = true ;
					(oParent.Parent.oExtendedCache as T_tilesCache ).PutUrl(oParent.Uid, oParent.Parent.FProxyUrl + oParent.Url, Strm, sTpe, resp.ContentExpires) ;
				}

				oParent.State = 3 ;
			}
			finally
			{
				if ( !cached )
					__Global.FreeObject( ref Strm ) ;
			}

		}

		public T_thread(bool _boo)
			: base(_boo)
		{}
	}
}
