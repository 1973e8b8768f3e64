using System;
using System.IO;
using LorlaRel.RTL;
#pragma warning disable
namespace LorlaRel.RENNORIX
{
	
	#region DRAROVEL_PixelStoreCell

	/// <summary>
	/// Non visual component stores bitmap and elevation information in different levels.
	/// </summary>
	public class DRAROVEL_PixelStoreCell : DRAROVEL_ObjectDisposable
	{

	  /// <summary>
	  /// Releases the cell stream.
	  /// </summary>
	  protected internal override void doDestroy(  ) {
			object obj=stream; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; stream=( (DRAROVEL_MemoryStream)( obj ) );
		  	base.doDestroy() ;
	  }

	  /// <summary>
	  /// Constructor.
	  /// </summary>
	  public DRAROVEL_PixelStoreCell(  ) {
			stream = new DRAROVEL_MemoryStream() ;
			isBitmapModified = false ;
	  }

	  internal DRAROVEL_Bitmap bitmap ;
	  /// <summary>
	  /// Bitmap of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public DRAROVEL_Bitmap Bitmap
	  {
		  get { return bitmap ; }
	  }

	  internal bool isBitmapModified ;
	  /// <summary>
	  /// True if the cell bitmap was modified.
	  /// </summary>
	  public bool Bitmap_Modified
	  {
	    get { return isBitmapModified ; }
	    set { isBitmapModified = value ; }
	  }
	  internal DRAROVEL_GridClass grid ;
	  /// <summary>
	  /// Elevation grid of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public DRAROVEL_GridClass Grid
	  {
		  get { return grid ; }
	  }

	  internal DRAROVEL_Extent extent ;
	  /// <summary>
	  /// Extent of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public DRAROVEL_Extent Extent
	  {
		  get { return extent ; }
	  }

	  internal int level ;
	  /// <summary>
	  /// Level of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public int Level
	  {
		  get { return level ; }
	  }

	  internal DRAROVEL_MemoryStream stream ;
	  /// <summary>
	  /// Stream of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public DRAROVEL_MemoryStream Stream
	  {
		  get { return stream ; }
	  }

	  internal double progress ;
	  /// <summary>
	  /// Progress of the cell.
	  /// </summary>
	  /// <remarks>
	  /// Read-only.
	  /// </remarks>
	  public double Progress
	  {
		  get { return progress ; }
	  }

	}
	
	#endregion DRAROVEL_PixelStoreCell
}
