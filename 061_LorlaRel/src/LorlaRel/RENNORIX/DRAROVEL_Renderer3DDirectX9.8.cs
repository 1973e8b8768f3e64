/*
 * Paints shape vertex colors in Direct3D mesh buffers and vector tiles, releases tiles, and runs
 * the ray tests that decide which buffer and vertex a pick hit. The painting methods take a vertex
 * range from the per-buffer selection lists in arBufSelInfo, through ILk or ULl, and write
 * mark_color into vertices from the first offset up to the end offset minus one. The mesh painters
 * then call Jur. ELa turns a screen point into a ray origin and direction. BLv, fLs and ILg walk
 * mesh triangles and pass each to lL2, which keeps the nearest hit in the pN9 context's d0, i0, j0
 * and _ptg across the whole pass.
 */
using global::System;
#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
	{
		
		/// <summary>
		/// Finds the first entry of arBufSelInfo[bufposi].ShpInfo whose Uid is _shpid, and whose
		/// Part is _part unless _part is -1. It then paints that shape's vertex runs in mesh
		/// buffers[i0] with each run's stored Color. Returns false before painting anything when no
		/// entry matches. On success startOffset comes back as -1 and endOffset holds the end of
		/// the last run painted.
		/// </summary>
		internal static bool ILk(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref int startOffset , ref int endOffset , LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			{
				int i=0 ; 
				LorlaRel.RTL.DRAROVEL_Color color=new LorlaRel.RTL.DRAROVEL_Color(); 
				LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo info=new LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo(); 
				LorlaRel.RTL.DRAROVEL_Color emptyColor=new LorlaRel.RTL.DRAROVEL_Color(); 
				emptyColor = default(LorlaRel.RTL.DRAROVEL_Color) ; 
				color = emptyColor ; 
				LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo shp=new LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo(); 
				bool res=false ; 
				i = 0 ; 
				// The check after the search relies on this -1 to tell that no entry matched.
				startOffset = -1 ; 
				while (true)
				{
					{
						// i is not reset, so on a later pass of the outer loop the search resumes
						// at the entry where the previous run stopped.
						int j_ = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo.Count -1 ;
						for ( ; i<=j_ ; i++)
						{
							if (ctx._part != -1)
							{
								shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
								if ((shp.Uid ==ctx._shpid)&&((ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Part ==ctx._part)))
								{
									startOffset = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Offset ; 
									shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
									color = shp.Color ; 
									info = shp ; 
									// Alpha comes from the stored color only for buffer types 9
									// and 10; for other types ctx.a keeps the value the caller
									// set.
									if ((ctx.bt==9)||(ctx.bt==10))
									{
										ctx.a = color.A ; 
									}
									ctx.r = color.R ; 
									ctx.g = color.G ; 
									ctx.b = color.B ; 
									// mark_color is built from ctx.a, ctx.b, ctx.g and ctx.r in
									// that argument order, and the painting loops copy it into
									// each vertex's Color.
									ctx.mark_color = global::LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB(ctx.a,ctx.b
										,ctx.g,ctx.r) ; 
									// Selected is written only on the entry that opens a run;
									// entries passed over in the walk keep their flag.
									if (ctx._mode)
									{
										info.Selected = true ; 
									}
									else
									{
										info.Selected = false ; 
									}
									ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] = info ; 
									break ; 
								}
							}
							else
							{
								// With _part of -1 every part of the shape matches, so only Uid is
								// compared.
								shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
								if (shp.Uid == ctx._shpid)
								{
									startOffset = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Offset ;
									shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
									color = shp.Color ; 
									info = shp ; 
									if ((ctx.bt==9)||(ctx.bt==10))
									{
										ctx.a = color.A ; 
									}
									ctx.r = color.R ; 
									ctx.g = color.G ; 
									ctx.b = color.B ; 
									ctx.mark_color = global::LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB(ctx.a,ctx.b
										,ctx.g,ctx.r) ; 
									if (ctx._mode)
									{
										info.Selected = true ; 
									}
									else
									{
										info.Selected = false ; 
									}
									ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] = info ; 
									break ; 
								}
							}
						} //end_for
					}
					// No matching entry: return false without painting or setting endOffset.
					if (startOffset == -1)
					{
						return res;
					}
					bool atEnd = false ;
					// Walks forward from the opening entry while entries keep matching. i ends on
					// the first entry that does not match, or on the last entry with atEnd set.
					while (true)
					{
						shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
						if (ctx._part != -1)
						{
							if ((shp.Uid != ctx._shpid)||(ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Part !=ctx._part))
							{
								break; 
							}
						}
						else
						{
							if (shp.Uid != ctx._shpid)
							{
								break; 
							}
							// When deselecting a whole shape, a change of stored color also ends
							// the run. Each part is then repainted with its own color on a later
							// pass of the outer loop.
							if ((!ctx._mode)&&(ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Color !=color))
							{
								break; 
							}
						}
						if (i < ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo.Count -1)
						{
							i++;
						}
						else
						{
							atEnd = true ;
							break; 
						}
					} //while
					// The run ends where the next shape entry begins; when the run takes in the
					// last entry, the buffer's vertex count is used instead.
					endOffset = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)].Offset ;
					// With null buffers the last run stops at the last entry's offset instead of
					// the mesh's vertex count.
					if ((buffers!=null)&&atEnd)
					{
						endOffset = (int)((buffers[ctx.i0] as Internal.Direct3DMesh).PuP()) ; 
					}
					// Type 9 paints the uuG array, type 10 the Suy array, and other types paint
					// nothing. Example: Offsets [0, 30, 60, 90], Uids [5, 7, 7, 8], _shpid 7,
					// _part -1. The search opens at i = 1 with startOffset 30, the walk stops at i
					// = 3 on Uid 8, endOffset is 90, and vertices 30 to 89 are painted.
					if (ctx.bt==9)
					{
						{
							int j_ = endOffset -1 ;
							for (int k=startOffset; k<=j_ ; k++)
							{
								(buffers[ctx.i0] as Internal.Direct3DMesh).uuG[0 +k].Color = (uint)ctx.mark_color ; 
							}
						}
					}
					else
					{
						if (ctx.bt==10)
						{
							{
								int j_ = endOffset -1 ;
								for (int k=startOffset; k<=j_ ; k++)
								{
									(buffers[ctx.i0] as Internal.Direct3DMesh).Suy[0 +k].Color = (uint)ctx.mark_color ; 
								}
							}
						}
					}
					// Reset here, so startOffset is -1 on return.
					startOffset = -1 ;
					shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(i)] ; 
					// The loop ends once the walk stopped on another shape or on the last entry.
					// Otherwise the stop was a color change inside the same shape, and the outer
					// loop paints the next run.
					if (shp.Uid != ctx._shpid)
					{
						break; 
					}
					if (ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo.Count -1 == i)
					{
						break; 
					}
				} //while
				// LLx runs only in selection mode, after all runs are painted.
				if (ctx._mode)
				{
					LLx(ref ctx); 
				}
				res = true ; 
				return res ; 
			}
		}
		
		/// <summary>
		/// Paints the range that ULl returns into vector tile tiles[i0] with mark_color, and does
		/// nothing when ULl returns false. ULl is given null buffers. When first equals the Offset
		/// of the last selection entry, last becomes the tile's Count, so the final shape is
		/// painted to the tile's end.
		/// </summary>
		internal static void RLZ(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] tiles )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (!ULl(ref ctx,ref first,ref last,null))
				{
					return; 
				} 
				int j=first ; 
				LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo.Count -1)] ; 
				if (j==shp.Offset)
				{
					last = tiles[(int)(ctx.i0)].Count ;
				}
				{
					int j_ = last -1 ;
					for (i=first; i<=j_ ; i++)
					{
						tiles[(int)(ctx.i0)].Buffer[i].Color = (uint)ctx.mark_color ; 
					}
				}
			}
		} 
		
		/// <summary>
		/// Performs the same steps as RLZ: the range comes from ULl, is stretched to the tile's
		/// Count for the last shape entry, and is painted with mark_color.
		/// </summary>
		internal static void oLh(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] tiles )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (!ULl(ref ctx,ref first,ref last,null))
				{
					return; 
				} 
				int j=first ; 
				LorlaRel.RENNORIX.DRAROVEL_Renderer3DShapeSelectionInfo shp = ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo[(int)(ctx.ec.arBufSelInfo[(int)(ctx.bufposi)].ShpInfo.Count -1)] ; 
				if (j==shp.Offset)
				{
					last = tiles[(int)(ctx.i0)].Count ;
				}
				{
					int j_ = last -1 ;
					for (i=first; i<=j_ ; i++)
					{
						tiles[(int)(ctx.i0)].Buffer[i].Color = (uint)ctx.mark_color ; 
					}
				}
			}
		} 
		
		/// <summary>
		/// Paints vertices first to last minus one of the uuG array of mesh buffers[i0] with
		/// mark_color, then calls Jur on that mesh. Nothing happens when ULl returns false.
		/// </summary>
		internal static void NLw(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (!ULl(ref ctx,ref first,ref last,buffers))
				{
					return; 
				} 
				{
					int j_ = last -1 ;
					for (i=first; i<=j_ ; i++)
					{
						((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).uuG[0 +i].Color = (uint)ctx.mark_color ; 
					}
				}
				((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Jur() ; 
			}
		} 
		
		/// <summary>
		/// In selection mode the range comes from ULl and is painted here, in uuG for type 9 or Suy
		/// for type 10. Otherwise ILk finds and repaints each run itself. Jur is called only when
		/// the chosen range method returned true.
		/// </summary>
		internal static void KLn(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (ctx._mode)
				{
					if (!ULl(ref ctx,ref first,ref last,buffers))
					{
						return; 
					} 
					if (ctx.bt==9)
					{
						{
							int j_ = last -1 ;
							for (i=first; i<=j_ ; i++)
							{
								((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).uuG[0 +i].Color = (uint)ctx.mark_color ; 
							}
						}
					}
					else
					{
						if (ctx.bt==10)
						{
							{
								int j_ = last -1 ;
								for (i=first; i<=j_ ; i++)
								{
									((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Suy[0 +i].Color = (uint)ctx.mark_color ; 
								}
							}
						}
					}
				}
				else
				{
					if (!ILk(ref ctx,ref first,ref last,buffers))
					{
						return; 
					}
				}
				((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Jur() ; 
			}
		}
		
		/// <summary>
		/// Like NLw, but paints the Suy array of mesh buffers[i0].
		/// </summary>
		internal static void KL4(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (!ULl(ref ctx,ref first,ref last,buffers))
				{
					return; 
				} 
				{
					int j_ = last -1 ;
					for (i=first; i<=j_ ; i++)
					{
						((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Suy[0 +i].Color = (uint)ctx.mark_color ; 
					}
				}
				((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Jur() ; 
			}
		} 
		
		/// <summary>
		/// Like NLw, but paints the Suy array of mesh buffers[i0].
		/// </summary>
		internal static void iL9(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.uNE ctx , ref LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			{
				int i=0 ; 
				int first=0 ; 
				int last=0 ; 
				if (!ULl(ref ctx,ref first,ref last,buffers))
				{
					return; 
				} 
				{
					int j_ = last -1 ;
					for (i=first; i<=j_ ; i++)
					{
						((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Suy[0 +i].Color = (uint)ctx.mark_color ; 
					}
				}
				((buffers[(int)(ctx.i0)]) as Internal.Direct3DMesh).Jur() ; 
			}
		} 
		
		/// <summary>
		/// Fills the shape cache for currentVL by enumerating its shapes over its whole Extent with
		/// addShapeToCache. Afterwards it adds a roof row and saves each vertex buffer group. Both
		/// cut extents are set to that Extent before the enumeration.
		/// </summary>
		internal static void xLj(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.yNL ctx )
		{
			__Global.fqP().Reset() ; 
			((ctx.ed).oTextureHelper as Internal.qNb).Muw() ; 
			ctx.ed.cutVectExtentL = ctx.ed.currentVL.Extent ; 
			ctx.ed.cutVectExtentV = ctx.ed.cutVectExtentL ; 
			// When ForEach returns false after at least one shape was added, blending is turned
			// off (if Transparency is not 100), the scene is ended and zUnit is restored from
			// old_zu. This all happens before the exception is thrown. With shpNo 0, a false
			// result falls through without recording a count.
			if (!ctx.lv.ForEach(ctx.ed.cutVectExtentL,"",null,"",true,((ctx.ed).oGIS).ScaleAsFloat
				,new global::LorlaRel.RENNORIX.DRAROVEL_ForEachShapeEvent(ctx.ed.addShapeToCache)))
			{
				if (ctx.ed.shpNo > 0)
				{
					if ((ctx.ed.currentVL != null)&&(ctx.ed.currentVL.Transparency !=100))
					{
						ctx.ed.blendOff() ; 
					}
					ctx.ed.e6J.EndScene() ; 
					ctx.ed.zUnit = ctx.old_zu ; 
					throw new global::LorlaRel.RENNORIX.EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL)
						,"partialRender",1) ; 
				}
			}
			else
			{
				// curVLlist[j] records the shape count only when the enumeration returned true.
				ctx.ed.curVLlist[(int)(ctx.j)] = ctx.ed.shpNo ; 
			}
			// These save calls run in the success case and in the empty-failure case alike.
			ctx.ed.addNewPolyRoofRow() ; 
			ctx.ed.saveVTLBufC(true,ref ctx.ed.vTLBufCR) ; 
			ctx.ed.saveVTLBufC(false,ref ctx.ed.vTLBufCW) ; 
			ctx.ed.saveVTLBufT(true,ref ctx.ed.vTLBufTR) ; 
			ctx.ed.saveVTLBufT(false,ref ctx.ed.vTLBufTW) ; 
			ctx.ed.saveWPLBuf() ; 
			ctx.ed.saveWPBuf() ; 
			ctx.ed.saveMPatchBufC() ; 
			ctx.ed.saveMPatchBufT() ; 
		}
		
		/// <summary>
		/// Releases the tile that arVectorTilesInfo[tileNo] points to. TileType picks the array and
		/// counter: 1 B68, 2 C6m, 3 N6i, 4 O6B, 9 u60, 10 S63, 11 meshLineTiles, 12 meshPointTiles;
		/// other types do nothing. Each case returns early when its counter is 0 or when TileIndex
		/// lies past the array's end.
		/// </summary>
		internal static void QLM(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.yNL ctx , int tileNo )
		{
			switch (ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileType)
			{
				case 1:
					{
						if (ctx.ed.meshVectTilesCounterCW == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.B68 ; 
						int len = 0 ; 
						if (tiles != null)
						{
							// A null array counts as length 0, so the index check below returns
							// early.
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.B68[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						// FreeObject takes the element by reference, so the resulting value is
						// stored back into the same slot.
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.B68[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshVectTilesCounterCW = ctx.ed.meshVectTilesCounterCW - 
							1 ; 
						// The array is resized to the decremented counter, which keeps array
						// length and counter equal. Array.Resize keeps the leading elements and
						// drops the trailing ones.
						System.Array.Resize(ref ctx.ed.B68,(int)(ctx.ed.meshVectTilesCounterCW)) ; 
						break; 
					}
				
				case 2:
					{
						if (ctx.ed.meshVectTilesCounterCR == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.C6m ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.C6m[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.C6m[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshVectTilesCounterCR = ctx.ed.meshVectTilesCounterCR - 
							1 ; 
						System.Array.Resize(ref ctx.ed.C6m,(int)(ctx.ed.meshVectTilesCounterCR)) ; 
						break; 
					}
				
				case 3:
					{
						if (ctx.ed.meshVectTilesCounterTW == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.N6i ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.N6i[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.N6i[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshVectTilesCounterTW = ctx.ed.meshVectTilesCounterTW - 
							1 ; 
						System.Array.Resize(ref ctx.ed.N6i,(int)(ctx.ed.meshVectTilesCounterTW)) ; 
						break; 
					}
				
				case 4:
					{
						if (ctx.ed.meshVectTilesCounterTR == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.O6B ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.O6B[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.O6B[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshVectTilesCounterTR = ctx.ed.meshVectTilesCounterTR - 
							1 ; 
						System.Array.Resize(ref ctx.ed.O6B,(int)(ctx.ed.meshVectTilesCounterTR)) ; 
						break; 
					}
				
				case 9:
					{
						if (ctx.ed.meshMPatchTilesCounterC == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.u60 ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.u60[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.u60[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshMPatchTilesCounterC = ctx.ed.meshMPatchTilesCounterC - 
							1 ; 
						System.Array.Resize(ref ctx.ed.u60,(int)(ctx.ed.meshMPatchTilesCounterC)) ; 
						break; 
					}
				
				case 10:
					{
						if (ctx.ed.meshMPatchTilesCounterT == 0)
						{
							return; 
						} 
						LorlaRel.RTL.DRAROVEL_Object[] tiles = ctx.ed.S63 ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						object obj = ctx.ed.S63[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] ;
						LorlaRel.RTL.__Global.FreeObject(ref obj) ; 
						ctx.ed.S63[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)] = (LorlaRel.RTL.DRAROVEL_Object)obj ; 
						ctx.ed.meshMPatchTilesCounterT = ctx.ed.meshMPatchTilesCounterT - 
							1 ; 
						System.Array.Resize(ref ctx.ed.S63,(int)(ctx.ed.meshMPatchTilesCounterT)) ; 
						break; 
					}
				
				case 11:
					{
						if (ctx.ed.meshLineTilesCounter == 0)
						{
							return; 
						} 
						LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] tiles = ctx.ed.meshLineTiles ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						// Line and point tile entries are not freed; instead their Buffer is
						// resized to length 0 before the list shrinks.
						System.Array.Resize(ref ctx.ed.meshLineTiles[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)].Buffer,(int)(0)) ; 
						ctx.ed.meshLineTilesCounter = ctx.ed.meshLineTilesCounter - 
							1 ; 
						System.Array.Resize(ref ctx.ed.meshLineTiles,(int)(ctx.ed.meshLineTilesCounter)) ; 
						break; 
					}
				
				case 12:
					{
						if (ctx.ed.meshPointTilesCounter == 0)
						{
							return; 
						} 
						LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] tiles = ctx.ed.meshPointTiles ; 
						int len = 0 ; 
						if (tiles != null)
						{
							len = ((System.Array)tiles).Length ;
						}
						if (len -1 < ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)
						{
							return; 
						}
						System.Array.Resize(ref ctx.ed.meshPointTiles[(int)(ctx.ed.arVectorTilesInfo[(int)(tileNo)].TileIndex)].Buffer,(int)(0)) ; 
						ctx.ed.meshPointTilesCounter = ctx.ed.meshPointTilesCounter - 
							1 ; 
						System.Array.Resize(ref ctx.ed.meshPointTiles,(int)(ctx.ed.meshPointTilesCounter)) ; 
						break; 
					}
				
			}
		} 
		
		/// <summary>
		/// Turns screen point pt into a ray. The pixel is mapped to the viewport's -1 to 1 range
		/// and divided by W6F.M11 and M22. With Z of 1, that point is turned by the upper 3x3 of
		/// the matrix aqG builds from h62, and that matrix's translation row gives the origin. Both
		/// then pass through the matrix aqG builds from x6D, by gqI and GqC respectively, and the
		/// direction goes through NqL.
		/// </summary>
		internal static void ELa(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , System.Drawing.Point pt , out global::SharpDX.Mathematics.Interop.RawVector3 rayOrigin 
			 , out global::SharpDX.Mathematics.Interop.RawVector3 rayDir )
		{
			global::SharpDX.Matrix viewInv ; 
			global::SharpDX.Matrix worldInv ; 
			global::SharpDX.Mathematics.Interop.RawVector3 p=new global::SharpDX.Mathematics.Interop.RawVector3() ; 
			global::SharpDX.Viewport vp ; 
			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport(ctx.ee.e6J,out vp) ; 
			// Example: pt.X 400 on an 800-wide viewport gives 2*400/800 - 1 = 0, the center; pt.X
			// 800 gives 1.
			p.X = (float)((2.0*pt.X /vp.Width -1.0)/ctx.ee.W6F.M11) ; 
			// Negated because pixel rows grow downward: pt.Y 0 on a 600-high viewport gives -(0 -
			// 1) = 1, the top edge.
			p.Y = (float)((-(2.0*pt.Y /vp.Height -1.0))/ctx.ee.W6F.M22) ; 
			p.Z = 1f ; 
			__Global.aqG(out viewInv,null,ctx.ee.h62) ; 
			global::SharpDX.Mathematics.Interop.RawVector3 origin ; 
			global::SharpDX.Mathematics.Interop.RawVector3 dir ; 
			// Only M11 to M33 are used, so the translation in viewInv does not enter the
			// direction.
			dir.X = p.X * viewInv.M11 + p.Y * viewInv.M21 + p.Z * viewInv.M31 ; 
			dir.Y = p.X * viewInv.M12 + p.Y * viewInv.M22 + p.Z * viewInv.M32 ; 
			dir.Z = p.X * viewInv.M13 + p.Y * viewInv.M23 + p.Z * viewInv.M33 ; 
			// The origin is the translation row M41 to M43.
			origin.X = viewInv.M41 ; 
			origin.Y = viewInv.M42 ; 
			origin.Z = viewInv.M43 ; 
			__Global.aqG(out worldInv,null,ctx.ee.x6D) ; 
			__Global.gqI(out rayOrigin,origin,worldInv) ; 
			__Global.GqC(out rayDir,dir,worldInv) ; 
			__Global.NqL(out rayDir,rayDir) ; 
		}
		
		/// <summary>
		/// Layer filter for a hit on buffer bufIndex. Returns true when _layer is null. Returns
		/// false when vbt is 0 or when no selection list has BufferType vbt and BufferIndex equal
		/// to the looked-up index. Otherwise returns whether that list's Layer has the same Name as
		/// _layer.
		/// </summary>
		internal static bool XL7(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , int bufIndex , int offset )
		{
			int bi = 0 ; 
			int si = 0 ; 
			int lastIdx = 0 ; 
			int index = 0 ; 
			LorlaRel.RENNORIX.DRAROVEL_Layer layer ; 
			bool res=false ; 
			if (ctx._layer == null)
			{
				res = true ; 
				return res ; 
			}
			res = false ; 
			if (ctx.vbt == 0)
			{
				return res ; 
			}
			index = bufIndex ; 
			// A bufIndex above bufSelInfoCounter is looked up as index 0.
			if (index > ctx.ee.bufSelInfoCounter)
			{
				index = 0 ; 
			}
			{
				int j_ = ctx.ee.bufSelInfoCounter -1 ;
				for (bi=0; bi<=j_ ; bi++)
				{
					if ((ctx.ee.arBufSelInfo[(int)(bi)].BufferType == ctx.vbt)&&(ctx.ee.arBufSelInfo[(int)(bi)].BufferIndex == index))
					{
						// The Layer compared belongs to the whole selection list, so whichever
						// shape entry the offset scan stops on, the answer is the same.
						lastIdx = ctx.ee.arBufSelInfo[(int)(bi)].ShpInfo.Count -1 ; 
						if (lastIdx == 0)
						{
							layer = ctx.ee.arBufSelInfo[(int)(bi)].Layer;
							if (layer.Name == (ctx._layer as DRAROVEL_Layer).Name)
							{
								res = true;
							}
							return res;
						}
						{
							int k_ = lastIdx ;
							for (si=0; si<=k_ ; si++)
							{
								if (ctx.ee.arBufSelInfo[(int)(bi)].ShpInfo[(int)(si)].Offset >= offset)
								{
									layer = ctx.ee.arBufSelInfo[(int)(bi)].Layer;
									if (layer.Name == (ctx._layer as DRAROVEL_Layer).Name)
									{
										res = true;
									}
									return res;
								}
							}
						}
						if (offset >= ctx.ee.arBufSelInfo[(int)(bi)].ShpInfo[(int)(lastIdx)].Offset)
						{
							layer = ctx.ee.arBufSelInfo[(int)(bi)].Layer;
							if (layer.Name == (ctx._layer as DRAROVEL_Layer).Name)
							{
								res = true;
							}
							return res;
						}
					}
				}
			}
			return res ; 
		}
		
		/// <summary>
		/// Tests whether pt lies within delta of the line through rayStart and rayEnd, and on
		/// success writes that distance to dist. Returns false without touching dist when delta is
		/// 0, when isendpoint is false, or when the distance exceeds delta.
		/// </summary>
		internal static bool qLD(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , global::SharpDX.Mathematics.Interop.RawVector3 rayStart , 
			global::SharpDX.Mathematics.Interop.RawVector3 rayEnd , global::SharpDX.Mathematics.Interop.RawVector3 pt , ref float dist )
		{
			double lenRay = 0 ; 
			double lenStart = 0 ; 
			double lenEnd = 0 ; 
			double halfPerim = 0 ; 
			double area=0 ; 
			double height = 0 ; 
			bool res=false ; 
			if (ctx.delta == 0f)
			{
				return res ; 
			}
			if (!ctx.isendpoint)
			{
				return res ; 
			}
			lenRay = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(rayStart.X -rayEnd.X)+LorlaRel.RTL.__Global.Sqr(rayStart.Y -rayEnd.Y)+
				LorlaRel.RTL.__Global.Sqr(rayStart.Z -rayEnd.Z)) ; 
			lenStart = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(rayStart.X -pt.X)+LorlaRel.RTL.__Global.Sqr(rayStart.Y -pt.Y)+
				LorlaRel.RTL.__Global.Sqr(rayStart.Z -pt.Z)) ; 
			lenEnd = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(rayEnd.X -pt.X)+LorlaRel.RTL.__Global.Sqr(rayEnd.Y -pt.Y)+
				LorlaRel.RTL.__Global.Sqr(rayEnd.Z -pt.Z)) ; 
			// Heron's formula gives the area of the triangle from its three sides. Its height over
			// the ray side is the distance to the infinite line, not to the segment.
			halfPerim = (lenRay+lenStart+lenEnd)/2.0 ; 
			area = LorlaRel.RTL.__Global.Sqrt(halfPerim*(halfPerim-lenRay)*(halfPerim-lenStart)*(halfPerim-lenEnd)) ; 
			// Example: rayStart (0,0,0), rayEnd (4,0,0), pt (0,3,0) give sides 4, 3 and 5, half
			// perimeter 6, area sqrt(6*2*3*1) = 6, and height 2*6/4 = 3.
			height = 2.0*area /lenRay ; 
			if (height > ctx.delta)
			{
				return res ; 
			}
			dist = (float)height ; 
			res = true ; 
			return res ; 
		}
		
		/// <summary>
		/// Tests one triangle and records the nearest hit in d0, j0 (vertIndex), i0 (bufIndex) and
		/// _ptg, returning true when it records one. When rqh misses, or hits beyond dd0, each
		/// corner is tested as a point near the line from z6e to vPickRayEnd through qLD. Those
		/// corner tests are skipped when dd0 is already below testval. Every recorded hit must
		/// first pass XL7.
		/// </summary>
		internal static bool lL2(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , global::SharpDX.Mathematics.Interop.RawVector3 v0 , 
			global::SharpDX.Mathematics.Interop.RawVector3 v1 , global::SharpDX.Mathematics.Interop.RawVector3 v2 , int bufIndex , int vertIndex )
		{
			bool res = false ; 
			if (__Global.rqh(v0,v1,v2,ctx.ee.z6e,ctx.ee.h6Q,out 
				 ctx.pu ,out  ctx.pv ,out  ctx.d ))
			{
				if (!XL7(ref ctx,bufIndex,vertIndex))
				{
					return res ; 
				}
				// dd0 is lowered to d before the comparison, so a triangle hit is taken whenever d
				// is at most the previous dd0, ties included.
				if (ctx.dd0 > ctx.d)
				{
					ctx.dd0 = ctx.d ; 
				}
				if (ctx.d <= ctx.dd0)
				{
					ctx.d0 = ctx.d ; 
					ctx.j0 = vertIndex ; 
					ctx.i0 = bufIndex ; 
					// pw completes the barycentric weights. For pu 0.25 and pv 0.25, pw is 0.5 and
					// _ptg = 0.5*v0 + 0.25*v1 + 0.25*v2; M carries the distance.
					ctx.pw = 1.0f -(ctx.pu +ctx.pv) ; 
					ctx._ptg.X = ctx.pw * v0.X + ctx.pu * v1.X + ctx.pv * v2.X ; 
					ctx._ptg.Y = ctx.pw * v0.Y + ctx.pu * v1.Y + ctx.pv * v2.Y ; 
					ctx._ptg.Z = ctx.pw * v0.Z + ctx.pu * v1.Z + ctx.pv * v2.Z ; 
					ctx._ptg.M = ctx.d0 ; 
					res = true ; 
					return res ; 
				}
			}
			// Once a triangle hit nearer than testval is known, corner tests are not run.
			if (ctx.dd0 < ctx.testval)
			{
				return res ; 
			}
			// qLD writes ctx.d. Corner hits compare against d0 rather than dd0, and _ptg is set to
			// the corner itself.
			if (qLD(ref ctx,ctx.ee.z6e,ctx.vPickRayEnd,v0,ref ctx.d))
			{
				// A failed layer check returns at once, so the remaining corners are not tested.
				if (!XL7(ref ctx,bufIndex,vertIndex))
				{
					return res ; 
				}
				if (ctx.d <= ctx.d0)
				{
					ctx.d0 = ctx.d ; 
					ctx.j0 = vertIndex ; 
					ctx.i0 = bufIndex ; 
					ctx._ptg.X = v0.X ; 
					ctx._ptg.Y = v0.Y ; 
					ctx._ptg.Z = v0.Z ; 
					ctx._ptg.M = ctx.d0 ; 
					res = true ; 
				}
			}
			if (qLD(ref ctx,ctx.ee.z6e,ctx.vPickRayEnd,v1,ref ctx.d))
			{
				if (!XL7(ref ctx,bufIndex,vertIndex))
				{
					return res ; 
				}
				if (ctx.d <= ctx.d0)
				{
					ctx.d0 = ctx.d ; 
					ctx.j0 = vertIndex ; 
					ctx.i0 = bufIndex ; 
					ctx._ptg.X = v1.X ; 
					ctx._ptg.Y = v1.Y ; 
					ctx._ptg.Z = v1.Z ; 
					ctx._ptg.M = ctx.d0 ; 
					res = true ; 
				}
			}
			if (qLD(ref ctx,ctx.ee.z6e,ctx.vPickRayEnd,v2,ref ctx.d))
			{
				if (!XL7(ref ctx,bufIndex,vertIndex))
				{
					return res ; 
				}
				if (ctx.d <= ctx.d0)
				{
					ctx.d0 = ctx.d ; 
					ctx.j0 = vertIndex ; 
					ctx.i0 = bufIndex ; 
					ctx._ptg.X = v2.X ; 
					ctx._ptg.Y = v2.Y ; 
					ctx._ptg.Z = v2.Z ; 
					ctx._ptg.M = ctx.d0 ; 
					res = true ; 
				}
			}
			return res ; 
		}
		
		/// <summary>
		/// Triangle-only variant with no layer filter and no corner tests, returning false when
		/// h6Q.X is NaN. A hit is recorded in the same fields as lL2 when d is at most d0.
		/// </summary>
		internal static bool oLF(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , global::SharpDX.Mathematics.Interop.RawVector3 v0 , 
			global::SharpDX.Mathematics.Interop.RawVector3 v1 , global::SharpDX.Mathematics.Interop.RawVector3 v2 , int bufIndex , int vertIndex )
		{
			bool res = false ; 
			if (LorlaRel.RTL.__Global.IsNan(ctx.ee.h6Q.X))
			{
				return res ; 
			}
			if ((__Global.rqh(v0,v1,v2,ctx.ee.z6e,ctx.ee.h6Q,out 
				 ctx.pu ,out  ctx.pv ,out  ctx.d ))&&(ctx.d <= ctx.d0))
			{
				ctx.d0 = ctx.d ; 
				ctx.j0 = vertIndex ; 
				ctx.i0 = bufIndex ; 
				ctx.pw = 1.0f -(ctx.pu +ctx.pv) ; 
				ctx._ptg.X = ctx.pw * v0.X + ctx.pu * v1.X + ctx.pv * v2.X ; 
				ctx._ptg.Y = ctx.pw * v0.Y + ctx.pu * v1.Y + ctx.pv * v2.Y ; 
				ctx._ptg.Z = ctx.pw * v0.Z + ctx.pu * v1.Z + ctx.pv * v2.Z ; 
				ctx._ptg.M = ctx.d0 ; 
				res = true ; 
				return res ; 
			}
			return res ; 
		}
		
		/// <summary>
		/// Runs lL2 over the first count meshes of buffers, reading uuG in disjoint triples
		/// (0,1,2), (3,4,5) and so on, up to PuP() vertices. Returns true if any triangle recorded
		/// a hit. The triple's first vertex index k and the mesh index i become j0 and i0 in the
		/// context.
		/// </summary>
		internal static bool BLv(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , int count , LorlaRel.RTL.DRAROVEL_Object[] buffers , ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DColorTriangleListBuffer buf )
		{
			int i = 0 ; 
			int k = 0 ; 
			bool res = false ; 
			if (count > 0)
			{
				{
					int j_ = count -1 ;
					for (i=0; i<=j_ ; i++)
					{
						ctx.numvert = (int)((buffers[(int)(i)] as Internal.Direct3DMesh).PuP()) ; 
						k = 0 ; 
						while (true)
						{
							if (lL2(ref ctx,(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).uuG[0 +k].P),
								(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).uuG[0 +k +1].P),(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).uuG[0 +k +2].P)
								,i,k))
							{
								res = true ; 
							}
							k += 3 ; 
							// The test comes after the first triple, so each mesh is tested at
							// least once; with 6 vertices the triples start at 0 and 3.
							if (k >= ctx.numvert)
							{
								break; 
							}
						} //while
					}
				}
			}
			return res ; 
		}
		
		/// <summary>
		/// Same walk as BLv, over the Suy array of each mesh.
		/// </summary>
		internal static bool fLs(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , int count , LorlaRel.RTL.DRAROVEL_Object[] buffers , LorlaRel.RENNORIX.DRAROVEL_Renderer3DTextureTriangleListBuffer buf )
		{
			int i = 0 ; 
			int k = 0 ; 
			bool res = false ; 
			if (count > 0)
			{
				{
					int j_ = count -1 ;
					for (i=0; i<=j_ ; i++)
					{
						ctx.numvert = (int)((buffers[(int)(i)] as Internal.Direct3DMesh).PuP()) ; 
						k = 0 ; 
						while (true)
						{
							if (lL2(ref ctx,(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).Suy[0 +k].P),
								(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).Suy[0 +k +1].P),(global::SharpDX.Mathematics.Interop.RawVector3)((buffers[(int)(i)] as Internal.Direct3DMesh).Suy[0 +k +2].P)
								,i,k))
							{
								res = true ; 
							}
							k += 3 ; 
							if (k >= ctx.numvert)
							{
								break; 
							}
						} //while
					}
				}
			}
			return res ; 
		} 
		
		/// <summary>
		/// Walks the Suy array of each of the first count meshes with overlapping triples,
		/// advancing one vertex at a time and passing each triple to lL2.
		/// </summary>
		internal static bool ILg(ref LorlaRel.RENNORIX.DRAROVEL_Renderer3DDirectX9.pN9 ctx , int count , LorlaRel.RTL.DRAROVEL_Object[] buffers )
		{
			int i = 0 ; 
			int k = 0 ; 
			global::SharpDX.Mathematics.Interop.RawVector3 v0 = new global::SharpDX.Mathematics.Interop.RawVector3() ; 
			global::SharpDX.Mathematics.Interop.RawVector3 v1 = new global::SharpDX.Mathematics.Interop.RawVector3() ; 
			global::SharpDX.Mathematics.Interop.RawVector3 v2 = new global::SharpDX.Mathematics.Interop.RawVector3() ; 
			Internal.Direct3DMesh mesh=null ; 
			bool res=false ; 
			if (count > 0)
			{
				{
					int j_ = count -1 ;
					for (i=0; i<=j_ ; i++)
					{
						ctx.numvert = (int)((buffers[(int)(i)] as Internal.Direct3DMesh).PuP()) ; 
						mesh = (buffers[(int)(i)] as Internal.Direct3DMesh);
						k = 0 ; 
						while (true)
						{
							v0 = (global::SharpDX.Mathematics.Interop.RawVector3)(mesh.Suy[0 +k].P);
							v1 = (global::SharpDX.Mathematics.Interop.RawVector3)(mesh.Suy[0 +k +1].P);
							v2 = (global::SharpDX.Mathematics.Interop.RawVector3)(mesh.Suy[0 +k +2].P);
							if (lL2(ref ctx,v0,v1,v2,i,k))
							{
								res = true ; 
							}
							k++ ; 
							// Stops once k passes numvert - 3: with 5 vertices the triples start
							// at 0, 1 and 2, giving three triangles.
							if (k > ctx.numvert -3)
							{
								break; 
							}
						} //while
					}
				}
			}
			return res ; 
		}
		
	}
}
#pragma warning restore 1591
