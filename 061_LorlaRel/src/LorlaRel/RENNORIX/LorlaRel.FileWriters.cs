/*
 * Holds the in-memory records for DWG drawing entities and the entry point that opens a DWG file
 * and fills a model from it. Open reads the first six bytes as an ASCII version tag, picks a
 * version-specific reader, links it to the model through a callback, and runs the reading stages
 * in a fixed order before prepareModel fills FModel. Each entity class has a nested MetaClass
 * singleton that indexes the entity's methods by name through reflection and can build new
 * instances from a handle and entity type. DwgByteStream gives bounds-checked sequential reads
 * over a byte array, with a failure flag that stays set once a read or seek fails.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
    using System.Runtime.CompilerServices;
    using System.IO;

    /// <summary>
    /// Entity with four corner points and an extrusion vector. Its nested MetaClass acts as the
    /// factory and method index for this type.
    /// </summary>
    internal class T_FileDwg_Solid : T_FileDwg_Entity
    {
        /// <summary>
        /// The four corners are public fields with no checks. A caller that fills fewer than four
        /// leaves the rest at their default value.
        /// </summary>
        public DRAROVEL_Point3D Ptg1;
        public DRAROVEL_Point3D Ptg2;
        public DRAROVEL_Point3D Ptg3;
        public DRAROVEL_Point3D Ptg4;
        public DRAROVEL_Point3D Extrusion;

        /// <summary>
        /// Returns the singleton of this class's own nested MetaClass. Code holding only a
        /// T_FileDwg_Entity reference still reaches the factory and method table of the concrete
        /// type.
        /// </summary>
        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_Solid.MetaClass.Instance;
        }

        public T_FileDwg_Solid(uint _handle, T_FileDwg_EntityType  _eType)      : 
            base(_handle, _eType)                          { }

        /// <summary>
        /// Declared with new so it hides the base entity's MetaClass name. Each entity class can
        /// then expose its own MetaClass with the same name.
        /// </summary>
        public new class MetaClass : T_FileDwg_Entity.MetaClass
        {
            /// <summary>
            /// Assigned once by the static constructor below. It is the only instance this class
            /// itself creates.
            /// </summary>
            public static readonly T_FileDwg_Solid.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_Solid);
                // Both tables are keyed by method name and use Cross.ANSISameText as the key
                // comparer. The base-class tables are replaced rather than extended.
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                // GetMethods also returns inherited public instance methods, so overloads and
                // overrides share a name. Only the first MethodInfo returned for each name is
                // kept, and reflection does not promise any order.
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                // Without FlattenHierarchy, GetMethods returns only the static methods declared on
                // this type, not public statics inherited from base types.
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            /// <summary>
            /// The runtime runs this once, before Instance is first read. Instance is therefore
            /// never observed as null through normal access.
            /// </summary>
            static MetaClass()
            {
                Instance = new T_FileDwg_Solid.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_Solid);
            }
            /// <summary>
            /// Factory used with ActualType. It builds an empty entity whose fields are filled
            /// afterwards by the caller.
            /// </summary>
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_Solid(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Shares the four corners and extrusion of T_FileDwg_Solid and adds InvisibleFlag. A 3D face
    /// therefore also counts as a T_FileDwg_Solid for type tests.
    /// </summary>
    internal class T_FileDwg_3DFace : T_FileDwg_Solid
    {
        public Int32 InvisibleFlag;

        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_3DFace.MetaClass.Instance;
        }

        public T_FileDwg_3DFace(uint _handle, T_FileDwg_EntityType _eType)       : base(_handle, _eType)             { }

        /// <summary>
        /// Because this derives from the Solid MetaClass, constructing it first runs the Solid
        /// MetaClass constructor, which builds tables for T_FileDwg_Solid. The constructor here
        /// then replaces both tables with ones built from T_FileDwg_3DFace.
        /// </summary>
        public new class MetaClass : T_FileDwg_Solid.MetaClass
        {
            public static readonly T_FileDwg_3DFace.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_3DFace);
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            static MetaClass()
            {
                Instance = new T_FileDwg_3DFace.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_3DFace);
            }
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_3DFace(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Spline entity. Degree and Flag are scalar settings, and the four lists hold control points,
    /// fit points, knots and weights.
    /// </summary>
    internal class T_FileDwg_Spline : T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;
        public Int32 Degree;
        public Int32 Flag;
        /// <summary>
        /// NumControlPoints, NumKnots and NumFitPoints are stored separately from the lists. The
        /// Add methods never change them, so whoever fills the lists must also set these if they
        /// are needed.
        /// </summary>
        public Int32 NumControlPoints;
        public Int32 NumKnots;
        public Int32 NumFitPoints;
        
        public TList<DRAROVEL_Point3D> ControlPoints;
        public TList<DRAROVEL_Point3D> FitPoints;
        public TList<Double> Knots;
        public TList<Double> Weights;

        /// <summary>
        /// Creates all four lists up front, so the Add methods can be called at once without null
        /// checks. Flag and Extrusion are left at their defaults.
        /// </summary>
        public T_FileDwg_Spline(uint _handle, T_FileDwg_EntityType _eType)      : base(_handle, _eType)
        {
            Degree  = 0;

            NumControlPoints = 0;
            NumKnots = 0;
            NumFitPoints = 0;

            ControlPoints = new TList<DRAROVEL_Point3D> ();
            FitPoints     = new TList<DRAROVEL_Point3D> ();
            Knots         = new TList<Double> ();
            Weights       = new TList<Double> ();
        }

        /// <summary>
        /// Appends in call order. Point order in the list is the order the reader supplied them.
        /// </summary>
        public void AddControlPoint(DRAROVEL_Point3D _p)
        {
            ControlPoints.Add(_p);
        }

        public void AddFitPoint(DRAROVEL_Point3D  _p)
        {
            FitPoints.Add(_p);
        }

        public void AddKnot(Double _k)
        {
            Knots.Add(_k);
        }

        /// <summary>
        /// Weights is kept apart from ControlPoints. Nothing here ties the number of weights to the
        /// number of control points.
        /// </summary>
        public void AddWeight(Double _w)
        {
            Weights.Add(_w);
        }

        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_Spline.MetaClass.Instance;
        }

        public new class MetaClass : T_FileDwg_Entity.MetaClass
        {
            public static readonly T_FileDwg_Spline.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_Spline);
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            static MetaClass()
            {
                Instance = new T_FileDwg_Spline.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_Spline);
            }
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_Spline(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// A face made of four vertex indices. A default instance made with new T_FileDwg_Face() has
    /// VIndex null, so use the Boolean constructor, whose argument is ignored, to get the four-slot
    /// array.
    /// </summary>
    internal struct T_FileDwg_Face
    {
        public Int16[] VIndex;

        public T_FileDwg_Face(Boolean _unused)        { 
            VIndex = new Int16[4];
        }
    }

    /// <summary>
    /// Polyline vertex record. VType is set by the constructor, and the other fields start at zero.
    /// </summary>
    internal struct T_FileDwg_Vertex
    {
        public Int32 Id;
        public DRAROVEL_Point3D Ptg;
        public Int32 Flag;
        public Double Bulge;
        public T_FileDwg_VertexType VType;

        public T_FileDwg_Vertex(T_FileDwg_VertexType _vt)   { 
            Id = 0;
            // Starts at the origin. The long literals convert implicitly to the point's coordinate
            // type.
            Ptg = __Global.GisPoint3D(0L, 0L, 0L);
            Flag = 0;
            Bulge = 0L;
            VType = _vt;
        }
    }

    /// <summary>
    /// Polyline entity holding vertex and face lists. The M/N counts and densities are plain fields
    /// that the code here never reads or derives.
    /// </summary>
    internal class T_FileDwg_Polyline : T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;
        public Int32 Flag;
        public Int32 CurveType;
        public Int32 MVertexCount;
        public Int32 NVertexCount;
        public Int32 MDensity;
        public Int32 NDensity;
        public T_FileDwg_PolylineType PType;
        /// <summary>
        /// NumVertex and NumFaces are not updated by AddVertex or AddFace. The list Count and these
        /// fields can differ unless the filler keeps them in step.
        /// </summary>
        public Int32 NumVertex;
        public Int32 NumFaces;
        public TList<T_FileDwg_Vertex> Vertices;
        public TList<T_FileDwg_Face> Faces;

        public T_FileDwg_Polyline(uint _handle, T_FileDwg_EntityType _eType)   :
        base(_handle, _eType)
        {
            // Lists are created here, but Extrusion, Flag and the counts keep their default values
            // until set.
            Vertices = new TList<T_FileDwg_Vertex> ();
            Faces = new TList<T_FileDwg_Face> ();
        }

        public void AddVertex(T_FileDwg_Vertex _v)
        {
            Vertices.Add(_v);
        }


        public void AddFace(T_FileDwg_Face _v)
        {
            Faces.Add(_v);
        }

        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_Polyline.MetaClass.Instance;
        }

        public new class MetaClass : T_FileDwg_Entity.MetaClass
        {
            public static readonly T_FileDwg_Polyline.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_Polyline);
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            static MetaClass()
            {
                Instance = new T_FileDwg_Polyline.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_Polyline);
            }
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_Polyline(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// One hatch boundary loop, whose edges are stored as entities. NumEdges is independent of
    /// Entities and is not changed by AddEntity.
    /// </summary>
    internal class T_FileDwg_HatchLoop
    {
        public Int32 HLType;
        public Int32 NumEdges;
        public TList<T_FileDwg_Entity> Entities;

        public T_FileDwg_HatchLoop(Int32 _lType)   { 
            HLType = _lType;
            Entities = new TList<T_FileDwg_Entity> ();
        }
        public void AddEntity(T_FileDwg_Entity  _e)         {
            Entities.Add(_e); 
        }
    }

    /// <summary>
    /// Hatch entity. Solid, Angle and Scale are stored as given, and Loops holds the boundaries in
    /// the order they were added.
    /// </summary>
    internal class T_FileDwg_Hatch : T_FileDwg_Entity
    {
        public DRAROVEL_Point3D Extrusion;
        public Int32 Solid;
        public Int32 NumLoops;
        public Double Angle;
        public Double Scale;
        public TList<T_FileDwg_HatchLoop> Loops;

        public T_FileDwg_Hatch(uint _handle, T_FileDwg_EntityType _eType)   :
            base(_handle, _eType)
        {
            // Only Loops is created. NumLoops stays 0 until set and does not follow Loops.Count.
            Loops = new TList<T_FileDwg_HatchLoop> ();
        }

        public void AddLoop(T_FileDwg_HatchLoop  _e)      { 
            Loops.Add(_e); }

        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_Hatch.MetaClass.Instance;
        }

        public new class MetaClass : T_FileDwg_Entity.MetaClass
        {
            public static readonly T_FileDwg_Hatch.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_Hatch);
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            static MetaClass()
            {
                Instance = new T_FileDwg_Hatch.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_Hatch);
            }
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_Hatch(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Block reference entity. BlockHandle is the handle of the inserted block, with insertion
    /// point, per-axis scale, rotation and the block's base point stored alongside it.
    /// </summary>
    internal class T_FileDwg_Insert : T_FileDwg_Entity
    {
        public DRAROVEL_Point3D InsertionPoint;
        public DRAROVEL_Point3D Scale;
        public Double Rotation;
        public UInt32 BlockHandle;
        public DRAROVEL_Point3D BlockBasePoint;
        public DRAROVEL_Point3D Extrusion;

        public override T_FileDwg_Entity.MetaClass GetMetaClass()
        {
            return T_FileDwg_Insert.MetaClass.Instance;
        }

        public T_FileDwg_Insert(uint _handle, T_FileDwg_EntityType _eType)      : 
            base(_handle, _eType)                           { }

        public new class MetaClass : T_FileDwg_Entity.MetaClass
        {
            public static readonly T_FileDwg_Insert.MetaClass Instance;
            protected internal MetaClass()
            {
                Type thisType = typeof(T_FileDwg_Insert);
                instance_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                static_methods = ProhibitedDictionary<string, System.Reflection.MethodInfo>.Create(false, Cross.ANSISameText);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!instance_methods.ContainsKey(mid.Name)) instance_methods.Add(mid.Name, mid);
                foreach (var mid in thisType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) if (!static_methods.ContainsKey(mid.Name)) static_methods.Add(mid.Name, mid);
            }
            static MetaClass()
            {
                Instance = new T_FileDwg_Insert.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(T_FileDwg_Insert);
            }
            public override object @new(uint _handle, T_FileDwg_EntityType _eType)
            {
                return new T_FileDwg_Insert(_handle, _eType);
            }
        }
    }

    /// <summary>
    /// Owns one T_FileDwg_Model, which is created in the constructor, filled by Open and handed out
    /// by GetModel.
    /// </summary>
    internal class DRAROVEL_FileDWG
    {
        internal String FileName;
        internal T_FileDwg_Model FModel;
    
        public DRAROVEL_FileDWG()
        {
            FileName = "";
            FModel = new T_FileDwg_Model ();
        }

        /// <summary>
        /// Returns true only when a reader exists for the file's version tag and the metadata, file
        /// header and model preparation stages all return true. Any other case returns false, and
        /// FModel may then hold partial data.
        /// </summary>
        public Boolean Open(String _path)
        {
            DRAROVEL_BufferedFileStream vs;
            String ver = null;
            Byte[] buf = null;
            DwgHeader _head;
            Boolean rc;
            DWG_Version version;
            DwgReader _reader;
            Boolean Result = false;
            object obj;

            // FileName is stored before the stream opens, so it keeps the path even if opening or
            // reading fails.
            FileName = _path;

            // The stream is released in the outer finally, even when a stage throws.
            vs = new DRAROVEL_BufferedFileStream (FileName, DRAROVEL_StreamMode.Read);
            try
            {
                
                // Resizing a null array allocates a new six-element array. The six bytes are the
                // version tag at the very start of the file.
                System.Array.Resize<Byte>(ref buf, 6);
                vs.Read(buf, 0, 6);

                // Decodes the six bytes as ASCII so they can be compared with the literal tags
                // below.
                ver = System.Text.Encoding.ASCII.GetString(buf, 0, 6);

                _reader = null;
                // Each known tag maps to a version value and, for most tags, a reader class. For
                // example, "AC1015" selects DwgReader15. AC1006 and AC1009 set a version but no
                // reader, so like unknown tags they make Open return false.
                if (ver == "AC1006")
                {
                    version = DWG_Version.AC1006;
                } else if (ver == "AC1009")
                {
                    version = DWG_Version.AC1009;
                } else if (ver == "AC1012")
                {
                    version = DWG_Version.AC1012;
                    _reader = new DwgReader15(vs, version);
                } else if (ver == "AC1014")
                {
                    version = DWG_Version.AC1014;
                    _reader = new DwgReader15(vs, version);
                } else if (ver == "AC1015")
                {
                    version = DWG_Version.AC1015;
                    _reader = new DwgReader15(vs, version);
                } else if (ver == "AC1018")
                {
                    version = DWG_Version.AC1018;
                    _reader = new DwgReader18(vs, version);
                } else if (ver == "AC1021")
                {
                    version = DWG_Version.AC1021;
                    _reader = new DwgReader21(vs, version);
                } else if (ver == "AC1024")
                {
                    version = DWG_Version.AC1024;
                    _reader = new DwgReader24(vs, version);
                } else if (ver == "AC1027")
                {
                    version = DWG_Version.AC1027;
                    _reader = new DwgReader27(vs, version);
                } else if (ver == "AC1032")
                {
                    version = DWG_Version.AC1032;
                    _reader = new DwgReader32(vs, version);
                } else
                {
                    version = DWG_Version.UNKNOWNV;
                }

                if (_reader != null)
                {
                    // The callback receives the reader and FModel. It is set before any read call
                    // so that the reading stages can deliver data into the model.
                    _reader.iRdrClbk = new DwgReaderCallBack(_reader, FModel);

                    // readMetaData and readFileHeader act as gates. If either returns false, the
                    // later stages are skipped and Result stays false.
                    Result = _reader.readMetaData();
                    if (Result)
                    {
                        Result = _reader.readFileHeader();
                        if (Result)
                        {
                            _head = new DwgHeader ();
                            try
                            {
                                // The stages run in this fixed order: header, classes, handles,
                                // tables, blocks, entities, objects. The return value of each is
                                // stored in rc, and the next call overwrites it.
                                rc = _reader.readDwgHeader(_head);
                                rc = _reader.readDwgClasses();
                                rc = _reader.readDwgHandles();
                                rc = _reader.readDwgTables(_head);
                                rc = _reader.readDwgBlocks();
                                rc = _reader.readDwgEntities();
                                rc = _reader.readDwgObjects();

                                // prepareModel copies the gathered data and header into FModel. It
                                // runs only after all read stages, because it needs what they
                                // produced.
                                rc = _reader.prepareModel(_head, FModel);
                            }
                            finally
                            {
                                // FreeObject takes an object by reference, so the header is boxed
                                // into obj, released, and the possibly changed reference is cast
                                // back.
                                obj = _head;
                                __Global.FreeObject(ref obj);
                                _head = (DwgHeader)obj;
                            }
                            // Only prepareModel's return value becomes the result of Open.
                            Result = rc;
                        }
                    }
                    // The reader is released once its stages are done, whether they succeeded or
                    // not.
                    if (_reader != null)
                    {
                        obj = _reader;
                        __Global.FreeObject(ref obj);
                        _reader = (DwgReader)obj;
                    }
                }
            }
            finally
            {
                obj = vs;
                __Global.FreeObject(ref obj);
                vs = (DRAROVEL_BufferedFileStream)obj;
            }

            return Result;
        }

        /// <summary>
        /// Returns the same model instance each time. Before Open, or after a failed Open, it is
        /// the empty or partly filled model.
        /// </summary>
        public T_FileDwg_Model GetModel() {
            return FModel;
        }
    }

    /// <summary>
    /// Plain x, y, z triple of doubles. It converts to an array or to a point.
    /// </summary>
    internal struct DwgCoord
    {
        public Double x;
        public Double y;
        public Double z;
    
        public DwgCoord(Double _ix, Double _iy, Double _iz)              
        {
            x = _ix;
            y = _iy;
            z = _iz;
        }
        
        /// <summary>
        /// Allocates a new three-element array on each call, in x, y, z order, so changing it does
        /// not affect the struct.
        /// </summary>
        public Double[] ToArray()           { 
            Double[] coord3 = null;
            
            System.Array.Resize<Double>(ref coord3, 3);
            coord3[0] = x;
            coord3[1] = y;
            coord3[2] = z;
            return coord3;
        }

        public DRAROVEL_Point3D ToPoint()        { 
            DRAROVEL_Point3D result = __Global.GisPoint3D(x, y, z);
            return result;
        }
    }

    /// <summary>
    /// 2D polyline vertex with start and end widths and a bulge. The parameterless constructor sets
    /// every field to zero.
    /// </summary>
    internal class DwgVertex2D
    {
        public Double x;
        public Double y;
        public Double stawidth;
        public Double endwidth;
        public Double bulge;

        public DwgVertex2D()                      { 
            x = 0L;
            y = 0L;
            stawidth = 0;
            endwidth = 0;
            bulge = 0;
        }
        
        /// <summary>
        /// Sets position and bulge and resets both widths to zero.
        /// </summary>
        public DwgVertex2D(Double _sx, Double _sy, Double _b)     : base() {
            x = _sx;
            y = _sy;
            stawidth = 0;
            endwidth = 0;
            bulge = _b;
        }
    }

    /// <summary>
    /// Handle record with a code byte, a size byte and a 32-bit reference value.
    /// </summary>
    internal struct DwgHandle
    {
        public Byte code;
        public Byte size;
        public UInt32 @ref;
    }

    /// <summary>
    /// Abstract byte source used by the readers. Pos and Size are read-only views over getPos and
    /// getSize.
    /// </summary>
    internal abstract class DwgBasicStream
    {
        public abstract Boolean read(ref Byte[] _s, UInt64 _n);
        public abstract UInt64 getSize();
        public abstract UInt64 getPos();
        public abstract Boolean setPos(UInt64 _p);
        public abstract Boolean good();
        public abstract DwgBasicStream clone();

        public UInt64 Pos 
        {
            get { return getPos ();}
        }
    
        public UInt64  Size 
        {
            get { return getSize();}
        }

        protected internal DwgBasicStream() { }
    }

    /// <summary>
    /// In-memory stream over a byte array. It reads forward from pos and records failure in isOk.
    /// </summary>
    internal class DwgByteStream : DwgBasicStream
    {
        internal Byte[] stream;
        /// <summary>
        /// The usable length comes from the constructor argument, not from the array length. It may
        /// be smaller than the buffer.
        /// </summary>
        internal UInt64 sz;
        internal UInt64 pos;
        internal bool isOk;

        public DwgByteStream(Byte[] _buf, Int32 _size)    : 
            base()                                                                     
        {
            stream = _buf;
            sz = (UInt64) _size;
            pos = 0L;
            isOk = true;
        }
        
        public override Boolean read(ref Byte[] _s, UInt64 _n)
        {
            Int32 I;
            bool Result = false;
            // read and setPos keep pos at most sz, so sz - pos cannot underflow. For example, with
            // sz = 10, pos = 8 and _n = 3, the test 3 > 2 fails the read: nothing is copied, pos
            // stays 8 and isOk becomes false.
            if (_n > sz - pos)
            {
                isOk = false;
                Result = false;
                return Result;
            }

            // In the default unchecked context, _n = 0 wraps the subtraction and the cast gives
            // -1. The loop then does not run and read returns true.
            int maxIndex = (Int32) (_n - 1L);
            for (I = 0; I<=maxIndex; I++)
            {
                // Bytes are written from index 0 of _s. The caller must pass an array with at
                // least _n elements, because this method never reallocates it.
                _s[I] = (byte)(stream[(int)(pos)]);
                pos ++;
            }
            Result = true;
            return Result;
        }

        public override UInt64 getSize()
        {
            UInt64 Result = 0L;
            Result = sz;
            return Result;
        }

        public override UInt64 getPos()
        {
            UInt64 Result = 0L;
            Result = pos;
            return Result;
        }

        public override Boolean setPos(UInt64 _p)
        {
            DwgByteStream _this = this;
            bool Result = false;
            // Allowing _p equal to Size lets the position sit exactly at the end, where any read
            // of one or more bytes then fails.
            if (_p > _this.Size)
            {
                isOk = false;
                Result = false;
                return Result;
            }
            // A successful seek does not reset isOk. A stream that failed earlier still reports
            // good() as false.
            pos = _p;
            Result = true;
            return Result;
        }
        
        public override Boolean good()
        {
            Boolean Result = false;
            Result = isOk;
            return Result;
        }
        
        /// <summary>
        /// The clone shares the same byte array but starts at position 0 with isOk true. Reading or
        /// seeking on it does not move this stream.
        /// </summary>
        public override DwgBasicStream clone()
        {
            DwgBasicStream Result = null;
            Result = new DwgByteStream (stream, (Int32) sz);
            return Result;
        }
    }
}
