using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Classification lookup record of a LAS file ("LASF_Spec", record 0): the class number and
  ///   its 16-byte description.
  /// </summary>
  internal struct TLAS_VLRClassification
  {
    public Byte   ClassNumber ;
    public Byte[] Description ;
  }
}
