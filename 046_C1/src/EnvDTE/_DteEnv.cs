/*
 * Declares enough of the host's COM automation model to walk from the automation object to the
 * active document, its project item and the containing project. Each interface is ComImport with
 * TypeIdentifier, so the runtime treats it as equivalent to the interface of the same Guid and
 * name from another assembly. Strings cross as BSTRs and object references as COM interfaces. The
 * DispId on each member gives its dispatch identifier for late-bound access.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EnvDTE
{
	/// <summary>
	/// Only Name and ProjectItem are declared here; DefaultMember makes Name the default member for
	/// late-bound access.
	/// </summary>
	[ComImport]
	[Guid("63EB5C39-CA8F-498E-9A66-6DD4A27AC95B")]
	[DefaultMember("Name")]
	[TypeIdentifier]
	public interface Document
	{
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
		}

		[DispId(110)]
		ProjectItem ProjectItem
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(110)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("0B48100A-473E-433C-AB8F-66B9739AB620")]
	[DefaultMember("Name")]
	[TypeIdentifier]
	public interface ProjectItem
	{
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			// Unlike Document.Name, an item's name is writable; the new value is passed in as a
			// BSTR.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(121)]
		Project ContainingProject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(121)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("866311E6-C887-4143-9833-645F5B93F6F1")]
	[DefaultMember("Name")]
	[TypeIdentifier]
	public interface Project
	{
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Returned as a plain object marshalled from IDispatch, so a caller must cast it to the
		/// interface it expects before use.
		/// </summary>
		[DispId(205)]
		object Object
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	[ComImport]
	[Guid("04A72314-32E9-48E2-9B87-A63603454F3E")]
	[DefaultMember("Name")]
	[TypeIdentifier]
	public interface _DTE
	{
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Reached from the automation object; the returned Document leads on to ProjectItem and
		/// then to ContainingProject.
		/// </summary>
		[DispId(221)]
		Document ActiveDocument
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(221)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	/// <summary>
	/// The host's automation object as it is asked for from a designer's service provider; it
	/// carries the members of _DTE, whose Guid it shares as in the host's own interop assembly.
	/// </summary>
	[ComImport]
	[Guid("04A72314-32E9-48E2-9B87-A63603454F3E")]
	[TypeIdentifier]
	public interface DTE : _DTE
	{
	}
}
