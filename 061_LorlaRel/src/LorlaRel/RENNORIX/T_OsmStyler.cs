/*
 * Configures vector layers for OSM points, lines and polygons. Each public method sets the
 * coordinate system to EPSG 4326 and adds a fixed attribute schema that starts with osm_id and
 * ends with a 250-character tags field. It also sets the layer's default shape type. For lines and
 * polygons it then appends one render section per query string. SetLineLayer passes each query
 * with pen settings to dbg, and SetPolygonLayer passes each query with a fill colour and brush
 * style to dbh. Both helpers call ParamsList.Add and then write through Params. The two small
 * structs only carry the layer into those helpers by ref.
 */
using System;
using System.Drawing;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Handles OSM styling.
	/// </summary>
	internal class T_OsmStyler
	{
		#region static internal

		/// <summary>
		/// Set a point layer.
		/// </summary>
		/// <param name="_layer">
		/// editable layer
		/// </param>
		public static void SetPointLayer(
			DRAROVEL_LayerVector _layer
		)
		{
			// EPSG 4326 is the WGS 84 longitude and latitude system, the same kind of coordinates
			// as the lat and lon values of OSM nodes.
			_layer.SetCSByEPSG( 4326 );
			// The numeric field has width 18 and no decimals, so whole ids of up to 18 digits fit.
			_layer.AddField("osm_id",              DRAROVEL_FieldType.Number, 18, 0);
			_layer.AddField("name",                DRAROVEL_FieldType.String, 100,  0);
			_layer.AddField("amenity",             DRAROVEL_FieldType.String, 100,  0);
			_layer.AddField("barrier",             DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("highway",             DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("tourism",             DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("shop",                DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("historic",            DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("addr_housenumber",    DRAROVEL_FieldType.String, 25,  0);
			_layer.AddField("addr_street",         DRAROVEL_FieldType.String, 25,  0);
			// tags is the widest field here, at 250 characters. The line layer matches its text
			// with LIKE patterns.
			_layer.AddField("tags",                DRAROVEL_FieldType.String, 250, 0);
			// The label template places the name field first, then addr_housenumber.
			_layer.Params.Labels.Value = "{name}{addr_housenumber}";
			_layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
			_layer.Params.Marker.Size  = 80;
			_layer.Params.Labels.Color= DRAROVEL_Color.FromARGB(0xffffffff);
			// With Point as the default shape type, shapes added without an explicit type are
			// created as points.
			_layer.DefaultShapeType = DRAROVEL_ShapeType.Point ;
		}

		/// <summary>
		/// Set a line layer.
		/// </summary>
		/// <param name="_layer">
		/// editable layer
		/// </param>
		public static void SetLineLayer(
			DRAROVEL_LayerVector _layer
		)
		{
			// rec only carries the layer to dbg, and it is filled before any dbg call.
			LineLayerStyling rec = new LineLayerStyling() ;
			rec._layer = _layer ;

			_layer.SetCSByEPSG( 4326 );
			// The line schema repeats osm_id, name, amenity and tags from the point layer and adds
			// keys such as waterway, railway, boundary and oneway.
			_layer.AddField("osm_id",              DRAROVEL_FieldType.Number, 18, 0);
			_layer.AddField("name",                DRAROVEL_FieldType.String, 100, 0);
			_layer.AddField("amenity",             DRAROVEL_FieldType.String, 100, 0);
			_layer.AddField("highway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("waterway",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("railway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("boundary",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("natural",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("barrier",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("junction",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("surface",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("service",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("aeroway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("bridge",              DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("oneway",              DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("tags",                DRAROVEL_FieldType.String, 250, 0);
			// Labels read the name field, use Follow alignment and sit at the middle-centre
			// position.
			_layer.Params.Labels.Field = "name";
			_layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow ;
			_layer.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter ;
			_layer.Params.Labels.Color = DRAROVEL_Color.FromARGB( 0xffffffff ) ;
			// Arc is the default shape type for this layer, so lines are stored as arcs.
			_layer.DefaultShapeType = DRAROVEL_ShapeType.Arc ;
			_layer.MultipassRendering = true ;

			// Each dbg call appends one section with, in order: the query, the main pen colour,
			// width and style, then the outline colour, width and style. For example,
			// highway='primary' gets width 11, a solid pen and outline width 1.
			dbg( ref rec, "highway='private'", DRAROVEL_Color.FromABGR( 0xffd4d4f7 ), 4, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='motorway'", DRAROVEL_Color.FromABGR( 0xffbd9b84 ), 4, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='motorway_link'", DRAROVEL_Color.FromABGR( 0xffbd9b84 ), 4, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='primary'", DRAROVEL_Color.FromABGR( 0xffa3a2ec ), 11, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='secondary'", DRAROVEL_Color.FromABGR( 0xffa4d6fd ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='tertiary'", DRAROVEL_Color.FromABGR( 0xffb2fefe ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='trunk_link'", DRAROVEL_Color.FromABGR( 0xffb2fefe ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='primary_link'", DRAROVEL_Color.FromABGR( 0xffa3a2ec ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='living_street'", DRAROVEL_Color.FromABGR( 0xffa3a2ec ), 5, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='road'", DRAROVEL_Color.FromABGR( 0xffb2fefe ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='trunk'", DRAROVEL_Color.FromABGR( 0xffb2fefe ), 10, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='service'", DRAROVEL_Color.FromABGR( 0xffffffff ), 3, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='pedestrian'",      DRAROVEL_Color.FromABGR( 0xffededed ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='residential'",     DRAROVEL_Color.FromABGR( 0xffffffff ), 6, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='unclassified'",    DRAROVEL_Color.FromABGR( 0xffffffff ), 6, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Solid ) ;
			// From track to bridleway, every entry uses width 2 with a dash or dot pen and outline
			// width 0.
			dbg( ref rec, "highway='track'",           DRAROVEL_Color.FromABGR( 0xff17759d ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='footway'",         DRAROVEL_Color.FromABGR( 0xff7484f6 ), 2, DRAROVEL_PenStyle.Dot, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='path'",            DRAROVEL_Color.FromABGR( 0xff6d7c6e ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='steps'",           DRAROVEL_Color.FromABGR( 0xff7280f9 ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='cycleway'",        DRAROVEL_Color.FromABGR( 0xffff0000 ), 2, DRAROVEL_PenStyle.Dot, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "highway='bridleway'",       DRAROVEL_Color.FromABGR( 0xffff0000 ), 2, DRAROVEL_PenStyle.Dot, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			// All five waterway values share one colour, width 7, a solid pen and outline width 0.
			dbg( ref rec, "waterway='river'",          DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "waterway='stream'",         DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "waterway='canal'",          DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "waterway='drain'",        DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "waterway='ditch'",        DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 7, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			// The three railway entries are the only ones whose outline colour differs from the
			// rest, and they keep outline width 1.
			dbg( ref rec, "railway='rail'",            DRAROVEL_Color.FromABGR( 0xffffffff ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xff808080 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "railway='tram'",            DRAROVEL_Color.FromABGR( 0xffffffff ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xff808080 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "railway='razed'",            DRAROVEL_Color.FromABGR( 0xffffffff ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xff808080 ), 1, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "natural='coastline'",       DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), 2, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "boundary='administrative'", DRAROVEL_Color.FromABGR( 0xff991a9e ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "barrier='fence'",            DRAROVEL_Color.FromABGR( 0xff6d7c6e ), 2, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			// These last three queries test the tags text with LIKE, where % matches any run of
			// characters. Any line whose tags contain addr:, power= or aeroway= therefore matches
			// the corresponding query.
			dbg( ref rec, "tags like '%addr:%'",            DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 1, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "tags like '%power=%'",            DRAROVEL_Color.FromABGR( 0xff0000ff ), 1, DRAROVEL_PenStyle.Dash, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
			dbg( ref rec, "tags like '%aeroway=%'",            DRAROVEL_Color.FromABGR( 0xfffed1e9 ), 1, DRAROVEL_PenStyle.Solid, DRAROVEL_Color.FromABGR( 0xffe0e0e0 ), 0, DRAROVEL_PenStyle.Solid ) ;
		}

		/// <summary>
		/// Set a polygon layer.
		/// </summary>
		/// <param name="_layer">
		/// editable layer
		/// </param>
		public static void SetPolygonLayer(
			DRAROVEL_LayerVector _layer
		)
		{
			// rec only carries the layer to dbh, and it is filled before any dbh call.
			PolygonLayerStyling rec = new PolygonLayerStyling() ;
			rec._layer = _layer ;

			_layer.SetCSByEPSG( 4326 );
			// The polygon schema adds area keys such as landuse, leisure, building, area, type,
			// parking and sport, and keeps osm_id first and tags last.
			_layer.AddField("osm_id",              DRAROVEL_FieldType.Number, 18, 0);
			_layer.AddField("name",                DRAROVEL_FieldType.String, 100, 0);
			_layer.AddField("amenity",             DRAROVEL_FieldType.String, 100, 0);
			_layer.AddField("landuse",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("leisure",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("natural",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("waterway",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("building",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("boundary",            DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("highway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("railway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("area",                DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("type",                DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("service",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("aeroway",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("parking",             DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("sport",               DRAROVEL_FieldType.String, 25, 0);
			_layer.AddField("tags",                DRAROVEL_FieldType.String, 250, 0);
			_layer.DefaultShapeType = DRAROVEL_ShapeType.Polygon;
			// This Clear pattern is written through Params before the first ParamsList.Add in this
			// method.
			_layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
			// Each dbh call appends a section with a query, a fill colour and a brush style. Solid
			// entries also get that colour as their outline.
			dbh( ref rec, "landuse='forest'", DRAROVEL_Color.FromABGR( 0xff6cc58d ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='beach'", DRAROVEL_Color.FromABGR( 0xffc0fefe ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='scrub'", DRAROVEL_Color.FromABGR( 0xffaed289 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='industrial'", DRAROVEL_Color.FromABGR( 0xffd6d1df ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='pitch'", DRAROVEL_Color.FromABGR( 0xffaed289 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='grass'", DRAROVEL_Color.FromABGR( 0xffa8eccf ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='cemetery'", DRAROVEL_Color.FromABGR( 0xffaecaa9 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='allotments'", DRAROVEL_Color.FromABGR( 0xff84b0c8 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='railway'", DRAROVEL_Color.FromABGR( 0xffd6d1df ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "landuse='residential'", DRAROVEL_Color.FromABGR( 0xfff9f9f9 ), DRAROVEL_BrushStyle.Solid ) ;
			// LIKE 'farm%' matches any landuse value that starts with farm, for example farmland
			// or farmyard.
			dbh( ref rec, "landuse like 'farm%'", DRAROVEL_Color.FromABGR( 0xffbdd8e9 ), DRAROVEL_BrushStyle.Solid ) ;
			// A row with building='yes' satisfies both this query and the next one, which matches
			// any building value that is not null.
			dbh( ref rec, "building='yes'", DRAROVEL_Color.FromABGR( 0xffa9a9bc ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "building IS NOT NULL", DRAROVEL_Color.FromABGR( 0xffd1d1e5 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "leisure='park'", DRAROVEL_Color.FromABGR( 0xffb0f6c0 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "leisure='pitch'", DRAROVEL_Color.FromABGR( 0xffaed289 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "natural='water'", DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "natural='wood'", DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "amenity='cemetery'", DRAROVEL_Color.FromABGR( 0xffaecaa9 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "amenity='grave_yard'", DRAROVEL_Color.FromABGR( 0xffaecaa9 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "amenity='parking'", DRAROVEL_Color.FromABGR( 0xffb7eef6 ), DRAROVEL_BrushStyle.Solid ) ;
			dbh( ref rec, "amenity='school'", DRAROVEL_Color.FromABGR( 0xffa9a9bc ), DRAROVEL_BrushStyle.Solid ) ;
			// Both boundary entries use Clear, so dbh does not write an outline colour for them.
			dbh( ref rec, "boundary='administrative'", DRAROVEL_Color.FromABGR( 0xff991a9e ), DRAROVEL_BrushStyle.Clear ) ;
			dbh( ref rec, "boundary='national_park'", DRAROVEL_Color.FromABGR( 0xff6cc58d ), DRAROVEL_BrushStyle.Clear ) ;
			dbh( ref rec, "waterway='riverbank'", DRAROVEL_Color.FromABGR( 0xffd0d0b5 ), DRAROVEL_BrushStyle.Solid ) ;
			// The pedestrian highway entry uses the same colour as its line entry in SetLineLayer.
			dbh( ref rec, "highway='pedestrian'",      DRAROVEL_Color.FromABGR( 0xffededed ), DRAROVEL_BrushStyle.Solid ) ;

		}
		#endregion //static internal

		#region internal

		/// <summary>
		/// LineLayerStyling is a wrapper that only carries the layer being styled, passed by ref to dbg.
		/// </summary>
		internal struct LineLayerStyling
		{
			/// <summary>
			/// Set once by the caller before any dbg call; dbg only reads it.
			/// </summary>
			public DRAROVEL_LayerVector _layer ;
		}

		/// <summary>
		/// Appends one render section and sets its query, main pen, outline pen and legend through
		/// Params. The query text also serves as the legend label.
		/// </summary>
		public static void dbg(
			ref LineLayerStyling  _rec ,
			String _query,
			DRAROVEL_Color _linecolor,
			int _linewidth,
			DRAROVEL_PenStyle _linestyle,
			DRAROVEL_Color _outlineColor,
			int _outlineWidth,
			DRAROVEL_PenStyle _outlineStyle
		)
		{
			// ParamsList.Add runs before any write to Params, so keep new settings below this
			// call.
			_rec._layer.ParamsList.Add();
			_rec._layer.Params.Query = _query ;
			_rec._layer.Params.Line.Color = _linecolor ;
			// The width is scaled and offset before rounding. Width 4 gives 4*1440 = 5760, /2.54 =
			// 2267.72, *100 = 226771.65, +1000000000 = 1000226771.65, before RoundS and the cast
			// to int. Width 0 would give exactly 1000000000.
			_rec._layer.Params.Line.Width = (int)LorlaRel.RTL.__Global.RoundS( _linewidth * 1440/2.54 *100 +1000000000 ) ;
			_rec._layer.Params.Line.Style = _linestyle ;
			_rec._layer.Params.Line.OutlineColor = _outlineColor ;
			// The outline width is stored negated, so 1 becomes -1 and 0 stays 0.
			_rec._layer.Params.Line.OutlineWidth = -_outlineWidth ;
			_rec._layer.Params.Line.OutlineStyle = _outlineStyle ;
			_rec._layer.Params.Line.ShowLegend = true ;
			// Each section's legend text is its query string, for example highway='motorway'.
			_rec._layer.Params.Legend =_query;
		}

		/// <summary>
		/// PolygonLayerStyling is a wrapper that only carries the polygon layer, passed by ref to dbh.
		/// </summary>
		internal struct PolygonLayerStyling
		{
			/// <summary>
			/// Set once by the caller before any dbh call; dbh only reads it.
			/// </summary>
			public DRAROVEL_LayerVector _layer ;
		}

		/// <summary>
		/// Appends one area section and sets its query, fill colour, brush style and legend through
		/// Params. The query text also serves as the legend label.
		/// </summary>
		public static void dbh(
			ref PolygonLayerStyling  _rec ,
			String _query,
			DRAROVEL_Color _color,
			DRAROVEL_BrushStyle _brushStyle
		)
		{
			// ParamsList.Add runs before any write to Params, so keep new settings below this
			// call.
			_rec._layer.ParamsList.Add();
			_rec._layer.Params.Query = _query ;
			_rec._layer.Params.Area.Color = _color  ;
			_rec._layer.Params.Area.Pattern = _brushStyle ;
			// Only Solid fills copy the fill colour to the outline. For Clear, OutlineColor is not
			// written here.
			if (_brushStyle == DRAROVEL_BrushStyle.Solid) {
				_rec._layer.Params.Area.OutlineColor = _color ;
			}
			_rec._layer.Params.Area.ShowLegend = true ;
			_rec._layer.Params.Legend = _query;
		}
		#endregion //internal
	}
}
