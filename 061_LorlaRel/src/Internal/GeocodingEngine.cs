/*
 * Runs address lookups through DRAROVEL_OSMGeocoding. Forward lookups turn address text into
 * shapes, and reverse lookups turn a point into a shape and its formatted address. Results go into
 * a per-engine layer, layerGeocoded, which the engine owns and frees on Clear, on a non-appending
 * lookup and on destroy. Results can also be copied into a result layer shared through the source
 * layer's viewer. The index-based getters read layerGeocoded with a 0-based index mapped to
 * 1-based shape numbers. Each lookup creates its own geocoder and frees it in a finally block,
 * together with the layer a forward lookup returned.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace Internal{
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

internal class GeocodingEngine : DRAROVEL_ObjectDisposable
{
  /// <summary>
  /// Source layer given to setLayer; when not null, its extent and coordinate system bias forward
  /// lookups.
  /// </summary>
  private DRAROVEL_LayerVector layerSource;

  /// <summary>
  /// Result layer, possibly shared with other engines on the same viewer; this class adds shapes to
  /// it but never frees it.
  /// </summary>
  private DRAROVEL_LayerVector layerResult;

  /// <summary>
  /// Guards the import of the geocoded field structure into layerResult in geocode and ReverseEx.
  /// </summary>
  private bool structureImported;

  /// <summary>
  /// Shapes from the latest lookup, or from a run of appended lookups; owned and freed by this
  /// engine.
  /// </summary>
  private DRAROVEL_LayerVector layerGeocoded;

  /// <summary>
  /// The index is 0-based and maps to the 1-based shape number, so index 0 reads shape 1.
  /// </summary>
  protected internal long fgetUid(int index) {
 long uid = this.layerGeocoded.GetShape(index+1).Uid;
	 return uid;
  }

  /// <summary>
  /// Returns the same value as fgetUid, reached through the public GetUid.
  /// </summary>
  protected internal long fgetUidEx(int index) {
   GeocodingEngine self = this;
 long uid = self.GetUid(index);
	 return uid;
  }

  /// <summary>
  /// A missing shape yields a point at -1.7e+308 on both axes, which callers can tell apart from a
  /// real location; otherwise the shape's centroid is returned.
  /// </summary>
  protected internal DRAROVEL_Point fgetPoint(int index) {
 DRAROVEL_Point ptg;
 DRAROVEL_Shape shp = this.layerGeocoded.GetShape(index+1);
 if(shp!=null)
  ptg = shp.Centroid();
 else
  ptg = LorlaRel.RENNORIX.__Global.GisPoint(-1.7e+308, -1.7e+308);
	 return ptg;
  }

  /// <summary>
  /// An index past the last shape gives an empty string instead of a formatted address.
  /// </summary>
  protected internal string fgetAddress(int index) {
    GeocodingEngine self = this;
 string text;
 DRAROVEL_Shape shp = this.layerGeocoded.GetShape(index+1);
 if(shp!=null)
  text = self.formatAddress(shp);
 else
  text = "";
	 return text;
  }

  /// <summary>
  /// Same result as fgetAddress, reached through GetAddress.
  /// </summary>
  protected internal string fgetAddressText(int index) {
    GeocodingEngine self = this;
 string text = self.GetAddress(index);
	 return text;
  }

  /// <summary>
  /// The result layer is shared across engines on the same viewer by looking it up under the fixed
  /// name "DRAROVEL_Geocoding"; only when absent is a new inactive one created and registered.
  /// </summary>
  internal void setLayer(DRAROVEL_LayerVector layer) {
		    this.layerSource = layer;
 if(this.layerSource!=null)
  this.layerResult = this.layerSource.Viewer.Ref.Get("DRAROVEL_Geocoding")as
    DRAROVEL_LayerVector;
 // With a null source layer the new layer gets no coordinate system and is not registered, so only
 // this engine holds it.
 if(this.layerResult==null){
  this.layerResult =
    new DRAROVEL_LayerVector();
  this.layerResult.Name = "DRAROVEL_Geocoding";
  this.layerResult.Active = false;
  if(this.layerSource!=null)
   this.layerResult.CS =this.layerSource.CS;
  if(this.layerSource!=null)
   this.layerSource.Viewer.Ref.Add(this.layerResult);
 }
  }

  /// <summary>
  /// Joins name, street, city and country with ", ", adding the house number after the street with
  /// one space. For example, an empty name, street "Main St", house number "5" and city
  /// "Springfield" give "Main St 5, Springfield". If every part used is empty, the result stays
  /// null.
  /// </summary>
  internal string formatAddress(DRAROVEL_Shape shp) {
 AddressPart part = default(AddressPart);

			   part.str =  LorlaRel.RTL.__Global.VarToString(shp.GetField("name"));
 string text=null;

			   GeocodingEngine.appendPart(ref  part, ref  text);
  part.str =
    LorlaRel.RTL.__Global.VarToString(shp.GetField("street"));
 GeocodingEngine.appendPart(ref  part, ref  text);
 // part.str still holds the street here, so the house number is added only when a street exists.
 if(!LorlaRel.RTL.__Global.IsStringEmpty(part.str)){
  part.str =
    LorlaRel.RTL.__Global.VarToString(
    shp.GetField("housenumber"));
  text= text+" "+part.str;
 }
  part.str =
    LorlaRel.RTL.__Global.VarToString(shp.GetField("city"));
 GeocodingEngine.appendPart(ref  part, ref  text);
  part.str =
    LorlaRel.RTL.__Global.VarToString(shp.GetField("country"));
 GeocodingEngine.appendPart(ref  part, ref  text);
	 return text;
  }

  /// <summary>
  /// Returns a new list of name=value lines in the fixed order name, street, housenumber, city,
  /// country, leaving out empty fields. ParseLists reads such lists back by name to rebuild a
  /// query.
  /// </summary>
  internal LorlaRel.RTL.TStringList addressFields(DRAROVEL_Shape shp) {
 LorlaRel.RTL.TStringList list = new LorlaRel.RTL.TStringList();

 string value = LorlaRel.RTL.__Global.VarToString(shp.GetField("name"));
 if(!LorlaRel.RTL.__Global.IsStringEmpty(value))
  list.Add("name="+value);
  value = LorlaRel.RTL.__Global.VarToString(shp.GetField("street"));
 if(!LorlaRel.RTL.__Global.IsStringEmpty(value))
  list.Add("street="+value);
  value = LorlaRel.RTL.__Global.VarToString(shp.GetField("housenumber"));
 if(!LorlaRel.RTL.__Global.IsStringEmpty(value))
  list.Add("housenumber="+value);
  value = LorlaRel.RTL.__Global.VarToString(shp.GetField("city"));
 if(!LorlaRel.RTL.__Global.IsStringEmpty(value))
  list.Add("city="+value);
  value = LorlaRel.RTL.__Global.VarToString(shp.GetField("country"));
 if(!LorlaRel.RTL.__Global.IsStringEmpty(value))
  list.Add("country="+value);
 LorlaRel.RTL.TStringList result = list;
	 return result;
  }

  /// <summary>
  /// Runs one forward lookup and returns the last uid of the layer it returned, or 0 when no layer
  /// comes back. With append false, earlier results are dropped first; with append true, new shapes
  /// follow them.
  /// </summary>
  internal int geocode(string address, bool firstOnly, bool extended, bool addToResult, bool append) {
   DRAROVEL_LayerVector lv = default(DRAROVEL_LayerVector);
  LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding osm;

	   GeocodingEngine self = this;

	   LorlaRel.RENNORIX.DRAROVEL_Shape shp;

   int count;

	   DRAROVEL_CSCoordinateSystem cs;

	   DRAROVEL_Point center;

   osm = new LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding();
try {
 // firstOnly caps the geocoder at one result; otherwise the cap is 256.
 if(firstOnly)
  osm.Limit = 1;
 else
  osm.Limit = 256;

  LorlaRel.RENNORIX.DRAROVEL_Extent extLeft, extRight, extBottom, extTop;

	    // The midpoint of the source extent becomes the bias point and the extent becomes the
	    // search restriction, both converted to EPSG:4326. For example, an extent of 0..100 by
	    // 0..50 gives the centre (50, 25) before conversion.
	    if(self.layerSource != null){
	     cs = DRAROVEL_CSFactory.ByEPSG(4326);
   extLeft = self.layerSource.Extent;
   extRight = self.layerSource.Extent;
   extBottom = self.layerSource.Extent;
   extTop = self.layerSource.Extent;
   center = LorlaRel.RENNORIX.__Global.GisPoint(0.5 *
     (extLeft.XMin+extRight.XMax),
     0.5 * (extBottom.YMin+extTop.YMax));
	     osm.BiasPoint = cs.FromCS(self.layerSource.CS,center);
	     osm.RestrictedExtent = cs.ExtentFromCS(self.layerSource.CS,self.layerSource.Extent);
	    }
   lv =
    osm.Forward(address);

  // Clearing happens before the null check below, so a lookup that returns no layer still drops
  // earlier results and reverts the shared result layer.
  if(!append){
   self.Clear();
   self.layerGeocoded = new LorlaRel.RENNORIX.DRAROVEL_LayerVector();
   self.layerGeocoded.Name = "osmgeocoding";
  }

  if(lv==null)  {

   return 0;
  }

  // Appending with no earlier layer is treated as a fresh lookup, so the structure import below
  // still runs.
  if(append && self.layerGeocoded==null){
   self.layerGeocoded = new LorlaRel.RENNORIX.DRAROVEL_LayerVector();
   self.layerGeocoded.Name = "osmgeocoding";
   append = false;
  }
  // A fresh layer takes the returned layer's coordinate system and fields before shapes are added;
  // appended lookups reuse the existing structure.
  if(!append){
   self.layerGeocoded.CS = lv.CS;
   self.layerGeocoded.Open();
   self.layerGeocoded.ImportStructure(lv);
  }

  DRAROVEL_LayerVectorEnumeratorFactory shapes = lv.Loop(lv.Extent);
	    if(shapes != null) {
		     {DRAROVEL_LayerVectorEnumerator StepperForResult=shapes.GetEnumerator(); if(StepperForResult != null) try { while(StepperForResult.MoveNext()) { DRAROVEL_Shape srcShape=StepperForResult.Current as DRAROVEL_Shape;
	      // Each shape is added together with its field values, because lv itself is freed in the
	      // finally block.
	      shp = self.layerGeocoded.AddShape(srcShape);
	      shp.CopyFields(srcShape);
	     }} finally {StepperForResult.Dispose();}}}

  if(!self.structureImported)
   self.layerResult.ImportStructure(self.layerGeocoded);

 // Copies the shapes held in layerGeocoded, including those from earlier appended lookups, into
 // the shared result layer.
 if(addToResult){
   shapes = self.layerGeocoded.Loop(self.layerGeocoded.Extent);
	     if(shapes != null) {
		      {DRAROVEL_LayerVectorEnumerator StepperForResult=shapes.GetEnumerator(); if(StepperForResult != null) try { while(StepperForResult.MoveNext()) { DRAROVEL_Shape geoShape=StepperForResult.Current as DRAROVEL_Shape;
	      shp =
	    self.layerResult.AddShape(geoShape);
	      shp.CopyFields(geoShape);
	     }} finally {StepperForResult.Dispose();}}}
 }

  // The count comes from this lookup's layer only, not from the accumulated layerGeocoded.
  count =
    ((int)lv.GetLastUid());
 return count;
} finally { object objOsm = osm; LorlaRel.RTL.__Global.FreeObject(ref objOsm); osm = (DRAROVEL_OSMGeocoding) objOsm;
object objLayer = lv; LorlaRel.RTL.__Global.FreeObject(ref objLayer); lv = (DRAROVEL_LayerVector) objLayer;
 }
  }

  /// <summary>
  /// Frees only layerGeocoded; layerResult may be shared with other engines and is not freed here.
  /// </summary>
  protected internal override void doDestroy() {
    object obj = this.layerGeocoded;
   LorlaRel.RTL.__Global.FreeObject(ref obj);this.layerGeocoded = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)obj;
	   base.doDestroy();
  }

  public GeocodingEngine(DRAROVEL_LayerVector layer) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.setLayer(layer);
  }

  public GeocodingEngine(DRAROVEL_LayerVector layer, DRAROVEL_ShapeType shapeType) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.setLayer(layer);
  }

  /// <summary>
  /// Frees this engine's results and calls RevertShapes on the result layer, which every engine
  /// sharing that layer sees.
  /// </summary>
  public void Clear() {
    object obj = this.layerGeocoded;
   LorlaRel.RTL.__Global.FreeObject(ref obj);this.layerGeocoded = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)obj;
 if(this.layerResult!=null)
  this.layerResult.RevertShapes();
  }

  /// <summary>
  /// Returns false when the geocoder gives no layer or a layer whose last uid is 0. Otherwise it
  /// appends one addressFields list per shape to matches, creating matches when it is null, and
  /// returns true.
  /// </summary>
  public bool Match(string address, ref LorlaRel.RTL.TObjectList<object> matches, ref LorlaRel.RTL.TObjectList<object> alternatives) {
   DRAROVEL_LayerVector lv = default(DRAROVEL_LayerVector);
  LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding osm;

	   GeocodingEngine self = this;

	   LorlaRel.RTL.TStringList fields;

   osm = new LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding();
try {

  lv = osm.Forward(address);
  if(lv==null) {
   return false;
  }

  if(lv.GetLastUid()>0){
   if(matches==null)
    matches =
    new LorlaRel.RTL.TObjectList<object>();
	    DRAROVEL_LayerVectorEnumeratorFactory shapes =
	      lv.Loop(lv.Extent);
	    if(shapes != null) {
	     {DRAROVEL_LayerVectorEnumerator StepperForResult=shapes.GetEnumerator(); if(StepperForResult != null) try { while(StepperForResult.MoveNext()) { DRAROVEL_Shape shp=StepperForResult.Current as DRAROVEL_Shape;
	    fields =
	    self.addressFields(shp);
	    matches.Add(fields);
     }} finally {StepperForResult.Dispose();}}}
  }
  else
   return false;
} finally { object objOsm = osm; LorlaRel.RTL.__Global.FreeObject(ref objOsm); osm = (DRAROVEL_OSMGeocoding) objOsm;
object objLayer = lv; LorlaRel.RTL.__Global.FreeObject(ref objLayer); lv = (DRAROVEL_LayerVector) objLayer;
 }

  return true;
  }

  /// <summary>
  /// Shorthand for one non-appending lookup that keeps only the first result and adds it to the
  /// shared result layer.
  /// </summary>
  public int Parse(string address) {
   GeocodingEngine self = this;

  int count = self.ParseLimited(address, true, true);
	 return count;
  }

  public int ParseLimited(string address, bool firstOnly, bool addToResult) {
   GeocodingEngine self = this;

  int count = self.geocode(address, firstOnly, false, addToResult, false);
	 return count;
  }

  public int ParseEx(string address, bool firstOnly = true, bool extended = true, bool addToResult = true) {
   GeocodingEngine self = this;

  int count = self.geocode(address, firstOnly, extended, addToResult, false);
	 return count;
  }

  /// <summary>
  /// For each name=value list in matches and then in alternatives, joins the non-empty values with
  /// ", " in list order and runs an appending lookup, summing the counts. For example, [street=Main
  /// St, city=Springfield] queries "Main St, Springfield". Both lists must be non-null and hold
  /// TStrings entries, and earlier results are not cleared.
  /// </summary>
  public int ParseLists(LorlaRel.RTL.TObjectList<object> matches, LorlaRel.RTL.TObjectList<object> alternatives, bool firstOnly = true, bool extended = true, bool addToResult = true) {
   GeocodingEngine self = this;

	   LorlaRel.RTL.TStrings fields;
	   string query;
	   string name;
	   string value;
   int total=0;
   int idx;
   int fieldIdx;
		    int last = matches.Count-1;

	    idx = 0;
 // Incrementing last makes the do-while visit indexes 0 through Count-1; an empty list skips the
 // loop.
 if(idx<=last){
	     last++;
	     do{
   fields =matches[idx] as LorlaRel.RTL.TStrings;
   query = "";
   int lastField = fields.Count-1;

		     fieldIdx = 0;
 if(fieldIdx<=lastField){
	      lastField++;
	      do{
    name =
      fields.get_Names(fieldIdx);
    value =
      fields.get_Values(name);
  if(LorlaRel.RTL.__Global.IsStringEmpty(value)){}
  else
   if(LorlaRel.RTL.__Global.IsStringEmpty(query))
    query = value;
   else
    query =query+", "+value;
	      } while (!(++fieldIdx == lastField));
	     }


   total=total+self.geocode(query,firstOnly,extended,addToResult,true);
	    } while (!(++idx == last));
 }

		    // Alternatives are handled the same way, after all matches.
		    last = alternatives.Count-1;

	    idx = 0;
 if(idx<=last){
	     last++;
	     do{
   fields =alternatives[idx] as LorlaRel.RTL.TStrings;
   query = "";
   int lastField = fields.Count-1;

		     fieldIdx = 0;
 if(fieldIdx<=lastField){
	      lastField++;
	      do{
    name =
      fields.get_Names(fieldIdx);
    value =
      fields.get_Values(name);
  if(LorlaRel.RTL.__Global.IsStringEmpty(value)){}
  else
   if(LorlaRel.RTL.__Global.IsStringEmpty(query))
    query = value;
   else
    query =query+", "+value;
	      } while (!(++fieldIdx == lastField));
	     }


   total=total+self.geocode(query,firstOnly,extended,addToResult,true);
	    } while (!(++idx == last));
 }
 int result = total;
	 return result;
  }

  public double Reverse(DRAROVEL_Point point, double precision, ref DRAROVEL_Shape shape, ref string address) {
   GeocodingEngine self = this;

  double distance = self.ReverseEx(point, precision, ref  shape, ref  address, "");
	 return distance;
  }

  /// <summary>
  /// Replaces earlier results with the layer the geocoder returns, which the engine then owns.
  /// Returns -1 when there is no layer or no first shape. Otherwise it sets shape and address and
  /// returns the distance from point to that shape at the given precision.
  /// </summary>
  public double ReverseEx(DRAROVEL_Point point, double precision, ref DRAROVEL_Shape shape, ref string address, string query) {
   LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding osm;

	   GeocodingEngine self = this;

   osm = new LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding();
try {

  self.Clear();
  self.layerGeocoded =
    osm.Reverse(point);
  if(self.layerGeocoded==null) {
   return -1;
  }

  if(!self.structureImported)
   self.layerResult.ImportStructure(self.layerGeocoded);
  shape = self.layerGeocoded.GetShape(1);
  if(shape==null) {
   return -1;
  }
  address =
    self.formatAddress(shape);
} finally { object objOsm = osm; LorlaRel.RTL.__Global.FreeObject(ref objOsm); osm = (LorlaRel.RENNORIX.DRAROVEL_OSMGeocoding) objOsm;
 }

  // shape belongs to layerGeocoded, which outlives the finally block, so it can still be measured
  // after the geocoder is freed.
  double distance =
    shape.Distance(point,
    precision);

 return distance;
  }

  [SpecialName]
  public DRAROVEL_LayerVector GetLayerResult() {
    return this.layerResult;
  }

  [SpecialName]
  public long GetUid(int index) {
    GeocodingEngine self = this;
   return self.fgetUid(index);
  }

  /// <summary>
  /// Returns the same uid as GetUid.
  /// </summary>
  [SpecialName]
  public long GetUidEx(int index) {
    GeocodingEngine self = this;
   return self.fgetUidEx(index);
  }

  /// <summary>
  /// Exposed under the indexer name Point; a missing shape gives the sentinel point from fgetPoint.
  /// </summary>
  [IndexerName("Point")]
  public DRAROVEL_Point this[int index] {
    get {
    GeocodingEngine self = this;
   return self.fgetPoint(index);
    }
  }

  [SpecialName]
  public string GetAddress(int index) {
    GeocodingEngine self = this;
   return self.fgetAddress(index);
  }

  [SpecialName]
  public string GetAddressText(int index) {
    GeocodingEngine self = this;
   return self.fgetAddressText(index);
  }
 /// <summary>
 /// Holds one address piece so appendPart can take it by reference.
 /// </summary>
 internal struct AddressPart {
    public string str;
   }

  /// <summary>
  /// Skips an empty part; otherwise it sets an empty text to the part, or appends the part after ",
  /// ".
  /// </summary>
  internal static void appendPart(ref GeocodingEngine.AddressPart part, ref string text) {
   if(!LorlaRel.RTL.__Global.IsStringEmpty(part.str)){
   if(LorlaRel.RTL.__Global.IsStringEmpty(text))
    text = part.str;
   else
    text = text+", "+part.str;
  }
  }

}
}
