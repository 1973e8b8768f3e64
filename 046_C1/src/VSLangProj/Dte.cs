/*
 * COM interop views of a project's reference list. VSProject exposes References, which can be
 * indexed, walked with foreach and extended by path. Each entry yields a Reference with a Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VSLangProj
{
	[ComImport]
	[Guid("B8758EE4-0553-4BC9-8432-440449D35C14")]
	[DefaultMember("Item")]
	[TypeIdentifier]
	public interface References : IEnumerable
	{
		/// <summary>
		/// The index is marshalled as a VARIANT (UnmanagedType.Struct), so any boxed value can be
		/// passed; DefaultMember makes Item the default member for late binding.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Reference Item([In][MarshalAs(UnmanagedType.Struct)] object index);
		
		/// <summary>
		/// DispId -4 is the standard new-enum ID; the custom marshaler wraps the COM enumerator as
		/// an IEnumerator, which lets foreach walk the references.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

        /// <summary>
        /// Adds a reference from the given path, passed as a BSTR, and returns the resulting
        /// Reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
		Reference Add([In][MarshalAs(UnmanagedType.BStr)] string bstrPath);
    }

    [ComImport]
    [Guid("35D6FB50-35B6-4C81-B91C-3930B0D95386")]
	[TypeIdentifier]
    public interface Reference
    {
        [DispId(5)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [ComImport]
	[Guid("2CFB826F-F6BF-480D-A546-95A0381CC411")]
	[TypeIdentifier]
    public interface VSProject
    {
        [DispId(1)]
        References References
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
