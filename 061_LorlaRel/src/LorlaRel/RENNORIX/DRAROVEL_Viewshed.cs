/*
 * Computes which terrain cells can be seen from point observers, and the Fresnel-zone clearance
 * from transmitters. It does this by casting rays from each observer to every cell on the border
 * of a window and keeping the steepest slope met so far as the horizon. Three viewshed paths share
 * the layers and settings held in the fields: a CPU tracer that can also fill an
 * above-ground-level layer, an OpenCL kernel run once per observer that counts observers per cell,
 * and one OpenCL run over all observers that writes plain visibility. Generate picks OpenCL when
 * the engine is available and enabled and no above-ground-level layer is set, and the CPU
 * otherwise; GenerateFresnel always runs on the CPU. Setting the terrain uploads its cells into
 * the kernel's first argument, and the OpenCL paths reuse that upload when it is present.
 */
namespace LorlaRel.RENNORIX
{
  using System;

  using LorlaRel.RENNORIX.OpenCL;
  using RtlGlobal = global::LorlaRel.RTL.__Global;

  /// <summary>
  ///   Viewshed generator.
  /// </summary>
  public class DRAROVEL_Viewshed : DRAROVEL_BaseObjectDisposable
  {
    // OpenCL viewshed kernel
    private const string OCL_VIEWSHED_SOURCE =
        "#pragma OPENCL EXTENSION cl_khr_fp64 : enable\r\n"+
        "\r\n"+
        "#define EARTHRAD 6378137\r\n"+
        "\r\n"+
        "/* distance between two planar points */\r\n"+
        "double _distance(\r\n"+
        "  double xtoy, \r\n"+
        "  double p0x,\r\n"+
        "  double p0y,\r\n"+
        "  double p1x,\r\n"+
        "  double p1y\r\n"+
        ")\r\n"+
        "{\r\n"+
        "  double difx = xtoy*(p0x-p1x);\r\n"+
        "  double dify = p0y-p1y;\r\n"+
        "\r\n"+
        "  return sqrt(difx*difx+dify*dify);\r\n"+
        "}\r\n"+
        "\r\n"+
        "/* KERNEL */\r\n"+
        "__kernel void viewshed(\r\n"+
        "  __global float * input,\r\n"+
        "  __global char * output,\r\n"+
        "  __global double * points,\r\n"+
        "  float ndv,\r\n"+
        "  int curv,\r\n"+
        "  int xsiz,\r\n"+
        "  int ysiz,\r\n"+
        "  double xtoy,\r\n"+
        "  double rad,\r\n"+
        "  double ref,\r\n"+
        "  double off,\r\n"+
        "  int adem\r\n"+
        ")\r\n"+
        "{\r\n"+
        "  int p = get_global_id(1);\r\n"+
        "  int i = get_global_id(0);\r\n"+
        "\r\n"+
        "  int k,ix,iy,xx,yy,tmax,rx,ry;\r\n"+
        "  double cref,ax,bx,ay,by,dist,dd,di,rr,slp,smax,z,zz;\r\n"+
        "  double px,py,pz;\r\n"+
        "\r\n"+
        "  px = points[3*p];\r\n"+
        "  py = points[3*p+1];\r\n"+
        "  pz = points[3*p+2];\r\n"+
        "\r\n"+
        "  if (i>=xsiz)\r\n"+
        "  {\r\n"+
        "    i = i-xsiz+2;\r\n"+
        "    if (i>=ysiz)\r\n"+
        "    {\r\n"+
        "      i = i-ysiz;\r\n"+
        "      if (i>=xsiz)\r\n"+
        "      {\r\n"+
        "        i = i-xsiz+2;\r\n"+
        "\r\n"+
        "        ix = 0 ;\r\n"+
        "        iy = ysiz-i;\r\n"+
        "        i = (ysiz-i)*xsiz;\r\n"+
        "      }\r\n"+
        "      else\r\n"+
        "      {\r\n"+
        "        ix = xsiz-1-i;\r\n"+
        "        iy = ysiz-1;\r\n"+
        "        i = ysiz*xsiz-1-i;\r\n"+
        "      }\r\n"+
        "    }\r\n"+
        "    else\r\n"+
        "    {\r\n"+
        "      ix = xsiz-1;\r\n"+
        "      iy = i-1;\r\n"+
        "      i = i*xsiz-1;\r\n"+
        "    }\r\n"+
        "  }\r\n"+
        "  else\r\n"+
        "  {\r\n"+
        "    ix = i;\r\n"+
        "    iy = 0;\r\n"+
        "  }\r\n"+
        "\r\n"+
        "  cref = 1.0-ref;\r\n"+
        "\r\n"+
        "  xx = (fabs(px-ix));\r\n"+
        "  yy = (fabs(py-iy));\r\n"+
        "/*  tmax = fmax(xx,yy)+1;*/\r\n"+
        "  if (xx>=yy)\r\n"+
        "  {\r\n"+
        "    tmax = xx+1;\r\n"+
        "  }\r\n"+
        "  else\r\n"+
        "  {\r\n"+
        "    tmax = yy+1;\r\n"+
        "  }\r\n"+
        "\r\n"+
        "  if (tmax<2) return;\r\n"+
        "\r\n"+
        "  ax = (1.0*ix-px)/tmax;\r\n"+
        "  bx = px;\r\n"+
        "  ay = (1.0*iy-py)/tmax;\r\n"+
        "  by = py;\r\n"+
        "\r\n"+
        "  if (adem==0)\r\n"+
        "  {\r\n"+
        "    k = 0;\r\n"+
        "    rx = (ax*k+bx);\r\n"+
        "    ry = (ay*k+by);\r\n"+
        "    i = (ry*xsiz+rx);\r\n"+
        "    pz = pz+input[i];\r\n"+
        "  }\r\n"+
        "\r\n"+
        "  dist = _distance(xtoy,px,py,1.0*ix,1.0*iy);\r\n"+
        "  dd = dist/tmax;\r\n"+
        "\r\n"+
        "  rx = (ax*0.1+bx);\r\n"+
        "  ry = (ay*0.1+by);\r\n"+
        "  i = (ry*xsiz+rx);\r\n"+
        "  output[i] = 1;\r\n"+
        "\r\n"+
        "  smax = -DBL_MAX;\r\n"+
        "  for (k=1;k<=tmax;k++)\r\n"+
        "  {\r\n"+
        "    di = k*dd;\r\n"+
        "    if (di>rad) break;\r\n"+
        "\r\n"+
        "    rx = (ax*k+bx);\r\n"+
        "    ry = (ay*k+by);\r\n"+
        "    i = (ry*xsiz+rx);\r\n"+
        "    z = input[i];\r\n"+
        "    if (z==ndv) continue;\r\n"+
        "    z = z+off;\r\n"+
        "    if (curv==0)\r\n"+
        "    {\r\n"+
        "      z = z-cref*(EARTHRAD/cos(di/EARTHRAD)-EARTHRAD);\r\n"+
        "    }\r\n"+
        "    zz = z-pz;\r\n"+
        "    rr = _distance(xtoy,rx,ry,px,py);\r\n"+
        "    slp = zz/rr;\r\n"+
        "\r\n"+
        "    if (slp>=smax)\r\n"+
        "    {\r\n"+
        "      smax = slp;\r\n"+
        "      output[i] = 1;\r\n"+
        "    }\r\n"+
        "  }\r\n"+
        "}";

    // Constructor
    public DRAROVEL_Viewshed(
    ) : base()
    {
      // Radius is compared with distances from the coordinate system's Distance, and geographic
      // systems convert it by dividing by 6378137, so it is in the same linear units as those
      // distances.
      radius = 20000; // 20 km
      // Refractivity only enters as cref = 1 - refractivity, which scales the curvature drop; the
      // default 0.13 keeps 87 percent of it.
      refractivity = 0.13;
      curved_earth = false;
      // OnDem takes each observer's height from the terrain under it plus the offsets.
      observer_elevation = DRAROVEL_ViewshedObserverElevation.OnDem;
      // NumberOfObservers makes each visible cell count the observers that see it; on the CPU path
      // any other output writes 1 per visible cell.
      viewshed_output = DRAROVEL_ViewshedOutput.NumberOfObservers;
      // With zone 1 and the default 1e8 frequency, FresnelHosts gets a wavelength factor of
      // sqrt(1*2.99792458e8/1e8), about 1.731.
      fresnel_zone_number = 1;
      frequency = 1.0e+8;
      // False leaves cells that no observer sees at the output's no-data value.
      fill_with_zeros = false;
      offset1 = 0;
      offset_field = "";
      offset2 = 0;
      // The busy-event manager is created before the OpenCL check, so progress and cancellation
      // also work on the CPU paths when OpenCL is absent.
      busy_event = new DRAROVEL_BusyEventManager(this);

      // Without an available and enabled engine the kernel is not compiled here and ocl_viewshed
      // stays null; terrainLayerSet then skips its upload, and the OpenCL paths compile the
      // program themselves if they run.
      if (!LorlaRel.RENNORIX.OpenCL.__Global.
            GisOpenCLEngine().Available ||
        !LorlaRel.RENNORIX.OpenCL.__Global.
            GisOpenCLEngine().Enabled)
      {
        return;
      }

      ocl_viewshed = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram();
      // Compiles the kernel source with entry point "viewshed"; a compile failure aborts
      // construction with the engine's error code.
      if (!ocl_viewshed.LoadFromString(
        OCL_VIEWSHED_SOURCE,
        "viewshed"
      ))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_OPENCL_LOAD),"",
          ocl_viewshed.ErrorCode
        );

