/*
 * Gives each grid letter a consecutive integer code, starting at 1, as public constants on a class
 * that has no other state.
 */
using System.Xml.Serialization;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
    //=========================================================================
    // Military Grid Reference System
    //=========================================================================
    internal class T_MGRS
    {
      public const int mgrsA = 1;
      public const int mgrsB = 2;
      public const int mgrsC = 3;
      public const int mgrsD = 4;
      public const int mgrsE = 5;
      public const int mgrsF = 6;
      public const int mgrsG = 7;
      public const int mgrsH = 8;
      public const int mgrsJ = 9;
      public const int mgrsK = 10;
      public const int mgrsL = 11;
      public const int mgrsM = 12;
      public const int mgrsN = 13;
      public const int mgrsP = 14;
      public const int mgrsQ = 15;
      public const int mgrsR = 16;
      public const int mgrsS = 17;
      public const int mgrsT = 18;
      public const int mgrsU = 19;
      public const int mgrsV = 20;
      public const int mgrsW = 21;
      public const int mgrsX = 22;
      public const int mgrsY = 23;
      public const int mgrsZ = 24;

      /// <summary>
      /// The constructor does nothing, and the constants are read through the type name.
      /// </summary>
      public T_MGRS()
      {
      }
    }
}
