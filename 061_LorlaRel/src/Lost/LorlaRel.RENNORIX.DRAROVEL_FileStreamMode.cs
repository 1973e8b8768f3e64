using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Open modes of DRAROVEL_FileStream, written from its caller DRAROVEL_Pdf.Save, which opens
  ///   the target file with Create. The value is the one that DRAROVEL_FileStream.getFileParams
  ///   reads as open-or-create with read/write access (0xFF00).
  /// </summary>
  public enum DRAROVEL_FileStreamMode
  {
    Create = 0xFF00
  }
}
