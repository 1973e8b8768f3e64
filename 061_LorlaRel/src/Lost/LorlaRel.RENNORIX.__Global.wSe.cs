namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    // The D8 direction tables of the hydrology routines (Internal.HydrologyUtils and the pixel
    // hydrology read them by direction index 0..7), written from their use: one single-bit code
    // per direction, and the row and column step to the neighbour in that direction. The codes
    // follow the D8 convention the routines assume (HydrologyUtils.InverseCode turns a code into
    // the opposite one by the factor 16): 1 east, 2 south-east, 4 south, 8 south-west, 16 west,
    // 32 north-west, 64 north, 128 north-east, rows counting downwards.

    /// <summary>D8 code of each direction index.</summary>
    internal static readonly int[] wSe = { 1, 2, 4, 8, 16, 32, 64, 128 } ;

    /// <summary>Column step to the neighbour of each direction index.</summary>
    internal static readonly int[] ySB = { 1, 1, 0, -1, -1, -1, 0, 1 } ;

    /// <summary>Row step to the neighbour of each direction index.</summary>
    internal static readonly int[] ISi = { 0, 1, 1, 1, 0, -1, -1, -1 } ;

    /// <summary>
    /// D8 code that points back from the neighbour of each direction index to the cell (the
    /// opposite code), which the stream tracing compares a neighbour's flow direction with.
    /// </summary>
    internal static readonly int[] Kew = { 16, 32, 64, 128, 1, 2, 4, 8 } ;
  }
}
