/*
 * Holds constants shared by interpolation steps; the point-cloud-to-grid step reads DEFVAL,
 * EXPONENT, USE_DEFVAL and WINDOW_SIZE as fallbacks that equal its declared textual defaults.
 */
using System;

namespace LorlaRel.RENNORIX
{
	internal class T_INTERPOLATION
	{
	  public  const String PARAM_SRC    = "_src";
	  public  const String PARAM_SRCEXT = "_srcext";
	  public  const String PARAM_SRCFLD = "_srcfld";
	  public  const String PARAM_DST    = "_dst";
	  public  const String PARAM_DSTEXT = "_dstext";

	  public  const Boolean USE_DEFVAL = false;
	  public  const Double DEFVAL = 0;
	  public  const Double EXPONENT = 2;
      public  const Double PROGRESS_STEP = 0.01;
      public  const Double PIXEL_SIZE = 1;
	  public  const Int32 WINDOW_SIZE = 3;
	}
}
