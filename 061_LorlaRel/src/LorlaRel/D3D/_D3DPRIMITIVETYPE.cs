/*
 * Holds 36 static classes, each with a single public static field of a SharpDX type or Int32,
 * whose storage is guarded by a per-class static constructor. Before a class's field is first
 * touched, its constructor Base64-encodes the public key token of the assembly that declares the
 * class. It passes that text and a short class-specific string to IntegrityCheck.Digest and
 * compares the result with a fixed expected string. On a mismatch it loops on IntegrityCheck.Halt.
 * The classes share no state: each field is independent storage, and each check runs once, on that
 * class's own first use.
 */
using System;

namespace LorlaRel.D3D
{
    /// <summary>
    /// Its field has the same SharpDX type as the fields in D3DPRIMITIVETYPE and TD3DPrimitiveType,
    /// but the three are separate storage. A value written through one is not seen through the
    /// others.
    /// </summary>
    internal static class _D3DPRIMITIVETYPE
    {
        /// <summary>
        /// Holds the type's default value until something assigns it. The first read or write runs
        /// the static constructor below.
        /// </summary>
        public static SharpDX.Direct3D9.PrimitiveType egz;

        /// <summary>
        /// Because the constructor is explicit, the runtime runs it exactly once, just before the
        /// first access to egz, and not earlier. The check passes when Digest, given the token text
        /// and "H1m", returns the expected literal. If it returns anything else, the for(;;) loop
        /// calls Halt again whenever Halt returns, so the constructor cannot finish normally. Other
        /// threads touching this class while that happens wait on its initialization.
        /// </summary>
        static _D3DPRIMITIVETYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (_D3DPRIMITIVETYPE).Assembly.GetName().GetPublicKeyToken()), "H1m"
            )!="HDJdDvG/zdghxP7dok0vjkvhpQFaQlGtz2ZV8iVRZ9E="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DDISPLAYMODE
    {
        /// <summary>
        /// DisplayMode storage kept apart from TD3DDisplayMode.eib, so the two can hold different
        /// values.
        /// </summary>
        public static SharpDX.Direct3D9.DisplayMode eha;

        /// <summary>
        /// The second argument and the expected literal belong together. Changing either one alone
        /// makes the comparison fail and sends the first user of eha into the halt loop.
        /// </summary>
        static D3DDISPLAYMODE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DDISPLAYMODE).Assembly.GetName().GetPublicKeyToken()), "x1h"
            )!="C6B7kRgvVYCAQUJ00FBoGtbmeE0E6WjhNgXrLJM3QQQ="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DCOLOR
    {
        /// <summary>
        /// A plain Int32 rather than a SharpDX type. It starts at 0 and follows the same first-use
        /// check as the other fields.
        /// </summary>
        public static Int32 ehb;

        /// <summary>
        /// The token input is the same for every class in this assembly. Only "l1s" and the
        /// expected literal set this check apart from its neighbours.
        /// </summary>
        static D3DCOLOR(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DCOLOR).Assembly.GetName().GetPublicKeyToken()), "l1s"
            )!="RqonPerORDY7wHKrYMuerInob94CbAYeZ52zubKYbo0="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DDEVTYPE
    {
        /// <summary>
        /// DeviceType storage. Reading it before anything assigns it yields the enum's zero value.
        /// </summary>
        public static SharpDX.Direct3D9.DeviceType ehc;

        /// <summary>
        /// Signing the assembly with a different key changes the token text passed to Digest here
        /// and in every other constructor in this file.
        /// </summary>
        static D3DDEVTYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DDEVTYPE).Assembly.GetName().GetPublicKeyToken()), "m13"
            )!="jRwt/RQCWDj5B69j7fpVzFp9fDv9m4cd5WPYCEV322I="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DFORMAT
    {
        /// <summary>
        /// Format storage, with its own guard independent of the other D3D classes.
        /// </summary>
        public static SharpDX.Direct3D9.Format ehd;

        /// <summary>
        /// A failure here affects only D3DFORMAT. D3DPOOL and the rest run their own checks when
        /// first used.
        /// </summary>
        static D3DFORMAT(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DFORMAT).Assembly.GetName().GetPublicKeyToken()), "f1j"
            )!="au0u/NhkS4ioG+Dp4BdkyMPEajFd1IVsiPwDlZEKL+Y="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DPOOL
    {
        /// <summary>
        /// Pool storage, default until assigned.
        /// </summary>
        public static SharpDX.Direct3D9.Pool ehe;

        static D3DPOOL(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DPOOL).Assembly.GetName().GetPublicKeyToken()), "d1y"
            )!="E5rl0sQRkJn6esdw0AO3OSSs0tkd8fydaebh67GqELY="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DPRIMITIVETYPE
    {
        /// <summary>
        /// Distinct from _D3DPRIMITIVETYPE.egz and TD3DPrimitiveType.ehx despite the shared type.
        /// </summary>
        public static SharpDX.Direct3D9.PrimitiveType ehf;

        static D3DPRIMITIVETYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DPRIMITIVETYPE).Assembly.GetName().GetPublicKeyToken()), "e11"
            )!="yePfDmAV32wZAy4rTS65RFpfThhrb2uU9PvdHaZSTG8="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DMULTISAMPLE_TYPE
    {
        /// <summary>
        /// MultisampleType storage, zero value until assigned.
        /// </summary>
        public static SharpDX.Direct3D9.MultisampleType ehg;

        static D3DMULTISAMPLE_TYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DMULTISAMPLE_TYPE).Assembly.GetName().GetPublicKeyToken()), "Y1J"
            )!="uiVhEl4sNnnHBDWGtWSOFtAsS+JjsWlh7Pj12izjcoY="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DPRESENT_PARAMETERS
    {
        /// <summary>
        /// PresentParameters storage, separate from TD3DPresentParameters.eic.
        /// </summary>
        public static SharpDX.Direct3D9.PresentParameters ehh;

        /// <summary>
        /// Same pattern with "f1T". Any change to the class name has no effect on the check, since
        /// only the assembly's token and the literals feed it.
        /// </summary>
        static D3DPRESENT_PARAMETERS(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DPRESENT_PARAMETERS).Assembly.GetName().GetPublicKeyToken()), "f1T"
            )!="qXb1Bbu6Zb3/SIMBZ7KJMT9dW2Twb/SCZfnQU9gUP1w="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DTEXTUREFILTERTYPE
    {
        /// <summary>
        /// TextureFilter storage.
        /// </summary>
        public static SharpDX.Direct3D9.TextureFilter ehi;

        static D3DTEXTUREFILTERTYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DTEXTUREFILTERTYPE).Assembly.GetName().GetPublicKeyToken()), "T1c"
            )!="B5DI8DMATYQx+Vo4fjcHYR9W+Sb0sJxsqNLq+JKVgNk="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DSAMPLERSTATETYPE
    {
        /// <summary>
        /// SamplerState storage.
        /// </summary>
        public static SharpDX.Direct3D9.SamplerState ehj;

        static D3DSAMPLERSTATETYPE(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DSAMPLERSTATETYPE).Assembly.GetName().GetPublicKeyToken()), "z1g"
            )!="VRYO2/iD0WwKBgCH/UEpCACz6P88hz0uSYyCjXyAprk="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DTEXTUREADDRESS
    {
        /// <summary>
        /// TextureAddress storage.
        /// </summary>
        public static SharpDX.Direct3D9.TextureAddress ehk;

        static D3DTEXTUREADDRESS(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DTEXTUREADDRESS).Assembly.GetName().GetPublicKeyToken()), "b1C"
            )!="IV6WhLoPXtqm18X19nopUegf8xUxLanNws9KjITjuKw="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DSURFACE_DESC
    {
        /// <summary>
        /// SurfaceDescription storage, kept apart from TD3DSurfaceDesc.ehy.
        /// </summary>
        public static SharpDX.Direct3D9.SurfaceDescription ehl;

        static D3DSURFACE_DESC(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DSURFACE_DESC).Assembly.GetName().GetPublicKeyToken()), "r1Z"
            )!="iEFw5fqvZCMLuaPCM2wN7nVxFOswhFt8UfM9JYQuB3M="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DLOCKED_RECT
    {
        /// <summary>
        /// DataRectangle storage, default until assigned.
        /// </summary>
        public static SharpDX.DataRectangle ehm;

        static D3DLOCKED_RECT(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DLOCKED_RECT).Assembly.GetName().GetPublicKeyToken()), "T1z"
            )!="fpCBuOG0hvsqLUCHQ+6ZDRZ23Eb+vKWOAOZzoYVfwhI="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DViewport9
    {
        /// <summary>
        /// Viewport storage, separate from TD3DViewport9.ehz.
        /// </summary>
        public static SharpDX.Viewport ehn;

        static D3DViewport9(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DViewport9).Assembly.GetName().GetPublicKeyToken()), "FJ0"
            )!="EbKCpQXznCSmQcuMKs8z5Wbsb/Tgc5J+2hR1PY7STHw="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DXIMAGE_INFO
    {
        /// <summary>
        /// ImageInformation storage.
        /// </summary>
        public static SharpDX.Direct3D9.ImageInformation eho;

        static D3DXIMAGE_INFO(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DXIMAGE_INFO).Assembly.GetName().GetPublicKeyToken()), "BJ2"
            )!="CH28LPYcS1d1Em6zrjISihC07uwWLXx7ErfL4hE0g3E="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class D3DXMESH
    {
        /// <summary>
        /// MeshFlags storage. Its default is the enum's zero value.
        /// </summary>
        public static SharpDX.Direct3D9.MeshFlags ehp;

        static D3DXMESH(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (D3DXMESH).Assembly.GetName().GetPublicKeyToken()), "tJH"
            )!="vP4nWOp7IIAdFjkNbT1Bb289wnuRiY/FPhFh9/VDOjQ="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DVector
    {
        /// <summary>
        /// RawVector3 storage. The same type is also held separately by PD3DVector.eid and
        /// TD3DXVector3.eig.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawVector3 ehq;

        /// <summary>
        /// First access to ehq, for example reading TD3DVector.ehq.X, triggers this check before
        /// the value is returned.
        /// </summary>
        static TD3DVector(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DVector).Assembly.GetName().GetPublicKeyToken()), "oJf"
            )!="EfyHhex18o0k22fwBpRoZEvgtrh/4TyCIFJPc5mtXeE="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DVector4
    {
        /// <summary>
        /// Vector4 storage, one of three independent Vector4 fields, with PD3DVector4.eie and
        /// TD3DXVector4.eih.
        /// </summary>
        public static SharpDX.Vector4 ehr;

        static TD3DVector4(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DVector4).Assembly.GetName().GetPublicKeyToken()), "UJF"
            )!="R/Znx2VghwVFAXK8MkrLHnqgzF9tdP52IsVNupoi1aw="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DMatrix
    {
        /// <summary>
        /// Matrix storage, one of three independent Matrix fields, with PD3DMatrix.eif and
        /// TD3DXMatrix.eii. The default is all zeros, not the identity matrix.
        /// </summary>
        public static SharpDX.Matrix eht;

        static TD3DMatrix(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DMatrix).Assembly.GetName().GetPublicKeyToken()), "VJn"
            )!="UcbUX8tPiV5QIE/htf8GtHPMITB2iUAWLqynqb/c3aI="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DColor
    {
        /// <summary>
        /// A second Int32 field, unrelated to D3DCOLOR.ehb. It starts at 0.
        /// </summary>
        public static Int32 ehu;

        static TD3DColor(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DColor).Assembly.GetName().GetPublicKeyToken()), "QJa"
            )!="yOYHaiAgapLxD4HPITVrK7TG3iTadauMCwCSu2Gtv2k="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DCaps9
    {
        /// <summary>
        /// Capabilities storage, default until assigned.
        /// </summary>
        public static SharpDX.Direct3D9.Capabilities ehv;

        static TD3DCaps9(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DCaps9).Assembly.GetName().GetPublicKeyToken()), "kJY"
            )!="VGjfm18eOYe6p1Okj2BtmH73dayHpF3ImzyOGKQF2D0="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DLight9
    {
        /// <summary>
        /// Light storage.
        /// </summary>
        public static SharpDX.Direct3D9.Light ehw;

        static TD3DLight9(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DLight9).Assembly.GetName().GetPublicKeyToken()), "UJQ"
            )!="aCnmPVKAcLA35PJ35zqGkpuOWkAvrqc1cC4hUNXRy48="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DPrimitiveType
    {
        /// <summary>
        /// PrimitiveType storage, the third field of this type in the file.
        /// </summary>
        public static SharpDX.Direct3D9.PrimitiveType ehx;

        static TD3DPrimitiveType(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DPrimitiveType).Assembly.GetName().GetPublicKeyToken()), "cJw"
            )!="bwe0UOPnkUp9Jtm+sZdsrCdS2GGpQyQy/97idbMagMU="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DSurfaceDesc
    {
        /// <summary>
        /// SurfaceDescription storage, independent of D3DSURFACE_DESC.ehl.
        /// </summary>
        public static SharpDX.Direct3D9.SurfaceDescription ehy;

        static TD3DSurfaceDesc(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DSurfaceDesc).Assembly.GetName().GetPublicKeyToken()), "zJ6"
            )!="eW/vSjD9PMsXCCcU6d/hHodOqEpLqM4W84CH71PfT/g="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DViewport9
    {
        /// <summary>
        /// Viewport storage, independent of D3DViewport9.ehn.
        /// </summary>
        public static SharpDX.Viewport ehz;

        static TD3DViewport9(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DViewport9).Assembly.GetName().GetPublicKeyToken()), "AJ9"
            )!="8jir42HSc3klCqdP++afW7ykADv81RjFVIHbn+6hR4U="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DMaterial9
    {
        /// <summary>
        /// Material storage.
        /// </summary>
        public static SharpDX.Direct3D9.Material eia;

        static TD3DMaterial9(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DMaterial9).Assembly.GetName().GetPublicKeyToken()), "nJL"
            )!="c9uaR5aYFB0TMNpNvTknpYOZ6QLMPlZt8kg4rhxvjhs="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DDisplayMode
    {
        /// <summary>
        /// DisplayMode storage, independent of D3DDISPLAYMODE.eha.
        /// </summary>
        public static SharpDX.Direct3D9.DisplayMode eib;

        static TD3DDisplayMode(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DDisplayMode).Assembly.GetName().GetPublicKeyToken()), "jJd"
            )!="yh9GfNt73wiA1p2yz03L+Do9gKse/no2IX5JlEJQvG8="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DPresentParameters
    {
        /// <summary>
        /// PresentParameters storage, independent of D3DPRESENT_PARAMETERS.ehh.
        /// </summary>
        public static SharpDX.Direct3D9.PresentParameters eic;

        static TD3DPresentParameters(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DPresentParameters).Assembly.GetName().GetPublicKeyToken()), "NJU"
            )!="oRgxP6vUgwcu0XeepX0Qx/w8hMW5vqs5CIsCMNGZeh0="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class PD3DVector
    {
        /// <summary>
        /// RawVector3 storage, guarded by its own "OJV" check.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawVector3 eid;

        static PD3DVector(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (PD3DVector).Assembly.GetName().GetPublicKeyToken()), "OJV"
            )!="+1LMhrNB8wC0yY4dcXOvs0awEECpYWEvoU6kkXm5hWQ="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class PD3DVector4
    {
        /// <summary>
        /// Vector4 storage with its own first-use check.
        /// </summary>
        public static SharpDX.Vector4 eie;

        static PD3DVector4(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (PD3DVector4).Assembly.GetName().GetPublicKeyToken()), "sJ8"
            )!="c1iFSbJEmtyTgR8Cei88JS1kUT0S+Q8Y6yKnh/M5EDI="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class PD3DMatrix
    {
        /// <summary>
        /// Matrix storage, zeroed until assigned.
        /// </summary>
        public static SharpDX.Matrix eif;

        static PD3DMatrix(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (PD3DMatrix).Assembly.GetName().GetPublicKeyToken()), "hJB"
            )!="OwPdr4AEwMWcsKmRhJeuicBW0CUxS4a8KPfjgT9oB5M="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DXVector3
    {
        /// <summary>
        /// RawVector3 storage, the third of its type in the file.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawVector3 eig;

        static TD3DXVector3(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DXVector3).Assembly.GetName().GetPublicKeyToken()), "wJk"
            )!="cGLuOo+v7p75tlkYYFM+nwoon+wJ9Hz6UKNxktVEmSU="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DXVector4
    {
        /// <summary>
        /// Vector4 storage, the third of its type in the file.
        /// </summary>
        public static SharpDX.Vector4 eih;

        static TD3DXVector4(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DXVector4).Assembly.GetName().GetPublicKeyToken()), "SJ4"
            )!="0jYeGrT5bNxo5MQBboCICGDhKiswYStcu44O6B+liJA="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DXMatrix
    {
        /// <summary>
        /// Matrix storage, the third of its type in the file.
        /// </summary>
        public static SharpDX.Matrix eii;

        static TD3DXMatrix(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DXMatrix).Assembly.GetName().GetPublicKeyToken()), "eJp"
            )!="llRmW2w/FQj1ByZEcb4TTb3U220BliEYQkxOD60Bv6s="
            ) for(;;){IntegrityCheck.Halt();}}
    }

    internal static class TD3DXPlane
    {
        /// <summary>
        /// Plane storage. Its default has a zero normal and zero distance until assigned.
        /// </summary>
        public static SharpDX.Plane eij;

        /// <summary>
        /// The last guard in the file, following the same once-per-class, first-use check as all
        /// the others.
        /// </summary>
        static TD3DXPlane(){if
            (IntegrityCheck.Digest(System.Convert.ToBase64String(typeof
            (TD3DXPlane).Assembly.GetName().GetPublicKeyToken()), "YJE"
            )!="6zsQmdRGuS+2oTgNKDDuw+PCMyHi1MKavyaRFS8aYlE="
            ) for(;;){IntegrityCheck.Halt();}}
    }
}
