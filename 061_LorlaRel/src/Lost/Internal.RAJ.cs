using System;

using LorlaRel.RTL;
using LorlaRel.XML;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;

namespace Internal
{
	/// <summary>
	/// Reader of an OSM XML file for the OSM database import (OsmSqliteImporter): the SAX events build the
	/// nodes, ways and relations and hand each one, with the file's bounds, to the same table
	/// writer the PBF import uses (MAG).
	/// </summary>
	internal class RAJ : DRAROVEL_SAXContentHandler
	{
		/// <summary>
		/// node, way and relation hold the element being read; each is set on its start tag and
		/// cleared after being handed to the writer on its end tag.
		/// </summary>
		private MAG writer ;
		private DRAROVEL_OSMNode node ;
		private DRAROVEL_OSMWay way ;
		private DRAROVEL_OSMRelation relation ;

		/// <summary>
		/// Reader writing into the database of _import.
		/// </summary>
		public RAJ( OsmSqliteImporter _import ) : base()
		{
			writer = new MAG( _import ) ;
		}

		private static string attrValue( IVBSAXAttributes _attribs, string _name )
		{
			for ( int i = 0; i <= _attribs.Length - 1; i++ )
			{
				if ( _attribs.GetLocalName( i ) == _name )
					return _attribs.GetValue( i ) ;
			}
			// A missing attribute gives "", which is then passed to DotStrToFloat or StrToInt64 as
			// is.
			return "" ;
		}

		/// <inheritdoc/>
		public override void StartElement(
			string _uri, string _lname, string _qname, IVBSAXAttributes _attribs
		)
		{
			base.StartElement( _uri, _lname, _qname, _attribs ) ;

			if ( _lname == "bounds" )
			{
				// Longitude is x and latitude is y, so min/max lon and lat give the extent's X and
				// Y bounds.
				writer.BNVE( LorlaRel.RENNORIX.__Global.GisExtent(
					DotStrToFloat( attrValue( _attribs, "minlon" ) ),
					DotStrToFloat( attrValue( _attribs, "minlat" ) ),
					DotStrToFloat( attrValue( _attribs, "maxlon" ) ),
					DotStrToFloat( attrValue( _attribs, "maxlat" ) )
				) ) ;
			}
			else if ( _lname == "node" )
			{
				node = new DRAROVEL_OSMNode() ;
				node.id = StrToInt64( attrValue( _attribs, "id" ) ) ;
				node.ptg = new DRAROVEL_Point( DotStrToFloat( attrValue( _attribs, "lon" ) ),
				                               DotStrToFloat( attrValue( _attribs, "lat" ) ) ) ;
			}
			else if ( _lname == "way" )
			{
				way = new DRAROVEL_OSMWay() ;
				way.id = StrToInt64( attrValue( _attribs, "id" ) ) ;
			}
			else if ( _lname == "relation" )
			{
				relation = new DRAROVEL_OSMRelation() ;
				relation.id = StrToInt64( attrValue( _attribs, "id" ) ) ;
			}
			else if ( _lname == "tag" )
			{
				string k = attrValue( _attribs, "k" ) ;
				string v = attrValue( _attribs, "v" ) ;
				// A tag goes to the first open element in the order node, way, relation; tags
				// outside all three are dropped.
				if ( node != null )
					node.attrs.Add( k, v ) ;
				else if ( way != null )
					way.attrs.Add( k, v ) ;
				else if ( relation != null )
					relation.attrs.Add( k, v ) ;
			}
			else if ( _lname == "nd" )
			{
				if ( way != null )
					way.refs.Add( StrToInt64( attrValue( _attribs, "ref" ) ) ) ;
			}
			else if ( _lname == "member" )
			{
				if ( relation != null )
				{
					string t = attrValue( _attribs, "type" ) ;
					// Any member type other than "way" or "relation", including a missing one, is
					// taken as a node.
					DRAROVEL_OSMMemberType mt = DRAROVEL_OSMMemberType.node ;
					if ( t == "way" )
						mt = DRAROVEL_OSMMemberType.way ;
					else if ( t == "relation" )
						mt = DRAROVEL_OSMMemberType.relation ;
					relation.members.Add( new DRAROVEL_OSMMember(
						StrToInt64( attrValue( _attribs, "ref" ) ), mt, attrValue( _attribs, "role" )
					) ) ;
				}
			}
		}

		/// <inheritdoc/>
		public override void EndElement( string _uri, string _lname, string _qname )
		{
			base.EndElement( _uri, _lname, _qname ) ;

			// The null check ignores an end tag whose element was never started or was already
			// written.
			if ( ( _lname == "node" ) && ( node != null ) )
			{
				writer.dNVk( node ) ;
				node = null ;
			}
			else if ( ( _lname == "way" ) && ( way != null ) )
			{
				writer.XNVq( way ) ;
				way = null ;
			}
			else if ( ( _lname == "relation" ) && ( relation != null ) )
			{
				writer.UNVw( relation ) ;
				relation = null ;
			}
		}
	}
}
