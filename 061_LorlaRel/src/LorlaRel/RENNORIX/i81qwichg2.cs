/*
 * Declares static holder classes across two namespaces, each exposing one public, writable static
 * field named Value of a single type: pointer-sized integers, unsigned integers, arrays, an object
 * slot and MetaClass references in the first namespace, and SharpDX and System.Drawing types in
 * the second. None of these classes has a constructor, initializer or method, so every Value
 * starts at its type's default and changes only when other code assigns it. Because the fields are
 * static, every caller in the process reads and writes the same single slot per class.
 */
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    internal static class IUnknown
    {
        /// <summary>
        /// Typed as object, so any value fits; value types stored here are boxed and must be
        /// unboxed to their exact type when read back.
        /// </summary>
        public static object Value;
    }

    internal static class PPGconn
    {
        /// <summary>
        /// nint follows the process pointer width, 32 bits in a 32-bit process and 64 bits in a
        /// 64-bit one, and starts at zero.
        /// </summary>
        public static nint Value;
    }

    internal static class PPGresult
    {
        public static nint Value;
    }

    internal static class Oid
    {
        public static uint Value;
    }

    internal static class POid
    {
        public static nint Value;
    }

    internal static class AOids
    {
        /// <summary>
        /// Assigning a new array replaces only the reference; code that read Value earlier keeps
        /// the old array, while element writes through a shared reference are seen by all its
        /// holders.
        /// </summary>
        public static uint[] Value;
    }

    internal static class AIntegers
    {
        public static int[] Value;
    }

    internal static class AIntPtrs
    {
        public static nint[] Value;
    }

    internal static class DRAROVEL_LayerSqlAnywhereClass
    {
        public static DRAROVEL_LayerSqlAnywhereAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlDb2Class
    {
        public static DRAROVEL_LayerSqlDb2Abstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlGmMsSpatialAbstractClass
    {
        public static DRAROVEL_LayerSqlGmMsSpatialAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlGmSdoAbstractClass
    {
        public static DRAROVEL_LayerSqlGmSdoAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlIfxClass
    {
        public static DRAROVEL_LayerSqlIfxAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlMsSpatialClass
    {
        public static DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlPgisClass
    {
        public static DRAROVEL_LayerSqlPgisAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlSdeClass
    {
        public static DRAROVEL_LayerSqlSdeAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlSdoAbstractClass
    {
        public static DRAROVEL_LayerSqlSdoAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlSdoPcAbstractClass
    {
        public static DRAROVEL_LayerSqlSdoPcAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlSdoTinAbstractClass
    {
        public static DRAROVEL_LayerSqlSdoTinAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlSwAbstractClass
    {
        public static DRAROVEL_LayerSqlSwAbstract.MetaClass Value;
    }

    internal static class tsqlite3
    {
        public static nint Value;
    }

    internal static class DRAROVEL_FilePixelStoreAbstractClass
    {
        public static DRAROVEL_FilePixelStoreAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlAbstractClass
    {
        public static DRAROVEL_LayerSqlAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlGmAbstractClass
    {
        public static DRAROVEL_LayerSqlGmAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlGpkgAbstractClass
    {
        public static DRAROVEL_LayerSqlGpkgAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlOGISClass
    {
        public static DRAROVEL_LayerSqlOgisAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_LayerSqlPgdbClass
    {
        public static DRAROVEL_LayerSqlPgdbAbstract.MetaClass Value;
    }

    internal static class DRAROVEL_AnyConnectionAbstract
    {
        public static DRAROVEL_AnyConnection.MetaClass Value;
    }
}

namespace LorlaRel.D3D
{
    internal static class TVector3f
    {
        /// <summary>
        /// Vector3 is a struct, so copying Value into a local gives an independent copy; changes to
        /// that copy reach the field only when assigned back.
        /// </summary>
        public static SharpDX.Vector3 Value;
    }

    internal static class TRect
    {
        public static System.Drawing.Rectangle Value;
    }

    internal static class DirectXStream
    {
        /// <summary>
        /// DataStream is a class, so this field is null until some code assigns it.
        /// </summary>
        public static SharpDX.DataStream Value;
    }

    internal static class DirectXRectangle
    {
        public static SharpDX.Rectangle Value;
    }

    internal static class D3DUSAGE
    {
        /// <summary>
        /// Usage, LockFlags and VertexFormat are enums, so these fields start at the zero value
        /// until assigned.
        /// </summary>
        public static SharpDX.Direct3D9.Usage Value;
    }

    internal static class D3DLOCK
    {
        public static SharpDX.Direct3D9.LockFlags Value;
    }

    internal static class D3DFVF
    {
        public static SharpDX.Direct3D9.VertexFormat Value;
    }
}
