// Stands in for the lost block manager of the MapInfo .MAP/.ID files (part of the lost .MAP
// writer). Written from its caller (TabIdFile in ctabbase_codec.pas.cs, which only holds one).
//
// It hands out the addresses of new blocks. Its forms elsewhere (CrM in import_v2.cs, and the
// T_BinBlockManager that the out RENNORIX files name) stay out, and no member of it is called
// here, so this is a plain class.
namespace Internal
{
  /// <summary>
  /// Block manager of a .MAP/.ID file. Plain stand-in.
  /// </summary>
  internal class MapBlockManager
  {
  }
}
