/*
 * Holds an in-memory drawing model: a T_FileDwg_Model that owns blocks keyed by handle, layers
 * keyed by name, colors keyed by handle and an index-ordered palette, plus one class per drawing
 * entity kind. Blocks hold ordered entity lists, and AddEntity links each entity back to its
 * owning block through Parent. Every entity class overrides GetMetaClass to return its own
 * singleton MetaClass. Each MetaClass can report the concrete type and build a new instance from a
 * handle and entity type. Which block is the model block is a handle in the model, so it only
 * resolves once a block with that handle has been registered.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using System.Runtime.Versioning;

    /// <summary>
    /// A block is itself an entity (it has a handle and entity type) that also acts as a container,
    /// keeping its child entities in insertion order together with a base point and a name.
    /// </summary>
    public class T_FileDwg_Block : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D BasePoint;

        /// <summary>
        /// Created in the constructor, so it is never null for a constructed block. It is only
        /// appended to, so order of AddEntity calls is preserved.
        /// </summary>
        public LorlaRel.RTL.TList<LorlaRel.RENNORIX.T_FileDwg_Entity> Entities;

        public string Name;

        public T_FileDwg_Block(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
            this.Entities = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.T_FileDwg_Entity>();
        }

        /// <summary>
        /// Sets the back-reference before appending, so the entity already points at this block
        /// when it appears in the list. There is no check against adding the same entity twice or
        /// to a second block; in that case Parent ends up as the last block it was added to.
        /// </summary>
        public void AddEntity(LorlaRel.RENNORIX.T_FileDwg_Entity _e)
        {
            _e.Parent = this;
            this.Entities.Add(_e);
        }

        /// <summary>
        /// Returns the shared per-class MetaClass instance, not a new object, so callers can
        /// compare metaclasses by reference.
        /// </summary>
        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Block.MetaClass.Instance;
        }

        static T_FileDwg_Block()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            /// <summary>
            /// The static constructor fills Instance once, before the first access to the class, so
            /// Instance is set whenever GetMetaClass reads it.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Block);
            }

            /// <summary>
            /// Builds a block with the given handle and entity type; the returned block already has
            /// an empty Entities list from its constructor.
            /// </summary>
            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Block(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Registry for one drawing. Lookups by handle or name return null, White or false on a miss
    /// rather than adding anything, and the only methods that write to Handle are the constructor
    /// and SetModelBlock.
    /// </summary>
    public class T_FileDwg_Model
    {
        /// <summary>
        /// Keyed by block handle; AddBlock and SetModelBlock both check for an existing key, so a
        /// handle maps to the first block registered under it.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<uint, LorlaRel.RENNORIX.T_FileDwg_Block> Blocks;

        /// <summary>
        /// Handle of the model block, resolved lazily through Blocks by GetModelBlock; it is only a
        /// key and holds no block reference.
        /// </summary>
        internal uint Handle;

        internal LorlaRel.RTL.TDictionary<uint, LorlaRel.RENNORIX.T_FileDwg_Color> Colors;

        public DRAROVEL_Extent3D Extent;

        public uint FirstEntity;

        public uint LastEntity;

        public LorlaRel.RTL.TDictionary<string, LorlaRel.RENNORIX.T_FileDwg_Layer> Layers;

        /// <summary>
        /// Palette entries are addressed by their position in insertion order, so the order of
        /// AddPaletteColor calls decides each color's index.
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_Color> Palette;

        /// <summary>
        /// All collections start empty. Handle starts at 0, so until SetModelBlock runs
        /// GetModelBlock looks up handle 0 and returns whatever block, if any, was added under that
        /// handle.
        /// </summary>
        public T_FileDwg_Model()
        {
            this.Blocks = new LorlaRel.RTL.TDictionary<uint, LorlaRel.RENNORIX.T_FileDwg_Block>();
            this.Layers = new LorlaRel.RTL.TDictionary<string, LorlaRel.RENNORIX.T_FileDwg_Layer>();
            this.Colors = new LorlaRel.RTL.TDictionary<uint, LorlaRel.RENNORIX.T_FileDwg_Color>();
            this.Palette = new LorlaRel.RTL.TList<DRAROVEL_Color>();
            // The extent starts from whatever __Global.GisNoWorld3D() returns; nothing in this
            // class updates it afterwards.
            this.Extent = __Global.GisNoWorld3D();
            this.Handle = 0;
        }

        /// <summary>
        /// Returns false and leaves the dictionary unchanged when the handle is already present.
        /// Example: adding blocks with handles 5 and then another with handle 5 gives true, then
        /// false, and GetBlock(5) still returns the first block.
        /// </summary>
        public bool AddBlock(LorlaRel.RENNORIX.T_FileDwg_Block _blk)
        {
            bool b = true;
            if (this.Blocks.ContainsKey(_blk.Handle))
            {
                b = false;
            }
            else
            {
                this.Blocks.Add(_blk.Handle, _blk);
            }

            return b;
        }

        /// <summary>
        /// Keyed by the layer's Name; unlike AddBlock there is no prior ContainsKey check, so a
        /// repeated name goes straight to TDictionary.Add.
        /// </summary>
        public void AddLayer(LorlaRel.RENNORIX.T_FileDwg_Layer _la)
        {
            this.Layers.Add(_la.Name, _la);
        }

        /// <summary>
        /// The color is stored under the handle passed in, not one read from the color object, and
        /// like AddLayer it has no duplicate check.
        /// </summary>
        public void AddColor(uint _handle, LorlaRel.RENNORIX.T_FileDwg_Color _color)
        {
            this.Colors.Add(_handle, _color);
        }

        public void AddPaletteColor(DRAROVEL_Color _color)
        {
            this.Palette.Add(_color);
        }

        /// <summary>
        /// Indices outside 0..Count-1 fall back to White instead of failing. Example: with three
        /// palette entries, indices 0 to 2 return stored colors, while 3 or -1 return White; on an
        /// empty palette every index returns White.
        /// </summary>
        public DRAROVEL_Color GetPaletteColor(int _idx)
        {
            if ((_idx >= 0) && (_idx < this.Palette.Count))
            {
                return this.Palette[_idx];
            }
            else
            {
                return DRAROVEL_Color.White;
            }
        }

        /// <summary>
        /// On a hit the ref argument is overwritten and true is returned; on a miss the caller's
        /// value is left untouched and false is returned, so callers can preset a default in
        /// _color.
        /// </summary>
        public bool FindColor(uint _handle, ref LorlaRel.RENNORIX.T_FileDwg_Color _color)
        {
            LorlaRel.RENNORIX.T_FileDwg_Color t;
            bool b = this.Colors.TryGetValue(_handle, out t);
            if (b)
            {
                _color = t;
            }

            return b;
        }

        /// <summary>
        /// Returns null for an unknown name, so callers must test the result before using it.
        /// </summary>
        public LorlaRel.RENNORIX.T_FileDwg_Layer FindLayer(string _name)
        {
            LorlaRel.RENNORIX.T_FileDwg_Layer t;
            if (this.Layers.TryGetValue(_name, out t))
            {
                return t;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Registers the block if its handle is new, then always points Handle at it. If a
        /// different block already uses that handle, the existing one stays in Blocks, so
        /// GetModelBlock returns the earlier block, not _blk.
        /// </summary>
        public void SetModelBlock(LorlaRel.RENNORIX.T_FileDwg_Block _blk)
        {
            if (!this.Blocks.ContainsKey(_blk.Handle))
            {
                this.Blocks.Add(_blk.Handle, _blk);
            }

            this.Handle = _blk.Handle;
        }

        /// <summary>
        /// Returns null when no block has this handle.
        /// </summary>
        public LorlaRel.RENNORIX.T_FileDwg_Block GetBlock(uint _handle)
        {
            LorlaRel.RENNORIX.T_FileDwg_Block blk;
            if (this.Blocks.TryGetValue(_handle, out blk))
            {
                return blk;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the current Handle through Blocks each time, so it returns null if Handle was
        /// never registered, and reflects a later SetModelBlock without other bookkeeping.
        /// </summary>
        public LorlaRel.RENNORIX.T_FileDwg_Block GetModelBlock()
        {
            LorlaRel.RENNORIX.T_FileDwg_Block blk;
            if (this.Blocks.TryGetValue(this.Handle, out blk))
            {
                return blk;
            }
            else
            {
                return null;
            }
        }

        static T_FileDwg_Model()
        {
        }
    }

    /// <summary>
    /// Single-position entity: one point Ptg plus an extrusion vector; fields are left at their
    /// defaults by the constructor and filled in by whoever creates it.
    /// </summary>
    internal class T_FileDwg_Point : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;

        public DRAROVEL_Point3D Ptg;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Point.MetaClass.Instance;
        }

        public T_FileDwg_Point(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Point()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Point);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Point(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Straight segment between Ptg1 and Ptg2 with an extrusion vector; like the other simple
    /// entities it only stores values and keeps no derived data.
    /// </summary>
    internal class T_FileDwg_Line : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;

        public DRAROVEL_Point3D Ptg1;

        public DRAROVEL_Point3D Ptg2;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Line.MetaClass.Instance;
        }

        public T_FileDwg_Line(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Line()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Line);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Line(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Dimension entity with three reference points, a text position and the text itself; Text is
    /// null until assigned, since the constructor sets nothing.
    /// </summary>
    internal class T_FileDwg_Dimension : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;

        public DRAROVEL_Point3D Ptg1;

        public DRAROVEL_Point3D Ptg2;

        public DRAROVEL_Point3D Ptg3;

        public DRAROVEL_Point3D PtgText;

        public string Text;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Dimension.MetaClass.Instance;
        }

        public T_FileDwg_Dimension(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Dimension()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Dimension);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Dimension(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Circle by center and radius; Radius is a plain double with no range check in this class.
    /// </summary>
    internal class T_FileDwg_Circle : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Center;

        public DRAROVEL_Point3D Extrusion;

        public double Radius;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Circle.MetaClass.Instance;
        }

        public T_FileDwg_Circle(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Circle()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Circle);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Circle(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Ellipse defined by center, a major axis vector and AxisRatio, with start and end angles and
    /// an IsCCW direction flag; the class does no validation or normalisation of these values.
    /// </summary>
    internal class T_FileDwg_Ellipse : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Center;

        public DRAROVEL_Point3D Extrusion;

        public double AxisRatio;

        public double InitAngle;

        public double EndAngle;

        public bool IsCCW;

        public DRAROVEL_Point3D MajorAxis;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Ellipse.MetaClass.Instance;
        }

        public T_FileDwg_Ellipse(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Ellipse()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Ellipse);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Ellipse(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Arc by center and radius between StartAngle and EndAngle, with an IsCCW flag; the angles are
    /// stored exactly as given.
    /// </summary>
    internal class T_FileDwg_Arc : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public double EndAngle;

        public DRAROVEL_Point3D Extrusion;

        public bool IsCCW;

        public DRAROVEL_Point3D Center;

        public double Radius;

        public double StartAngle;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Arc.MetaClass.Instance;
        }

        public T_FileDwg_Arc(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Arc()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Arc);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Arc(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Polyline entity holding its vertices in order, plus width, thickness, a Flag value and
    /// declared counts.
    /// </summary>
    internal class T_FileDwg_LWPolyline : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public double Width;

        public double Thickness;

        public DRAROVEL_Point3D Extrusion;

        public int Flag;

        /// <summary>
        /// NumBulges and NumVertex are independent stored values; AddVertex does not update them,
        /// so they can differ from Vertices.Count unless the code filling this object keeps them in
        /// step.
        /// </summary>
        public int NumBulges;

        public int NumVertex;

        public LorlaRel.RTL.TList<DRAROVEL_Point3D> Vertices;

        public T_FileDwg_LWPolyline(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
            // Vertices is created here, so it is non-null and starts empty for every constructed
            // polyline.
            this.Vertices = new LorlaRel.RTL.TList<DRAROVEL_Point3D>();
        }

        /// <summary>
        /// Appends in call order; the vertex order in the list is the order the points were added.
        /// </summary>
        public void AddVertex(DRAROVEL_Point3D _v)
        {
            this.Vertices.Add(_v);
        }

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_LWPolyline.MetaClass.Instance;
        }

        static T_FileDwg_LWPolyline()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_LWPolyline);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_LWPolyline(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Leader entity as an ordered vertex list with an extrusion vector; NumVertex is stored
    /// separately and, as with the polyline, is not changed by AddVertex.
    /// </summary>
    internal class T_FileDwg_Leader : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;

        public int NumVertex;

        public LorlaRel.RTL.TList<DRAROVEL_Point3D> Vertices;

        public T_FileDwg_Leader(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
            this.Vertices = new LorlaRel.RTL.TList<DRAROVEL_Point3D>();
        }

        public void AddVertex(DRAROVEL_Point3D _v)
        {
            this.Vertices.Add(_v);
        }

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Leader.MetaClass.Instance;
        }

        static T_FileDwg_Leader()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Leader);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Leader(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Single text entity with insertion and alignment points, height, rotation angle, width scale
    /// and horizontal and vertical alignment; Text is null until assigned.
    /// </summary>
    internal class T_FileDwg_Text : LorlaRel.RENNORIX.T_FileDwg_Entity
    {
        public double Angle;

        public DRAROVEL_Point3D Extrusion;

        public double Height;

        public DRAROVEL_Point3D AlignmentPoint;

        public DRAROVEL_TextHAlign AlignH;

        public DRAROVEL_TextVAlign AlignV;

        public DRAROVEL_Point3D InsertionPoint;

        public string Text;

        public double WidthScale;

        public override LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.T_FileDwg_Text.MetaClass.Instance;
        }

        public T_FileDwg_Text(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType) : base(_handle, _eType)
        {
        }

        static T_FileDwg_Text()
        {
        }

        public class MetaClass : LorlaRel.RENNORIX.T_FileDwg_Entity.MetaClass
        {
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.T_FileDwg_Text);
            }

            public override object @new(uint _handle, LorlaRel.RENNORIX.T_FileDwg_EntityType _eType)
            {
                return new LorlaRel.RENNORIX.T_FileDwg_Text(_handle, _eType);
            }
        }
    }
}
