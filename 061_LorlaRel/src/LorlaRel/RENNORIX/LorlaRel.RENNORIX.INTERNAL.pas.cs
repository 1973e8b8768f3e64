/*
 * Declares plain value records that hold project settings, mostly as strings: render fonts and
 * colors, symbol arrays, a view number, map layer colors and outlines, global pen, brush and
 * symbol styles, label placement, and table visibility with a zoom range. It also declares a list
 * that creates and keeps thread storage objects. That list builds its inner list in the
 * constructor and frees it in doDestroy. New adds entries while holding the base class lock, so
 * concurrent callers add one at a time.
 */
using LorlaRel.RTL;
using System.Windows.Forms;
using LorlaRel.RTL;
using System.IO.Compression;
using LorlaRel.RTL;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Windows;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.Management;
using System.Security;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Interop;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	internal struct t_IProj_render
	{
		public string Typ ;
		public string Pole ;
		public string FontTyp ;
		public string FontSize ;
		public string FontBold ;
		public string FontItalic ;
		public string FontColor ;
		public string BackColor ;
		public string BackOnOff ;
	}
	internal struct t_IProj_symbol
	{
		public string[] x ;
	}
	internal struct t_IProj_arcview
	{
		public string ViewNo ;
	}
	public struct t_IProj_arclayer
	{
		public string Name ;
		public string NShpSrc ;
		public string NLegend ;
		public string FilePath ;
		/// <summary>
		/// LayerType is the only typed member here; the color, width, size and style values are
		/// kept as strings and nothing in this struct checks their content.
		/// </summary>
		public DRAROVEL_ShapeType LayerType ;
		public string ColorR ;
		public string ColorG ;
		public string ColorB ;
		public string OutlineColorR ;
		public string OutlineColorG ;
		public string OutlineColorB ;
		public string OutlineStyle ;
		public string OutlineWidth ;
		public string LineWidth ;
		public string MarkerSize ;
		public string Style ;
	}
	public struct t_IProj_global
	{
		public string SymbolStyle ;
		public string SymbolColor ;
		public string SymbolSize ;
		public string PenStyle ;
		public string PenWidth ;
		public string PenColor ;
		public string BrushStyle ;
		public string BrushColor ;
		public string BrushBackColor ;
		public string Display ;
		public string LineWidth ;
		public string LineStyle ;
		public string LineColor ;
		public bool DisplayGraphic ;
		public bool LayerPixel ;
	}
	public struct t_IProj_maplabel
	{
		public string Line ;
		public string Position_1 ;
		public string Position_2 ;
		public string FontName ;
		public string FontType ;
		public string FontSize ;
		public string FontColor ;
		public string FontBackColor ;
		public string Name ;
		public string Parallel ;
		public string Auto ;
		public string Overlap ;
		public string Duplicates ;
		public string Offset ;
		public string Visibility ;
	}
	public struct T_IProj_Table
	{
		public string id ;
		public string filePath ;
		public string description ;
		public bool isVisible ;
		/// <summary>
		/// No ordering between zoomMin and zoomMax is enforced in this struct.
		/// </summary>
		public double zoomMin ;
		public double zoomMax ;
	}
	internal class T_ThreadStorageList : DRAROVEL_ThreadClass
	{
		/// <summary>
		/// oList holds every storage object that New creates; it exists from construction until
		/// doDestroy.
		/// </summary>
		internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>
		oList ;

		protected internal override void doDestroy (  )
		{
			// FreeObject takes a ref object, so the typed field goes through an object variable
			// and the result is cast back into oList.
			object __tmp_Object0 = oList ;
			LorlaRel.RTL.__Global.FreeObject( ref  __tmp_Object0 ) ;
			oList = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>)__tmp_Object0 ;
			// Base teardown runs only after the list has been freed.
			base.doDestroy (  ) ;
		}

		public T_ThreadStorageList (  )
			: base( )
		{
			oList = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>
			( ) ;
		}

		public LorlaRel.RENNORIX.DRAROVEL_ThreadStorage New (  )
		{
			LorlaRel.RENNORIX.DRAROVEL_ThreadStorage Result = default( LorlaRel.RENNORIX.DRAROVEL_ThreadStorage ) ;
			// The lock is taken before creating the entry, so creating it and adding it to the
			// list form one step against other threads using this list.
			LockThread (  ) ;
			try
			{
				Result = new LorlaRel.RENNORIX.DRAROVEL_ThreadStorage (
				) ;
				oList.Add( Result ) ;
			}
			finally
			{
				// The lock is released in finally even if construction or Add throws, so a failure
				// does not leave the list locked.
				UnlockThread (  ) ;
			}
			return Result;
		}
	}
}
