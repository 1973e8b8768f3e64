/*
 * Turns an OpenStreetMap XML stream into layer shapes through SAX callbacks. StartElement copies
 * attributes of node, way, nd, tag, relation and member elements into working fields on the owning
 * layer, and EndElement builds shapes from them when the element closes. All working state lives
 * on the layer, so the callbacks depend on document order. Node coordinates are stored in YVMe as
 * each node opens, so a way's nd refs resolve only against nodes seen earlier. Ways are stored in
 * TVMQ by id, so relation members resolve only against earlier ways.
 */
using System;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.XML;
using __Global = LorlaRel.RTL.__Global;

namespace Internal
{
	class T_OSMSaxHandler : DRAROVEL_SAXContentHandler
	{
		internal T_OSMSaxHandler( LorlaRel.RENNORIX.DRAROVEL_LayerOSM A )
			: base()
		{
			oLayer = A;
			oTagList = new OsmTagFilter();
		}

		public override void StartElement(
			string            A  ,
			string            B  ,
			string            C  ,
			IVBSAXAttributes  D
		)
		{
			int U;

			base.StartElement( A, B, C, D );
			// Opening a node or way sets GVM7 and clears FVMs. Attributes of any element are
			// handled only while GVM7 is set, and closing a node clears it.
			if( ( B == "node" ) || ( B == "way" ) )
			{
				oLayer.GVM7 = true;
				oLayer.FVMs.Clear();
			}
			if( oLayer.GVM7 && ( D.Length > 0 ) )
			{
				if( B == "node" )
				{
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "lat" )
							oLayer.kVMU.Y = LorlaRel.RTL.__Global.DotStrToFloat( D.GetValue( U ) );
						else if( D.GetLocalName( U ) == "lon" )
							oLayer.kVMU.X = LorlaRel.RTL.__Global.DotStrToFloat( D.GetValue( U ) );
						else if( D.GetLocalName( U ) == "id" )
							oLayer.VVM0 = LorlaRel.RTL.__Global.StrToInt64( D.GetValue( U ) );
					}
					// The node is registered at open time with whatever lat, lon and id were
					// parsed; a missing attribute keeps the previous node's value.
					oLayer.YVMe.AddFeature( oLayer.VVM0, oLayer.kVMU );
				}
				else if( B == "way" )
				{
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "id" )
						{
							oLayer.VVM0 = LorlaRel.RTL.__Global.StrToInt64( D.GetValue( U ) );
							break;
						}
					}
					// A way starts as kind 1. zVMm and MVM8 at -1 mean no nd has been seen yet.
					oLayer.PVMB = 1;
					oLayer.zVMm = -1;
					oLayer.MVM8 = -1;
				}
				else if( B == "nd" )
				{
					oLayer.qVM3 = -1;
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "ref" )
						{
							oLayer.qVM3 = LorlaRel.RTL.__Global.StrToInt64( D.GetValue( U ) );
							break;
						}
					}
					// The first ref goes to zVMm and every ref to MVM8, so at way end they hold
					// the first and last refs. For example, refs 5, 8, 5 leave both at 5. A point
					// is added to fVMK only when the ref is found in YVMe; unknown refs are
					// skipped.
					if( oLayer.zVMm == -1L )
						oLayer.zVMm = oLayer.qVM3;
					oLayer.MVM8 = oLayer.qVM3;
					if( ( oLayer.qVM3 != -1 ) &&
						oLayer.YVMe.GetFeature2D( oLayer.qVM3, ref oLayer.kVMU ) )
						oLayer.fVMK.Add( oLayer.kVMU );
				}
				else if( B == "tag" )
				{
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "k" )
							oLayer.GVMD = D.GetValue( U );
						else if( D.GetLocalName( U ) == "v" )
							oLayer.aVM2 = D.GetValue( U );
					}
					// A tag missing k or v reuses that value from the previous tag.
					oLayer.vVM9( oLayer.GVMD, oLayer.aVM2 );
				}
				else if( B == "relation" )
				{
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "id" )
						{
							oLayer.VVM0 = LorlaRel.RTL.__Global.StrToInt64( D.GetValue( U ) );
							break;
						}
					}
				}
				else if( B == "member" )
				{
					oLayer.qVM3 = -1;
					for( U = 0 ; U <= D.Length - 1 ; U++ )
					{
						if( D.GetLocalName( U ) == "ref" )
						{
							oLayer.qVM3 = LorlaRel.RTL.__Global.StrToInt64( D.GetValue( U ) );
							break;
						}
					}
					// Only positive refs are kept. They are stored as decimal strings and parsed
					// back to Int64 at relation end.
					if( oLayer.qVM3 > 0 )
						oLayer.uVMi.Add( LorlaRel.RTL.__Global.IntToStr( oLayer.qVM3 ) );
				}
			}
		}

		public override void EndElement( string A, string B, string C )
		{
			int    X;
			int    U;
			int    E;
			Int64  N;
			Boolean K;
			DRAROVEL_Shape Z;
			DRAROVEL_FieldInfo R;
			Object O;
			byte[] p = null;

			base.EndElement( A, B, C );
			// OVMv counts every closing element, and every 200th one calls HourglassShake.
			oLayer.OVMv++;
			if( oLayer.OVMv % 200 == 0 )
				oLayer.HourglassShake();
			if( B == "node" )
			{
				// A node becomes its own shape only when AdditionalNodes is set and at least one
				// of its tags passes oTagList. Other nodes serve only as coordinates for ways.
				if( oLayer.AdditionalNodes )
				{
					K = false;
					for( U = 0 ; U <= oLayer.FVMs.Count - 1 ; U++ )
					{
						if( !oTagList.IsIgnored( oLayer.FVMs[ U ].jVMx ) )
						{
							K = true;
							break;
						}
					}
					if( K )
					{
						oLayer.LVMh( oLayer.VVM0 );
						oLayer.OVMg.AddPoint( oLayer.kVMU );
						for( U = 0 ; U <= oLayer.FVMs.Count - 1 ; U++ )
						{
							oLayer.HVM4(
								oLayer.FVMs[ U ].jVMx,
								oLayer.FVMs[ U ].jVMl,
								oLayer.OVMg
							);
						}
						oLayer.OVMg.Unlock();
					}
				}
				oLayer.GVM7 = false;
				oLayer.FVMs.Clear();
			}
			else if( B == "way" )
			{
				// A way whose first and last refs match starts as kind 0, as does a way with no
				// nd, since both fields stay -1. The tag checks then run in order, so area=yes
				// outranks the other tests. Ways that are not closed stay kind 1.
				if( oLayer.zVMm == oLayer.MVM8 )
					oLayer.PVMB = 0;
				if( oLayer.PVMB == 0 )
				{
					if( oLayer.EVMZ( "area", "yes" ) > -1 )
						oLayer.PVMB = 0;
					else if( oLayer.EVMZ( "area", "no" ) > -1 )
						oLayer.PVMB = 1;
					else if( oLayer.EVMZ( "junction", "roundabout" ) > -1 )
						oLayer.PVMB = 1;
					else if( oLayer.NVMk( "barrier" ) > -1 )
						oLayer.PVMB = 1;
					else if( oLayer.EVMZ( "highway", "services" ) > -1 )
						oLayer.PVMB = 1;
				}
				if( oLayer.PVMB > -1 )
				{
					switch( oLayer.PVMB )
					{
						case 0: oLayer.LVMn( oLayer.VVM0 ); break;
						case 1: oLayer.KVMw( oLayer.VVM0 ); break;
					}
					// The 9-byte record holds the new shape's Uid in BitConverter byte order plus
					// the kind byte. It is keyed by way id so that relation end can find the shape
					// again.
					Array.Resize( ref p, 9 );
					Buffer.BlockCopy( BitConverter.GetBytes( oLayer.OVMg.Uid ), 0, p, 0, 8 );
					p[ 8 ] = (byte)oLayer.PVMB;
					oLayer.TVMQ.AddFeature( oLayer.VVM0, p );
					for( U = 0 ; U <= oLayer.fVMK.Count - 1 ; U++ )
						oLayer.OVMg.AddPoint( oLayer.fVMK[ U ] );
					for( U = 0 ; U <= oLayer.FVMs.Count - 1 ; U++ )
					{
						oLayer.HVM4(
							oLayer.FVMs[ U ].jVMx,
							oLayer.FVMs[ U ].jVMl,
							oLayer.OVMg
						);
					}
					oLayer.FVMs.Clear();
					oLayer.PVMB = -1;
					oLayer.fVMK.Clear();
					oLayer.OVMg.Unlock();
				}
			}
			else if( B == "relation" )
			{
				// Relations tagged type=multipolygon get kind 0 and all others kind 1.
				oLayer.PVMB = 1;
				if( oLayer.EVMZ( "type", "multipolygon" ) > -1 )
					oLayer.PVMB = 0;
				switch( oLayer.PVMB )
				{
					case 0: oLayer.LVMn( oLayer.VVM0 ); break;
					case 1: oLayer.KVMw( oLayer.VVM0 ); break;
				}
				if( oLayer.PVMB >= 0 )
				{
					oLayer.OVMg.Reset();
					for( U = 0 ; U <= oLayer.uVMi.Count - 1 ; U++ )
					{
						Z = null;
						if( oLayer.TVMQ.GetFeature(
							LorlaRel.RTL.__Global.StrToInt64( oLayer.uVMi[ U ] ),
							ref p
						) )
						{
							N = BitConverter.ToInt64( p, 0 );
							// The kind byte picks the indexed layer that the member way was built
							// in, and the stored Uid finds its shape there.
							Z = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)oLayer[ p[ 8 ] ])
								.GetShape( N );
						}
						if( Z != null )
						{
							Z.Lock( DRAROVEL_Lock.Projection );
							// Each member part becomes a new part of the relation shape. The
							// member is then hidden so the geometry does not appear twice. Fields
							// are copied except osm_id and empty or null values, so the relation
							// keeps its own id.
							for( E = 0 ; E <= Z.GetNumParts() - 1 ; E++ )
							{
								oLayer.OVMg.AddPart();
								for( X = 0 ; X <= Z.GetPartSize( E ) - 1 ; X++ )
								{
									oLayer.OVMg.AddPoint3D(
										Z.GetPoint3D( E, X )
									);
								}
							}
							Z.Unlock();
							Z.IsHidden = true;
							for( E = 0 ; E <= oLayer.OVMg.Layer.Fields.Count - 1 ; E++ )
							{
								R = oLayer.OVMg.Layer.Fields[ E ];
								if( R.Name == "osm_id" )
									continue;
								else if( Z.Layer.FindField( R.Name ) > -1 )
								{
									O = Z.GetFieldEx( R.Name );
									if( ( !LorlaRel.RTL.__Global.VarIsEmpty( O ) ) &&
										( !LorlaRel.RTL.__Global.VarIsNull( O ) )
									)
										oLayer.OVMg.SetField( R.Name, O );
								}
							}
						}
					}
					for( U = 0 ; U <= oLayer.FVMs.Count - 1 ; U++ )
					{
						oLayer.HVM4(
							oLayer.FVMs[ U ].jVMx,
							oLayer.FVMs[ U ].jVMl,
							oLayer.OVMg
						);
					}
					oLayer.OVMg.Unlock();
				}
				// These are cleared even when no shape was built, ready for the next relation.
				oLayer.FVMs.Clear();
				oLayer.PVMB = -1;
				oLayer.uVMi.Clear();
			}
		}

		public override void Characters( string A )
		{
			base.Characters( A );
		}

		public override void FatalError( ISAXLocator_ A, string B, int C )
		{
			// Only a non-empty message raises. The exception carries the resource text, the
			// message, sPath and the locator's line number.
			if( !LorlaRel.RTL.__Global.IsStringEmpty( B ) )
				throw new EGIS_Exception(
					LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT ) + "; " + B,
					sPath,
					A.LineNumber
				);
		}

		private DRAROVEL_LayerOSM   oLayer;
		private OsmTagFilter             oTagList;
	};
}
