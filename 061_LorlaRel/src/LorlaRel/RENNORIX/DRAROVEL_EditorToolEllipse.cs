/*
 * Interactive ellipse tool. Presses fill FPoints with a centre, a major-axis point and a
 * minor-axis point. Moves keep the cursor in FPoints[FPointsCount], and releases move the last
 * placed point to the release spot. Paint shows a circle for one point and a rotated ellipse after
 * that. The third release turns the shape into editor vertices. applyLockedDistance may reposition
 * FPoints[2] before each drawing and before the vertices are built.
 */
using System;
using System.Drawing;
using LorlaRel.RTL ;
using Internal ;


namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Ellipse class.
	/// </summary>
	public class DRAROVEL_EditorToolEllipse : DRAROVEL_EditorToolAbstract {
		#region internals
		#region Drawing

		/// <summary>
		/// The label sits above the midpoint between the centre and the measured point, which is
		/// the cursor in FPoints[1] for one point and FPoints[2] otherwise.
		/// </summary>
		internal void drawDistanceText(	)
		{
			string                      txt ;
			Point                       ext ;
			DRAROVEL_Point                  pt  ;
			Point                       scp, ptw ;
			Rectangle                   r ;

			if ( FPointsCount == 1 ) {
				txt = LorlaRel.RTL.__Global.Format( "%f", new object[] { FDistance } ) ;
				ext = FRenderer.CanvasTextExtent( txt ) ;

				pt = EditorGeometry.MiddlePoint( FPoints[ 0 ], FPoints[ 1 ] ) ;
				ptw = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( pt ) ;
				scp = ptw ;
			}
			else {
				applyLockedDistance() ;

				txt = LorlaRel.RTL.__Global.Format( "%f", new object[] { EditorGeometry.Distance( FPoints[ 0 ], FPoints[ 2 ] ) } ) ;
				ext = FRenderer.CanvasTextExtent( txt ) ;

				pt = EditorGeometry.MiddlePoint( FPoints[ 0 ], FPoints[ 2 ] ) ;
				ptw = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( pt ) ;
				scp = ptw ;
			}

			r = EditorGeometry.CenterRect( scp, ext ) ;

			drawCanvasText( txt, r ) ;
		}

		internal void drawHelperLines(	)
		{
			Point                       pt1d, pt2d, pt3d ;

			prepareHelperPen();

			if ( FPointsCount == 1 ) {
				// center-radius-rotation

				pt1d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 0 ] ) ;
				pt2d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 1 ] ) ;

				FRenderer.CanvasDrawLine( pt1d.X, pt1d.Y,
										  pt2d.X, pt2d.Y ) ;

			}
			else {
				// center-major-minor

				applyLockedDistance();

				pt1d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 0 ] ) ;
				pt2d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 1 ] ) ;
				pt3d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 2 ] ) ;

				FRenderer.CanvasDrawLine( pt1d.X, pt1d.Y,
										  pt2d.X, pt2d.Y ) ;

				FRenderer.CanvasDrawLine( pt1d.X, pt1d.Y,
										  pt3d.X, pt3d.Y ) ;

			}
		}

		/// <summary>
		/// The semi-axes are whole-pixel screen lengths. If the second is longer, the two are
		/// swapped and the angle is turned by π/2, so dx1 is always the larger.
		/// </summary>
		internal void drawEllipse(	)
		{	
			Point pt1d, pt2d, pt3d ;
			int dx1, dy1, dx2, dy2, dt;
			double angle ;

			prepareMainPen();

			applyLockedDistance() ;

			pt1d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 0 ] ) ;
			if ( FPointsCount == 1 ) {
				// center-radius
				FRenderer.CanvasDrawEllipse( pt1d.X - FDistanceI,
											 pt1d.Y - FDistanceI,
											 2 * FDistanceI,
											 2 * FDistanceI
										 );
			}
			else {
				// center-major-minor
				angle = EditorGeometry.Angle( FPoints[ 0 ], FPoints[ 1 ],
								( FPoints[ 0 ].Y > FPoints[ 1 ].Y )
					   ) ;

				pt2d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 1 ] ) ;
				pt3d = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[ 2 ] ) ;

				dx1 = EditorGeometry.IntDistance( pt1d, pt2d ) ;
				dy1 = EditorGeometry.IntDistance( pt1d, pt3d ) ;

				if ( dx1 < dy1 )
				{
					dt = dx1;
					dx1 = dy1;
					dy1 = dt;
					angle += Math.PI / 2 ;
				}
				dx2 = dx1;
				dy2 = dy1;

				// The canvas is rotated about the centre so the ellipse can be drawn axis-aligned
				// at the origin. An angle off by π gives the same shape. The transform is cleared
				// afterwards so later drawing is not rotated.
				FRenderer.CanvasSetTransformation( -angle,
												   pt1d.X,
												   pt1d.Y
												   ) ;

				FRenderer.CanvasDrawEllipse( -dx1,
											 -dy1,
											 2 * dx2,
											 2 * dy2
											 ) ;

				FRenderer.CanvasClearTransformation() ;

			}
		}
	#endregion

		#region Editor
		internal void createEllipse(	Point     _pt
							)
		{
			int                         sgm1  ;
			double                      st    ;
			double                      astep ;


			beginUpdatingEditor() ;
			applyLockedParams() ;
			applyLockedDistance() ;

			int    i;
			double alpha1;
			double alpha2;
			double alpha;

			DRAROVEL_Point P0;
			DRAROVEL_Point P = default( DRAROVEL_Point ) ;

			double a;
			double b ;

			alpha1 = 0;
			alpha2 = 2 * Math.PI ;
			double baseAngle = EditorGeometry.Angle( FPoints[ 0 ], FPoints[ 1 ],
										( FPoints[ 0 ].Y > FPoints[ 1 ].Y )
							   ) ;
			// The sweep is 0 to 2π. A floatMod remainder of 0 is replaced by 2π, which makes sgm1
			// 64 and astep 2π/64.
			double deltaAngle = alpha2 - alpha1;
			if(deltaAngle>0)
				alpha = floatMod( alpha2 - alpha1 + 4 * Math.PI, 2 * Math.PI);
			else
				alpha = floatMod( alpha2 - alpha1 - 4 * Math.PI, 2 * Math.PI) ;

			if( alpha == 0 && alpha2!=alpha1 )
				alpha = 2 * Math.PI;

			sgm1 =(int)LorlaRel.RTL.__Global.RoundS((Math.Abs(alpha) / (Math.PI * 2))*64);
			if (sgm1 < 4) sgm1 = 4;

			astep = alpha ;
			astep /=  sgm1 ;
			st = alpha1 ;

			a = EditorGeometry.Distance( FPoints[0], FPoints[1] );
			b = EditorGeometry.Distance( FPoints[ 0 ], FPoints[ 2 ] );

			P0 = FPoints[0];
			// i runs to sgm1 inclusive, so 65 points are made; the first (st = 0) and the last (st
			// ≈ 2π) coincide and close the outline.
			for (i = 0; i <= sgm1; i++)
			{
				P = EditorGeometry.EllipsePoint( P0, baseAngle, st, a, b ) ;
				if (i == 0)
				{
					Editor.AddPointEx(__Global.GisPoint3DFrom2D(P));
					Editor.DeletePoint(1);
					Editor.DeletePoint(1);
				}
				else
					Editor.AddPoint(__Global.GisPoint3DFrom2D(P));

				st += astep;
			}

			LastPoint = P ;
			endUpdatingEditor() ;
		}
		#endregion

		#region Actions
		internal void updateHint(	)
		{
			if ( FPointsCount == 0 )
				notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ) ) ;
			else
				if ( FPointsCount == 1 )
					notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_RADIUS ) ) ;
				else
					if ( FPointsCount == 2 )
						notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_RADIUS ) ) ;

		}
		#endregion

		/// <summary>
		/// While LockedParams.Distance differs from 1.7e+308, FPoints[2] is put FDistance from the
		/// centre, a quarter turn from the direction to FPoints[1].
		/// </summary>
		internal void applyLockedDistance(	)
		{
			double                      angle ;


			angle = EditorGeometry.Angle( FPoints[ 0 ], FPoints[ 1 ],
							 ( FPoints[ 0 ].Y > FPoints[ 1 ].Y )
						   ) ;

			if( !(__Global.GisIsSameValue( LockedParams.Distance, 1.7e+308 ) ) ) 
				FPoints[ 2 ] = EditorGeometry.PointAtAngle( FPoints[ 0 ], angle + Math.PI / 2, FDistance ) ;
		}

		internal static double floatMod( double a,
										 double b
									   )
		{
			int                         m ;
			double                      res ;

			m = (int)LorlaRel.RTL.__Global.TruncS( a / b ) ;
			res = a - b * m ;

			return res ;
		}

		#endregion

		#region overriden methods

		protected internal override void init(                )
		{
			FName = "Ellipse tool" ;
			// Four slots hold three placed points plus the cursor slot that DoMouseMove writes
			// after the third press.
			Array.Resize( ref FPoints, 4 ) ;
			FPointsCount = 0 ;
			updateHint(  ) ;
			base.init (  );
		}
		#endregion

		#region EditorTool implementation

		/// <inheritdoc from="DRAROVEL_EditorToolAbstract:DoMouseDown"/>
		public override  void DoMouseDown(  Point     _pt
											)
		{
			DRAROVEL_Point                  pt    ;


			if ( FPointsCount > 2 )
				return ;
			pt = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
			FPoints[ FPointsCount ] = pt ;
			FPointsCount++;
			updateHint(  ) ;
		}

		/// <inheritdoc from="DRAROVEL_EditorToolAbstract:DoMouseMove"/>
		public override  void DoMouseMove(  Point     _pt
											)
		{
			DRAROVEL_Point                  pt    ;

			pt = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
			FPoints[FPointsCount] = pt ;

		}

		/// <inheritdoc from="DRAROVEL_EditorToolAbstract:DoMouseUp"/>
		public override  void DoMouseUp(  Point     _pt
										  )
		{
			DRAROVEL_Point                  pt    ;


			// The count drops back to 2 so the release point lands in FPoints[2], then the
			// vertices are built and the tool resets.
			if ( FPointsCount == 3 ) {

				FPointsCount-- ;
				pt = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
				FPoints[ FPointsCount ] = pt ;

				createEllipse( _pt ) ;

				FPointsCount = 0 ;
			}
			else if ( FPointsCount > 0 ) {
				pt = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
				FPoints[ FPointsCount - 1 ] = pt ;
			}
		}

		/// <inheritdoc from="DRAROVEL_EditorToolAbstract:DoCanvasPaint"/>
		public override  void DoCanvasPaint(                                     )
		{
			if ( FPointsCount == 0 )
				return ;

			// Locked parameters are applied first so that all three drawings see them.
			applyLockedParams() ;

			drawHelperLines(  ) ;
			drawDistanceText(  ) ;
			drawEllipse(  ) ;
		}

		#endregion  ///EditorTool implementation

		#region MetaObject
		/// <inheritdoc/>
		public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Meta object class.
		/// </summary>
		public new class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass
		{
			/// <summary>
			/// Meta object.
			/// </summary>
			public new static readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass() { }
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(DRAROVEL_EditorToolEllipse);
			}

			/// <inheritdoc/>
			#pragma warning disable 612, 618
			public override object @new()
			{
				return new DRAROVEL_EditorToolEllipse();
			}
			#pragma warning restore 612, 618
		}
		#endregion
	}
}
//==================================== end of file =============================================
