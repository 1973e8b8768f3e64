/*
 * Holds the corner curve width and height of a rounded rectangle on top of the rectangle
 * properties. Both start at defaults relative to the shape's width and height and are checked on
 * set. The native serializer and XML write them only when they differ from those defaults, and
 * reading dispatches on the property id and passes unknown ids to the base class.
 */
namespace C1.TalreNex {
  using System;
  using System.Xml.Serialization;
  using System.ComponentModel;
  using C1.TalreNex.Util;
  using System.Drawing.Design;

  internal class RoundRectangleProps : RectangleProps {
//Field

    internal  static readonly Unit      DefaultEllipseWidth  = "5%width" ;
    [XmlAttribute( "EllipseWidth" )]
    private                  Unit       _ellipseWidth;

    internal  static readonly Unit      DefaultEllipseHeight  = "5%height" ;
    [XmlAttribute( "EllipseHeight" )]
    private                  Unit       _ellipseHeight;
 
 
//Constructor
 public RoundRectangleProps(): base() 
 {
  _ellipseWidth = DefaultEllipseWidth;
  _ellipseHeight = DefaultEllipseHeight;
 }
 
//Method

 [ EditorBrowsable( EditorBrowsableState.Never ) ]
 internal const int EllipseWidthKey = 2001;
  /// <summary>
  /// Ids for this class count up from EllipseWidthKey; NS_DeserializeProp matches only the width
  /// and height ids and sends every other id to the base class.
  /// </summary>
  private const int c_pidEllipseWidth = EllipseWidthKey;
  private const int c_pidEllipseHeight = EllipseWidthKey + 1;
  private const int c_pidEllipseBounds = EllipseWidthKey + 2;
  private const int c_pidEllipseLast = EllipseWidthKey + 3;

  internal override void NS_Serialize( NativeWriter writer ) 
  {
   // Base fields are written first. A value equal to its default is skipped, so a reader keeps the
   // default set by the constructor.
   base.NS_Serialize( writer );
   writer.WriteSerializableFieldIfChanged( c_pidEllipseWidth, _ellipseWidth, DefaultEllipseWidth );
   writer.WriteSerializableFieldIfChanged( c_pidEllipseHeight, _ellipseHeight, DefaultEllipseHeight );
  }
 
  internal override void NS_DeserializeProp( NativeReader reader ) 
  {
   switch ( reader.Position ) {
     case c_pidEllipseWidth:
      reader.ReadSerializable( ref _ellipseWidth );
      break;

     case c_pidEllipseHeight:
      reader.ReadSerializable( ref _ellipseHeight );
      break;

     default:
      base.NS_DeserializeProp( reader );
      break;
   }
 }
 

  protected bool ShouldSerializeEllipseWidth() {
   // Lets XML and designer serialization leave out the width while it still equals the default.
   return !_ellipseWidth.Equals( DefaultEllipseWidth );
  }

  protected bool ShouldSerializeEllipseHeight() {
   return !_ellipseHeight.Equals( DefaultEllipseHeight );
  }

 public override void AssignFrom( ShapeProps other ) {
  base.AssignFrom( other );
  // Base properties are always copied; the ellipse sizes are copied only when other is also a
  // RoundRectangleProps, and otherwise they keep their current values.
  RoundRectangleProps one = other as RoundRectangleProps;
  if ( one != null ) {
   _ellipseWidth     = one._ellipseWidth;
   _ellipseHeight    = one._ellipseHeight;
  }
 }
 
//Property

  public Unit EllipseWidth {
   get {
    return _ellipseWidth;
   }
   set {
    // The check runs before the assignment, so a value that CheckCoordinateType rejects is never
    // stored.
    CheckCoordinateType( value.AsUnit, RectangleProps.AllowedUnitTypes );
     _ellipseWidth = value;
   }
  }

  /// <summary>
  /// Gets and sets the corner curve height.
  /// </summary>
  public Unit EllipseHeight {
   get {
    return _ellipseHeight;
   }
   set {
    CheckCoordinateType( value.AsUnit, RectangleProps.AllowedUnitTypes );
     _ellipseHeight = value;
   }
  }
 

}
}
