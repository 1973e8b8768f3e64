/*
 * Declares the record types that hold parsed drawing entities, together with the loader that fills
 * them and two byte sources for reading. Each entity class derives from aPK and carries a nested
 * singleton MetaClass whose @new builds that class from a handle and an oPN value, so callers can
 * create instances through the MetaClass without naming the concrete type. Entity fields are
 * public and set from outside, and the list-valued ones are filled through small append methods.
 * PPw.NtOX reads a six-byte version tag from a file, picks a reader class for it, and runs that
 * reader's steps in a fixed order against one shared IPb held by PPw. jgQ and JgF give the same
 * position/size/read interface over an in-memory array and over a System.IO.Stream.
 */
namespace Internal
{
    using System;
    using System.Data;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Entity record with five point fields and one string field; it adds no behaviour beyond the
    /// MetaClass factory shared by every aPK subclass here.
    /// </summary>
    internal class JPm : aPK
    {
        /// <summary>
        /// Hides aPK.MetaClass with `new` so that JPm.MetaClass.Instance has the derived type,
        /// while the overrides still run when called through an aPK.MetaClass reference.
        /// </summary>
        public new class MetaClass : aPK.MetaClass
        {
          /// <summary>
          /// Single shared instance, created once by the static constructor; GetMetaClass hands out
          /// this same object on every call.
          /// </summary>
          public static readonly JPm.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          /// <summary>
          /// Runs once before first use of the nested type, so Instance is set before any caller
          /// can read it.
          /// </summary>
          static MetaClass()
          {
              Instance = new JPm.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( JPm );
          }

          /// <summary>
          /// Factory hook: creating through the MetaClass gives the same object as calling the JPm
          /// constructor directly with the same handle and oPN value.
          /// </summary>
          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new JPm( _handle,_eType );
          }
        }

