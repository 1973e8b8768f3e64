/*
 * Turns the records a DWG reader reports through callbacks into objects of the T_FileDwg model.
 * The callbacks for header, line types, dimension styles, viewports, text styles, app ids and
 * layouts only write a log line, while layers and colors are registered on the model. Each entity
 * callback logs a line, builds the matching T_FileDwg entity, copies its geometry, applies style
 * through setEntityStyle and appends it to currBlock. addBlock and endBlock move currBlock between
 * block definitions and the model-space block, so a block must be opened before any entity
 * arrives. numberToColor, nameToLineType and numberToWidth translate raw style values for layers
 * and entities alike.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    #region DwgReaderCallBack
    /// <summary>
    /// Holds the state of one read: the model being filled, the block that receives entities, and a
    /// flag that only affects log indentation. One instance serves a whole file; its methods are
    /// called in the reader's order.
    /// </summary>
    internal class DwgReaderCallBack
    {
        /// <summary>
        /// Kept as object and cast to DwgReader only in addInsert, so it must be a DwgReader
        /// whenever INSERT records can occur; otherwise the cast yields null and the table lookup
        /// throws.
        /// </summary>
        internal object rdr ;
        /// <summary>
        /// True between addBlock and endBlock; checkBlock reads it to indent log output.
        /// </summary>
        internal bool inBlock ;
        /// <summary>
        /// Target model that receives layers, blocks and colors, and that setEntityStyle queries by
        /// layer name.
        /// </summary>
        internal T_FileDwg_Model model ;
        /// <summary>
        /// Receiving block for every entity callback. It is null until the first addBlock, so any
        /// entity that arrives before one fails on AddEntity. addHatch replaces it with a temporary
        /// block for a while.
        /// </summary>
        internal T_FileDwg_Block currBlock ;


        /// <summary>
        /// Writes two spaces before the entity's own log line when inside a block, so block
        /// contents appear indented under their BLOCK line.
        /// </summary>
        internal void checkBlock() 
        {
            if ( inBlock == true )
                __Global.dwg_log( "  " ) ;
        }

        /// <summary>
        /// Applies the shared style attributes of a DWG record to a model entity; every entity
        /// callback and addBlock call it after filling the geometry. The layer is looked up by name
        /// when the entity is built, so layer callbacks have to come first for the lookup to see
        /// them.
        /// </summary>
        internal void setEntityStyle( T_FileDwg_Entity _entity, DwgEntity _attrib )
		{
            // Color, pen and width start at black, solid and 1; the three converters below then
            // replace them from the record.
            _entity.Style.Color = new T_FileDwg_Color(DRAROVEL_Color.Black);
            _entity.Style.Pen = new T_FileDwg_Pen(DRAROVEL_PenStyle.Solid) ;
            _entity.Style.Width = new T_FileDwg_Width(1);
            _entity.Layer = model.FindLayer( _attrib.layer ) ;
            _entity.Style.Color = numberToColor( _attrib.color ) ;
			_entity.Style.Pen = nameToLineType( _attrib.lineType ) ;
			_entity.Style.Width = numberToWidth( _attrib.lWeight ) ;
			// Extended data is copied into a new string list owned by the entity; without extended
			// data the entity's ExtData is left as it was.
			if ( _attrib.extData != null ) {
			   _entity.ExtData = new LorlaRel.RTL.TStringList() ;
               _entity.ExtData.AddStrings( (LorlaRel.RTL.TStrings)_attrib.extData ) ;
			}
		}

        /// <summary>
        /// Maps a DWG color to a model color according to its type; Value has a different meaning
        /// for each type.
        /// </summary>
        internal T_FileDwg_Color numberToColor( DwgColor _color )
		{
			// The inherit cases, BYBLOCK and BYLAYER, keep no value and only carry the flag.
			if ( _color.CType == DWG_COLORTYPE.BYBLOCK )
				return new T_FileDwg_Color( T_FileDwg_Flag.ByBlock ) ;
            else if ( _color.CType == DWG_COLORTYPE.BYLAYER )
				return new T_FileDwg_Color( T_FileDwg_Flag.ByLayer ) ;
            else if ( _color.CType == DWG_COLORTYPE.INDEX )
				return new T_FileDwg_Color( DRAROVEL_Color.FromRGB( _color.Value ) ) ;
            else if ( _color.CType == DWG_COLORTYPE.INDEX_WARN )
            {
                // The value is an index into the 256-row DWG_COLORS table, whose columns 0, 1 and
                // 2 supply the three byte channels. For example, a value of 7 reads row 7. Values
                // below 0 or above 255 fall back to white rather than indexing out of range.
                if ( ( _color.Value >= 0 ) && ( _color.Value <= 255 ) )
                    return new T_FileDwg_Color(
                        (byte)__Global.DWG_COLORS[(int)_color.Value][0],
                        (byte)__Global.DWG_COLORS[(int)_color.Value][1],
                        (byte)__Global.DWG_COLORS[(int)_color.Value][2]);
                else
                    return new T_FileDwg_Color( DRAROVEL_Color.White ) ;
			}
            else if ( _color.CType == DWG_COLORTYPE.FOREIGN )
                return new T_FileDwg_Color(T_FileDwg_Flag.ByReference, _color.Value) ;
            else
				return new T_FileDwg_Color( T_FileDwg_Flag.ByLayer ) ;
		}

        /// <summary>
        /// Maps a line type name to one of five pen styles or to an inherit flag. The name is
        /// uppercased first, so "hidden" and "Hidden" both reach the "HIDDEN" branch and give Dash.
        /// An empty name counts as BYLAYER, and any name not listed falls through to Solid, so
        /// custom line types draw as solid lines.
        /// </summary>
        internal T_FileDwg_Pen nameToLineType( String _name )
		{
			// Comparisons below are against uppercase literals, so case in the file does not
			// matter.
			String uname = LorlaRel.RTL.__Global.UpperCase( _name ) ;
			if (    ( LorlaRel.RTL.__Global.IsStringEmpty( uname ) ) ||
                    ( uname == @"BYLAYER" )
               )
				return new T_FileDwg_Pen( T_FileDwg_Flag.ByLayer ) ;
            else if ( uname == @"BYBLOCK" )
                return new T_FileDwg_Pen(T_FileDwg_Flag.ByBlock);
            else if (( uname == @"CONTINUOUS" ) ||
                     ( uname == @"ACAD_ISO01W100" )
               )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Solid);
            else if ((uname == @"ACAD_ISO07W100") ||
                     (uname == @"DOT" )
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dot);
            else if ((uname == @"DOTTINY") ||
                     (uname == @"ISO DOT")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dot);
            else if (uname == @"DOT2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dot);
            else if (uname == @"DOTX2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dot);
            else if ((uname == @"ACAD_ISO02W100") ||
                     (uname == @"ACAD_ISO03W100") ||
                     (uname == @"DASHED") ||
                     (uname == @"HIDDEN") ||
                     (uname == @"ISO DASH")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if ((uname == @"DASHEDTINY") ||
                     (uname == @"HIDDEN2")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if ((uname == @"DASHED2") ||
                     (uname == @"HIDDEN2")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if ((uname == @"DASHEDX2") ||
                     (uname == @"HIDDENX2")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if ((uname == @"ACAD_ISO10W100") ||
                     (uname == @"DASHDOT")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if ((uname == @"DASHDOTTINY") ||
                     (uname == @"ISO DASH DOT")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if (uname == @"DASHDOT2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if ((uname == @"ACAD_ISO04W100") ||
                     (uname == @"DASHDOTX2")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if ((uname == @"ACAD_ISO12W100") ||
                     (uname == @"DIVIDE")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDotDot);
            else if ((uname == @"DIVIDETINY") ||
                     (uname == @"ISO DASH Double-DOT")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDotDot);
            else if ((uname == @"DIVIDE2") ||
                     (uname == @"ISO DASH TRIPLE-DOT")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDotDot);
            else if ((uname == @"ACAD_ISO05W100") ||
                     (uname == @"DIVIDEX2")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDotDot);
            else if ((uname == @"CENTER") ||
                     (uname == @"ISO DASH LONG GAPS")
                )
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if (uname == @"CENTERTINY")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if (uname == @"CENTER2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if (uname == @"CENTERX2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.Dash);
            else if (uname == @"BORDER")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if (uname == @"BORDERTINY")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if (uname == @"BORDER2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
            else if (uname == @"BORDERX2")
                return new T_FileDwg_Pen(DRAROVEL_PenStyle.DashDot);
			else
				return new T_FileDwg_Pen( DRAROVEL_PenStyle.Solid ) ;
		}

        /// <summary>
        /// Turns a DWG line weight code into a model width. Codes 0 to 23 index a fixed table of
        /// widths, for example 7 gives 25 and 17 gives 100. Codes 29, 30 and 31 become the ByLayer,
        /// ByBlock and Default flags.
        /// </summary>
        internal T_FileDwg_Width numberToWidth( int _lw )
		{
			// Codes 24 to 28, negatives and anything above 31 reach the default branch and pass
			// through as a plain number, so 26 becomes width 26.0.
			switch ( _lw ) {
				case 0:
					return new T_FileDwg_Width( 0 ) ;
				case 1:
					return new T_FileDwg_Width( 5 ) ;
				case 2:
					return new T_FileDwg_Width( 9 ) ;
				case 3:
					return new T_FileDwg_Width( 13 ) ;
				case 4:
					return new T_FileDwg_Width( 15 ) ;
				case 5:
					return new T_FileDwg_Width( 18 ) ;
				case 6:
					return new T_FileDwg_Width( 20 ) ;
				case 7:
					return new T_FileDwg_Width( 25 ) ;
				case 8:
					return new T_FileDwg_Width( 30 ) ;
				case 9:
					return new T_FileDwg_Width( 35 ) ;
				case 10:
					return new T_FileDwg_Width( 40 ) ;
				case 11:
					return new T_FileDwg_Width( 50 ) ;
				case 12:
					return new T_FileDwg_Width( 53 ) ;
				case 13:
					return new T_FileDwg_Width( 60 ) ;
				case 14:
					return new T_FileDwg_Width( 70 ) ;
				case 15:
					return new T_FileDwg_Width( 80 ) ;
				case 16:
					return new T_FileDwg_Width( 90 ) ;
				case 17:
					return new T_FileDwg_Width( 100 ) ;
				case 18:
					return new T_FileDwg_Width( 106 ) ;
				case 19:
					return new T_FileDwg_Width( 120 ) ;
				case 20:
					return new T_FileDwg_Width( 140 ) ;
				case 21:
					return new T_FileDwg_Width( 158 ) ;
				case 22:
					return new T_FileDwg_Width( 200 ) ;
				case 23:
					return new T_FileDwg_Width( 211 ) ;
				case 29:
					return new T_FileDwg_Width( T_FileDwg_Flag.ByLayer ) ;
				case 30:
					return new T_FileDwg_Width( T_FileDwg_Flag.ByBlock ) ;
				case 31:
					return new T_FileDwg_Width( T_FileDwg_Flag.Default ) ;
				// Also used by addLWPolyline, which can store a rounded polyline width here; a
				// rounded width of 3 therefore ends up as width 13.
				default:
					return new T_FileDwg_Width( (double)_lw ) ;
			}
		}

        /// <summary>
        /// Starts outside any block with no receiving block, so addBlock has to be called before
        /// the first entity callback.
        /// </summary>
        public DwgReaderCallBack(
               object _rdr,
               T_FileDwg_Model _model
            )
        {
            rdr = _rdr ;
            model = _model ;
            inBlock = false ;
            currBlock = null ;
        }
        
        /// <summary>
        /// Header data is not transferred to the model; only a log line is written.
        /// </summary>
        public void addHeader( DwgHeader _data )
        {
            __Global.dwg_log( "HEADER" ) ;
            __Global.dwg_log( "\\n" );
        }

        /// <summary>
        /// The handle is logged as lowercase hex with at least two digits, for example 0x1f; the
        /// other logging callbacks use the same format.
        /// </summary>
        public void addLType( DwgLType _data )
        {
            __Global.dwg_log( "LTYPE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
        }

        /// <summary>
        /// Builds a model layer from the table record, converting its color, line type and weight
        /// with the same helpers used for entities, and registers it on the model.
        /// </summary>
        public void addLayer( DwgLayer _data )
        {
            __Global.dwg_log( "LAYER \"" + _data.name + "\"  " + LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Layer l = new T_FileDwg_Layer() ;
            l.Name = _data.name ;
			l.Style.Color = numberToColor( _data.color ) ;
			l.Style.Pen = nameToLineType( _data.lineType ) ;
			l.Style.Width = numberToWidth( _data.lWeight ) ;
			// Bit 0 of the flag hides the layer: flag 1 or 5 gives invisible, flag 0 or 4 gives
			// visible.
			l.Visible = (_data.flag & 1) == 0 ;
            l.NativeLayer = null;
            model.AddLayer(l);
        }

        /// <summary>
        /// Dimension styles, viewports, text styles and app ids are only logged; nothing of them
        /// reaches the model.
        /// </summary>
        public void addDimStyle( DwgDimstyle _data )
        {
            __Global.dwg_log( "DIMSTYLE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2)));
            __Global.dwg_log( "\\n" );
        }

        public void addVport( DwgVport _data )
        {
            __Global.dwg_log( "VPORT  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2)));
            __Global.dwg_log( "\\n" );
        }

        public void addTextStyle( DwgTextstyle _data )
        {
            __Global.dwg_log( "TEXT STYLE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2)));
            __Global.dwg_log( "\\n" );
        }

        public void addAppId( DwgAppId _data )
        {
            __Global.dwg_log( "APPID  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2)));
            __Global.dwg_log( "\\n" );
        }

        /// <summary>
        /// Opens a block definition and makes it the receiving block for the entities that follow.
        /// The two space blocks are told apart from ordinary ones by uppercased name.
        /// </summary>
        public void addBlock( DwgBlock _data )
        {
            inBlock = true;
            __Global.dwg_log( "BLOCK \"" + _data.name + "\"  " + LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)_data.handle, 2 ) ) ) ;
            __Global.dwg_log( "\\n" );

            T_FileDwg_Block block;
            if ( ( LorlaRel.RTL.__Global.UpperCase( _data.name ) != @"*MODEL_SPACE" ) &&
                 ( LorlaRel.RTL.__Global.UpperCase( _data.name ) != @"*PAPER_SPACE" )
               ) {
                // Ordinary blocks are created with the record's parentHandle, while the two space
                // blocks below use the record's own handle.
                block = new T_FileDwg_Block( _data.parentHandle, T_FileDwg_EntityType.Block ) ;
                block.Name = _data.name;
                block.BasePoint = _data.basePoint.ToPoint();
                setEntityStyle(block, _data);
                // If the model refuses the block, it is freed and currBlock keeps its previous
                // value, so the block's entities go to whatever block was receiving before.
                if ( model.AddBlock( block ) ) {
                    currBlock = block;
                } else {
                    Object oblock = block ;
                    __Global.FreeObject( ref oblock ) ;
                    block = (T_FileDwg_Block)oblock ;
                }
            } else if ( ( LorlaRel.RTL.__Global.UpperCase( _data.name ) == @"*MODEL_SPACE" )
                      ) {
                // The model-space block is stored as the model's dedicated block and becomes the
                // receiving block; endBlock later returns to it.
                block = new T_FileDwg_Block( _data.handle, T_FileDwg_EntityType.Block ) ;
                block.Name = _data.name;
                block.BasePoint = _data.basePoint.ToPoint();
                setEntityStyle(block, _data);
                model.SetModelBlock( block );
                currBlock = block;
            } else if ( ( LorlaRel.RTL.__Global.UpperCase( _data.name ) == @"*PAPER_SPACE" )
                      ) {
                block = new T_FileDwg_Block( _data.handle, T_FileDwg_EntityType.Block ) ;
                block.Name = _data.name;
                block.BasePoint = _data.basePoint.ToPoint();
                setEntityStyle(block, _data);
                // Paper space is added as an ordinary block, and it becomes the receiving block
                // whatever AddBlock returns.
                model.AddBlock( block ) ;
                currBlock = block;
            }
        }
        
        /// <summary>
        /// Closes the current block. Entities that arrive later go into the model-space block, or
        /// fail if none has been set.
        /// </summary>
        public void endBlock( )
        {
            inBlock = false;
            __Global.dwg_log( "ENDBLOCK" ) ;
            __Global.dwg_log( "\\n" );
            currBlock = model.GetModelBlock() ;
        }

        /// <summary>
        /// Each entity callback follows the same steps: log, build the entity with the record
        /// handle and an entity type, copy geometry, apply style, append to currBlock.
        /// </summary>
        public void addLine( DwgLine _data )
        {
            checkBlock();
            __Global.dwg_log( "LINE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Line l = new T_FileDwg_Line( _data.handle, T_FileDwg_EntityType.Line ) ;
			l.Ptg1 = _data.basePoint.ToPoint();
			l.Ptg2 = _data.secPoint.ToPoint();
			// The extrusion is fixed to the +Z direction here instead of being read from the
			// record.
			l.Extrusion = __Global.GisPoint3D( 0, 0, 1 ) ;
			setEntityStyle( l, _data ) ;
			currBlock.AddEntity( l ) ;
        }

        public void addPoint( DwgPoint _data )
        {
            checkBlock();
            __Global.dwg_log( "POINT  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Point p = new T_FileDwg_Point( _data.handle, T_FileDwg_EntityType.Point ) ;
			p.Ptg = _data.basePoint.ToPoint();
			p.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( p, _data ) ;
			currBlock.AddEntity( p ) ;
        }

        /// <summary>
        /// The second point of the record is treated as a direction and turned into an absolute
        /// point by adding the base point in X and Y. For example, base (2,3) with direction (1,0)
        /// gives Ptg2 (3,3). Z stays as read.
        /// </summary>
        public void addRay( DwgRay _data )
        {
            checkBlock();
            __Global.dwg_log( "RAY  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Line l = new T_FileDwg_Line( _data.handle, T_FileDwg_EntityType.Ray ) ;
			l.Ptg1 = _data.basePoint.ToPoint();
			l.Ptg2 = _data.secPoint.ToPoint();
			l.Ptg2.X = l.Ptg2.X + l.Ptg1.X;
			l.Ptg2.Y = l.Ptg2.Y + l.Ptg1.Y;
			l.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( l, _data ) ;
			currBlock.AddEntity( l ) ;
        }

        /// <summary>
        /// Same conversion as addRay: Ptg2 becomes base plus direction in X and Y, and only the
        /// entity type differs.
        /// </summary>
        public void addXline( DwgXline _data )
        {
            checkBlock();
            __Global.dwg_log( "XLINE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Line l = new T_FileDwg_Line( _data.handle, T_FileDwg_EntityType.XLine ) ;
			l.Ptg1 = _data.basePoint.ToPoint();
			l.Ptg2 = _data.secPoint.ToPoint();
			l.Ptg2.X = l.Ptg2.X + l.Ptg1.X;
			l.Ptg2.Y = l.Ptg2.Y + l.Ptg1.Y;
			l.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( l, _data ) ;
			currBlock.AddEntity( l ) ;
        }

        /// <summary>
        /// Center, radius and the two angles are copied unchanged, so the model receives the angles
        /// in whatever unit the reader supplies.
        /// </summary>
        public void addArc( DwgArc _data )
        {
            checkBlock();
            __Global.dwg_log( "ARC  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Arc a = new T_FileDwg_Arc( _data.handle, T_FileDwg_EntityType.Arc ) ;
			a.Center = _data.basePoint.ToPoint();
			a.Radius = _data.radious;
			a.StartAngle = _data.staangle;
			a.EndAngle = _data.endangle;
			a.Extrusion = _data.extPoint.ToPoint();
            setEntityStyle( a, _data ) ;
			currBlock.AddEntity( a ) ;
        }

        public void addCircle( DwgCircle _data )
        {
            checkBlock();
            __Global.dwg_log( "CIRCLE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Circle c = new T_FileDwg_Circle( _data.handle, T_FileDwg_EntityType.Circle ) ;
			c.Center = _data.basePoint.ToPoint();
			c.Radius = _data.radious;
			c.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( c, _data ) ;
			currBlock.AddEntity( c ) ;
        }

        /// <summary>
        /// secPoint becomes the major axis and ratio the axis ratio; the start and end parameters
        /// are stored as InitAngle and EndAngle without conversion.
        /// </summary>
        public void addEllipse( DwgEllipse _data )
        {
            checkBlock();
            __Global.dwg_log( "ELLIPSE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Ellipse e = new T_FileDwg_Ellipse( _data.handle, T_FileDwg_EntityType.Ellipse ) ;
			e.Center = _data.basePoint.ToPoint();
			e.MajorAxis = _data.secPoint.ToPoint();
			e.Extrusion = _data.extPoint.ToPoint();
			e.AxisRatio = _data.ratio;
			e.InitAngle = _data.staparam;
			e.EndAngle = _data.endparam;
			setEntityStyle( e, _data ) ;
			currBlock.AddEntity( e ) ;
        }

        /// <summary>
        /// Counts and flags come from the record header rather than from the vertex list, so
        /// NumVertex can differ from the number of vertices actually added.
        /// </summary>
        public void addLWPolyline( DwgLWPolyline _data )
        {
            checkBlock();
            __Global.dwg_log( "LWPOLYLINE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_LWPolyline pl = new T_FileDwg_LWPolyline( _data.handle, T_FileDwg_EntityType.LWPolyline ) ;
			pl.Width = _data.width;
			pl.Thickness = _data.thickness;
			pl.Extrusion = _data.extPoint.ToPoint();
			pl.NumBulges = (int)_data.bulgesnum;
			pl.NumVertex = _data.vertexnum;
			pl.Flag = _data.flag;
            if ( _data.vertlist != null ) {
                foreach ( DwgVertex2D vert in _data.vertlist ) {
                    // Every vertex takes the polyline's single elevation as Z and carries its own
                    // bulge as the fourth value.
                    pl.AddVertex( __Global.GisPoint3D( vert.x, vert.y, _data.elevation, vert.bulge ) ) ;
                }
			}
			// A positive polyline width overrides the record's line weight before styling, so
			// numberToWidth sees the rounded width as a weight code.
			if ( _data.width > 0 )
                _data.lWeight = (int)LorlaRel.RTL.__Global.RoundS(_data.width);
			setEntityStyle( pl, _data ) ;
			currBlock.AddEntity( pl ) ;
        }

        /// <summary>
        /// Copies a heavy polyline, dispatching on the record's object type to fill one of four
        /// polyline kinds. Vertices keep their identifier, point, flag and bulge.
        /// </summary>
        public void addPolyline( DwgPolyline _data )
        {
            checkBlock();
            __Global.dwg_log( "POLYLINE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Polyline pl = new T_FileDwg_Polyline( _data.handle, T_FileDwg_EntityType.Polyline ) ;
			pl.Extrusion = _data.extPoint.ToPoint();
            // With a vertex count of zero the count is taken from the list instead, which then has
            // to be non-null.
            if ( _data.vertexcount != 0 )
				pl.NumVertex = _data.vertexcount;
            else
				pl.NumVertex = _data.vertlist.Count;

			pl.NumFaces = _data.facecount;
			pl.MVertexCount = _data.mvertexcount;
			pl.NVertexCount = _data.nvertexcount;
			pl.MDensity = _data.mdensity;
			pl.NDensity = _data.ndensity;
			pl.Flag = _data.flag;
			pl.CurveType = _data.curvetype;
            T_FileDwg_Vertex vert;
            T_FileDwg_Face face;
            // For an object type outside these four, PType stays at its default and no vertices
            // are copied, though counts and style are still set.
            if (_data.oType == (int)DWG_ETYPE.POLYLINE_2D) {
			    pl.PType = T_FileDwg_PolylineType.P2D;
                if ( _data.vertlist != null ) {
                    foreach ( DwgVertex v2 in _data.vertlist ) {
                        vert = new T_FileDwg_Vertex( cpb( v2.oType ) ) ;
					    vert.Id = v2.identifier;
					    vert.Ptg = v2.basePoint.ToPoint();
					    vert.Bulge = v2.bulge;
					    vert.Flag = v2.flag;
                        pl.AddVertex( vert ) ;
                    }
				}
            } else if (_data.oType == (int)DWG_ETYPE.POLYLINE_3D) {
			    pl.PType = T_FileDwg_PolylineType.P3D;
                if ( _data.vertlist != null ) {
                    foreach ( DwgVertex v3 in _data.vertlist ) {
					    vert = new T_FileDwg_Vertex( cpb( v3.oType ) ) ;
					    vert.Id = v3.identifier;
					    vert.Ptg = v3.basePoint.ToPoint();
					    vert.Flag = v3.flag;
					    vert.Bulge = v3.bulge;
					    pl.AddVertex( vert ) ;
                    }
				}
            } else if (_data.oType == (int)DWG_ETYPE.POLYLINE_PFACE) {
			    pl.PType = T_FileDwg_PolylineType.PFace;
                if ( _data.vertlist != null ) {
                    foreach ( DwgVertex pf in _data.vertlist ) {
					    // Polyface lists mix two kinds of records: vertex records become vertices,
					    // face records become faces, and records of any other type are dropped.
					    if (   cpb( pf.oType ) == T_FileDwg_VertexType.VPFace ) {
                            vert = new T_FileDwg_Vertex( DwgReaderCallBack.cpb( pf.oType ) ) ;
						    vert.Id = pf.identifier;
						    vert.Ptg = pf.basePoint.ToPoint();
						    vert.Flag = pf.flag;
						    vert.Bulge = pf.bulge;
						    pl.AddVertex( vert ) ;
					    } else if (   cpb( pf.oType ) == T_FileDwg_VertexType.VPFaceFace ) {
						    // A face keeps exactly four vertex indices, each narrowed to short.
						    face.VIndex = new short[4] ;
						    face.VIndex[0] = (short)pf.vindex1;
						    face.VIndex[1] = (short)pf.vindex2;
						    face.VIndex[2] = (short)pf.vindex3;
						    face.VIndex[3] = (short)pf.vindex4;
						    pl.AddFace( face ) ;
                        }
                    }
                }
            } else if (_data.oType == (int)DWG_ETYPE.POLYLINE_MESH) {
			    pl.PType = T_FileDwg_PolylineType.PMesh;
			    if ( _data.vertlist != null ) {
                    foreach ( DwgVertex pfm in _data.vertlist ) {
					    vert = new T_FileDwg_Vertex( DwgReaderCallBack.cpb( pfm.oType ) ) ;
					    vert.Id = pfm.identifier;
					    vert.Ptg = pfm.basePoint.ToPoint();
					    vert.Flag = pfm.flag;
					    vert.Bulge = pfm.bulge;
					    pl.AddVertex( vert ) ;
				    }
                }
			}
			setEntityStyle( pl, _data ) ;
			currBlock.AddEntity( pl ) ;
        }

        /// <summary>
        /// The extrusion is fixed to +Z. The four lists are each optional and are appended in file
        /// order, while the header counts are copied separately and are not checked against them.
        /// </summary>
        public void addSpline( DwgSpline _data )
        {
            checkBlock();
            __Global.dwg_log( "SPLINE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Spline s = new T_FileDwg_Spline( _data.handle, T_FileDwg_EntityType.Spline ) ;
			s.Extrusion = __Global.GisPoint3D( 0, 0, 1 ) ;
			s.Degree = _data.degree;
			s.NumControlPoints = _data.ncontrol;
			s.NumKnots = _data.nknots;
			s.NumFitPoints = _data.nfit;
			s.Flag = _data.flags;
            if ( _data.controllist != null ) {
                foreach ( DwgCoord controlpt in _data.controllist ) {
                    s.AddControlPoint( __Global.GisPoint3D( controlpt.x, controlpt.y, controlpt.z ) ) ;
                }
            }
            if ( _data.fitlist != null ) {
                foreach ( DwgCoord fitpt in _data.fitlist ) {
                    s.AddFitPoint( __Global.GisPoint3D( fitpt.x, fitpt.y, fitpt.z ) ) ;
                }
			}
            if ( _data.knotslist != null ) {
                foreach ( double knt in _data.knotslist ) {
                    s.AddKnot( knt ) ;
                }
            }
            if ( _data.weightslist != null ) {
                foreach ( double wgh in _data.weightslist ) {
                    s.AddWeight( wgh ) ;
                }
			}
			setEntityStyle( s, _data ) ;
			currBlock.AddEntity( s ) ;
        }

        /// <summary>
        /// Logs the referenced block name, then resolves the block record through the reader's
        /// BLOCK_RECORD table using the insert's block reference.
        /// </summary>
        public void addInsert( DwgInsert _data )
        {
            checkBlock();
            __Global.dwg_log( "INSERT  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( " BLOCK \"" + ((rdr as DwgReader)).findTableName( DWG_TTYPE.BLOCK_RECORD, (int)_data.blockRecH.@ref ) + "\"" ) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Insert i = new T_FileDwg_Insert( _data.handle, T_FileDwg_EntityType.Insert ) ;
            i.InsertionPoint = _data.basePoint.ToPoint();
            // Scale keeps the three axis factors as one point, X, Y and Z.
            i.Scale = __Global.GisPoint3D( _data.xscale, _data.yscale, _data.zscale ) ;
            i.Rotation = _data.angle;
            i.Extrusion = _data.extPoint.ToPoint();
            DwgBlockRecord block = (DwgBlockRecord)(((rdr as DwgReader)).findTable( DWG_TTYPE.BLOCK_RECORD, (int)_data.blockRecH.@ref )) ;
            // If the record is found, the insert receives its handle and base point; otherwise
            // both stay at their defaults and the insert is still added.
            if (block != null) {
				i.BlockHandle = block.handle;
				i.BlockBasePoint = block.basePoint.ToPoint() ;
            } else {
                block = null;
            }
			setEntityStyle( i, _data ) ;
			currBlock.AddEntity( i ) ;
        }

        /// <summary>
        /// Traces and solids share the four-point solid class and are told apart only by entity
        /// type.
        /// </summary>
        public void addTrace( DwgTrace _data )
        {
            checkBlock();
            __Global.dwg_log( "TRACE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Solid t = new T_FileDwg_Solid( _data.handle, T_FileDwg_EntityType.Trace ) ;
			t.Ptg1 = _data.basePoint.ToPoint();
			t.Ptg2 = _data.secPoint.ToPoint();
			t.Ptg3 = _data.thirdPoint.ToPoint();
			t.Ptg4 = _data.fourPoint.ToPoint();
			t.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( t, _data ) ;
			currBlock.AddEntity( t ) ;
        }

        /// <summary>
        /// The invisible-edge flag is copied as is for the model to interpret.
        /// </summary>
        public void add3dFace( Dwg3Dface _data )
        {
            checkBlock();
            __Global.dwg_log( "3DFACE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_3DFace f = new T_FileDwg_3DFace( _data.handle, T_FileDwg_EntityType.Face3D ) ;
			f.Ptg1 = _data.basePoint.ToPoint();
			f.Ptg2 = _data.secPoint.ToPoint();
			f.Ptg3 = _data.thirdPoint.ToPoint();
			f.Ptg4 = _data.fourPoint.ToPoint();
			f.Extrusion = _data.extPoint.ToPoint();
			f.InvisibleFlag = _data.invisibleflag;
			setEntityStyle( f, _data ) ;
			currBlock.AddEntity( f ) ;
        }

        public void addSolid( DwgSolid _data )
        {
            checkBlock();
            __Global.dwg_log( "SOLID  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Solid s = new T_FileDwg_Solid( _data.handle, T_FileDwg_EntityType.Solid ) ;
			s.Ptg1 = _data.basePoint.ToPoint();
			s.Ptg2 = _data.secPoint.ToPoint();
			s.Ptg3 = _data.thirdPoint.ToPoint();
			s.Ptg4 = _data.fourPoint.ToPoint();
			s.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( s, _data ) ;
			currBlock.AddEntity( s ) ;
        }

        /// <summary>
        /// Unlike text, attributes and attribute definitions, MText keeps the two points in the
        /// order read, with no alignment-dependent swap.
        /// </summary>
        public void addMText( DwgMText _data )
        {
            checkBlock();
            __Global.dwg_log( "MTEXT  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
			T_FileDwg_Text t = new T_FileDwg_Text( _data.handle, T_FileDwg_EntityType.MText ) ;
			t.InsertionPoint = _data.basePoint.ToPoint();
			t.AlignmentPoint = _data.secPoint.ToPoint();
			t.Text = _data.text;
			t.Angle = _data.angle;
			t.Height = _data.height;
			t.WidthScale = _data.widthscale;
			t.AlignH = _data.alignH;
			t.AlignV = _data.alignV;
			t.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( t, _data ) ;
			currBlock.AddEntity( t ) ;
        }

        /// <summary>
        /// Builds single-line text, choosing which record point becomes the insertion point based
        /// on the alignment codes.
        /// </summary>
        public void addText( DwgText _data )
        {
            checkBlock();
            __Global.dwg_log( "TEXT  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Text t = new T_FileDwg_Text( _data.handle, T_FileDwg_EntityType.Text ) ;
			t.InsertionPoint = _data.basePoint.ToPoint();
			t.AlignmentPoint = _data.secPoint.ToPoint();
			// When both alignment codes are 0, or the horizontal code is 4, the base point becomes
			// the alignment point and the second point the insertion point. For example, alignH 4
			// with alignV 2 swaps them, while alignH 1 with alignV 0 keeps the order read.
			if (   ( _data.alignV == (byte)0 ) &&
				 ( _data.alignH == (byte)0 ) ||
				 ( _data.alignH == (byte)4 )
			   ) {
			  if (   ( _data.alignH != (byte)3 ) &&
					 ( _data.alignH != (byte)5 )
				 ) {
				 t.AlignmentPoint = _data.basePoint.ToPoint();
				 t.InsertionPoint = _data.secPoint.ToPoint();
			  }
			}
			t.Text = _data.text;
			t.Angle = _data.angle;
			t.Height = _data.height;
			t.WidthScale = (double)_data.widthscale;
			t.AlignH = _data.alignH;
			t.AlignV = _data.alignV;
			t.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( t, _data ) ;
			currBlock.AddEntity( t ) ;
        }

        /// <summary>
        /// Builds a hatch whose boundary loops are made from edge records. Each edge is passed
        /// through the ordinary entity callbacks, so it is logged, styled and built exactly like a
        /// drawing entity before being moved into its loop.
        /// </summary>
        public void addHatch( DwgHatch _data )
        {
            checkBlock();
            __Global.dwg_log( "HATCH  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
			T_FileDwg_Hatch h = new T_FileDwg_Hatch( _data.handle, T_FileDwg_EntityType.Hatch ) ;
			h.Extrusion = _data.extPoint.ToPoint();
			h.Solid = _data.solid;
			h.Angle = _data.angle;
			h.Scale = _data.scale;
			h.NumLoops = _data.loopsnum;
            T_FileDwg_HatchLoop lp ;
            // Temporary holder for edge entities; it is swapped in as currBlock so the recursive
            // add calls append here instead of to the real block.
            T_FileDwg_Block block = new T_FileDwg_Block(0, T_FileDwg_EntityType.Block);
            T_FileDwg_Block phold = currBlock ;
            try {
                currBlock = block;
                if ( _data.looplist != null ) {
                    foreach ( DwgHatchLoop l in _data.looplist ) {
                        lp = new T_FileDwg_HatchLoop( l.typ ) ;
                        lp.NumEdges = l.numedges;
                        if ( l.objlist != null ) {
                            foreach ( DwgEntity e in l.objlist ) {
                                // Only five edge types are converted; other edge records in a loop
                                // are skipped without a log line.
                                switch ( e.eType ) {
                                    case DWG_ETYPE.LWPOLYLINE:
                                        addLWPolyline( e as DwgLWPolyline );
                                        break;
                                    case DWG_ETYPE.POLYLINE:
                                        addPolyline( e as DwgPolyline );
                                        break;
                                    case DWG_ETYPE.LINE:
                                        addLine( e as DwgLine );
                                        break;
                                    case DWG_ETYPE.ELLIPSE:
                                        addEllipse( e as DwgEllipse );
                                        break;
                                    case DWG_ETYPE.SPLINE:
                                        addSpline( e as DwgSpline );
                                        break;
                                }
                            }
                        }
                        // Collected edges are handed to the loop with the hatch as parent and no
                        // layer, so they belong to the hatch rather than to any layer.
                        if ( currBlock.Entities != null ) {
                            foreach ( T_FileDwg_Entity item in currBlock.Entities ) {
                                item.Parent = h;
                                item.Layer = null;
                                lp.AddEntity( item );
                            }
                        }
                        // Emptying the holder after each loop keeps one loop's edges out of the
                        // next.
                        currBlock.Entities.Clear() ;
                        h.AddLoop( lp );
                    }
                }
            } finally {
                currBlock = phold ;
                Object oblock = block ;
                __Global.FreeObject( ref oblock ) ;
                block = (T_FileDwg_Block)oblock ;
            }
			// Styling and appending happen only after currBlock is restored, so the hatch itself
			// lands in the real block.
			setEntityStyle( h, _data ) ;
			currBlock.AddEntity( h ) ;
        }

        /// <summary>
        /// Same point handling as addText, with the attribute's text as content and the Attrib
        /// entity type.
        /// </summary>
        public void addAttrib( DwgAttrib _data )
        {
            checkBlock();
            __Global.dwg_log( "ATTRIB  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
			T_FileDwg_Text t = new T_FileDwg_Text( _data.handle, T_FileDwg_EntityType.Attrib ) ;
			t.InsertionPoint = _data.basePoint.ToPoint();
			t.AlignmentPoint = _data.secPoint.ToPoint();
			if (   ( _data.alignV == (byte)0 ) &&
				 ( _data.alignH == (byte)0 ) ||
				 ( _data.alignH == (byte)4 )
			   ) {
			  if (   ( _data.alignH != (byte)3 ) &&
					 ( _data.alignH != (byte)5 )
				) {
				 t.AlignmentPoint = _data.basePoint.ToPoint() ;
				 t.InsertionPoint = _data.secPoint.ToPoint() ;
			  }
            }
			t.Text = _data.text;
			t.Angle = _data.angle;
			t.Height = _data.height;
			t.WidthScale = (double)_data.widthscale;
			t.AlignH = _data.alignH;
			t.AlignV = _data.alignV;
			t.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( t, _data ) ;
			currBlock.AddEntity( t ) ;
        }

        /// <summary>
        /// Stores the definition's tag, not a value, as the text; point handling matches addText.
        /// </summary>
        public void addAttDef( DwgAttDef _data )
        {
            checkBlock();
            __Global.dwg_log( "ATTDEF  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
			T_FileDwg_Text t = new T_FileDwg_Text( _data.handle, T_FileDwg_EntityType.AttDef ) ;
			t.InsertionPoint = _data.basePoint.ToPoint();
			t.AlignmentPoint = _data.secPoint.ToPoint();
			if (   ( _data.alignV == (byte)0 ) &&
					( _data.alignH == (byte)0 ) ||
					( _data.alignH == (byte)4 )
			   ) {
			  if (   ( _data.alignH != (byte)3 ) &&
					 ( _data.alignH != (byte)5 )
				 ) {
				 t.AlignmentPoint = _data.basePoint.ToPoint() ;
				 t.InsertionPoint = _data.secPoint.ToPoint() ;
			  }
			}
			t.Text = _data.tag;
			t.Angle = _data.angle;
			t.Height = _data.height;
			t.WidthScale = (double)_data.widthscale;
			t.AlignH = _data.alignH;
			t.AlignV = _data.alignV;
			t.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( t, _data ) ;
			currBlock.AddEntity( t ) ;
        }

        /// <summary>
        /// Layouts are only logged; model and paper space reach the model through addBlock.
        /// </summary>
        public void addLayout( DwgLayout _data )
        {
            __Global.dwg_log( "LAYOUT \"" + _data.name + "\"  " + LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
        }

        public void addLeader( DwgLeader _data )
        {
            checkBlock();
            __Global.dwg_log( "LEADER  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
			T_FileDwg_Leader l = new T_FileDwg_Leader( _data.handle, T_FileDwg_EntityType.Leader ) ;
			l.Extrusion = _data.extrusionPoint.ToPoint();
			l.NumVertex = _data.vertnum;
            if ( _data.vertexlist != null ) {
			    foreach ( DwgCoord vertex in _data.vertexlist ) {
				    // Leader vertices are flattened: Z and the fourth value are both 0, whatever
				    // the record's Z values.
				    l.AddVertex( __Global.GisPoint3D( vertex.x, vertex.y, 0, 0 ) ) ;
                }
            }
			setEntityStyle( l, _data ) ;
			currBlock.AddEntity( l ) ;
        }

        /// <summary>
        /// Registers a database color on the model under its handle, converted to uint; no entity
        /// is created and currBlock is not used.
        /// </summary>
        public void addColor( DwgDbColor _data )
        {
            checkBlock();
            __Global.dwg_log( "DBCOLOR  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Color color = numberToColor(_data.color) ;
            model.AddColor( (uint)_data.handle, color);
        }

        /// <summary>
        /// Aligned and linear dimensions copy the same points and no text; only the entity type
        /// differs.
        /// </summary>
        public void addDimAligned( DwgDimensionAligned _data )
        {
            checkBlock();
            __Global.dwg_log( "DIMENSION ALIGNED  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Dimension d = new T_FileDwg_Dimension( _data.handle, T_FileDwg_EntityType.DimensionAligned ) ;
			d.Ptg1 = _data.def1.ToPoint();
			d.Ptg2 = _data.def2.ToPoint();
			d.Ptg3 = _data.defPoint.ToPoint();
			d.PtgText = _data.textPoint.ToPoint();
			d.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( d, _data ) ;
			currBlock.AddEntity( d ) ;
        }

        public void addDimLinear( DwgDimensionLinear _data )
        {
            checkBlock();
            __Global.dwg_log( "DIMENSION LINEAR  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Dimension d = new T_FileDwg_Dimension( _data.handle, T_FileDwg_EntityType.DimensionLinear ) ;
			d.Ptg1 = _data.def1.ToPoint();
			d.Ptg2 = _data.def2.ToPoint();
			d.Ptg3 = _data.defPoint.ToPoint();
			d.PtgText = _data.textPoint.ToPoint();
			d.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( d, _data ) ;
			currBlock.AddEntity( d ) ;
        }


        /// <summary>
        /// Unlike aligned and linear dimensions, ordinate and diametric dimensions also copy the
        /// dimension text.
        /// </summary>
        public void addDimOrdinate( DwgDimensionOrdinate _data )
        {
            checkBlock();
            __Global.dwg_log( "DIMENSION ORDINATE  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" );
            T_FileDwg_Dimension d = new T_FileDwg_Dimension( _data.handle, T_FileDwg_EntityType.DimensionOrdinate ) ;
			d.Ptg1 = _data.def1.ToPoint();
			d.Ptg2 = _data.def2.ToPoint();
			d.Ptg3 = _data.defPoint.ToPoint();
			d.PtgText = _data.textPoint.ToPoint();
			d.Text = _data.text;
			d.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( d, _data ) ;
			currBlock.AddEntity( d ) ;
        }

        public void addDimDiameter( DwgDimensionDiametric _data )
        {
            checkBlock();
            __Global.dwg_log( "DIMENSION DIAMETRIC  " ) ;
            __Global.dwg_log( LorlaRel.RTL.__Global.LowerCase("0x" + LorlaRel.RTL.__Global.IntToHex((int)_data.handle, 2))) ;
            __Global.dwg_log( "\\n" ) ;
            T_FileDwg_Dimension d = new T_FileDwg_Dimension( _data.handle, T_FileDwg_EntityType.DimensionDiametric ) ;
			d.Ptg1 = _data.def1.ToPoint();
			// The diametric form stores defPoint as Ptg2 and def2 as Ptg3, the reverse of the
			// other dimension callbacks.
			d.Ptg2 = _data.defPoint.ToPoint();
			d.Ptg3 = _data.def2.ToPoint();
			d.PtgText = _data.textPoint.ToPoint();
			d.Text = _data.text;
			d.Extrusion = _data.extPoint.ToPoint();
			setEntityStyle( d, _data ) ;
			currBlock.AddEntity( d ) ;
        }

        /// <summary>
        /// Maps a reader vertex object type to the model vertex type; any unlisted code, including
        /// a non-vertex type, becomes V2D. addPolyline relies on this both to type vertices and to
        /// split polyface records into vertices and faces.
        /// </summary>
        internal static T_FileDwg_VertexType cpb( short _vt )
        {
            switch ( _vt ) {
                case (int)DWG_ETYPE.VERTEX_2D :
                    return T_FileDwg_VertexType.V2D;
                case (int)DWG_ETYPE.VERTEX_3D :
                    return T_FileDwg_VertexType.V3D;
                case (int)DWG_ETYPE.VERTEX_MESH :
                    return T_FileDwg_VertexType.VMesh;
                case (int)DWG_ETYPE.VERTEX_PFACE :
                    return T_FileDwg_VertexType.VPFace;
                case (int)DWG_ETYPE.VERTEX_PFACE_FACE :
                    return T_FileDwg_VertexType.VPFaceFace;
                default:
                    break ;
            }
            return T_FileDwg_VertexType.V2D;
        }
    }
    #endregion

} // end of namespace LorlaRel.RENNORIX