      // Dimension 0 walks the border cells of the terrain grid and dimension 1 walks observers,
      // matching get_global_id(0) and get_global_id(1) in the kernel.
      ocl_viewshed.WorkDimension = 2;
    }

    /// <summary>
    /// Releases the busy-event manager and the OpenCL program before the base class runs its own
    /// cleanup.
    /// </summary>
    protected internal override void doDestroy(
    )
    {
      // A ref argument must match its declared type exactly, so each field goes through an object
      // local and the result is cast back into the field.
      object obj = busy_event ;
      RtlGlobal.FreeObject( ref obj ) ;
      busy_event = (DRAROVEL_BusyEventManager)obj ;
      obj = ocl_viewshed ;
      RtlGlobal.FreeObject( ref obj ) ;
      ocl_viewshed = (LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram)obj ;

      base.doDestroy();
    }

    #region Private

    // primitive
    private int radius;
    private double refractivity;
    private bool curved_earth;
    /// <summary>
    /// Chooses how each observer's height is built; see the switch in ViewshedHosts and the OpenCL
    /// variant that leaves the terrain sample to the kernel.
    /// </summary>
    private DRAROVEL_ViewshedObserverElevation observer_elevation;
    private DRAROVEL_ViewshedOutput viewshed_output;
    private int fresnel_zone_number;
    private double frequency;
    private bool fill_with_zeros;
    /// <summary>
    /// Terrain layer; it is set through terrainLayerSet so that the OpenCL upload stays in step
    /// with it.
    /// </summary>
    private DRAROVEL_LayerPixel dem;
    /// <summary>
    /// Observer points; FresnelHosts reads the same layer as its transmitters.
    /// </summary>
    private DRAROVEL_LayerVector observers;
    /// <summary>
    /// Output raster; FresnelHosts writes clearance percentages into it.
    /// </summary>
    private DRAROVEL_LayerPixel viewshed;
    /// <summary>
    /// When non-null, Generate always takes the CPU path, because only ViewshedHosts fills this
    /// layer.
    /// </summary>
    private DRAROVEL_LayerPixel above_ground_level;
    /// <summary>
    /// Added to every terrain sample before slopes are computed.
    /// </summary>
    private float offset1;
    /// <summary>
    /// Name of a numeric observer attribute added to each observer's height; empty means no field.
    /// </summary>
    private string offset_field;
    /// <summary>
    /// Constant added to every observer's height.
    /// </summary>
    private float offset2;

    // OpenCL program and the size of the terrain loaded into it
    private LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram ocl_viewshed;
    /// <summary>
    /// Grid size of the terrain copy bound to kernel argument 0; the OpenCL paths use these instead
    /// of re-reading the terrain when that argument is already set.
    /// </summary>
    private int ocl_width;
    private int ocl_height;

    // manager for BusyEvent
    private DRAROVEL_BusyEventManager busy_event;

    // property access
    private int viewshedGetRadius(
    )
    {
      return radius;
    }

    private void viewshedSetRadius(
      int _value
    )
    {
      // Negative radii are clamped to zero, and a zero radius makes every generation return before
      // any cell is touched, because the derived search radius is then not positive.
      if (_value < 0)
        radius = 0;
      else
        radius = _value;
    }

    private double viewshedGetRefractivity(
    )
    {
      return refractivity;
    }

    private void viewshedSetRefractivity(
      double _value
    )
    {
      // Clamped to [0,1] so that cref = 1 - refractivity stays in [0,1]; for example, 1.5 becomes
      // 1 and removes the curvature drop entirely.
      if (_value < 0)
        refractivity = 0;
      else if (_value > 1)
        refractivity = 1;
      else
        refractivity = _value;
    }

    private double clearanceGetFrequency(
    )
    {
      return frequency;
    }

    private void clearanceSetFrequency(
      double _value
    )
    {
      // Zero or negative values are ignored and the previous frequency is kept, because the
      // frequency divides the speed of light in the Fresnel wavelength factor.
      if (_value > 0)
        frequency = _value;
    }

    private DRAROVEL_LayerPixel terrainLayerGet(
    )
    {
      return dem;
    }

    // set terrain and preload it into the OpenCL program
    private void terrainLayerSet(
      DRAROVEL_LayerPixel _value
    )
    {
      DRAROVEL_LayerPixelLock pl;
      float[] buf = null;
      int xsiz, ysiz, size, x, y, idx;

      // The layer is stored even without OpenCL so that the CPU paths still see it.
      dem = _value;
      if (dem == null)
        return;
      // Without a compiled program there is nothing to upload; an OpenCL path that creates the
      // program later finds argument 0 unset and copies the terrain itself.
      if (ocl_viewshed == null)
        return;

      dem.Open();
      // Locks the whole terrain read-only in its own coordinate system.
      pl = dem.LockPixels( dem.Extent, dem.CS, false );
      try
      {
        // Bounds hold inclusive first and last indices, so the cell count is Width+1. Size is in
        // bytes at 4 per float: 1001 by 801 cells give 801801 floats and 3207204 bytes.
        xsiz = pl.Bounds.Width + 1;
        ysiz = pl.Bounds.Height + 1;
        size = xsiz*ysiz*4;
        System.Array.Resize( ref buf, xsiz*ysiz );
        idx = 0;
        // Copies rows top to bottom, each row left to right, into one row-major buffer, which is
        // the layout the kernel reads as input[ry*xsiz+rx].
        for (y = pl.Bounds.Top; y <= pl.Bounds.Bottom; y++)
        {
          for (x = pl.Bounds.Left; x <= pl.Bounds.Right; x++)
          {
            buf[idx] = pl.Grid[y][x];
            idx++;
          }
        }
      }
      finally
      {
        // Unlocking in finally releases the lock even if reading the grid throws.
        dem.UnlockPixels( ref pl );
      }

      ocl_width = xsiz;
      ocl_height = ysiz;
      // Kernel argument 0 is the terrain, 3 its no-data value, and 5 and 6 the grid width and
      // height; CheckArgument(0) later detects that argument 0 is bound.
      ocl_viewshed.SetArgument( 0, DRAROVEL_OpenCLMemoryFlag.ReadOnly, size, (object)buf );
      ocl_viewshed.SetArgument( 3, 4, (object)dem.NoDataValue );
      ocl_viewshed.SetArgument( 5, 4, (object)xsiz );
      ocl_viewshed.SetArgument( 6, 4, (object)ysiz );
    }

    // compute viewshed cf.IEEE Std 145-2013 #2.5.3, pp.164-166
    #region Viewshed

    // parameters of the local procedures
    internal struct TViewshedParams
    {
      /// <summary>
      /// One struct holds the whole state of a CPU viewshed run and is passed by ref to the static
      /// helpers, so prepareRay and traceRay update tmax, the step terms, the horizon and the locks
      /// in place for the caller.
      /// </summary>
      internal string obs_fld;
      // the observer layer
      internal DRAROVEL_LayerVector obs;
      // true if the observer offset field is specified
      internal bool bfld;
      // observer offest
      internal float obs_off;
      // observer coordinate system
      internal DRAROVEL_CSCoordinateSystem cs;
      // the coordinates of the observer
      internal DRAROVEL_Point3D p0;
      // observer's radius
      internal double rad;
      // observer's radius as x-coordinate
      internal double radx;

      /// <summary>
      /// Gives the static helpers access to radius, curved_earth, busy_event and the terrain's
      /// no-data value.
      /// </summary>
      internal DRAROVEL_Viewshed owner;

      /// <summary>
      /// Map coordinate of the border cell that the current ray aims at.
      /// </summary>
      internal DRAROVEL_Point p1;
      /// <summary>
      /// Number of steps along the current ray; a traced ray has at least 2.
      /// </summary>
      internal int tmax;
      /// <summary>
      /// Read-only terrain lock over the current observer's window.
      /// </summary>
      internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock pl_dem;
      /// <summary>
      /// Map width and height of the clipped window, used to turn map distances into cell counts.
      /// </summary>
      internal double wdth;
      internal double hght;
      /// <summary>
      /// A sample at step k lies at (ax*k+bx, ay*k+by): b is the observer and a is the step toward
      /// p1, so step tmax lands on the target.
      /// </summary>
      internal double ax;
      internal double bx;
      internal double ay;
      internal double by;
      /// <summary>
      /// Set when the busy event reports cancellation.
      /// </summary>
      internal bool abrt;

      internal DRAROVEL_LayerPixel vws;
      /// <summary>
      /// Largest value written to the viewshed, used for its MaxHeight.
      /// </summary>
      internal float vmax;

      /// <summary>
      /// True when an above-ground-level layer is supplied.
      /// </summary>
      internal bool bagl;
      internal DRAROVEL_LayerPixel agl;
      /// <summary>
      /// Largest above-ground-level value, used for that layer's MaxHeight.
      /// </summary>
      internal float emax;

      /// <summary>
      /// Writable viewshed lock over the current observer's window.
      /// </summary>
      internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock pl_vshd;
      /// <summary>
      /// Distance from the observer to the ray target as given by the CS Distance.
      /// </summary>
      internal double dist;
      /// <summary>
      /// Distance covered per step, dist/tmax.
      /// </summary>
      internal double dd;
      internal DRAROVEL_Point pr;
      /// <summary>
      /// Raster cell of the current sample in whichever lock converted it last.
      /// </summary>
      internal System.Drawing.Point p;
      /// <summary>
      /// Scratch object created for each observer and freed after that observer's results are
      /// merged.
      /// </summary>
      internal LorlaRel.RENNORIX.Internal.ViewshedObserverCells bgl;
      /// <summary>
      /// Steepest slope met so far on the current ray, which is the current horizon.
      /// </summary>
      internal double smax;
      /// <summary>
      /// Distance from the observer to step k, k*dd, compared with radius.
      /// </summary>
      internal double di;
      internal double z;
      internal float dem_off;
      /// <summary>
      /// True when the viewshed CS has a nonzero EPSG code; the curvature drop is applied only
      /// then.
      /// </summary>
      internal bool bcs;
      /// <summary>
      /// 1 - refractivity, the share of the curvature drop applied.
      /// </summary>
      internal double cref;
      internal double slp;
      /// <summary>
      /// Elevation angle of the last horizon sample, kept to measure how far later hidden samples
      /// lie below that sight line.
      /// </summary>
      internal double ang;
    }
    /// <summary>
    /// Returns true when no field name is set, or when the named field is Number or Float. A field
    /// with that name but another type breaks out to false, and a name that matches no field also
    /// falls through to false.
    /// </summary>
    internal static bool checkOffsetField(
      ref TViewshedParams a
    ) {
      bool result = true;

      if (RtlGlobal.IsStringEmpty( a.obs_fld ))
        return result;

      var fieldInfo = default(DRAROVEL_FieldInfo) ;
      for (int i = 0; i < a.obs.Fields.Count; i++)
      {
        fieldInfo = a.obs.Fields[i] ;
        if (fieldInfo.Name == a.obs_fld)
        {
          if ((fieldInfo.FieldType != DRAROVEL_FieldType.Number) &&
              (fieldInfo.FieldType != DRAROVEL_FieldType.Float))
            break;

          return result;
        }
      }

      result = false;

      return result;
    }
    /// <summary>
    /// Sums the constant offset and, when a field name is set, the shape's field value converted to
    /// single; offset 1.5 with a field value of 10 gives 11.5.
    /// </summary>
    internal static float observerOffset(
      ref TViewshedParams a,
      DRAROVEL_Shape obs
    ) {
      float result;
      
      // GetField is reached only when bfld is set, so an empty field name is never looked up here.
      if (a.bfld)
        result = a.obs_off + (float)( RtlGlobal.VarToSingle( obs.GetField( a.obs_fld ) ) );
      else
        result = a.obs_off;

      return result;
    }
    /// <summary>
    /// Away from the equator a degree of longitude covers less distance than a degree of latitude,
    /// so this widens the east-west half-width. xmr is the Distance covered by rad degrees eastward
    /// at the observer's latitude, and radx is rad scaled by radius/xmr; if rad is 0.1797 degrees
    /// and xmr comes out near 10000 for a radius of 20000, radx is about 0.359 degrees.
    /// </summary>
    internal static void computeRadiusX(
      ref TViewshedParams a
    ) {
      double xmr =
        a.cs.Distance( 
          __Global.GisPoint(a.p0.X, a.p0.Y),
          __Global.GisPoint(a.p0.X+a.rad, a.p0.Y)
        );
      a.radx = a.rad * a.owner.radius/xmr;
    }
    // returns false if p0 and p1 are the same to restart
    internal static bool prepareRay(
      ref TViewshedParams a
    ) {
      double dx, dy;
      bool result = false;

      // determine the raster coordinates of 
      // corresponding to observer and target cell

      dx = RtlGlobal.Abs(a.p0.X-a.p1.X);
      dy = RtlGlobal.Abs(a.p0.Y-a.p1.Y);

      // The longer axis sets the step count, so successive samples are at most about one cell
      // apart on either axis; map distance becomes cells through Bounds.Width/wdth or
      // Bounds.Height/hght. A window 2000 wide with a Width of 200 and dx of 1000 gives 100 steps,
      // and 101 after the increment.
      if (dx>=dy)
      {
        a.tmax = (int)RtlGlobal.RoundS(
                    dx*a.pl_dem.Bounds.Width/a.wdth
                  );
      }
      else
      {
        a.tmax = (int)RtlGlobal.RoundS(
                    dy*a.pl_dem.Bounds.Height/a.hght
                  );
      }
      a.tmax++;

      // A target within about half a cell of the observer rounds to 0, which becomes 1 after the
      // increment, and the ray is skipped.
      if (a.tmax<2)
        return result;

      // Dividing by tmax puts step 0 on the observer and step tmax exactly on p1.
      a.ax = (a.p1.X-a.p0.X)/a.tmax;
      a.bx = a.p0.X;
      a.ay = (a.p1.Y-a.p0.Y)/a.tmax;
      a.by = a.p0.Y;

      result = true;

      return result;
    }
    // compute vieshed
    internal static bool traceRay(
      ref TViewshedParams a,
      int xc,
      int yc
    ) {
      double zobs,dtgt;
      int k;
      bool result = false;

      // Each ray polls the busy event. On cancellation, the outputs' display ranges are set from
      // the maxima merged so far and this ray is not traced.
      a.abrt = a.owner.busy_event.PushEvent();
      if (a.abrt)
      {
        a.vws.MinHeight = 0 ;
        a.vws.MaxHeight = a.vmax ;
        if (a.bagl)
        {
          a.agl.MinHeight = 0 ;
          a.agl.MaxHeight = a.emax ;
        }

        return result;
      }

      // Converts the border cell into a map point in the viewshed CS.
      a.p1 = a.pl_vshd.RasterToMap(
               RtlGlobal.Point(xc,yc),
               a.vws.CS
             );

      // determine euclidian distance !! not along ray !!
      a.dist = a.vws.CS.Distance(
                 __Global.GisPoint(a.p0.X,a.p0.Y),
                 a.p1
               );

      // A ray needing fewer than two steps leaves every cell untouched.
      if (!prepareRay(ref a))
        return result;

      // find the point point on a cubic surface
      // is shorter than one raster on X or Y axis
      a.dd = a.dist/a.tmax;

      // dd converts step counts into Distance units so that k*dd can be compared with radius. The
      // point one tenth of a step out lies in the observer's own cell and is marked on every ray.
      a.pr = __Global.GisPoint(
        a.ax*0.1+a.bx,
        a.ay*0.1+a.by
      );
      a.p = a.pl_vshd.MapToRaster( a.pr, a.vws.CS );
      a.bgl.h5pp(a.p.X,a.p.Y);

      // Starting below any real slope makes the first valid sample always become the horizon and
      // be marked.
      a.smax = -1.7e+308;
      for (k=1;k<=a.tmax;k++)
      {
        a.di = k*a.dd;
        // Samples past the radius end the ray, so farther cells along it stay unmarked.
        if (a.di>a.owner.radius)
          break;

        a.pr = __Global.GisPoint(
                 a.ax*k+a.bx,
                 a.ay*k+a.by
               );
        // Samples outside the terrain window are skipped; they neither stop the ray nor move the
        // horizon.
        a.p = a.pl_dem.MapToRaster( a.pr, a.vws.CS );
        if ( a.p.X<a.pl_dem.Bounds.Left || a.p.X>a.pl_dem.Bounds.Right ||
             a.p.Y<a.pl_dem.Bounds.Top  || a.p.Y>a.pl_dem.Bounds.Bottom )
        {
          continue;
        }

        a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
        // The terrain's no-data value marks missing samples; such samples neither move the horizon
        // nor get marked.
        if (a.z==a.owner.dem.NoDataValue)
          continue;

        a.z = a.z+a.dem_off;
        // The curvature drop R/cos(di/R) - R is about di²/(2R). At a di of 10000 with R = 6378137
        // it is 7.84, and 6.82 after cref for refractivity 0.13.
        if (a.bcs && a.owner.curved_earth)
        {
          a.z = a.z-a.cref*
                (6378137.0/
                  RtlGlobal.Cos(a.di/6378137.0) -
                  6378137.0);
        }

        // zobs is the sample's height above the observer and dtgt the planar map distance to it,
        // so their ratio is the slope of the sight line.
        zobs = a.z - a.p0.Z;
        dtgt = RtlGlobal.Sqrt(
                 RtlGlobal.Sqr(a.pr.X-a.p0.X)+
                 RtlGlobal.Sqr(a.pr.Y-a.p0.Y)
               );
        a.slp = zobs/dtgt;

        // A sample is visible when its slope is at least the steepest earlier slope, so ties along
        // a flat plane still count as visible; the sample then becomes the new horizon.
        if (a.slp >= a.smax)
        {
          a.smax = a.slp;

          a.p = a.pl_vshd.MapToRaster( a.pr, a.vws.CS );
          // The sample lies in the terrain window but may fall outside the viewshed window; such a
          // sample still raises the horizon but is not marked.
          if ( a.p.X<a.pl_vshd.Bounds.Left || a.p.X>a.pl_vshd.Bounds.Right ||
               a.p.Y<a.pl_vshd.Bounds.Top  || a.p.Y>a.pl_vshd.Bounds.Bottom )
          {
            continue;
          }
          a.bgl.h5pp(a.p.X,a.p.Y);

          if (a.bagl)
          {
            // Keeps the horizon's elevation angle for measuring the gap below the sight line at
            // later hidden samples.
            a.ang = RtlGlobal.ArcTan2(zobs,dtgt);
          }
        }
        else if (a.bagl)
        {
          // For a hidden sample, dtgt*tan(ang) is the height of the sight line over the last
          // horizon at this distance, so the absolute difference is the vertical gap between
          // terrain and line; a zobs of -20 under a line at -5 gives 15.
          zobs = RtlGlobal.Abs(
                   zobs-dtgt*RtlGlobal.Tan(a.ang)
                 );

          a.p = a.pl_vshd.MapToRaster( a.pr, a.vws.CS );
          if ( a.p.X<a.pl_vshd.Bounds.Left || a.p.X>a.pl_vshd.Bounds.Right ||
               a.p.Y<a.pl_vshd.Bounds.Top  || a.p.Y>a.pl_vshd.Bounds.Bottom )
          {
            continue;
          }
          // Hands the gap for this viewshed cell to I5pN; the merge in ViewshedHosts reads it back
          // with X5pq.
          a.bgl.I5pN( a.p.X, a.p.Y, (float)zobs );
        }
      }

      result = true;

      return result;
    }

    // compute viewshed on CPU
    private void ViewshedHosts(
    )
    {
      var a = default(TViewshedParams);
      DRAROVEL_LayerPixel lp_dem;
      DRAROVEL_Extent ext;
      DRAROVEL_LayerPixelLock pl_agl = null;
      float val, hgt;
      int x, y, cnt, idx;
      long steps;
      object obj;

      // Copies the fields into the params struct so that every static helper works on the same
      // state.
      a.owner = this;
      lp_dem = dem;
      a.obs = observers;
      a.vws = viewshed;
      a.agl = above_ground_level;
      a.dem_off = offset1;
      a.obs_fld = offset_field;
      a.obs_off = offset2;

      // Each missing input raises a bad-parameter error that names the offending property.
      if (lp_dem == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "TerrainLayer", 1
        );
      if (a.obs == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversLayer", 1
        );
      if (a.vws == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ViewshedLayer", 1
        );
      // The terrain and output extents must overlap; otherwise no cell could be computed.
      if (__Global.GisIsEmptyExtent(
            __Global.GisCommonExtent( lp_dem.Extent, a.vws.Extent )
          ))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ViewshedLayer", 2
        );
      // A set field name must name a Number or Float field of the observer layer.
      if (!checkOffsetField(ref a))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversOffsetField", 1
        );

      // The above-ground-level layer must match the viewshed's EPSG code, extent and pixel
      // dimensions, because the merge writes it at the viewshed lock's x,y indices.
      a.bagl = a.agl != null;
      if (a.bagl)
      {
        if (a.agl.CS.EPSG != a.vws.CS.EPSG)
          throw new EGIS_Exception(
            __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "AboveGroundLevelLayer", 1
          );
        if (!__Global.GisIsSameExtent( a.agl.Extent, a.vws.Extent ))
          throw new EGIS_Exception(
            __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "AboveGroundLevelLayer", 2
          );
        if ((a.agl.BitWidth != a.vws.BitWidth) ||
            (a.agl.BitHeight != a.vws.BitHeight))
          throw new EGIS_Exception(
            __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "AboveGroundLevelLayer", 3
          );
      }

      lp_dem.Open();
      a.obs.Open();
      a.vws.Open();
      if (a.bagl)
        a.agl.Open();

      a.abrt = false;
      a.vmax = 0;
      a.emax = 0;
      a.cref = 1.0 - refractivity;
      a.bfld = !RtlGlobal.IsStringEmpty( a.obs_fld );
      // Curvature is applied only when the output has an EPSG code; an unknown system has no
      // meaningful earth radius.
      a.bcs = a.vws.CS.EPSG != 0;

      // Observer coordinates are read in the viewer's CS when the layer is attached to a viewer,
      // and in the layer's own CS otherwise.
      if (a.obs.Viewer != null)
        a.cs = a.obs.Viewer.Ref.CS;
      else
        a.cs = a.obs.CS;

      // rad is the radius in that CS's units. Projected systems convert it from base units,
      // geographic systems turn the arc length into degrees on a sphere of radius 6378137 (20000
      // gives about 0.1797 degrees), and other systems use it unchanged.
      if (a.cs is DRAROVEL_CSProjectedCoordinateSystem)
        a.rad = (a.cs as DRAROVEL_CSProjectedCoordinateSystem).Units.FromBase( radius );
      else if (a.cs is DRAROVEL_CSGeographicCoordinateSystem)
        a.rad = RtlGlobal.RadToDeg( radius/6378137.0 );
      else
        a.rad = radius;

      // A non-positive rad leaves the output untouched and starts no progress event.
      if (a.rad <= 0)
        return;

      // count observers for the progress
      cnt = 0;
      // This count only sizes the progress bar and stops at 50.
      foreach (DRAROVEL_Shape shp in a.obs.Loop(
                 __Global.GisCommonExtent( a.obs.Extent, lp_dem.Extent )
               ))
      {
        cnt++;
        if (cnt >= 50)
          break;
      }

      // Outer progress event over observers; each observer opens a nested event for its rays.
      busy_event.StartEvent( __Global._rsrc(__Global.GIS_RS_BUSY_VIEWSHED), cnt, null );
      try
      {
        // idx reaches 50 on the 51st observer and the break comes on the next, so at most 51
        // observers inside the common extent are traced.
        idx = -1;
        foreach (DRAROVEL_Shape shp in a.obs.Loop(
                   __Global.GisCommonExtent( a.obs.Extent, lp_dem.Extent )
                 ))
        {
          idx++;
          if (idx > 50)
            break;

          // Takes the shape's first point with Z and M, reprojected from the observer CS into the
          // viewshed CS.
          a.p0 = a.cs.ToCS3D( a.vws.CS, shp.GetPoint3D(0, 0) );
          if (a.vws.CS is DRAROVEL_CSGeographicCoordinateSystem)
          {
            computeRadiusX(ref a);
            ext = __Global.GisExtent(
                    a.p0.X - a.radx, a.p0.Y - a.rad,
                    a.p0.X + a.radx, a.p0.Y + a.rad
                  );
          }
          else
          {
            ext = __Global.GisExtent(
                    a.p0.X - a.rad, a.p0.Y - a.rad,
                    a.p0.X + a.rad, a.p0.Y + a.rad
                  );
          }
          // Clipping to the viewshed extent gives observers near an edge a smaller window, and
          // wdth and hght follow that clipped size.
          ext = __Global.GisCommonExtent( ext, a.vws.Extent );
          a.wdth = ext.XMax - ext.XMin;
          a.hght = ext.YMax - ext.YMin;

          // All locks cover the same clipped window in the viewshed CS; the terrain lock is
          // read-only, while the viewshed and above-ground-level locks are writable.
          a.pl_dem = lp_dem.LockPixels( ext, a.vws.CS, false );
          a.pl_vshd = a.vws.LockPixels( ext, a.vws.CS, true );
          if (a.bagl)
            pl_agl = a.agl.LockPixels( ext, a.vws.CS, true );
          // A fresh scratch object per observer keeps one observer's marks separate from the
          // counts already in the viewshed grid.
          a.bgl = new Internal.ViewshedObserverCells( a.pl_vshd, a.bagl );

          // One progress step per ray: the left and right columns give Height+1 rays each, and the
          // top and bottom rows give Width-1 each, 2*(Width+Height) in total.
          steps = 2*(a.pl_vshd.Bounds.Width + a.pl_vshd.Bounds.Height);
          busy_event.StartEvent(
            __Global._rsrc(__Global.GIS_RS_BUSY_VIEWSHED_TRACERAY), steps, null
          );
          try
          {
            // Z uses the point's Z, M its M, ZM both, OnDem and OnDemPlusM the terrain cell under
            // the observer, and Zero only the offsets; every case adds observerOffset.
            switch (observer_elevation)
            {
              case DRAROVEL_ViewshedObserverElevation.Z:
                a.p0.Z = a.p0.Z + observerOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.M:
                a.p0.Z = a.p0.M + observerOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.ZM:
                a.p0.Z = a.p0.Z + a.p0.M + observerOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.OnDem:
                a.p = a.pl_dem.MapToRaster( __Global.GisPoint(a.p0.X, a.p0.Y), a.vws.CS );
                a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
                a.p0.Z = a.z + observerOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.OnDemPlusM:
                a.p = a.pl_dem.MapToRaster( __Global.GisPoint(a.p0.X, a.p0.Y), a.vws.CS );
                a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
                a.p0.Z = a.z + a.p0.M + observerOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.Zero:
                a.p0.Z = observerOffset(ref a, shp);
                break;
            }

            // Marks the observer's own cell before any ray is traced.
            a.pr = __Global.GisPoint( a.p0.X, a.p0.Y );
            a.p = a.pl_vshd.MapToRaster( a.pr, a.vws.CS );
            a.bgl.h5pp( a.p.X, a.p.Y );

            // rays to the left and right edge
            x = a.pl_vshd.Bounds.Left;
            // The left and right column loops cover every row, corners included.
            for (y = a.pl_vshd.Bounds.Top; y <= a.pl_vshd.Bounds.Bottom; y++)
              traceRay(ref a, x, y);
            x = a.pl_vshd.Bounds.Right;
            for (y = a.pl_vshd.Bounds.Top; y <= a.pl_vshd.Bounds.Bottom; y++)
              traceRay(ref a, x, y);

            // rays to the top and bottom edge
            y = a.pl_vshd.Bounds.Top;
            // The top and bottom rows skip the first and last column because the column loops
            // already traced those corners.
            for (x = a.pl_vshd.Bounds.Left + 1; x <= a.pl_vshd.Bounds.Right - 1; x++)
              traceRay(ref a, x, y);
            y = a.pl_vshd.Bounds.Bottom;
            for (x = a.pl_vshd.Bounds.Left + 1; x <= a.pl_vshd.Bounds.Right - 1; x++)
              traceRay(ref a, x, y);

            // merge the result of the observer
            for (y = a.pl_vshd.Bounds.Top; y <= a.pl_vshd.Bounds.Bottom; y++)
            {
              for (x = a.pl_vshd.Bounds.Left; x <= a.pl_vshd.Bounds.Right; x++)
              {
                // A cell seen by this observer: -99999 means no observer has written it yet, so
                // counting starts at 0. NumberOfObservers adds one, so a cell seen by three
                // observers ends at 3, while other outputs write 1. Its above-ground-level value
                // becomes 0.
                if (a.bgl.U5pV( x, y ))
                {
                  val = a.pl_vshd.Grid[y][x];
                  if (val == -99999f)
                    val = 0;
                  if (viewshed_output == DRAROVEL_ViewshedOutput.NumberOfObservers)
                    val = (float)(val + 1.0);
                  else
                    val = 1;
                  a.pl_vshd.Grid[y][x] = val;
                  a.vmax = RtlGlobal.Max( a.vmax, val );
                  if (a.bagl)
                    pl_agl.Grid[y][x] = 0;
                }
                else if (a.bagl)
                {
                  // For a cell hidden from this observer, the above-ground-level value is written
                  // only while the viewshed cell still holds -99999, meaning no observer has seen
                  // it.
                  val = a.pl_vshd.Grid[y][x];
                  if (val != -99999f)
                    continue;

                  val = pl_agl.Grid[y][x];
                  // X5pq gives the gap for the cell. A zero gap on an unwritten cell is skipped;
                  // an existing value is replaced only by a smaller gap, so the layer keeps the
                  // smallest gap over all observers.
                  hgt = a.bgl.X5pq( x, y );
                  if (val == -99999f)
                  {
                    if (hgt == 0)
                      continue;
                    pl_agl.Grid[y][x] = hgt;
                    a.emax = RtlGlobal.Max( a.emax, hgt );
                  }
                  else if (hgt < val)
                    pl_agl.Grid[y][x] = hgt;
                }
              }
            }
          }
          finally
          {
            // Runs even when tracing throws: it releases all three locks, frees the scratch object
            // and closes the per-observer progress event.
            lp_dem.UnlockPixels( ref a.pl_dem );
            a.vws.UnlockPixels( ref a.pl_vshd );
            if (a.bagl)
              a.agl.UnlockPixels( ref pl_agl );
            obj = a.bgl;
            RtlGlobal.FreeObject( ref obj );
            a.bgl = (Internal.ViewshedObserverCells)obj;
            busy_event.EndEvent();
          }
        }

        // A whole-layer pass after all observers turns cells still at the viewshed's no-data value
        // into 0.
        if (fill_with_zeros)
        {
          a.pl_vshd = a.vws.LockPixels( a.vws.Extent, a.vws.CS, true );
          try
          {
            for (y = a.pl_vshd.Bounds.Top; y <= a.pl_vshd.Bounds.Bottom; y++)
            {
              for (x = a.pl_vshd.Bounds.Left; x <= a.pl_vshd.Bounds.Right; x++)
              {
                if (a.pl_vshd.Grid[y][x] == a.vws.NoDataValue)
                  a.pl_vshd.Grid[y][x] = 0;
              }
            }
          }
          finally
          {
            a.vws.UnlockPixels( ref a.pl_vshd );
          }
        }

        // The display range runs from 0 to the largest count written.
        a.vws.MinHeight = 0;
        a.vws.MaxHeight = a.vmax;

        if (a.bagl)
        {
          // emax is recomputed over the whole layer. Zeros, the values of cells that some observer
          // saw, are written as no-data unless filling with zeros, but they still enter emax.
          a.emax = 0;
          pl_agl = a.agl.LockPixels( a.agl.Extent, a.agl.CS, true );
          try
          {
            for (y = pl_agl.Bounds.Top; y <= pl_agl.Bounds.Bottom; y++)
            {
              for (x = pl_agl.Bounds.Left; x <= pl_agl.Bounds.Right; x++)
              {
                val = pl_agl.Grid[y][x];
                if (!fill_with_zeros && (val == 0))
                  pl_agl.Grid[y][x] = a.agl.NoDataValue;
                a.emax = RtlGlobal.Max( a.emax, val );
              }
            }
          }
          finally
          {
            a.agl.UnlockPixels( ref pl_agl );
          }
          a.agl.MinHeight = 0;
          a.agl.MaxHeight = a.emax;
        }
      }
      finally
      {
        // Closes the outer progress event on every exit, including exceptions.
        busy_event.EndEvent();
      }
    }

    #endregion Viewshed
  
    // compute viewshed using OpenCL
    #region ViewshedOCL
    // parameters of the local procedures
    internal struct TViewshedOclParams
    {
      /// <summary>
      /// Reduced state for the OpenCL paths: only observer placement and radius, since all ray
      /// state lives inside the kernel.
      /// </summary>
      internal string obs_fld;
      // the observer layer
      internal DRAROVEL_LayerVector obs;
      // true if the observer offset field is specified
      internal bool bfld;
      // observer offest
      internal float obs_off;
      // observer coordinate system
      internal DRAROVEL_CSCoordinateSystem cs;
      // the coordinates of the observer
      internal DRAROVEL_Point3D p0;
      // observer's radius
      internal double rad;
      // observer's radius as x-coordinate
      internal double radx;

      internal DRAROVEL_Viewshed owner;
    }
    /// <summary>
    /// Same rule as the CPU variant: true for an empty name or a Number or Float field; false for
    /// another type or an unknown name.
    /// </summary>
    internal static bool checkOffsetField(
      ref TViewshedOclParams a
    ) {
      int i;
      var result = true;

      if (RtlGlobal.IsStringEmpty( a.obs_fld ))
        return result;

      var fieldInfo = default(DRAROVEL_FieldInfo) ;
      for (i = 0; i < a.obs.Fields.Count; i++)
      {
        fieldInfo = a.obs.Fields[i];
        if (fieldInfo.Name == a.obs_fld)
        {
          if ((fieldInfo.FieldType != DRAROVEL_FieldType.Number) &&
              (fieldInfo.FieldType != DRAROVEL_FieldType.Float ))
            break;

          return result;
        }
      }

      result = false;

      return result;
    }

    /// <summary>
    /// The field value is read for every shape, but it is added to obs_off only when bfld is set.
    /// </summary>
    internal static float observerOffset(
      ref TViewshedOclParams a,
      DRAROVEL_Shape obs
    ) {
      float result;
      var obsOffset = (float)RtlGlobal.VarToSingle( obs.GetField( a.obs_fld ) ) ;
      if (a.bfld)
        result = a.obs_off + obsOffset;
      else
        result = a.obs_off;

      return result;
    }

    /// <summary>
    /// Same east-west widening as the CPU variant; here p0 is the terrain centre set by the caller.
    /// </summary>
    internal static void computeRadiusX(
      ref TViewshedOclParams a
    ) {
      double xmr =
        a.cs.Distance( 
          __Global.GisPoint(a.p0.X, a.p0.Y),
          __Global.GisPoint(a.p0.X + a.rad, a.p0.Y)
        );
      a.radx = a.rad*a.owner.radius/xmr;
    }

    // compute number of observers using OpenCL, one observer per run
    private void ViewshedOcl(
    )
    {
      var a = default(TViewshedOclParams);
      DRAROVEL_LayerPixel lp_dem, lp_out;
      DRAROVEL_LayerPixelLock pl_dem, pl_out;
      DRAROVEL_Extent ext;
      float off_dem, val, vmax;
      float[] inbuf = null;
      byte[] outbuf = null;
      double[] pts = null;
      int x, y, idx, curv, adem;
      int xsiz, ysiz, in_size, out_size, pts_size;
      double ext_w, ext_h, dem_width, xtoy, rad_px;

      // Gathers the inputs; this path writes no above-ground-level layer.
      a.owner = this;
      lp_dem = dem;
      a.obs = observers;
      lp_out = viewshed;
      off_dem = offset1;
      a.obs_fld = offset_field;
      a.obs_off = offset2;

      if (lp_dem == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "TerrainLayer", 1
        );
      if (a.obs == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversLayer", 1
        );
      if (lp_out == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 1
        );
      if (__Global.GisIsEmptyExtent(
            __Global.GisCommonExtent( lp_dem.Extent, lp_out.Extent )
          ))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 2
        );
      if (!checkOffsetField(ref a))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversOffsetField", 1
        );

      lp_dem.Open();
      a.obs.Open();
      lp_out.Open();

      vmax = 0;
      a.bfld = !RtlGlobal.IsStringEmpty( a.obs_fld );
      // curv is an inverted flag: the kernel subtracts the curvature drop when curv is 0, which
      // happens only for a nonzero EPSG code with CurvedEarth on.
      if ((lp_out.CS.EPSG != 0) && curved_earth)
        curv = 0;
      else
        curv = 1;

      if (a.obs.Viewer != null)
        a.cs = a.obs.Viewer.Ref.CS;
      else
        a.cs = a.obs.CS;

      // rad is derived from radius exactly as in ViewshedHosts.
      if (a.cs is DRAROVEL_CSProjectedCoordinateSystem)
        a.rad = (a.cs as DRAROVEL_CSProjectedCoordinateSystem).Units.FromBase( radius );
      else if (a.cs is DRAROVEL_CSGeographicCoordinateSystem)
        a.rad = RtlGlobal.RadToDeg( radius/6378137.0 );
      else
        a.rad = radius;

      if (a.rad <= 0)
        return;

      // observer elevation taken from the terrain by the kernel
      if ((observer_elevation == DRAROVEL_ViewshedObserverElevation.OnDem) ||
          (observer_elevation == DRAROVEL_ViewshedObserverElevation.OnDemPlusM))
        adem = 0;
      else
        adem = 1;

      // dem_width is the terrain's full east-west span measured along its middle row of latitude,
      // by CS Distance when an EPSG code is known and by planar point distance otherwise; with
      // BitWidth it gives cells per distance unit.
      ext = lp_dem.Extent;
      if (lp_dem.CS.EPSG != 0)
        dem_width = lp_dem.CS.Distance(
                      __Global.GisPoint( ext.XMin, (ext.YMin + ext.YMax)/2 ),
                      __Global.GisPoint( ext.XMax, (ext.YMin + ext.YMax)/2 )
                    );
      else
        dem_width = __Global.GisPoint2Point(
                      __Global.GisPoint( ext.XMin, (ext.YMin + ext.YMax)/2 ),
                      __Global.GisPoint( ext.XMax, (ext.YMin + ext.YMax)/2 )
                    );

      // p0 is set to the terrain centre only so that computeRadiusX measures the east-west scale
      // there; real observers are placed in the loop below.
      a.p0 = __Global.GisPoint3D(
               (ext.XMin + ext.XMax)/2, (ext.YMin + ext.YMax)/2, 0
             );
      if (lp_out.CS is DRAROVEL_CSGeographicCoordinateSystem)
        computeRadiusX(ref a);
      else
        a.radx = a.rad;

      // xtoy is rad/radx, 1 for non-geographic output. The kernel multiplies x differences by it,
      // so an output whose radx is twice rad scales x distances by 0.5.
      xtoy = a.rad/a.radx;
      // rad_px is the radius in terrain cells: radius 20000, BitWidth 1000 and dem_width 100000
      // with xtoy 1 give 200 cells. The kernel compares this with k times its per-step cell
      // distance.
      rad_px = xtoy*radius*lp_dem.BitWidth/dem_width;
      // Map size of the terrain, used to turn observer map coordinates into fractional cell
      // coordinates.
      ext_w = ext.XMax - ext.XMin;
      ext_h = ext.YMax - ext.YMin;

      // Compiles the kernel here when the constructor skipped it.
      if (ocl_viewshed == null)
      {
        ocl_viewshed = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram();
        if (!ocl_viewshed.LoadFromString( OCL_VIEWSHED_SOURCE, "viewshed" ))
          throw new EGIS_Exception(
            __Global._rsrc(__Global.GIS_RS_ERR_OPENCL_LOAD), "",
            ocl_viewshed.ErrorCode
          );
        ocl_viewshed.WorkDimension = 2;
      }

      // Reuses terrain already bound to argument 0, by terrainLayerSet or an earlier run, and
      // takes its size from ocl_width and ocl_height; otherwise it copies the terrain over its
      // extent into a row-major buffer, as terrainLayerSet does.
      if (!ocl_viewshed.CheckArgument(0))
      {
        pl_dem = lp_dem.LockPixels( ext, lp_out.CS, false );
        try
        {
          xsiz = pl_dem.Bounds.Width + 1;
          ysiz = pl_dem.Bounds.Height + 1;
          in_size = xsiz*ysiz*4;
          // One byte per cell for the kernel's char output buffer.
          out_size = xsiz*ysiz*1;
          System.Array.Resize( ref inbuf, xsiz*ysiz );
          idx = 0;
          for (y = pl_dem.Bounds.Top; y <= pl_dem.Bounds.Bottom; y++)
          {
            for (x = pl_dem.Bounds.Left; x <= pl_dem.Bounds.Right; x++)
            {
              inbuf[idx] = pl_dem.Grid[y][x];
              idx++;
            }
          }
        }
        finally
        {
          lp_dem.UnlockPixels( ref pl_dem );
        }
        ocl_viewshed.SetArgument( 0, DRAROVEL_OpenCLMemoryFlag.ReadOnly, in_size, (object)inbuf );
        ocl_viewshed.SetArgument( 3, 4, (object)lp_dem.NoDataValue );
        ocl_viewshed.SetArgument( 5, 4, (object)xsiz );
        ocl_viewshed.SetArgument( 6, 4, (object)ysiz );
        ocl_width = xsiz;
        ocl_height = ysiz;
      }
      else
      {
        xsiz = ocl_width;
        ysiz = ocl_height;
        out_size = xsiz*ysiz*1;
      }

      // The output is locked over the terrain extent and reset to no-data there, because each
      // observer's run only adds to the counts.
      pl_out = lp_out.LockPixels( ext, lp_out.CS, true );
      try
      {
        for (y = pl_out.Bounds.Top; y <= pl_out.Bounds.Bottom; y++)
          for (x = pl_out.Bounds.Left; x <= pl_out.Bounds.Right; x++)
            pl_out.Grid[y][x] = lp_out.NoDataValue;

        // The global size is the number of distinct border cells, 2*xsiz+2*ysiz-4 with corners
        // counted once, times one observer. The kernel maps index i to the top row, then the right
        // column from row 1, then the bottom row right to left, then the left column upward; for
        // xsiz 4 and ysiz 3 the ten indices hit (0,0) to (3,0), (3,1), (3,2) to (0,2), then (0,1).
        ocl_viewshed[0] = (uint)(2*xsiz + 2*ysiz - 4);
        ocl_viewshed[1] = 1u;
        // Remaining scalar arguments, each with its byte size: 4 curvature flag, 7 xtoy, 8 radius
        // in cells, 9 refractivity (the kernel forms 1 - ref itself), 10 terrain offset, 11 adem.
        ocl_viewshed.SetArgument( 4, 4, (object)curv );
        ocl_viewshed.SetArgument( 7, 8, (object)xtoy );
        ocl_viewshed.SetArgument( 8, 8, (object)rad_px );
        ocl_viewshed.SetArgument( 9, 8, (object)refractivity );
        ocl_viewshed.SetArgument( 10, 8, (object)off_dem );
        ocl_viewshed.SetArgument( 11, 4, (object)adem );

        // outbuf holds one byte per cell; pts holds one observer's x, y and z as three doubles, 24
        // bytes.
        System.Array.Resize( ref outbuf, xsiz*ysiz );
        System.Array.Resize( ref pts, 3 );
        pts_size = 24;

        // One kernel run per observer inside the terrain extent; every observer is processed, with
        // no cap.
        foreach (DRAROVEL_Shape shp in a.obs.Loop( ext ))
        {
          a.p0 = a.cs.ToCS3D( lp_out.CS, shp.GetPoint3D(0, 0) );
          // Same height rules as the CPU path, except that OnDem and OnDemPlusM leave out the
          // terrain sample: adem 0 makes the kernel add the terrain under the observer itself.
          switch (observer_elevation)
          {
            case DRAROVEL_ViewshedObserverElevation.Z:
              a.p0.Z = a.p0.Z + observerOffset(ref a, shp);
              break;
            case DRAROVEL_ViewshedObserverElevation.M:
              a.p0.Z = a.p0.M + observerOffset(ref a, shp);
              break;
            case DRAROVEL_ViewshedObserverElevation.ZM:
              a.p0.Z = a.p0.Z + a.p0.M + observerOffset(ref a, shp);
              break;
            case DRAROVEL_ViewshedObserverElevation.OnDem:
              a.p0.Z = observerOffset(ref a, shp);
              break;
            case DRAROVEL_ViewshedObserverElevation.OnDemPlusM:
              a.p0.Z = a.p0.M + observerOffset(ref a, shp);
              break;
            case DRAROVEL_ViewshedObserverElevation.Zero:
              a.p0.Z = observerOffset(ref a, shp);
              break;
          }

          // Observer position in fractional cells with row 0 at the top, hence YMax - Y; the
          // centre of a 1000 by 800 grid maps to (500, 400).
          pts[0] = xsiz*(a.p0.X - ext.XMin)/ext_w;
          pts[1] = ysiz*(ext.YMax - a.p0.Y)/ext_h;
          pts[2] = a.p0.Z;

          // The output buffer is bound again with no host data before each observer's run,
          // together with that observer's point.
          ocl_viewshed.SetArgument( 1, DRAROVEL_OpenCLMemoryFlag.WriteOnly, out_size, (object)null );
          ocl_viewshed.SetArgument( 2, DRAROVEL_OpenCLMemoryFlag.ReadOnly, pts_size, (object)pts );
          // A failed run throws with the engine's error code; the finally below still releases the
          // output lock.
          if (!ocl_viewshed.Execute())
            throw new EGIS_Exception(
              __Global._rsrc(__Global.GIS_RS_ERR_OPENCL_EXECUTION), "",
              ocl_viewshed.ErrorCode
            );
          // Reads back one byte per cell in row-major order.
          ocl_viewshed.ReadBuffer( 1, out_size, outbuf );

          // The byte buffer is walked in the same row-major order as the locked output, so the
          // output lock must span xsiz by ysiz cells for idx to line up.
          idx = -1;
          for (y = pl_out.Bounds.Top; y <= pl_out.Bounds.Bottom; y++)
          {
            for (x = pl_out.Bounds.Left; x <= pl_out.Bounds.Right; x++)
            {
              idx++;
              // Any nonzero byte means this observer sees the cell. No-data counts as 0, so a cell
              // seen by three observers ends at 3, and vmax tracks the largest count.
              if (outbuf[idx] > 0)
              {
                val = pl_out.Grid[y][x];
                if (val == lp_out.NoDataValue)
                  val = 0;
                val = (float)(val + 1.0);
                pl_out.Grid[y][x] = val;
                vmax = RtlGlobal.Max( vmax, val );
              }
            }
          }
        }
      }
      finally
      {
        lp_out.UnlockPixels( ref pl_out );
      }

      // Cells that no observer saw still hold no-data; with FillWithZeros, the whole layer's
      // no-data cells become 0.
      if (fill_with_zeros)
      {
        pl_out = lp_out.LockPixels( lp_out.Extent, lp_out.CS, true );
        try
        {
          for (y = pl_out.Bounds.Top; y <= pl_out.Bounds.Bottom; y++)
          {
            for (x = pl_out.Bounds.Left; x <= pl_out.Bounds.Right; x++)
            {
              if (pl_out.Grid[y][x] == lp_out.NoDataValue)
                pl_out.Grid[y][x] = 0;
            }
          }
        }
        finally
        {
          lp_out.UnlockPixels( ref pl_out );
        }
      }

      // The display range runs from 0 to the largest observer count.
      lp_out.MinHeight = 0;
      lp_out.MaxHeight = vmax;
    }
    #endregion ViewshedOCL

    // compute viewshed using alternative OpenCL algorithm
    #region ViewshedOCLAlt

    // parameters of the local procedures
    internal struct TViewshedOcl2Params
    {
      /// <summary>
      /// Same reduced state as the per-observer OpenCL path.
      /// </summary>
      internal string obs_fld;
      // the observer layer
      internal DRAROVEL_LayerVector obs;
      // true if the observer offset field is specified
      internal bool bfld;
      // observer offest
      internal float obs_off;
      // observer coordinate system
      internal DRAROVEL_CSCoordinateSystem cs;
      // the coordinates of the observer
      internal DRAROVEL_Point3D p0;
      // observer's radius
      internal double rad;
      // observer's radius as x-coordinate
      internal double radx;

      internal DRAROVEL_Viewshed owner;
    }
    /// <summary>
    /// Accepts an empty name or a Number or Float field; rejects another type or an unknown name.
    /// </summary>
    internal static bool checkOffsetField(
      ref TViewshedOcl2Params a
    ) {
      int i;
      bool result = true;

      if (RtlGlobal.IsStringEmpty( a.obs_fld ))
        return result;

      var fieldInfo = default(DRAROVEL_FieldInfo) ;
      for (i=0; i<a.obs.Fields.Count ; i++ )
      {
        fieldInfo = a.obs.Fields[i] ;
        if (fieldInfo.Name == a.obs_fld)
        {
          if ((fieldInfo.FieldType != DRAROVEL_FieldType.Number) &&
              (fieldInfo.FieldType != DRAROVEL_FieldType.Float )
            )
            break;

          return result;
        }
      }

      result = false;

      return result;
    }
    /// <summary>
    /// Adds the field value to obs_off only when bfld is set, although the value is read for every
    /// shape.
    /// </summary>
    internal static float observerOffset(
      ref TViewshedOcl2Params a,
      DRAROVEL_Shape obs
    ) {
      float obsOffset = (float)( RtlGlobal.VarToSingle( obs.GetField( a.obs_fld ) ) ) ;
      float result;

      if (a.bfld)
        result = a.obs_off + obsOffset;
      else
        result = a.obs_off;

      return result;
    }
    /// <summary>
    /// Widens the east-west half-width for geographic output, measured at p0.
    /// </summary>
    internal static void computeRadiusX(
      ref TViewshedOcl2Params a
    ) {
      double xmr =
        a.cs.Distance( 
          __Global.GisPoint(a.p0.X, a.p0.Y),
          __Global.GisPoint(a.p0.X + a.rad, a.p0.Y)
        ) ;
      a.radx = a.rad*a.owner.radius/xmr;
    }

    // compute visibility using OpenCL, all observers in one run
    private void ViewshedOcl2(
    )
    {
      // Same setup as ViewshedOcl up to the terrain upload; it then differs in sending all
      // observers in one kernel run.
      var a = default(TViewshedOcl2Params);
      DRAROVEL_LayerPixel lp_dem, lp_out;
      DRAROVEL_LayerPixelLock pl_dem, pl_out;
      DRAROVEL_Extent ext;
      float off_dem;
      float[] inbuf = null;
      byte[] outbuf = null;
      double[] pts = null;
      int x, y, idx, cnt, curv, adem;
      int xsiz, ysiz, in_size, out_size, pts_size;
      double ext_w, ext_h, dem_width, xtoy, rad_px;

      a.owner = this;
      lp_dem = dem;
      a.obs = observers;
      lp_out = viewshed;
      off_dem = offset1;
      a.obs_fld = offset_field;
      a.obs_off = offset2;

      if (lp_dem == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "TerrainLayer", 1
        );
      if (a.obs == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversLayer", 1
        );
      if (lp_out == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 1
        );
      if (__Global.GisIsEmptyExtent(
            __Global.GisCommonExtent( lp_dem.Extent, lp_out.Extent )
          ))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 2
        );
      if (!checkOffsetField(ref a))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversOffsetField", 1
        );

      lp_dem.Open();
      a.obs.Open();
      lp_out.Open();

      a.bfld = !RtlGlobal.IsStringEmpty( a.obs_fld );
      // curv is 0, meaning the kernel applies curvature, only for a nonzero EPSG code with
      // CurvedEarth on.
      if ((lp_out.CS.EPSG != 0) && curved_earth)
        curv = 0;
      else
        curv = 1;

      if (a.obs.Viewer != null)
        a.cs = a.obs.Viewer.Ref.CS;
      else
        a.cs = a.obs.CS;

      if (a.cs is DRAROVEL_CSProjectedCoordinateSystem)
        a.rad = (a.cs as DRAROVEL_CSProjectedCoordinateSystem).Units.FromBase( radius );
      else if (a.cs is DRAROVEL_CSGeographicCoordinateSystem)
        a.rad = RtlGlobal.RadToDeg( radius/6378137.0 );
      else
        a.rad = radius;

      if (a.rad <= 0)
        return;

      // observer elevation taken from the terrain by the kernel
      if ((observer_elevation == DRAROVEL_ViewshedObserverElevation.OnDem) ||
          (observer_elevation == DRAROVEL_ViewshedObserverElevation.OnDemPlusM))
        adem = 0;
      else
        adem = 1;

      ext = lp_dem.Extent;
      if (lp_dem.CS.EPSG != 0)
        dem_width = lp_dem.CS.Distance(
                      __Global.GisPoint( ext.XMin, (ext.YMin + ext.YMax)/2 ),
                      __Global.GisPoint( ext.XMax, (ext.YMin + ext.YMax)/2 )
                    );
      else
        dem_width = __Global.GisPoint2Point(
                      __Global.GisPoint( ext.XMin, (ext.YMin + ext.YMax)/2 ),
                      __Global.GisPoint( ext.XMax, (ext.YMin + ext.YMax)/2 )
                    );

      a.p0 = __Global.GisPoint3D(
               (ext.XMin + ext.XMax)/2, (ext.YMin + ext.YMax)/2, 0
             );
      if (lp_out.CS is DRAROVEL_CSGeographicCoordinateSystem)
        computeRadiusX(ref a);
      else
        a.radx = a.rad;

      // xtoy and rad_px are derived exactly as in ViewshedOcl.
      xtoy = a.rad/a.radx;
      rad_px = xtoy*radius*lp_dem.BitWidth/dem_width;
      ext_w = ext.XMax - ext.XMin;
      ext_h = ext.YMax - ext.YMin;

      if (ocl_viewshed == null)
      {
        ocl_viewshed = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram();
        if (!ocl_viewshed.LoadFromString( OCL_VIEWSHED_SOURCE, "viewshed" ))
          throw new EGIS_Exception(
            __Global._rsrc(__Global.GIS_RS_ERR_OPENCL_LOAD), "",
            ocl_viewshed.ErrorCode
          );
        ocl_viewshed.WorkDimension = 2;
      }

      // Reuses an existing terrain binding, otherwise uploads the terrain extent as in
      // ViewshedOcl.
      if (!ocl_viewshed.CheckArgument(0))
      {
        pl_dem = lp_dem.LockPixels( ext, lp_out.CS, false );
        try
        {
          xsiz = pl_dem.Bounds.Width + 1;
          ysiz = pl_dem.Bounds.Height + 1;
          in_size = xsiz*ysiz*4;
          out_size = xsiz*ysiz*1;
          System.Array.Resize( ref inbuf, xsiz*ysiz );
          idx = 0;
          for (y = pl_dem.Bounds.Top; y <= pl_dem.Bounds.Bottom; y++)
          {
            for (x = pl_dem.Bounds.Left; x <= pl_dem.Bounds.Right; x++)
            {
              inbuf[idx] = pl_dem.Grid[y][x];
              idx++;
            }
          }
        }
        finally
        {
          lp_dem.UnlockPixels( ref pl_dem );
        }
        ocl_viewshed.SetArgument( 0, DRAROVEL_OpenCLMemoryFlag.ReadOnly, in_size, (object)inbuf );
        ocl_viewshed.SetArgument( 3, 4, (object)lp_dem.NoDataValue );
        ocl_viewshed.SetArgument( 5, 4, (object)xsiz );
        ocl_viewshed.SetArgument( 6, 4, (object)ysiz );
        ocl_width = xsiz;
        ocl_height = ysiz;
      }
      else
      {
        xsiz = ocl_width;
        ysiz = ocl_height;
        out_size = xsiz*ysiz*1;
      }

      // collect all observers
      cnt = 0;
      // The first pass counts observers to size the points buffer and the second fills it, so both
      // passes must visit the same shapes in the same order for idx to stay below cnt.
      foreach (DRAROVEL_Shape shp in a.obs.Loop( ext ))
        cnt++;

      System.Array.Resize( ref pts, 3*cnt );
      // Three doubles of 8 bytes per observer: 10 observers need 240 bytes.
      pts_size = 3*cnt*8;

      idx = 0;
      foreach (DRAROVEL_Shape shp in a.obs.Loop( ext ))
      {
        a.p0 = a.cs.ToCS3D( lp_out.CS, shp.GetPoint3D(0, 0) );
        switch (observer_elevation)
        {
          case DRAROVEL_ViewshedObserverElevation.Z:
            a.p0.Z = a.p0.Z + observerOffset(ref a, shp);
            break;
          case DRAROVEL_ViewshedObserverElevation.M:
            a.p0.Z = a.p0.M + observerOffset(ref a, shp);
            break;
          case DRAROVEL_ViewshedObserverElevation.ZM:
            a.p0.Z = a.p0.Z + a.p0.M + observerOffset(ref a, shp);
            break;
          case DRAROVEL_ViewshedObserverElevation.OnDem:
            a.p0.Z = observerOffset(ref a, shp);
            break;
          case DRAROVEL_ViewshedObserverElevation.OnDemPlusM:
            a.p0.Z = a.p0.M + observerOffset(ref a, shp);
            break;
          case DRAROVEL_ViewshedObserverElevation.Zero:
            a.p0.Z = observerOffset(ref a, shp);
            break;
        }

        // Each observer takes three consecutive doubles, x and y in fractional cells with row 0 at
        // the top, then z; the kernel reads them as points[3*p] onwards.
        pts[3*idx]   = xsiz*(a.p0.X - ext.XMin)/ext_w;
        pts[3*idx+1] = ysiz*(ext.YMax - a.p0.Y)/ext_h;
        pts[3*idx+2] = a.p0.Z;
        idx++;
      }

      // The global size is border cells times cnt observers, so each kernel instance traces one
      // ray of one observer. All instances write one shared output buffer, so a cell is set when
      // any observer sees it.
      ocl_viewshed[0] = (uint)(2*xsiz + 2*ysiz - 4);
      ocl_viewshed[1] = (uint)cnt;
      ocl_viewshed.SetArgument( 1, DRAROVEL_OpenCLMemoryFlag.WriteOnly, out_size, (object)null );
      ocl_viewshed.SetArgument( 2, DRAROVEL_OpenCLMemoryFlag.ReadOnly, pts_size, (object)pts );
      ocl_viewshed.SetArgument( 4, 4, (object)curv );
      ocl_viewshed.SetArgument( 7, 8, (object)xtoy );
      ocl_viewshed.SetArgument( 8, 8, (object)rad_px );
      ocl_viewshed.SetArgument( 9, 8, (object)refractivity );
      ocl_viewshed.SetArgument( 10, 8, (object)off_dem );
      ocl_viewshed.SetArgument( 11, 4, (object)adem );

      // The single run covers every observer; a failure throws with the engine's error code.
      if (!ocl_viewshed.Execute())
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_OPENCL_EXECUTION), "",
          ocl_viewshed.ErrorCode
        );

      System.Array.Resize( ref outbuf, xsiz*ysiz );
      ocl_viewshed.ReadBuffer( 1, out_size, outbuf );

      // The output is written only after the run, so a failed run leaves the layer unchanged.
      pl_out = lp_out.LockPixels( ext, lp_out.CS, true );
      try
      {
        idx = -1;
        for (y = pl_out.Bounds.Top; y <= pl_out.Bounds.Bottom; y++)
        {
          for (x = pl_out.Bounds.Left; x <= pl_out.Bounds.Right; x++)
          {
            idx++;
            // Every cell first gets 0 or no-data, then 1 if any observer sees it, so the result is
            // plain visibility and MaxHeight is fixed at 1.
            if (fill_with_zeros)
              pl_out.Grid[y][x] = 0;
            else
              pl_out.Grid[y][x] = lp_out.NoDataValue;

            if (outbuf[idx] > 0)
              pl_out.Grid[y][x] = 1;
          }
        }
      }
      finally
      {
        lp_out.UnlockPixels( ref pl_out );
      }

      lp_out.MinHeight = 0;
      lp_out.MaxHeight = 1;
    }
    #endregion ViewshedOCLAlt


    // compute fresnel zones
    #region Fresnel

    // parameters of the local procedures
    internal struct TFresnelParams
    {
      /// <summary>
      /// State of one CPU Fresnel run, passed by ref to the helpers like TViewshedParams.
      /// </summary>
      internal string trs_fld;
      internal DRAROVEL_LayerVector trs;
      internal bool bfld;
      internal float trs_off;
      internal DRAROVEL_LayerPixel clr;
      internal DRAROVEL_Point3D p0;
      internal double rad;
      internal double radx;

      internal DRAROVEL_Viewshed owner;

      internal DRAROVEL_Point p1;
      internal int tmax;
      internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock pl_dem;
      internal double wdth;
      internal double hght;
      internal double ax;
      internal double bx;
      internal double ay;
      internal double by;
      internal bool abrt;
      internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock pl_clrc;

      internal double dist;
      internal double dd;
      internal DRAROVEL_Point pr;
      internal System.Drawing.Point p;
      /// <summary>
      /// Scratch clearance object created for each transmitter; W5pP writes a value and m5pt reads
      /// it.
      /// </summary>
      internal LorlaRel.RENNORIX.Internal.ViewshedClearance sgl;
      /// <summary>
      /// Clearance-window cell of each step of the current ray, filled only for valid steps.
      /// </summary>
      internal int[] ix;
      internal int[] iy;
      /// <summary>
      /// Terrain height at each step, or -99999 when the step is skipped as out of window or
      /// no-data.
      /// </summary>
      internal double[] vz;
      /// <summary>
      /// az and bz describe the straight line from transmitter height bz to the terrain at step j:
      /// its height at step m is az[j]*m+bz[j].
      /// </summary>
      internal double[] az;
      internal double[] bz;
      /// <summary>
      /// Secant of each line's angle to the horizontal, which turns horizontal distance into
      /// distance along the line.
      /// </summary>
      internal double[] ca;
      internal double di;
      internal double z;
      internal DRAROVEL_LayerPixel dem;
      internal float dem_off;
      internal bool bcs;
      /// <summary>
      /// Clearance percentage per target step; -99999 marks a fully blocked target.
      /// </summary>
      internal float[] clrnc;
      internal double dk;
      /// <summary>
      /// Fresnel-zone radius at the obstacle under test.
      /// </summary>
      internal double fzr;
      /// <summary>
      /// Square root of zone number times wavelength, set once per run in FresnelHosts.
      /// </summary>
      internal double wvl;
      internal double tmp;
    }
    /// <summary>
    /// Accepts an empty name or a Number or Float transmitter field; rejects another type or an
    /// unknown name.
    /// </summary>
    internal static bool checkOffsetField(
      ref TFresnelParams a
    ) {
      int i;
      bool result = true;

      if (RtlGlobal.IsStringEmpty( a.trs_fld ))
        return result;

      var fieldInfo = default(DRAROVEL_FieldInfo) ;
      for (i=0; i<a.trs.Fields.Count ; i++ )
      {
        fieldInfo = a.trs.Fields[i] ;
        if (fieldInfo.Name == a.trs_fld)
        {
          if ((fieldInfo.FieldType != DRAROVEL_FieldType.Number) &&
              (fieldInfo.FieldType != DRAROVEL_FieldType.Float )
            )
            break;

          return result;
        }
      }

      result = false;

      return result;
    }
    /// <summary>
    /// Sums trs_off and, when bfld is set, the shape's field value, which is read for every shape.
    /// </summary>
    internal static float transmitterOffset(
      ref TFresnelParams a,
      DRAROVEL_Shape trs
    ) {
      float trsOffset = (float)( RtlGlobal.VarToSingle( trs.GetField( a.trs_fld ) ) ) ;
      float result;

      if (a.bfld)
        result = a.trs_off + trsOffset;
      else
        result = a.trs_off;

      return result;
    }
    /// <summary>
    /// Measures the east-west scale in the clearance layer's CS, which is also the CS that rad was
    /// derived in.
    /// </summary>
    internal static void computeRadiusX(
      ref TFresnelParams a
    ) {
      double xmr =
        a.clr.CS.Distance( 
          __Global.GisPoint(a.p0.X, a.p0.Y),
          __Global.GisPoint(a.p0.X + a.rad, a.p0.Y)
        ) ;
      a.radx = a.rad*a.owner.radius/xmr;
    }
    // returns false if p0 and p1 are the same to restart
    internal static bool prepareRay(
      ref TFresnelParams a
    ) {
      double dx,dy;
      bool result = false;

      // determine the raster coordinates of 
      // corresponding to transmitter and target cell
      dx = RtlGlobal.Abs(a.p0.X-a.p1.X);
      dy = RtlGlobal.Abs(a.p0.Y-a.p1.Y);

      // Steps are counted as in the viewshed prepareRay: the longer axis in cells, rounded, plus
      // one.
      if (dx>=dy)
      {
        a.tmax = (int)RtlGlobal.RoundS(
                    dx*a.pl_dem.Bounds.Width/a.wdth
                  );
      }
      else
      {
        a.tmax = (int)RtlGlobal.RoundS(
                    dy*a.pl_dem.Bounds.Height/a.hght
                  );
      }
      a.tmax++;

      if (a.tmax<2)
        return result;

      a.ax = (a.p1.X-a.p0.X)/a.tmax;
      a.bx = a.p0.X;
      a.ay = (a.p1.Y-a.p0.Y)/a.tmax;
      a.by = a.p0.Y;

      result = true;

      return result;
    }
    // update fresnel zone
    internal static bool traceRay(
      ref TFresnelParams a,
      int xc,
      int yc
    ) {
      int i,j;
      double tval;
      bool result = false;

      // On cancellation the clearance layer's range is set to 0 through 100 and this ray is not
      // traced.
      a.abrt = a.owner.busy_event.PushEvent();
      if (a.abrt)
      {
        a.clr.MinHeight = 0;
        a.clr.MaxHeight = 100;
        return result;
      }

      // Map point of the target border cell in the clearance layer's CS.
      a.p1 = a.pl_clrc.RasterToMap(
               RtlGlobal.Point(xc,yc),
               a.clr.CS
             );

      // determine euclidian distance !! not along ray !!
      a.dist = a.clr.CS.Distance(
                 __Global.GisPoint(a.p0.X,a.p0.Y),
                 a.p1
               );

      // Targets within about half a cell of the transmitter yield no ray.
      if (!prepareRay(ref a))
        return result;

      // find the point point on a cubic surface
      // is shorter than one raster on X or Y axis
      a.dd = a.dist/a.tmax;

      // Writes 0 to the cell one tenth of a step out, which is the transmitter's own cell.
      a.pr = __Global.GisPoint(
        a.ax*0.1+a.bx,
        a.ay*0.1+a.by
      );
      a.p = a.pl_clrc.MapToRaster( a.pr, a.clr.CS );
      a.sgl.W5pP(a.p.X,a.p.Y,0);

      // initialize
      System.Array.Resize(
        ref a.ix ,
        a.tmax+1
      );
      // Steps are indexed 1 to tmax, so each array needs tmax+1 slots; slot 0 is never filled.
      System.Array.Resize(
        ref a.iy ,
        a.tmax+1
      );
      System.Array.Resize(
        ref a.vz ,
        a.tmax+1
      );
      System.Array.Resize(
        ref a.az ,
        a.tmax+1
      );
      System.Array.Resize(
        ref a.bz ,
        a.tmax+1
      );
      System.Array.Resize(
        ref a.ca ,
        a.tmax+1
      );
      // The first pass records, for every step, the terrain height and the straight line from the
      // transmitter to that terrain point.
      for (i=1;i<=a.tmax;i++)
      {
        a.di = i*a.dd;
        // Past the radius the ray is cut: tmax shrinks to the last step inside the radius, which
        // also bounds the later passes.
        if (a.di>a.owner.radius)
        {
          a.tmax = i-1;
          break;
        }

        a.pr = __Global.GisPoint(
          a.ax*i+a.bx,
          a.ay*i+a.by
        );
        a.p = a.pl_dem.MapToRaster(
                a.pr, a.clr.CS );
        // Steps outside the terrain window are marked -99999 and count neither as targets nor as
        // obstacles.
        if ( a.p.X<a.pl_dem.Bounds.Left || a.p.X>a.pl_dem.Bounds.Right ||
             a.p.Y<a.pl_dem.Bounds.Top  || a.p.Y>a.pl_dem.Bounds.Bottom )
        {
          a.vz[i] = -99999;
          continue;
        }
        a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
        // Terrain no-data marks the sample as no-data, and it is skipped as a target and as an
        // obstacle. Samples outside the windows are marked as no-data in the same way.
        if (a.z == a.dem.NoDataValue)
        {
          a.vz[i] = -99999;
          continue;
        }

        a.z = a.z+a.dem_off;
        // The curvature drop here uses a fixed radius of 8.504e6 and no refractivity factor.
        if (a.bcs && a.owner.curved_earth)
        {
          a.z = a.z-
                (8.504e6/
                  RtlGlobal.Cos(a.di/8.504e6) -
                  8.504e6
                );
        }

        // The step must also fall inside the clearance window, because its result is written at
        // these cell indices.
        a.p = a.pl_clrc.MapToRaster(
                a.pr, a.clr.CS
              );
        if ( a.p.X<a.pl_clrc.Bounds.Left || a.p.X>a.pl_clrc.Bounds.Right ||
             a.p.Y<a.pl_clrc.Bounds.Top  || a.p.Y>a.pl_clrc.Bounds.Bottom )
        {
          a.vz[i] = -99999;
          continue;
        }

        a.ix[i] = a.p.X;
        a.iy[i] = a.p.Y;
        a.vz[i] = a.z;
        // az is the rise per step from transmitter height to this sample. With a transmitter at
        // 100 and terrain 60 at step 10, az is -4 and the line stands at 80 at step 5.
        a.az[i] = (a.z-a.p0.Z)/i;
        a.bz[i] = a.p0.Z;
        // 1/cos(atan2(dz, di)) is the secant of the line's slope; a level line gives 1, and a rise
        // equal to the distance gives about 1.414.
        a.ca[i] = 1/RtlGlobal.Cos(
                                RtlGlobal.ArcTan2(a.p0.Z-a.z,a.di)
                              );
      }

      // initialize
      System.Array.Resize(
        ref a.clrnc ,
        a.tmax+1
      );
      // Step 1 starts fully clear at 100, and later steps start at 3.4e38 so that the first
      // obstacle always lowers them.
      a.clrnc[1] = 100;
      for (i=2; i<=a.tmax ; i++ )
        a.clrnc[i] = 3.4e+38f;

      // The second pass tests each valid sample i as an obstacle for every later target j.
      for (i=1; i<=a.tmax ; i++ )
      {
        if (a.vz[i]==-99999)
          continue;

        a.di = i*a.dd;
        if (a.di>a.owner.radius)
          break;

        // Starting at i and skipping j == i means only targets beyond the obstacle are affected.
        for (j=i;j<=a.tmax;j++)
        {
          if (j==i) continue;

          if (a.clrnc[j]==-99999)
            continue;

          // Height of the line toward target j at the obstacle's step i.
          a.z = a.az[j]*i+a.bz[j];

          a.dk = j*a.dd;
          // tval is the slant distance to the obstacle, and dk becomes the slant distance to the
          // target.
          tval = a.di*a.ca[j];
          a.dk = a.dk*a.ca[j];

          // fzr = sqrt(zone*wavelength*d1*(d-d1)/d) is the zone radius at the obstacle. At 1e8 Hz
          // and zone 1, wvl is about 1.731; with an obstacle at 5000 of 10000 the root is
          // sqrt(2500) = 50, giving about 86.6.
          a.fzr = a.wvl*RtlGlobal.Sqrt(
                    tval*(a.dk-tval)/
                    a.dk
                  );

          // An obstacle rising above the top of the zone blocks the target completely.
          if (a.z+a.fzr<a.vz[i])
          {
            a.clrnc[j]=-99999;
          }
          else
          {
            // A zero radius, such as at the target's own distance, counts as fully clear.
            if(a.fzr==0)
            {
              a.tmp = 100;
            }
            else
            {
              // tmp is the share of the zone diameter below the obstacle's top, in percent, and
              // clearance is 100 minus that. An obstacle exactly on the line gives 50; one at or
              // below the zone's bottom gives tmp at most 0, which means 100.
              a.tmp = 100*(a.vz[i]-a.z+a.fzr)/
                    (2*a.fzr);
              if(a.tmp>0)
                a.tmp = 100-a.tmp;
              else
                a.tmp = 100;
            }

            // Each target keeps its worst clearance over all obstacles.
            if (a.tmp<a.clrnc[j])
              a.clrnc[j] = (float)a.tmp;
          }
        }
      }

      // The third pass writes a valid step's clearance only when it exceeds what earlier rays left
      // in that cell, so the best ray per cell wins.
      for (i=1; i<=a.tmax ; i++ )
      {
        if (a.vz[i]==-99999)
          continue;

        if (a.sgl.m5pt(a.ix[i],a.iy[i])<a.clrnc[i])
          a.sgl.W5pP(a.ix[i],a.iy[i],a.clrnc[i]);
      }

      result = true;

      return result;
    }

    // compute fresnel zone clearance on CPU
    private void FresnelHosts(
    )
    {
      var a = default(TFresnelParams);
      DRAROVEL_CSCoordinateSystem cs;
      DRAROVEL_Extent ext;
      float val, cur;
      int zone, x, y, cnt, idx;
      long steps;
      object obj;

      a.owner = this;
      // Gathers the inputs, reusing the viewshed fields for terrain, transmitters, clearance
      // output and offsets.
      a.dem = dem;
      a.trs = observers;
      a.clr = viewshed;
      a.dem_off = offset1;
      a.trs_fld = offset_field;
      a.trs_off = offset2;

      if (a.dem == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "TerrainLayer", 1
        );
      if (a.trs == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversLayer", 1
        );
      if (a.clr == null)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 1
        );
      if (__Global.GisIsEmptyExtent(
            __Global.GisCommonExtent( a.dem.Extent, a.clr.Extent )
          ))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "OutputLayer", 2
        );
      // Zone numbers below 1 are rejected here, since the property setter accepts any value.
      if (fresnel_zone_number < 1)
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "FresnelZoneNumber", 1
        );
      if (!checkOffsetField(ref a))
        throw new EGIS_Exception(
          __Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "ObserversOffsetField", 1
        );

      a.dem.Open();
      a.trs.Open();
      a.clr.Open();

      zone = fresnel_zone_number;
      a.abrt = false;
      a.bfld = !RtlGlobal.IsStringEmpty( a.trs_fld );
      a.bcs = a.clr.CS.EPSG != 0;

      if (a.trs.Viewer != null)
        cs = a.trs.Viewer.Ref.CS;
      else
        cs = a.trs.CS;

      // rad comes from the clearance layer's CS, unlike the viewshed path, which derives it from
      // the observer CS.
      if (a.clr.CS is DRAROVEL_CSProjectedCoordinateSystem)
        a.rad = (a.clr.CS as DRAROVEL_CSProjectedCoordinateSystem).Units.FromBase( radius );
      else if (a.clr.CS is DRAROVEL_CSGeographicCoordinateSystem)
        a.rad = RtlGlobal.RadToDeg( radius/6378137.0 );
      else
        a.rad = radius;

      if (a.rad <= 0)
        return;

      // radius factor of the requested zone from the wavelength
      a.wvl = RtlGlobal.Sqrt( zone*2.99792458e+08/frequency );

      // count transmitters for the progress
      cnt = 0;
      // The count only sizes the progress bar and stops at 50.
      foreach (DRAROVEL_Shape shp in a.trs.Loop(
                 __Global.GisCommonExtent( a.trs.Extent, a.dem.Extent )
               ))
      {
        cnt++;
        if (cnt >= 50)
          break;
      }

      busy_event.StartEvent(
        __Global._rsrc(__Global.GIS_RS_BUSY_VIEWSHED_FRESNEL), cnt, null
      );
      try
      {
        idx = -1;
        // As in ViewshedHosts, at most 51 transmitters inside the common extent are traced.
        foreach (DRAROVEL_Shape shp in a.trs.Loop(
                   __Global.GisCommonExtent( a.trs.Extent, a.dem.Extent )
                 ))
        {
          idx++;
          if (idx > 50)
            break;

          // Reprojects the transmitter's first point, with Z and M, into the clearance layer's CS.
          a.p0 = cs.ToCS3D( a.clr.CS, shp.GetPoint3D(0, 0) );
          if (a.clr.CS is DRAROVEL_CSGeographicCoordinateSystem)
          {
            computeRadiusX(ref a);
            ext = __Global.GisExtent(
                    a.p0.X - a.radx, a.p0.Y - a.rad,
                    a.p0.X + a.radx, a.p0.Y + a.rad
                  );
          }
          else
          {
            ext = __Global.GisExtent(
                    a.p0.X - a.rad, a.p0.Y - a.rad,
                    a.p0.X + a.rad, a.p0.Y + a.rad
                  );
          }
          ext = __Global.GisCommonExtent( ext, a.clr.Extent );
          a.wdth = ext.XMax - ext.XMin;
          a.hght = ext.YMax - ext.YMin;

          a.pl_dem = a.dem.LockPixels( ext, a.clr.CS, false );
          a.pl_clrc = a.clr.LockPixels( ext, a.clr.CS, true );
          // A fresh scratch clearance object per transmitter; it covers the writable clearance
          // lock of this window.
          a.sgl = new Internal.ViewshedClearance( a.pl_clrc );

          steps = 2*(a.pl_clrc.Bounds.Width + a.pl_clrc.Bounds.Height);
          busy_event.StartEvent(
            __Global._rsrc(__Global.GIS_RS_BUSY_VIEWSHED_TRACERAY), steps, null
          );
          try
          {
            // Transmitter height follows the same rules as observer height in ViewshedHosts.
            switch (observer_elevation)
            {
              case DRAROVEL_ViewshedObserverElevation.Z:
                a.p0.Z = a.p0.Z + transmitterOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.M:
                a.p0.Z = a.p0.M + transmitterOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.ZM:
                a.p0.Z = a.p0.Z + a.p0.M + transmitterOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.OnDem:
                a.p = a.pl_dem.MapToRaster( __Global.GisPoint(a.p0.X, a.p0.Y), a.clr.CS );
                a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
                a.p0.Z = a.z + transmitterOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.OnDemPlusM:
                a.p = a.pl_dem.MapToRaster( __Global.GisPoint(a.p0.X, a.p0.Y), a.clr.CS );
                a.z = a.pl_dem.Grid[a.p.Y][a.p.X];
                a.p0.Z = a.z + a.p0.M + transmitterOffset(ref a, shp);
                break;
              case DRAROVEL_ViewshedObserverElevation.Zero:
                a.p0.Z = transmitterOffset(ref a, shp);
                break;
            }

            a.pr = __Global.GisPoint( a.p0.X, a.p0.Y );
            a.p = a.pl_clrc.MapToRaster( a.pr, a.clr.CS );
            // The transmitter's own cell is fully clear.
            a.sgl.W5pP( a.p.X, a.p.Y, 100 );

            // rays to the left and right edge
            x = a.pl_clrc.Bounds.Left;
            for (y = a.pl_clrc.Bounds.Top; y <= a.pl_clrc.Bounds.Bottom; y++)
              traceRay(ref a, x, y);
            x = a.pl_clrc.Bounds.Right;
            for (y = a.pl_clrc.Bounds.Top; y <= a.pl_clrc.Bounds.Bottom; y++)
              traceRay(ref a, x, y);

            // rays to the top and bottom edge
            y = a.pl_clrc.Bounds.Top;
            for (x = a.pl_clrc.Bounds.Left + 1; x <= a.pl_clrc.Bounds.Right - 1; x++)
              traceRay(ref a, x, y);
            y = a.pl_clrc.Bounds.Bottom;
            for (x = a.pl_clrc.Bounds.Left + 1; x <= a.pl_clrc.Bounds.Right - 1; x++)
              traceRay(ref a, x, y);

            // keep the highest clearance
            for (y = a.pl_clrc.Bounds.Top; y <= a.pl_clrc.Bounds.Bottom; y++)
            {
              for (x = a.pl_clrc.Bounds.Left; x <= a.pl_clrc.Bounds.Right; x++)
              {
                // Skips -99999 cells and keeps the larger of the scratch value and the value
                // already in the output, so across transmitters each cell holds its best
                // clearance.
                val = a.sgl.m5pt( x, y );
                if (val != -99999f)
                {
                  cur = a.pl_clrc.Grid[y][x];
                  if (val > cur)
                    a.pl_clrc.Grid[y][x] = val;
                }
              }
            }
          }
          finally
          {
            // Runs even when tracing throws: it releases both locks, frees the scratch object and
            // closes the per-transmitter progress event.
            a.dem.UnlockPixels( ref a.pl_dem );
            a.clr.UnlockPixels( ref a.pl_clrc );
            obj = a.sgl;
            RtlGlobal.FreeObject( ref obj );
            a.sgl = (Internal.ViewshedClearance)obj;
            busy_event.EndEvent();
          }
        }

        // Cells still holding -99999 after all transmitters become 0.
        if (fill_with_zeros)
        {
          a.pl_clrc = a.clr.LockPixels( a.clr.Extent, a.clr.CS, true );
          try
          {
            for (y = a.pl_clrc.Bounds.Top; y <= a.pl_clrc.Bounds.Bottom; y++)
            {
              for (x = a.pl_clrc.Bounds.Left; x <= a.pl_clrc.Bounds.Right; x++)
              {
                if (a.pl_clrc.Grid[y][x] == -99999f)
                  a.pl_clrc.Grid[y][x] = 0;
              }
            }
          }
          finally
          {
            a.clr.UnlockPixels( ref a.pl_clrc );
          }
        }

        // Clearance is a percentage, so the display range is fixed at 0 to 100.
        a.clr.MinHeight = 0;
        a.clr.MaxHeight = 100;
      }
      finally
      {
        busy_event.EndEvent();
      }
    }
    #endregion Fresnel

    #endregion private

    #region Publlic

    /// <summary>
    ///   Make public event BusyEvent.
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      // Subscriptions are forwarded to the busy-event manager, which reports the outer observer
      // loop and the nested per-observer ray loops.
      add    { DRAROVEL_Viewshed self = this ; self.busy_event.BusyEvent += value; }
      remove { DRAROVEL_Viewshed self = this ; self.busy_event.BusyEvent -= value; }
    }

    /// <summary>
    ///   Generate a viewshed (also overlaps Generate function).
    /// </summary>
    /// <param name="_dem">
    ///   terrain pixel layer;<br />
    ///   should be in a projected coordinate system
    /// </param>
    /// <param name="_observers">
    ///   observers vector layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    /// <param name="_viewshed">
    ///   output viewshed pixel layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    // Standard overlap function
    public void Generate(
      DRAROVEL_LayerPixel _dem                  ,
      DRAROVEL_LayerVector _observers           ,
      DRAROVEL_LayerPixel _viewshed             ,
      DRAROVEL_LayerPixel _above_ground_level    ,
      float _offset_dem                ,
      string _offset_field             ,
      float _offset_observer
    )
    {
      // Setting the terrain first uploads it to OpenCL when a program exists, so the OpenCL path
      // that follows can reuse that binding.
      terrainLayerSet( _dem )       ;
      observers = _observers        ;
      viewshed = _viewshed          ;
      above_ground_level = _above_ground_level;
      offset1 = _offset_dem         ;
      offset_field = _offset_field  ;
      offset2 = _offset_observer    ;
      // An above-ground-level layer sends the call straight to the CPU path; without one,
      // Generate() chooses between OpenCL and CPU.
      if (above_ground_level == null)
        this.Generate() ;
      else
        this.ViewshedHosts() ;
    }

    /// <summary>
    ///   Generate a viewshed (also overlaps Generate function).
    /// </summary>
    /// <param name="_dem">
    ///   terrain pixel layer;<br />
    ///   should be in a projected coordinate system
    /// </param>
    /// <param name="_observers">
    ///   observers vector layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    /// <param name="_viewshed">
    ///   output viewshed pixel layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    public void Generate(
      DRAROVEL_LayerPixel _dem                  ,
      DRAROVEL_LayerVector _observers           ,
      DRAROVEL_LayerPixel _viewshed             ,
      float _offset_dem                ,
      string _offset_field             ,
      float _offset_observer
    )
    {
      // Forwards with no above-ground-level layer, so OpenCL can be chosen when available.
      this.Generate(
        _dem,
        _observers,
        _viewshed,
        null,
        _offset_dem,
        _offset_field,
        _offset_observer
      );
    }

    /// <summary>
    ///   Generate a viewshed using OpenCL if available (or with CPU as a fallback).
    /// </summary>
    public void Generate()
    {

      // OpenCL is used only when the engine is both available and enabled and no
      // above-ground-level layer is set, because the kernels produce no above-ground-level output.
      if (LorlaRel.RENNORIX.OpenCL.__Global.
            GisOpenCLEngine().Available  &&
        LorlaRel.RENNORIX.OpenCL.__Global.
            GisOpenCLEngine().Enabled    &&
        above_ground_level == null
      )
      {
        // Visibility needs only a seen or unseen flag, so all observers share one run; other
        // outputs need per-observer counts and run the kernel once per observer.
        if (viewshed_output == DRAROVEL_ViewshedOutput.Visibility)
          ViewshedOcl2() ;
        else
          ViewshedOcl() ;
      }
      else
        ViewshedHosts() ;
    }

    /// <summary>
    ///   Generate a fresnel zone using CPU.
    /// </summary>
    /// <param name="_dem">
    ///   terrain pixel layer;<br />
    ///   should be in a projected coordinate system
    /// </param>
    /// <param name="_transmitters">
    ///   transmitters vector layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    /// <param name="_clearance">
    ///   output fresnel zone pixel layer;<br />
    ///   should be in the same coordinate system as _dem
    /// </param>
    public void GenerateFresnel(
      DRAROVEL_LayerPixel _dem                  ,
      DRAROVEL_LayerVector _transmitters        ,
      DRAROVEL_LayerPixel _clearance            ,
      int _zone_number                ,
      float _offset_dem                ,
      string _offset_field             ,
      float _offset_transmitter
    )
    {
      // Sets the terrain, transmitters, output, zone number and offsets before the Fresnel run;
      // the terrain upload to OpenCL still happens but FresnelHosts does not use it.
      terrainLayerSet( _dem )       ;
      observers = _transmitters     ;
      viewshed = _clearance         ;
      fresnel_zone_number = _zone_number;
      offset1 = _offset_dem         ;
      offset_field = _offset_field  ;
      offset2 = _offset_transmitter ;

      GenerateFresnel();
    }

    /// <summary>
    ///   Generate fresnel zone using CPU.
    /// </summary>
    public void GenerateFresnel(
    )
    {
      // Fresnel clearance exists only on the CPU.
      this.FresnelHosts();
    }
    #endregion Publlic

    #region Properties

    /// <summary>
    ///   Viewshed maximum radius.
    /// </summary>
    public int Radius
    {
      // The setter clamps negative values to zero.
      get { DRAROVEL_Viewshed self = this ; return self.viewshedGetRadius(); }
      set { DRAROVEL_Viewshed self = this ; self.viewshedSetRadius(value); }
    }

    /// <summary>
    ///   Viewshed refractivity
    /// </summary>
    public double Refractivity
    {
      // The setter clamps the value to [0,1].
      get { DRAROVEL_Viewshed self = this ; return self.viewshedGetRefractivity(); }
      set { DRAROVEL_Viewshed self = this ; self.viewshedSetRefractivity(value); }
    }

    /// <summary>
    ///   Viewshed curved earth flag.
    /// </summary>
    /// <value>
    ///   Should the earth curvature be considered or not.
    /// </value>
    public bool CurvedEarth
    {
      // Takes effect only when the output's coordinate system has a nonzero EPSG code.
      get { return curved_earth; }
      set { curved_earth = value; }
    }

    /// <summary>
    ///   Viewshed observer's height reference.
    /// </summary>
    /// <value>
    ///   Observer's height reference: onDem, omDemPlusM, m, etc.
    /// </value>
    public DRAROVEL_ViewshedObserverElevation ObserverElevation
    {
      // On the OpenCL paths, OnDem and OnDemPlusM take the terrain sample from the kernel instead
      // of from the host.
      get { return observer_elevation; }
      set { observer_elevation = value; }
    }

    /// <summary>
    ///   Viewshed output type.
    /// </summary>
    /// <value>
    ///   Type of the output. 
    /// </value>
    public DRAROVEL_ViewshedOutput ViewshedOutput
    {
      // Visibility selects the all-observers OpenCL run; on the CPU, anything but
      // NumberOfObservers writes 1 per visible cell.
      get { return viewshed_output; }
      set { viewshed_output = value; }
    }

    /// <summary>
    ///   Fresnel zone number.
    /// </summary>
    public int FresnelZoneNumber
    {
      // Values below 1 are accepted here and rejected by GenerateFresnel.
      get { return fresnel_zone_number; }
      set { fresnel_zone_number = value; }
    }

    /// <summary>
    ///   Fresnel zone signal frequency.
    /// </summary>
    /// <value>
    ///   Signal's frequency.
    /// </value>
    public double Frequency
    {
      // Non-positive values are ignored by the setter.
      get { DRAROVEL_Viewshed self = this ; return self.clearanceGetFrequency(); }
      set { DRAROVEL_Viewshed self = this ; self.clearanceSetFrequency(value); }
    }

    /// <summary>
    ///   Viewshed fill result with 0. 
    /// </summary>
    /// <value>
    ///   No viewshed or fresnel zone value, default - NoData.
    /// </value>
    public bool FillWithZeros
    {
      // When false, unseen cells keep no-data, and above-ground-level zeros are turned into
      // no-data.
      get { return fill_with_zeros; }
      set { fill_with_zeros = value; }
    }

    /// <summary>
    ///   Read or write a TerrainLayer.
    /// </summary>
    public DRAROVEL_LayerPixel TerrainLayer
    {
      get { DRAROVEL_Viewshed self = this ; return self.terrainLayerGet(); }
      // The setter also uploads the terrain into the OpenCL program when one exists.
      set { DRAROVEL_Viewshed self = this ; self.terrainLayerSet(value); }
    }

    /// <summary>
    ///   Read or write a ObserversLayer.
    /// </summary>
    public DRAROVEL_LayerVector ObserversLayer
    {
      // Also serves as the transmitter layer for Fresnel clearance.
      get { return observers; }
      set { observers = value; }
    }

    /// <summary>
    ///   Read or write a OutputLayer.
    /// </summary>
    public DRAROVEL_LayerPixel OutputLayer
    {
      get { return viewshed; }
      // Also receives Fresnel clearance percentages.
      set { viewshed = value; }
    }

    /// <summary>
    ///   Read or write the AboveGroundLevelLayer.
    /// </summary>
    public DRAROVEL_LayerPixel AboveGroundLevelLayer
    {
      get { return above_ground_level; }
      set
      {
        // A non-null layer forces Generate onto the CPU path.
        above_ground_level = value;
      }
    }

    /// <summary>
    ///   Offset used in DEM calculation
    /// </summary>
    public float TerrainOffset
    {
      get { return offset1; }
      // Added to every terrain sample, on the CPU and in the kernels.
      set { offset1 = value; }
    }

    /// <summary>
    ///   Field name from observers layer used for calculation.
    /// </summary>
    public string ObserversOffsetField
    {
      get { return offset_field; }
      // Must name a Number or Float field, or be empty; otherwise generation throws.
      set { offset_field = value; }
    }

    /// <summary>
    ///   Offset used in observer offset calculation
    /// </summary>
    public float ObserversOffset
    {
      get { return offset2; }
      // Added to every observer's height together with the field value.
      set { offset2 = value; }
    }

    #endregion Properties

  }

}
