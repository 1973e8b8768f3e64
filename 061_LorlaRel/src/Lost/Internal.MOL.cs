using System;

namespace Internal
{
  /// <summary>
  /// Native OpenCL <c>cl_image_desc</c>, written from its callers: OpenCLImage and
  /// OpenCLImageObject copy it from the pointer that they hand to clCreateImage, so it keeps the
  /// native layout (type, sizes, pitches, mip levels, samples, buffer).
  /// </summary>
  internal struct MOL
  {
    public UInt32 image_type ;
    public UIntPtr image_width ;
    public UIntPtr image_height ;
    public UIntPtr image_depth ;
    public UIntPtr image_array_size ;
    public UIntPtr image_row_pitch ;
    public UIntPtr image_slice_pitch ;
    public UInt32 num_mip_levels ;
    public UInt32 num_samples ;
    public IntPtr buffer ;
  }
}
