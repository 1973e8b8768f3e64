/*
 * Defines a rectangle render object with rounded corners; the corner curve width and height live
 * in a RoundRectangleProps instance. Each constructor without a document argument passes a null
 * document to the matching document overload, and most of those hand position, size, line and fill
 * straight to RenderRectangle. The two overloads that take ellipse sizes run a base constructor
 * first and then write the sizes through RectangleDetails. CreateProps supplies
 * RoundRectangleProps, which is the type RectangleDetails casts Props to.
 */
namespace C1.TalreNex {
  using System.Drawing;
  using System.ComponentModel;
  using C1.TalreNex.Util;

  internal class RenderRoundRectangle : RenderRectangle {
   public RenderRoundRectangle(): this( (C1PrintDocument)null ) 
  {
  }
  
  public RenderRoundRectangle( Unit left, Unit top ): this( (C1PrintDocument)null, left, top ) 
  {
  }
  
  public RenderRoundRectangle( Unit left, Unit top, LineDef line ): this( (C1PrintDocument)null, left, top, line ) 
  {
  }
  
  public RenderRoundRectangle( Unit left, Unit top, LineDef line, Color color ): this( (C1PrintDocument)null, left, top, line, color ) 
  {
  }
  
  public RenderRoundRectangle( Unit left, Unit top, LineDef line, Brush brush ): this( (C1PrintDocument)null, left, top, line, brush ) 
  {
  }
  
  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height ): this( (C1PrintDocument)null, left, top, width, height ) 
  {
  }

  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height, LineDef line ): this( (C1PrintDocument)null, left, top, width, height, line ) 
  {
  }
                       
  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height, LineDef line, Color color ): this( (C1PrintDocument)null, left, top, width, height, line, color ) 
  {
  }

  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height, LineDef line, Brush brush ): this( (C1PrintDocument)null, left, top, width, height, line, brush ) 
  {
  }

  /// <summary>
  /// Only the overloads with six Unit arguments set the corner curve sizes; the others keep the
  /// defaults assigned in the RoundRectangleProps constructor.
  /// </summary>
  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height, Unit ellipseWidth, Unit ellipseHeight, LineDef line, Color color ): this( (C1PrintDocument)null, left, top, width, height, ellipseWidth, ellipseHeight, line, color ) {
  }                    

  public RenderRoundRectangle( Unit left, Unit top, Unit width, Unit height, Unit ellipseWidth, Unit ellipseHeight, LineDef line, Brush brush ): this( (C1PrintDocument)null, left, top, width, height, ellipseWidth, ellipseHeight, line, brush ) {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document ): base( document ) 
  {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top ): base( document, left, top ) 
  {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, LineDef line ): base( document, left, top, line ) 
  {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, LineDef line, Color color ): base( document, left, top, line, color ) 
  {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, LineDef line, Brush brush ): base( document, left, top, line, brush ) 
  {
  }
  
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height ): base( document, left, top, width, height ) 
  {
  }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height, LineDef line ): base( document, left, top, width, height, line ) 
  {
  }
                       
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height, LineDef line, Color color ): base( document, left, top, width, height, line, color ) 
  {
  }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height, LineDef line, Brush brush ): base( document, left, top, width, height, line, brush ) 
  {
  }

  /// <summary>
  /// The chained constructor runs first and the ellipse sizes are set afterwards. Each assignment
  /// goes through the EllipseWidth and EllipseHeight setters, which check the unit type against
  /// RectangleProps.AllowedUnitTypes through CheckCoordinateType.
  /// </summary>
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height, Unit ellipseWidth, Unit ellipseHeight, LineDef line, Color color ): this( document, left, top, width, height, line, color ) {
   RectangleDetails.EllipseWidth = ellipseWidth;
   RectangleDetails.EllipseHeight = ellipseHeight;
  }                    

  /// <summary>
  /// Works like the color overload, but calls the base constructor directly instead of chaining
  /// through this class.
  /// </summary>
  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  public RenderRoundRectangle( C1PrintDocument document, Unit left, Unit top, Unit width, Unit height, Unit ellipseWidth, Unit ellipseHeight, LineDef line, Brush brush ): base( document, left, top, width, height, line, brush ) {
   RectangleDetails.EllipseWidth = ellipseWidth;
   RectangleDetails.EllipseHeight = ellipseHeight;
  }

//Method
  protected override RenderObject CreateSame() {
   // Returns an empty round rectangle bound to the same document; only the type and the document
   // carry over here, not the corner sizes or other props.
   return new RenderRoundRectangle( Document );
  }

  [ EditorBrowsable( EditorBrowsableState.Never ) ]
  protected override ShapeProps CreateProps() {
   // Supplies the props type that RectangleDetails expects; if an override returned another type,
   // the cast in RectangleDetails would throw InvalidCastException.
   return new RoundRectangleProps();
  }

//Property

  public RoundRectangleProps RectangleDetails {
   get {
    // A typed view of Props, so setting EllipseWidth through it changes this shape's own props.
    return (RoundRectangleProps)Props;
   }
  }

 }
}
