/*
 * Holds the metadata of one WCS coverage: name, title, info, lat/lon box, CRS names with per-CRS
 * bounding boxes, formats and time positions. The constructor creates each list empty and sets
 * LatLonBBox to the no-world extent. doDestroy frees the four lists before the base cleanup.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Windows;

namespace LorlaRel.RENNORIX
{
	 public class DRAROVEL_WCSCoverage:DRAROVEL_ObjectDisposable
 {
	  public string Name ;
	  public string Title ;
	  public string Info ;
	  public DRAROVEL_Extent LatLonBBox ;
	  public TStringList CRS ;
	  public TObjectList<DRAROVEL_WCSCoverageBoundingBox> CRSBBox ;
	  public TStringList Formats ;
	  public TStringList TimePosition ;

	  /// <inheritdoc/>
	  protected internal override void doDestroy()
	  {
		// Each list goes through an object-typed local for FreeObject, and the result is cast back
		// into its field.
		object obj = CRSBBox ;
		LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		CRSBBox = obj as TObjectList<DRAROVEL_WCSCoverageBoundingBox> ;
		obj = CRS ;
		LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		CRS = obj as TStringList ;
		obj = Formats ;
		LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		Formats = obj as TStringList ;
		obj = TimePosition ;
		LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
		TimePosition = obj as TStringList ;
		base.doDestroy();
	  }

	  /// <summary>
	  /// Info is the only field the constructor leaves unset.
	  /// </summary>
	  public DRAROVEL_WCSCoverage()
	  {
		Name="" ;
		Title="" ;
		LatLonBBox=__Global.GisNoWorld();
		CRS=new TStringList();
		CRSBBox=new TObjectList<DRAROVEL_WCSCoverageBoundingBox>(true);
		Formats=new TStringList();
		TimePosition=new TStringList();
	  }

	}
}