        /// <summary>
        /// Overrides the base so that code holding only an aPK can reach the matching factory and
        /// ActualType for the runtime class.
        /// </summary>
        public override aPK.MetaClass GetMetaClass()
        {
              return JPm.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D gtvC;
        public DRAROVEL_Point3D ntvh;
        public DRAROVEL_Point3D atvG;
        public DRAROVEL_Point3D etvo;
        public string VtvR;
        public DRAROVEL_Point3D ytvn;

        /// <summary>
        /// Passes the handle and oPN value to aPK unchanged; every field of this class keeps its
        /// default value until set by the caller.
        /// </summary>
        public  JPm(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass JPm

    /// <summary>
    /// Entity record with two point fields and one double; it follows the same MetaClass factory
    /// pattern as JPm.
    /// </summary>
    internal class nP9 : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly nP9.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new nP9.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( nP9 );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new nP9( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return nP9.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D Mtv8;
        public double Jtva;
        public DRAROVEL_Point3D StvD;

        public  nP9(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass nP9

    /// <summary>
    /// Entity record mixing point, double and bool fields, created through the same MetaClass
    /// factory pattern.
    /// </summary>
    internal class CPJ : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly CPJ.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new CPJ.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( CPJ );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new CPJ( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return CPJ.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D atvF;
        public DRAROVEL_Point3D Dtvr;
        public double ntvS;
        public DRAROVEL_Point3D mtv4;
        public double Qtvf;
        public double Wtvc;
        public bool otvI;

        public  CPJ(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass CPJ

    /// <summary>
    /// Entity record with point, double and bool fields, created through the same MetaClass factory
    /// pattern.
    /// </summary>
    internal class uPO : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly uPO.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new uPO.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( uPO );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new uPO( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return uPO.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D atvY;
        public double Qtv1;
        public double ptvB;
        public double XtvJ;
        public bool Htvm;
        public DRAROVEL_Point3D VtvZ;

        public  uPO(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass uPO

    /// <summary>
    /// Entity record holding scalar fields and a growable list of points; the integer fields are
    /// not set here and start at 0.
    /// </summary>
    internal class KP6 : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly KP6.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new KP6.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( KP6 );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new KP6( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return KP6.MetaClass.Instance;
        }

        public double Vtv2;
        public double KtvP;
        public DRAROVEL_Point3D ktvL;
        public int ktv5;
        public int utvv;
        public int btvU;
        public TList<DRAROVEL_Point3D> MtvO;

        public  KP6(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
            // The point list is created here, so qtvj can append straight away on any instance
            // built through this constructor or through @new.
            MtvO = new TList<DRAROVEL_Point3D>();
        }

        /// <summary>
        /// Appends at the end of MtvO, so points keep the order in which they were supplied;
        /// duplicates are kept.
        /// </summary>
        public void qtvj( DRAROVEL_Point3D point )
        {
                MtvO.Add( point );
        }

    } //endclass KP6
} // namespace Internal
namespace Internal
{
    using System;
    using System.Data;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Entity record with one point, one int and a point list filled through atvz.
    /// </summary>
    internal class QPf : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly QPf.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new QPf.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( QPf );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new QPf( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return QPf.MetaClass.Instance;
        }

        public DRAROVEL_Point3D ftUd;
        public int ztUi;
        public TList<DRAROVEL_Point3D> htUt;

        public  QPf(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
            // Allocated in the constructor so that atvz never meets a null list.
            htUt = new TList<DRAROVEL_Point3D>();
        }

        public void atvz( DRAROVEL_Point3D point )
        {
                htUt.Add( point );
        }

    } //endclass QPf

    /// <summary>
    /// Entity record with point, string and double fields plus one KPG and one APW reference, all
    /// left at their defaults until set by the caller.
    /// </summary>
    internal class fPo : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly fPo.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new fPo.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( fPo );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new fPo( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return fPo.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D GtUW;
        public DRAROVEL_Point3D ftUN;
        public string StUA;
        public string ytUg;
        public double VtUb;
        public double KtUV;
        public double etUQ;
        public KPG jtUe;
        public APW BtUX;
        public DRAROVEL_Point3D vtU3;

        public  fPo(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass fPo

    /// <summary>
    /// Entity record with five point fields; cPI derives from it and adds one int.
    /// </summary>
    internal class QP4 : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly QP4.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new QP4.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( QP4 );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new QP4( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return QP4.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D otUK;
        public DRAROVEL_Point3D ctU0;
        public DRAROVEL_Point3D atU6;
        public DRAROVEL_Point3D wtUl;
        public DRAROVEL_Point3D btUT;

        public  QP4(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass QP4

    /// <summary>
    /// Extends QP4 with one int field; it inherits QP4's five point fields and passes through QP4's
    /// constructor to aPK.
    /// </summary>
    internal class cPI : QP4
    {
        public new class MetaClass : QP4.MetaClass
        {
          public static readonly cPI.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new cPI.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( cPI );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new cPI( _handle,_eType );
          }
        }

        /// <summary>
        /// Overrides the method that QP4 already overrides, so a cPI seen as a QP4 or an aPK still
        /// returns cPI's metaclass.
        /// </summary>
        public override aPK.MetaClass GetMetaClass()
        {
              return cPI.MetaClass.Instance;
        }

        public int StU9;

        public  cPI(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass cPI
} // namespace Internal
namespace Internal
{
    using System;
    using System.Data;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Entity record with several counters and four parallel-style lists, two of points and two of
    /// doubles, each filled through its own append method.
    /// </summary>
    internal class yPp : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly yPp.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new yPp.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( yPp );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new yPp( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return yPp.MetaClass.Instance;
        }

        public DRAROVEL_Point3D stU7;
        public int ntUx;
        public int etUy;
        public int PtUk;
        public int AtUq;
        public int PtUw;
        public TList<DRAROVEL_Point3D> OtUE;
        public TList<DRAROVEL_Point3D> NtUu;
        public TList<double> KtUC;
        public TList<double> YtUh;

        public  yPp(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
            // Four of the five int fields are set to 0 explicitly; etUy is not assigned, though as
            // a class field it also starts at 0.
            ntUx = 0;
            PtUk = 0;
            AtUq = 0;
            PtUw = 0;
            // All four lists are created here so that each append method can run without a null
            // check.
            OtUE = new TList<DRAROVEL_Point3D>();
            NtUu = new TList<DRAROVEL_Point3D>();
            KtUC = new TList<double>();
            YtUh = new TList<double>();
        }

        /// <summary>
        /// Adds to OtUE; the other three append methods each write to their own list, so the lists
        /// grow independently and nothing keeps their lengths equal.
        /// </summary>
        public void BtUM( DRAROVEL_Point3D point )
        {
                OtUE.Add( point );
                    
        }

        public void xtUs( DRAROVEL_Point3D point )
        {
                NtUu.Add( point );
                    
        }

        public void LtUH( double value )
        {
                KtUC.Add( value );
                    
        }
        public void OtUp( double value )
        {
                YtUh.Add( value );
                    
        }

    } //endclass yPp

    /// <summary>
    /// Small value type wrapping a fixed-size array of four Int16 values.
    /// </summary>
    internal struct vPn
    {
        public Int16[] dtUG;
        /// <summary>
        /// Only an explicit `new vPn()` runs this parameterless constructor; `default(vPn)` and
        /// elements of a new vPn array skip it and leave dtUG null.
        /// </summary>
        public vPn()
        {
            dtUG = new Int16[4];
        }

    } //endclass vPn

    /// <summary>
    /// Value type combining two ints, a point, a double and a VPl value; it is stored by value in
    /// vPu's qtUm list.
    /// </summary>
    internal struct EPS
    {
        public Int32 JtUo;
        public DRAROVEL_Point3D rtUR;
        public Int32 rtUn;
        public double gtU8;
        public VPl QtUa;
        /// <summary>
        /// Sets every field explicitly: the numbers start at zero, the point starts at the origin,
        /// and only QtUa comes from the argument.
        /// </summary>
        public EPS(
                    VPl value
                  )
        {
            JtUo = 0;
            // The point field is built through GisPoint3D instead of being left as a default
            // struct, so it holds the coordinates 0, 0, 0.
            rtUR = LorlaRel.RENNORIX.__Global.GisPoint3D(0,0,0);
            rtUn = 0;
            gtU8 = 0;
            QtUa = value;
        }

    } //endclass EPS

    /// <summary>
    /// Entity record with many int counters, an XPU reference and two lists of value-type items,
    /// EPS and vPn.
    /// </summary>
    internal class vPu : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly vPu.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new vPu.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( vPu );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new vPu( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return vPu.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D etUr;
        public int StUS;
        public int dtU4;
        public int rtUf;
        public int htUc;
        public int YtUI;
        public int ttUY;
        public XPU ztU1;
        public int rtUB;
        public int NtUJ;
        public TList<EPS> qtUm;
        public TList<vPn> etUZ;

        public  vPu(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
            // Both lists are created here, so DtUD and TtUF can append at once.
            qtUm = new TList<EPS>();
            etUZ = new TList<vPn>();
        }

        /// <summary>
        /// EPS is a struct, so the list receives a copy, and later changes to the caller's variable
        /// do not reach the stored item.
        /// </summary>
        public void DtUD( EPS item )
        {
                qtUm.Add( item );
                    
        }

        /// <summary>
        /// Stores a copy of the vPn struct, but its dtUG array reference is copied, not the array,
        /// so the caller and the list share the same four Int16 values.
        /// </summary>
        public void TtUF( vPn item )
        {
                etUZ.Add( item );
                    
        }

    } //endclass vPu
} // namespace Internal
namespace Internal
{
    using System;
    using System.Data;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Groups aPK entities under an integer set at construction; gtUP is never assigned here and
    /// stays 0 until a caller sets it.
    /// </summary>
    internal class KPZ
    {
        public int MtU2;
        public int gtUP;
        public TList<aPK> wtUL;

        public KPZ(
                    int value
                  )
        {
                // The constructor argument is kept in MtU2 as given; no range is checked.
                MtU2 = value;

                // Created here so that ptUj can append straight away; entities are held by
                // reference, and the same entity can be added more than once.
                wtUL = new TList<aPK>();

        }

        public void ptUj( aPK entity )
        {
                wtUL.Add( entity );
                    
        }
    } //endclass KPZ

    /// <summary>
    /// Entity record holding scalar fields, a list of KPZ groups, an array of
    /// DRAROVEL_HatchPatternData and a string.
    /// </summary>
    internal class yP1 : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly yP1.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new yP1.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( yP1 );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new yP1( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return yP1.MetaClass.Instance;
        }

        public DRAROVEL_Point3D LtUv;
        public int ntUU;
        public int BtUO;
        public double wtUz;
        public double ctOd;
        public TList<KPZ> PtOi;
        public DRAROVEL_HatchPatternData[] TtOt;
        public string TtOW;

        public  yP1(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
            // Only the KPZ list is allocated; TtOt and TtOW stay null until the caller assigns
            // them.
            PtOi = new TList<KPZ>();
        }

        public void atU5( KPZ item )
        {
                PtOi.Add( item );
                    
        }

    } //endclass yP1

    /// <summary>
    /// Entity record with point, double and UInt64 fields plus a UInt64 list.
    /// </summary>
    internal class EPY : aPK
    {
        public new class MetaClass : aPK.MetaClass
        {
          public static readonly EPY.MetaClass Instance;

          protected internal MetaClass()
          {
          }

          static MetaClass()
          {
              Instance = new EPY.MetaClass();
          }

          public override Type ActualType()
          {
              return typeof( EPY );
          }

          public override object @new(
                                       ulong        _handle,
                                       oPN          _eType
                                     )
          {
              return new EPY( _handle,_eType );
          }
        }

        public override aPK.MetaClass GetMetaClass()
        {
              return EPY.MetaClass.Instance;
        }
        
        public DRAROVEL_Point3D mtON;
        public DRAROVEL_Point3D EtOA;
        public double AtOg;
        public UInt64 dtOb;
        public DRAROVEL_Point3D rtOV;
        public DRAROVEL_Point3D CtOQ;
        public TList<UInt64> ytOe;

        /// <summary>
        /// Unlike the other list-holding classes here, this constructor does not create ytOe, so it
        /// stays null until something assigns it.
        /// </summary>
        public  EPY(
                                ulong               _handle ,
                                oPN                 _eType
                             ) : base( _handle, _eType )
        {
        }

    } //endclass EPY

    /// <summary>
    /// Loads one file into the IPb it owns: NtOX does the parsing, and htO3 hands the result object
    /// to callers.
    /// </summary>
    internal class PPw
    {
        internal string atOK;
        internal IPb otO0;

        public PPw()
        {
                // The path starts empty and is replaced by the argument on each NtOX call.
                atOK = "";
                    
                // One IPb is created per PPw and reused by every NtOX call, because the reader is
                // given this same object each time.
                otO0 = new IPb();
                    
        }

        /// <summary>
        /// Returns true only if a reader was chosen for the header, its first two steps succeeded,
        /// and the last step of the sequence reported success; any other outcome returns false or
        /// propagates an exception.
        /// </summary>
        public bool NtOX( string path )
        {
                LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream strmFile = null;
                string sFileType = "";
                byte[] byFileType = null;
                zgt lst;
                bool Result;
                TPv nType ;
                Bgv dxf ;
                object obj ;

                Result = false;
                // The path is stored before the file is opened, so atOK holds the last path tried
                // even when opening or parsing fails.
                atOK = path;
                
                // The stream is opened outside the try, so if opening throws, the finally block
                // below is not entered and there is nothing to free.
                strmFile = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream(atOK,LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read);
                try
                {
                        // Array.Resize on a null reference allocates a new six-byte array, which
                        // then receives the first six bytes of the file.
                        Array.Resize(ref byFileType, 6);
                        strmFile.Read(byFileType,0,6);
                        // The six header bytes are read as ASCII; for example, a file beginning
                        // with the bytes of AC1015 selects the Ng3 reader with TPv.DXF_R2000.
                        sFileType = System.Text.Encoding.ASCII.GetString(byFileType,0,6);
                    
                        // dxf stays null unless a branch below creates a reader; that null is what
                        // makes the method return false for tags that have no reader.
                        dxf = null;
                        // The two oldest tags only set nType and create no reader, so files with
                        // them fall through and return false.
                        if (sFileType.CompareTo("AC1006")==0)
                        {
                            nType = TPv.DXF_R10;
                        }
                        else
                            if (sFileType.CompareTo("AC1009") == 0)
                            {
                                nType = TPv.DXF_R12;
                            }
                            else
                                if (sFileType.CompareTo("AC1012") == 0)
                                {
                                    nType = TPv.DXF_R13;
                                    // AC1012, AC1014 and AC1015 share the Ng3 reader and differ
                                    // only in the TPv value passed to it; each later tag has its
                                    // own reader class.
                                    dxf = new Ng3(strmFile,nType);
                                }
                                else
                                    if (sFileType.CompareTo("AC1014") == 0)
                                    {
                                        nType = TPv.DXF_R14;
                                        dxf = new Ng3(strmFile,nType);
                                    }
                                    else
                                        if (sFileType.CompareTo("AC1015") == 0)
                                        {
                                            nType = TPv.DXF_R2000;
                                            dxf = new Ng3(strmFile,nType);
                                        }
                                        else
                                            if (sFileType.CompareTo("AC1018") == 0)
                                            {
                                                nType = TPv.DXF_R2004;
                                                    dxf = new Lgz(strmFile,nType);
                                            }
                                            else
                                                if (sFileType.CompareTo("AC1021") == 0)
                                                {
                                                    nType = TPv.DXF_R2007;
                                                            dxf = new WEV(strmFile,nType);
                                                }
                                                else
                                                    if (sFileType.CompareTo("AC1024") == 0)
                                                    {
                                                        nType = TPv.DXF_R2010;
                                                        dxf = new rEQ(strmFile,nType);
                                                    }
                                                    else
                                                        if (sFileType.CompareTo("AC1027") == 0)
                                                        {
                                                            nType = TPv.DXF_R2013;
                                                            dxf = new rEF(strmFile,nType);
                                                        }
                                                        else
                                                            if (sFileType.CompareTo("AC1032") == 0)
                                                            {
                                                                nType = TPv.DXF_R2018;
                                                                dxf = new REc(strmFile,nType);
                                                            }
                                                            else
                                                            {
                                                                // Any header that matches none of the tags lands
                                                                // here with no reader, and the method returns false.
                                                                nType = TPv.adtUnknown;
                                                            }

                        // Every reader branch is handled the same way through the Bgv base type,
                        // so the step order below applies to every version that has a reader.
                        if (dxf !=null )
                        {
                                // The Jgw helper is attached before any reading step, tying this
                                // reader to the shared IPb.
                                dxf.gWg7 = new Jgw(dxf,otO0);
                                    
                                // First gate: if jmsM fails, none of the later steps run and false
                                // is returned.
                                Result = dxf.jmsM();
                                    
                                if (Result)
                                {
                                    // Second gate: the remaining sequence starts only when smsO
                                    // also succeeds.
                                    Result = dxf.smsO();
                                    if (Result)
                                    {
                                            // The zgt list is created once and passed to both mmsR
                                            // and mmsg and then to tWgX, so those steps share its
                                            // contents.
                                            lst = new zgt();
                                            try
                                            {
                                                // These steps run one after another without checking
                                                // each result; each assignment replaces the previous
                                                // Result, so the returned value is the one from
                                                // tWgX.
                                                Result = dxf.mmsR(lst);
                                                Result = dxf.Oms9();
                                                Result = dxf.Nmsh();
                                                Result = dxf.mmsg(lst);
                                                Result = dxf.kms1();
                                                Result = dxf.CmsD();
                                                Result = dxf.MmsU();
                                                // Final step of the sequence, passing the shared
                                                // list together with the same IPb that was given to
                                                // Jgw.
                                                Result = dxf.tWgX(lst,otO0);
                                            }
                                            finally
                                            {
                                                // The list is freed in a finally block, so it is
                                                // released even when a step in the sequence throws.
                                                obj = lst;
                                                LorlaRel.RTL.__Global.FreeObject(ref obj);
                                                lst = (zgt)obj;
                                            }
                                    }
                                }
                                    
                            // The reader is freed once the steps have finished, through the same
                            // object-reference pattern used for the list and the stream.
                            if (dxf !=null )
                            {
                                obj = dxf;
                                LorlaRel.RTL.__Global.FreeObject(ref obj);
                                dxf = (Bgv)obj;
                            }
                        }
                        // Returning from inside the try still runs the finally below, so the file
                        // stream is freed on both the success path and the failure path.
                        return Result;
                }
                finally
                {
                    // FreeObject takes a ref object, so the stream is moved into a temporary
                    // object variable and cast back after the call.
                    obj = strmFile;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    strmFile = (LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream)obj;
                }
        }

        /// <summary>
        /// Returns the same IPb instance each time, not a copy, so it reflects whatever the most
        /// recent NtOX calls put into it.
        /// </summary>
        public IPb htO3()
        {
            return otO0;
        }

    } //endclass PPw

    /// <summary>
    /// Three-double value type with conversions to an array and to a DRAROVEL_Point3D.
    /// </summary>
    internal struct fP0
    {
        public double ttOT;
        public double rtO9;
        public double QtOM;

        public fP0(
                    double x  ,
                    double y  ,
                    double z
                  )
        {
            ttOT = x;
            rtO9 = y;
            QtOM = z;
        }

        /// <summary>
        /// Builds a new three-element array on each call in the order of the constructor's x, y, z
        /// arguments; for example, fP0(1, 2, 3) gives {1, 2, 3}.
        /// </summary>
        public double[] otO6()
        {
                double[] result = default(double[]);

                Array.Resize(ref result, 3);
                result[0] = ttOT;
                result[1] = rtO9;
                result[2] = QtOM;

                return result;
                    
        }

        /// <summary>
        /// Passes the three stored values in constructor order to GisPoint3D, so fP0(1, 2, 3)
        /// becomes the point 1, 2, 3.
        /// </summary>
        public DRAROVEL_Point3D YtOl()
        {
                DRAROVEL_Point3D result = LorlaRel.RENNORIX.__Global.GisPoint3D(ttOT,rtO9,QtOM);
                
                return result;
                    
        }

    } //endclass fP0

    /// <summary>
    /// Class holding five doubles, all of which start at zero in the parameterless constructor.
    /// </summary>
    internal class sP3
    {
        public double StOs;
        public double TtOH;
        public double ttOp;
        public double MtO7;
        public double GtOx;

        public sP3()
        {
                StOs = 0;
                TtOH = 0;
                ttOp = 0;
                MtO7 = 0;
                GtOx = 0;
                    
        }

        /// <summary>
        /// x and y go into the first two fields and the remaining three fields are set to 0.
        /// </summary>
        public sP3(
                    double x,
                    double y,
                    double z
                  )
        {
                StOs = x;
                TtOH = y;
                ttOp = 0;
                MtO7 = 0;
                GtOx = 0;
                    
        }
    } //endclass sP3

    /// <summary>
    /// Abstract byte source with a read, a size, a position getter and setter, a status flag and a
    /// clone; Size and vtOw are thin wrappers so callers can use either the property or the method
    /// names.
    /// </summary>
    internal abstract class ugV
    {
        public abstract bool Lmsc(
                                    ref byte[] buffer,
                                    ulong    count
                                 );
        public abstract ulong Nmsm();
        public abstract ulong smsx();
        public abstract bool dmsf(ulong  value);
        public abstract bool Fmse();
        public abstract ugV CmsN();
        /// <summary>
        /// Read-only property that just forwards to Nmsm, so subclasses only implement the abstract
        /// method.
        /// </summary>
        public ulong Size
        {
            get
            {
                return Nmsm();
            }
        }

        /// <summary>
        /// Forwards to smsx, giving the current read position.
        /// </summary>
        public ulong vtOw()
        {
            return smsx();
        }
    } //endclass ugV

    /// <summary>
    /// Byte source over an existing array; the array is used directly, not copied, and reads
    /// advance an internal position.
    /// </summary>
    internal class jgQ : ugV
    {
        /// <summary>
        /// FSize is the usable length given to the constructor and can be smaller than
        /// FData.Length; the read bound checks are done against FSize.
        /// </summary>
        byte [] FData ;
        ulong FSize;
        ulong FPosition;
        /// <summary>
        /// Status flag that starts true and is set to false by a failed read or seek; nothing in
        /// the class sets it back to true.
        /// </summary>
        bool FOk;

        /// <summary>
        /// The position starts at 0 and the flag starts true; size comes from the caller, not from
        /// data.Length.
        /// </summary>
        public jgQ(
                    byte [] data,
                    int size
                   )
        {
                FData = data;
                FSize = (ulong)size;
                FPosition = 0;

                FOk = true;
                    
        }
 
        /// <summary>
        /// Copies count bytes from the current position into buffer starting at index 0, advancing
        /// the position by one per byte; buffer must already hold at least count elements.
        /// </summary>
        public override bool Lmsc(
                                  ref byte[] buffer,
                                  ulong       count
                                 )
        {
        int last;
        bool Result ;
        
        // FSize - FPosition cannot go below zero, because dmsf never sets a position greater than
        // Size; for example, with size 10 and position 8, a request for 3 bytes fails and sets FOk
        // to false.
        if (count > (FSize - FPosition))
        {
                FOk = false;

                Result = false;
                return Result;
                    
        }

        // For count 0 this gives last = -1, so the loop body never runs, no bytes are copied, and
        // the call returns true.
        last = (int)(count - 1);
        for (int idx = 0; idx <= last; idx++)
        {
                buffer[idx] = FData[(int)(FPosition)];
                    

                FPosition = FPosition + 1;
            }

        Result = true;
        return Result;
    } //endproc Read
    
        public override ulong Nmsm()
        {
        ulong Result = FSize;

        return Result;
    } //endproc Size

        public override ulong smsx()
        {
        ulong Result = FPosition;

        return Result;
    } //endproc Position


        /// <summary>
        /// Moves the read position, allowing any value from 0 up to and including Size; a position
        /// equal to Size leaves zero bytes to read.
        /// </summary>
        public override bool dmsf(
                                    ulong value
                                )
    {
        bool Result ;

        // An out-of-range value leaves the position unchanged and sets FOk to false; for example,
        // with size 10, a value of 11 is rejected while 10 is accepted.
        if (value > Size)
        {
                FOk = false;

                Result = false;
                return Result;
                    
        }
        FPosition = value;

        Result = true;
        return Result;
    } //endproc Position
    
        /// <summary>
        /// Reports whether any read or seek has failed since construction.
        /// </summary>
        public override bool Fmse()
        {
        bool Result = FOk;

        return Result;
    } //endproc ok

    /// <summary>
    /// The clone shares the same byte array but starts at position 0 with FOk true, so reading from
    /// it does not move the original's position.
    /// </summary>
    public override ugV CmsN()
    {
        ugV Result = new jgQ(FData,(int)FSize);

        return Result;
    } //endproc Clone
    } //endclass jgQ

    /// <summary>
    /// Byte source over a System.IO.Stream; position reads and writes go straight to the stream,
    /// and the size is fixed at construction.
    /// </summary>
    internal class JgF : ugV
    {
        System.IO.Stream FStream ;
        ulong FSize;

        public JgF(
        System.IO.Stream stream
                 )
        {
                FStream = stream;
                // The size is taken once here, so later growth or shrinking of the stream is not
                // seen by Nmsm or by the seek check.
                FSize = (ulong)TStreamExtender.Size(FStream);
                // Building a JgF rewinds the stream to position 0, which also affects any other
                // holder of the same stream.
                FStream.Position = 0;
                    
        }

        /// <summary>
        /// Succeeds only when the helper reports exactly count bytes read; a short read returns
        /// false but, unlike jgQ, records no failure state.
        /// </summary>
        public override bool Lmsc(
                                  ref byte[] buffer,
                                  ulong      count
                                 )
        {
        bool Result = TStreamExtender.Read(FStream, buffer, (int)count) == (long)count;

        return Result;
    } //endproc Read
    
        public override ulong Nmsm()
        {
        ulong Result = FSize;

        return Result;
    } //endproc Size

        public override ulong smsx()
        {
        ulong Result;

        Result = (ulong)(FStream.Position);

        return Result;
    } //endproc Position

        public override bool dmsf(
                               ulong         value
                            )
    {
        bool Result ;

        // The upper bound is exclusive here, unlike jgQ which accepts a value equal to the size;
        // for example, with size 10, seeking to 10 returns false and leaves the position
        // unchanged.
        if (value >= FSize)
        {
                Result = false;
                return Result;
                    
        }

        FStream.Position = (long)value;

        Result = true;
        return Result;
    } //endproc Position

        /// <summary>
        /// Always reports success, since this class keeps no failure state.
        /// </summary>
        public override bool Fmse()
        {
        bool Result = true;

        return Result;
    } //endproc ok

    /// <summary>
    /// The clone wraps the same stream object, and its constructor resets that shared stream to
    /// position 0, so the original source is rewound too.
    /// </summary>
    public override ugV CmsN()
    {
        ugV Result = new JgF(FStream);

        return Result;
    } //endproc Clone
    } //endclass JgF

    /// <summary>
    /// Pairs a pgc value with a 32-bit number and can turn the pair into a two-element array or
    /// into a text label.
    /// </summary>
    internal struct IgM
    {
        public pgc vtOa;
        public UInt32 ItOD;
    
        public IgM(
                 pgc method,
                 uint value
                 )
        {
            vtOa = method;
            ItOD = value;
    } //endconstructor

        /// <summary>
        /// The array holds the pgc value cast to uint first and the number second; for example, a
        /// pgc of 3 with value 7 gives {3, 7}.
        /// </summary>
        public uint[] xtO8()
        {
                uint[] result = default(uint[]);

                Array.Resize(ref result, 2);
                result[0] = (uint)vtOa;
                result[1] = ItOD;

                return result;
                    
        }

        /// <summary>
        /// Builds a label from the pgc value followed by the number; for example, a pgc of 3 with
        /// value 7 gives "ByIndex 7".
        /// </summary>
        public override String ToString()
        {
        String Result = "";

        // Only values 0 to 4 have a label, each ending in a space; any other value leaves the
        // prefix empty, so the result is just the number.
        switch ((int)vtOa)
        {
            case 0:Result = "ByBlock ";
                          break;
            case 1:Result = "ByLayer ";
                          break;
            case 2:Result = "ByRGB ";
                          break;
            case 3:Result = "ByIndex ";
                          break;
            case 4:Result = "ByReference ";
                          break;
        } //endcase   
                // ItOD is widened through ulong to long before conversion, so every uint value is
                // printed as a non-negative number.
                Result = Result + LorlaRel.RTL.__Global.IntToStr((long)(ulong)ItOD);

        return Result;
    } //endfunction

    } //endclass IgM
} // namespace Internal
