/*
 * Sets up three vector layers with an OpenStreetMap-style schema and styling: one for points, one
 * for lines and one for polygons. Each static initializer sets the coordinate system to EPSG 4326,
 * adds its attribute fields, and sets label and shape defaults. The line and polygon initializers
 * then append one rendering entry per filter query through RenderLine or RenderPolygon. Those
 * helpers get the layer through a one-field struct passed by ref, add an entry to ParamsList, and
 * fill the current Params with the query, the style values and a legend text equal to the query.
 * Entries are appended in call order, so the order of the calls below is the order of entries on
 * each layer.
 */
namespace Internal {
    using System;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   <para>
    ///     creates OpenStreetMap layers (projection,attributes
    ///     and rendering)
    ///   </para>
    /// </summary>
    internal class JAO {
        /// <summary>
        ///   Initialize 'openstreetmap_poi' layer.
        /// </summary>
        /// <param name="oLayer">
        ///   layer object
        /// </param>
        public static void xNV3(DRAROVEL_LayerVector oLayer) {
            // All three initializers set the same EPSG code 4326, the WGS 84 longitude/latitude
            // system, so the point, line and polygon layers built here share one coordinate
            // system.
            oLayer.SetCSByEPSG(4326);

            // attributes
            oLayer.AddField("osm_id", DRAROVEL_FieldType.Number, 18, 0);
            // Every text field is added with a size and 0 as its last two arguments. Name and
            // amenity get 100, single tag values get 25, and the tags field gets 250.
            oLayer.AddField("name", DRAROVEL_FieldType.String, 100, 0);
            oLayer.AddField("amenity", DRAROVEL_FieldType.String, 100, 0);
            oLayer.AddField("barrier", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("highway", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("tourism", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("shop", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("historic", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("addr_housenumber", DRAROVEL_FieldType.String, 25, 0);
            oLayer.AddField("addr_street", DRAROVEL_FieldType.String, 25, 0);
            // The tags field holds the remaining tags as one string. The line layer's like '%...%'
            // queries search this text rather than a dedicated column.
            oLayer.AddField("tags", DRAROVEL_FieldType.String, 250, 0);

            // rendering
            oLayer.Params.Labels.Value = "{name}{addr_housenumber}";

            // The point layer gets no per-query entries, so this circle marker and the label
            // settings apply to every point feature alike.
            oLayer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            oLayer.Params.Marker.Size = 80;
            // Label colors use FromARGB while line and area colors below use FromABGR. Swapping
            // the factory would change any literal whose two color bytes differ; 0xFFFFFFFF is
            // unaffected.
            oLayer.Params.Labels.Color = DRAROVEL_Color.FromARGB(0xFFFFFFFF);

            // Marks the layer's shapes as points, matching the marker-only styling above.
            oLayer.DefaultShapeType = DRAROVEL_ShapeType.Point;
        }

        /// <summary>
        ///   <para>
        ///     Initialize 'openstreetmap_line' layer.
        ///   </para>
        /// </summary>
        /// <param name="oLayer">
        ///   layer object
        /// </param>
        public static void BNVK(DRAROVEL_LayerVector oLayer) {
            #region setup

            // The struct holds only a reference to the layer. Every change RenderLine makes
            // through hndl._layer therefore lands on oLayer itself, even though the struct is a
            // value type.
            var hndl = new LineRenderer();
            hndl._layer = oLayer;

            // Same coordinate system as the point and polygon layers.
            hndl._layer.SetCSByEPSG(4326);

            // The field list overlaps the point layer's (osm_id, name, amenity, highway, barrier,
            // tags) and adds the line-specific tags used by the queries below: waterway, railway,
            // boundary, natural, aeroway and others.
            hndl._layer.AddField("osm_id", DRAROVEL_FieldType.Number, 18, 0);
            hndl._layer.AddField("name", DRAROVEL_FieldType.String, 100, 0);
            hndl._layer.AddField("amenity", DRAROVEL_FieldType.String, 100, 0);
            hndl._layer.AddField("highway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("waterway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("railway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("boundary", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("natural", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("barrier", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("junction", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("surface", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("service", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("aeroway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("bridge", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("oneway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("tags", DRAROVEL_FieldType.String, 250, 0);

            // The point layer builds its label from a template, but here the label is the single
            // name field, so lines without a name get no label text.
            hndl._layer.Params.Labels.Field = "name";
            // Follow alignment, together with the MiddleCenter position, places the name along the
            // line's course at its middle.
            hndl._layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            hndl._layer.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
            hndl._layer.Params.Labels.Color = DRAROVEL_Color.FromARGB(0xFFFFFFFF);

            // Arc is the shape type for this line layer, as Point and Polygon are for the other
            // two.
            hndl._layer.DefaultShapeType = DRAROVEL_ShapeType.Arc;
            // Multipass rendering is switched on only for the line layer; neither the point nor
            // the polygon initializer sets it.
            hndl._layer.MultipassRendering = true;
            #endregion

            #region highway rendering (highway='...')
            // Each highway value gets its own entry. A highway value not listed here matches none
            // of these queries. The width is given in whole millimetres and converted inside
            // RenderLine.
            RenderLine(ref hndl, "highway='private'",
                DRAROVEL_Color.FromABGR(0xFFD4D4F7), 4, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='motorway'",
                DRAROVEL_Color.FromABGR(0xFFBD9B84), 4, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='motorway_link'",
                DRAROVEL_Color.FromABGR(0xFFBD9B84), 4, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            // Primary roads get the widest pen of the layer, 11; most other major road types use
            // 10 and minor ones 3 to 7.
            RenderLine(ref hndl, "highway='primary'",
                DRAROVEL_Color.FromABGR(0xFFA3A2EC), 11, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='secondary'",
                DRAROVEL_Color.FromABGR(0xFFA4D6FD), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='tertiary'",
                DRAROVEL_Color.FromABGR(0xFFB2FEFE), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='trunk_link'",
                DRAROVEL_Color.FromABGR(0xFFB2FEFE), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='primary_link'",
                DRAROVEL_Color.FromABGR(0xFFA3A2EC), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='living_street'",
                DRAROVEL_Color.FromABGR(0xFFA3A2EC), 5, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='road'",
                DRAROVEL_Color.FromABGR(0xFFB2FEFE), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='trunk'",
                DRAROVEL_Color.FromABGR(0xFFB2FEFE), 10, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='service'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 3, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='pedestrian'",
                DRAROVEL_Color.FromABGR(0xFFEDEDED), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='residential'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 6, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='unclassified'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 6, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Solid);
            // From track onward the outline width is 0, which RenderLine stores as 0. The entries
            // above pass 1 and end up with -1.
            RenderLine(ref hndl, "highway='track'",
                DRAROVEL_Color.FromABGR(0xFF17759D), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='footway'",
                DRAROVEL_Color.FromABGR(0xFF7484F6), 2, DRAROVEL_PenStyle.Dot,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='path'",
                DRAROVEL_Color.FromABGR(0xFF6D7C6E), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='steps'",
                DRAROVEL_Color.FromABGR(0xFF7280F9), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='cycleway'",
                DRAROVEL_Color.FromABGR(0xFFFF0000), 2, DRAROVEL_PenStyle.Dot,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "highway='bridleway'",
                DRAROVEL_Color.FromABGR(0xFFFF0000), 2, DRAROVEL_PenStyle.Dot,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region waterways (waterway='...')
            // All five waterway values share one color, width and style. They differ only in their
            // query and so in their legend text.
            RenderLine(ref hndl, "waterway='river'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "waterway='stream'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "waterway='canal'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "waterway='drain'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "waterway='ditch'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 7, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region Railways (railway='...')
            // The three railway entries are the only line entries with an outline color other than
            // 0xFFE0E0E0 and a nonzero outline width.
            RenderLine(ref hndl, "railway='rail'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFF808080), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "railway='tram'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFF808080), 1, DRAROVEL_PenStyle.Solid);
            RenderLine(ref hndl, "railway='razed'",
                DRAROVEL_Color.FromABGR(0xFFFFFFFF), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFF808080), 1, DRAROVEL_PenStyle.Solid);
            #endregion

            #region natural features (natural='...')
            // The coastline uses the same color as the waterways but a 2 mm pen instead of 7.
            RenderLine(ref hndl, "natural='coastline'",
                DRAROVEL_Color.FromABGR(0xFFD0D0B5), 2, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region boundaries (boundary='...')
            // The polygon layer also has a boundary='administrative' entry with the same color
            // literal, so boundaries drawn as lines and as areas share one color.
            RenderLine(ref hndl, "boundary='administrative'",
                DRAROVEL_Color.FromABGR(0xFF991A9E), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region barriers (barrier='...')
            // The fence reuses the path color and dash style at the same width.
            RenderLine(ref hndl, "barrier='fence'",
                DRAROVEL_Color.FromABGR(0xFF6D7C6E), 2, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region mark objects with an address (tags like '%addr:%')
            // This query searches the tags text for the substring addr:. A feature that also has a
            // highway or other listed value satisfies this entry as well as the one above.
            RenderLine(ref hndl, "tags like '%addr:%'",
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 1, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region electrical devices (tags like '%power=%')
            // As with the address entry, any line whose tags text contains power= matches,
            // whatever its other tag values are.
            RenderLine(ref hndl, "tags like '%power=%'",
                DRAROVEL_Color.FromABGR(0xFF0000FF), 1, DRAROVEL_PenStyle.Dash,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion

            #region aeroways (tags like '%aeroway=%')
            // Although aeroway is a field of this layer, this query matches on the tags text
            // instead. Lines are selected by the substring aeroway= there.
            RenderLine(ref hndl, "tags like '%aeroway=%'",
                DRAROVEL_Color.FromABGR(0xFFFED1E9), 1, DRAROVEL_PenStyle.Solid,
                DRAROVEL_Color.FromABGR(0xFFE0E0E0), 0, DRAROVEL_PenStyle.Solid);
            #endregion
        }

        /// <summary>
        ///   Initialize 'openstreetmap_polygon' layer.
        /// </summary>
        /// <param name="oLayer">
        ///   layer object
        /// </param>
        public static void fNV0(DRAROVEL_LayerVector oLayer) {
            #region setup

            // Same wrapping as in the line initializer. The struct carries only the layer
            // reference, so RenderPolygon edits oLayer directly.
            var hndl = new PolygonRenderer();
            hndl._layer = oLayer;

            hndl._layer.SetCSByEPSG(4326);

            hndl._layer.AddField("osm_id", DRAROVEL_FieldType.Number, 18, 0);
            hndl._layer.AddField("name", DRAROVEL_FieldType.String, 100, 0);
            hndl._layer.AddField("amenity", DRAROVEL_FieldType.String, 100, 0);
            hndl._layer.AddField("landuse", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("leisure", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("natural", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("waterway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("building", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("boundary", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("highway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("railway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("area", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("type", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("service", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("aeroway", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("parking", DRAROVEL_FieldType.String, 25, 0);
            hndl._layer.AddField("sport", DRAROVEL_FieldType.String, 25, 0);
            // As on the line layer, the 250-size tags field holds the remaining tags as one
            // string.
            hndl._layer.AddField("tags", DRAROVEL_FieldType.String, 250, 0);

            // Polygon is the shape type for this layer, as Point and Arc are for the other two.
            hndl._layer.DefaultShapeType = DRAROVEL_ShapeType.Polygon;
            // Sets the base Params to no fill before any query entries are added. A polygon
            // matching none of the queries below is therefore left unfilled.
            hndl._layer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
            #endregion

            #region areas (landuse='...')
            // Landuse values get solid fills. Some colors are shared, for example industrial and
            // railway, or scrub and pitch.
            RenderPolygon(ref hndl, "landuse='forest'", DRAROVEL_Color.FromABGR(0xFF6CC58D), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='beach'", DRAROVEL_Color.FromABGR(0xFFC0FEFE), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='scrub'", DRAROVEL_Color.FromABGR(0xFFAED289), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='industrial'", DRAROVEL_Color.FromABGR(0xFFD6D1DF), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='pitch'", DRAROVEL_Color.FromABGR(0xFFAED289), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='grass'", DRAROVEL_Color.FromABGR(0xFFA8ECCF), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='cemetery'", DRAROVEL_Color.FromABGR(0xFFAECAA9), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='allotments'", DRAROVEL_Color.FromABGR(0xFF84B0C8), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='railway'", DRAROVEL_Color.FromABGR(0xFFD6D1DF), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "landuse='residential'", DRAROVEL_Color.FromABGR(0xFFF9F9F9), DRAROVEL_BrushStyle.Solid);
            // A like pattern with a trailing % matches any landuse value that starts with farm,
            // e.g. farmland or farmyard, in one entry.
            RenderPolygon(ref hndl, "landuse like 'farm%'", DRAROVEL_Color.FromABGR(0xFFBDD8E9), DRAROVEL_BrushStyle.Solid);
            #endregion

            #region buildings (building='...')
            // A polygon with building='yes' also satisfies the next query, building IS NOT NULL,
            // so it matches two entries with different colors.
            RenderPolygon(ref hndl, "building='yes'", DRAROVEL_Color.FromABGR(0xFFA9A9BC), DRAROVEL_BrushStyle.Solid);
            // Catches every building value other than those matched only above, including yes, so
            // all tagged buildings get at least this fill.
            RenderPolygon(ref hndl, "building IS NOT NULL", DRAROVEL_Color.FromABGR(0xFFD1D1E5),
                DRAROVEL_BrushStyle.Solid);
            #endregion

            #region leisureareas (leisure='...')
            RenderPolygon(ref hndl, "leisure='park'", DRAROVEL_Color.FromABGR(0xFFB0F6C0), DRAROVEL_BrushStyle.Solid);
            // leisure='pitch' uses the same color as landuse='pitch', so both kinds of pitch look
            // alike.
            RenderPolygon(ref hndl, "leisure='pitch'", DRAROVEL_Color.FromABGR(0xFFAED289), DRAROVEL_BrushStyle.Solid);
            #endregion

            #region natural polygons (natural='...')
            // Water and wood are given the same color literal, so the two cannot be told apart by
            // fill.
            RenderPolygon(ref hndl, "natural='water'", DRAROVEL_Color.FromABGR(0xFFD0D0B5), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "natural='wood'", DRAROVEL_Color.FromABGR(0xFFD0D0B5), DRAROVEL_BrushStyle.Solid);
            #endregion

            #region amenities (amenity='...')
            // Cemetery and grave_yard share the fill of landuse='cemetery', so all three queries
            // look alike.
            RenderPolygon(ref hndl, "amenity='cemetery'", DRAROVEL_Color.FromABGR(0xFFAECAA9), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "amenity='grave_yard'", DRAROVEL_Color.FromABGR(0xFFAECAA9), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "amenity='parking'", DRAROVEL_Color.FromABGR(0xFFB7EEF6), DRAROVEL_BrushStyle.Solid);
            RenderPolygon(ref hndl, "amenity='school'", DRAROVEL_Color.FromABGR(0xFFA9A9BC), DRAROVEL_BrushStyle.Solid);
            #endregion

            #region boundaries (boundary='...')
            // A Clear pattern makes RenderPolygon set the outline to this color. Boundary areas
            // are drawn as outlines only, without covering what lies inside them.
            RenderPolygon(ref hndl, "boundary='administrative'", DRAROVEL_Color.FromABGR(0xFF991A9E), DRAROVEL_BrushStyle.Clear);
            RenderPolygon(ref hndl, "boundary='national_park'", DRAROVEL_Color.FromABGR(0xFF6CC58D), DRAROVEL_BrushStyle.Clear);
            #endregion

            #region waterways (waterway='...')
            // Riverbanks use the same color as the waterway lines, so river areas and river lines
            // look alike.
            RenderPolygon(ref hndl, "waterway='riverbank'", DRAROVEL_Color.FromABGR(0xFFD0D0B5), DRAROVEL_BrushStyle.Solid);
            #endregion

            #region pedestrian ways (highway='pedestrian')
            // Pedestrian areas use the same color as the pedestrian line entry, so both shapes of
            // a pedestrian way look alike.
            RenderPolygon(ref hndl, "highway='pedestrian'", DRAROVEL_Color.FromABGR(0xFFEDEDED), DRAROVEL_BrushStyle.Solid);
            #endregion
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public JAO() {
            // The three initializers are static, so calling them does not require an instance and
            // never runs this constructor or these two calls.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
        }

        /// <summary>
        /// A value type holding only the layer reference. RenderLine takes it by ref, and since the
        /// field is a reference, edits reach the layer either way.
        /// </summary>
        internal struct LineRenderer {
            /// <summary>
            ///   Layer object.
            /// </summary>
            public DRAROVEL_LayerVector _layer;
        }

        /// <summary>
        ///   Render a line object.
        /// </summary>
        /// <param name="hndl">
        ///   layer holder
        /// </param>
        /// <param name="sCondition">
        ///   filter condition
        /// </param>
        /// <param name="clrLine">
        ///   line color
        /// </param>
        /// <param name="iLineWidthMm">
        ///   line width in [mm]
        /// </param>
        /// <param name="eLineStyle">
        /// line style
        /// </param>
        /// <param name="clrOutline">
        ///   outline color
        /// </param>
        /// <param name="iOutlineWidthMm">
        ///   outline width
        /// </param>
        /// <param name="eLineOutlineStyle">
        /// outline style
        /// </param>
        internal static void RenderLine(ref LineRenderer hndl, string sCondition,
            DRAROVEL_Color clrLine, int iLineWidthMm, DRAROVEL_PenStyle eLineStyle,
            DRAROVEL_Color clrOutline, int iOutlineWidthMm, DRAROVEL_PenStyle eLineOutlineStyle) {
            // Adds a new entry first. Every assignment to Params that follows is meant for that
            // new entry; without the Add, each call would overwrite the previous query's settings.
            hndl._layer.ParamsList.Add();
            hndl._layer.Params.Query = sCondition;
            hndl._layer.Params.Line.Color = clrLine;
            // The multiplication iLineWidthMm * 1440 is done in int before the division by 2.54 in
            // double. For 4: 5760 / 2.54 ≈ 2267.72, × 100 ≈ 226771.65, + 1e9 ≈ 1000226771.65.
            // RoundS then gets that value and the result is cast to int. Widths above about 20240
            // push the value past int.MaxValue.
            hndl._layer.Params.Line.Width =
                (int)LorlaRel.RTL.__Global.RoundS(iLineWidthMm * 1440 / 2.54 * 100d + 1e9);
            hndl._layer.Params.Line.Style = eLineStyle;
            hndl._layer.Params.Line.OutlineColor = clrOutline;
            // The outline width is stored negated, so 1 becomes -1 and 0 stays 0. Callers always
            // pass the positive value.
            hndl._layer.Params.Line.OutlineWidth = -iOutlineWidthMm;
            hndl._layer.Params.Line.OutlineStyle = eLineOutlineStyle;
            hndl._layer.Params.Line.ShowLegend = true;
            // The legend text is the raw query string, e.g. highway='motorway', so each legend row
            // shows the filter that selects it.
            hndl._layer.Params.Legend = sCondition;
        }

        /// <summary>
        /// Same shape as LineRenderer: one layer reference, passed by ref to RenderPolygon.
        /// </summary>
        internal struct PolygonRenderer {
            /// <summary>
            ///   Layer object.
            /// </summary>
            public DRAROVEL_LayerVector _layer;
        }

        /// <summary>
        ///   Render a polygon object.
        /// </summary>
        /// <param name="hndl">
        ///   layer holder
        /// </param>
        /// <param name="sCondition">
        ///   filter condition
        /// </param>
        /// <param name="clrArea">
        ///   area color
        /// </param>
        /// <param name="ePatternStyle">
        /// pattern style
        /// </param>
        internal static void RenderPolygon(ref PolygonRenderer hndl, string sCondition, DRAROVEL_Color clrArea, DRAROVEL_BrushStyle ePatternStyle) {
            // As in RenderLine, the new entry is added before any Params assignment so that each
            // query keeps its own settings.
            hndl._layer.ParamsList.Add();
            hndl._layer.Params.Query = sCondition;
            hndl._layer.Params.Area.Color = clrArea;
            // The pattern comes from the caller. Solid fills the area; Clear leaves it unfilled
            // and relies on the outline set next.
            hndl._layer.Params.Area.Pattern = ePatternStyle;
            // Only for the Clear pattern is the outline color set, to the area color. For other
            // patterns this method leaves OutlineColor as the new entry already holds it.
            if (ePatternStyle == DRAROVEL_BrushStyle.Clear) // Outline always visible
            {
                hndl._layer.Params.Area.OutlineColor = clrArea;
            }

            hndl._layer.Params.Area.ShowLegend = true;
            // As for lines, the legend shows the query string itself, so each entry is identified
            // by its filter.
            hndl._layer.Params.Legend = sCondition;
        }
    };
}
