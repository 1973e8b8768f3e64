using System;


namespace LorlaRel.RENNORIX
{
  #region Internal namespace
  // <summary>
  //   Internal.
  // </summary>
  //![CLASS-NO-COMMENTS]
  namespace Internal // wymagane dla transformatora cpp
  {
  #pragma warning disable 1591
    #region .NET end

#if !CPP && !JAVA

    internal class SlopeMapOpenCL : HEk
    {
      internal override float[] vK2I( LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock _src, LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock _dst,
                                    float _srcNoValue, float _dstNoValue, double _distV, double _distH, bool _flag )
      {
        float[] res = default( float[] ) ;
        float[] input  = null ;
        float[] output = null ;
        int width, height, bufSize, col, top, bottom, left, right, slopeDeg, idx, row ;
        float val ;


        Array.Resize( ref res, 2 ) ;

        System.Drawing.Rectangle rct = _src.Bounds ;
        width = rct.Width + 1 ;

        rct = _src.Bounds ;
        height = rct.Height + 1 ;

        // make a raster image
        bufSize = width * height * 4 ;
        int cnt = width * height;
        Array.Resize<float>( ref input, cnt ) ;
        idx = 0 ;

        rct = _src.Bounds ;
        cnt = rct.Bottom;
        rct = _src.Bounds ;
        row = rct.Top;
        int last;
        if (row <= cnt)
        {
        	cnt++;
        	do
        	{
        		rct = _src.Bounds ;
        		last = rct.Right;
        		rct = _src.Bounds ;
        		col = rct.Left;
        		if (col <= last)
        		{
        			last++;
        			do
        			{
        				input[ idx ] = _src.Grid[ row ][ col ] ;
        				idx++ ;
        				col++ ;
        			}
        			while (col != last);
        		}
        		row++;
        	}
        	while (row != cnt);
        }

        LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram prg = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram() ;
        try{
          if( !prg.LoadFromString(
            "#pragma OPENCL EXTENSION cl_khr_fp64 : enable\r\n" +
            "\r\n" +
            "/* KERNEL */\r\n" +
            "__kernel void slopemap(\r\n" +
            "  __global float * input,\r\n" +
            "  __global float * output,\r\n" +
            "  float noval_i,\r\n" +
            "  float noval_o,\r\n" +
            "  double dist_v,\r\n" +
            "  double dist_h,\r\n" +
            "  int bdeg\r\n" +
            ")\r\n" +
            "{\r\n" +
            "  size_t w = get_global_size(0);\r\n" +
            "  size_t h = get_global_size(1);\r\n" +
            "\r\n" +
            "  int ix = get_global_id(0);\r\n" +
            "  int iy = get_global_id(1);\r\n" +
            "\r\n" +
            "  int i = iy * w + ix;\r\n" +
            "  float val = input[i];\r\n" +
            "\r\n" +
            "  if (val == noval_i)\r\n" +
            "  {\r\n" +
            "    output[i] = noval_o;\r\n" +
            "    return;\r\n" +
            "  }\r\n" +
            "  float window[8];\r\n" +
            "  for (int k = 0; k < 8; k++)\r\n" +
            "    window[k] = val;\r\n" +
            "  int cnt = 0;\r\n" +
            "  for (int y = -1; y <= 1; y++)\r\n" +
            "  {\r\n" +
            "    if (iy + y < 0 || iy + y >= h)\r\n" +
            "    {\r\n" +
            "      cnt += 3;\r\n" +
            "      continue;\r\n" +
            "    }\r\n" +
            "    for (int x = -1; x <= 1; x++)\r\n" +
            "    {\r\n" +
            "      if (y == 0 && x == 0)\r\n" +
            "        continue;\r\n" +
            "      if (ix + x < 0 || ix + x >= w)\r\n" +
            "      {\r\n" +
            "        cnt++;\r\n" +
            "        continue;\r\n" +
            "      }\r\n" +
            "      val = input[i + y * w + x];\r\n" +
            "      if (val == noval_i)\r\n" +
            "      {\r\n" +
            "        cnt++;\r\n" +
            "        continue;\r\n" +
            "      }\r\n" +
            "      window[cnt] = val;\r\n" +
            "      cnt++;\r\n" +
            "    }\r\n" +
            "  }\r\n" +
            "  float dzdx = ((window[2] + 2*window[4] + window[7]) -\r\n" +
            "                (window[0] + 2*window[3] + window[5])) / (8.0 * dist_h);\r\n" +
            "  float dzdy = ((window[5] + 2*window[6] + window[7]) -\r\n" +
            "                (window[0] + 2*window[1] + window[2])) / (8.0 * dist_v);\r\n" +
            "  float slope = atan(sqrt(dzdx*dzdx + dzdy*dzdy));\r\n" +
            "  slope = slope * 180.0 / M_PI;\r\n" +
            "  if(bdeg == 0)\r\n" +
            "    slope = slope * 100.0 / 45.0 ;\r\n" +
            "\r\n" +
            "  output[i] = slope;\r\n" +
            "}",
            "slopemap"
          ) )
            throw new LorlaRel.RENNORIX.EGIS_Exception(
                                  LorlaRel.RENNORIX.__Global._rsrc(
                                  LorlaRel.RENNORIX.__Global.GIS_RS_ERR_OPENCL_LOAD
                                  ),
                                  "", prg.ErrorCode
                                 ) ;

          if( NKK == DRAROVEL_SlopeUnit.Degree )
            slopeDeg = 1;
          else
            slopeDeg = 0;

          prg.WorkDimension = 2 ;
          prg[ 0 ]          = ( uint )width ;
          prg[ 1 ]          = ( uint )height ;
          prg.SetArgument( 0,
                           LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.ReadOnly,
                           bufSize, input
                         ) ;
          prg.SetArgument( 1,
                           LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.WriteOnly,
                           bufSize, null
                         ) ;

          prg.SetArgument( 2, 4, _srcNoValue ) ;
          prg.SetArgument( 3, 4, _dstNoValue ) ;
          prg.SetArgument( 4, 8, _distV ) ;
          prg.SetArgument( 5, 8, _distH ) ;
          prg.SetArgument( 6, 4, slopeDeg ) ;

          if( !prg.Execute() )
            throw new LorlaRel.RENNORIX.EGIS_Exception(
                                  LorlaRel.RENNORIX.__Global._rsrc(
                                  LorlaRel.RENNORIX.__Global.GIS_RS_ERR_OPENCL_EXECUTION
                                  ),
                                  "", prg.ErrorCode
                                 ) ;

          cnt = width * height;
          Array.Resize<float>( ref output, cnt ) ;
          prg.ReadBuffer( 1, bufSize, output ) ;
        }
        finally{
          object obj = prg ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          prg = (LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram)obj ;
        }

        rct      = _dst.Bounds ;
        top      = rct.Top ;
        rct      = _dst.Bounds ;
        bottom   = rct.Bottom ;
        rct      = _dst.Bounds ;
        left     = rct.Left ;
        rct      = _dst.Bounds ;
        right    = rct.Right;
        idx      = -1 ;
        cnt      = bottom ;
        row      = top ;
        if (row <= cnt)
        {
        	cnt++;
        	do
        	{
        		last  = right ;
        		col   = left ;
        		if (col <= last)
        		{
        			last++;
        			do
        			{
        				idx++ ;
        				val = output[ idx ] ;
        				if( ( row == top ) ||
        				    ( row == bottom ) ||
        				    ( col == left ) ||
        				    ( col == right )
        				  )
        				  _dst.Grid[ row ][ col ] = _dstNoValue ;
        				else
        				{
        				  _dst.Grid[ row ][ col ] = val ;
        				  if( !LorlaRel.RTL.__Global.SameValue( val, _dstNoValue ) )
        				  {
        				    Wzb = LorlaRel.RTL.__Global.Min( val, Wzb ) ;
        				    qz5 = LorlaRel.RTL.__Global.Max( val, qz5 ) ;
        				  }
        				}
        				col++ ;
        			}
        			while (col != last);
        		}
        		row++;
        	}
        	while (row != cnt);
        }

        res[ 0 ] = Wzb ;
        res[ 1 ] = qz5 ;
        return res ;
      }

    }
  #endif
    #endregion
  #pragma warning restore 1591
  }
  #endregion
}
