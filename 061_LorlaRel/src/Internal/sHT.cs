/*
 * Defines named integer codes numbered consecutively from 1 to 24, one value per name with none
 * repeated, so any code maps back to exactly one name.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
   internal class sHT
	{
      /// <summary>
      /// Numbering starts at 1, so zero matches none of these codes.
      /// </summary>
      public const int New = 1;
      public const int Add = 2;
      public const int LongAdd = 3;
      public const int ShortAdd = 4;
      public const int NumAdd = 5;
      public const int BoolAdd = 6;
      public const int UTF8Add = 7;
      public const int PointerAdd = 8;
      public const int ContextAdd= 9;
      public const int AddVertex= 10;
      public const int SwapXYAdd= 11;
      public const int CopyAdd= 12;
      public const int TransformMatrixTo= 13;
      public const int FromLatLong= 14;
      public const int NormalizeOgc= 15;
      public const int GCSWktToUidWkt= 16;
      public const int GetCSByWKT= 17;
      public const int GCS_HashWkt= 18;
      public const int GCSByHash= 19;
      public const int GCSByWKT= 20;
      public const int GCSachDirs= 21;
      public const int GCSbackWkt= 22;
      public const int pScreenEllipsoidFF= 23;
      /// <summary>
      /// 24 is the highest code in the set.
      /// </summary>
      public const int VerticalPCS_Codex= 24;
   }
}
