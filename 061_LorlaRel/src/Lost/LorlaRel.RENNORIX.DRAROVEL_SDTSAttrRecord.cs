namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Attribute record of an SDTS attribute module, written from DRAROVEL_LayerSDTS_TVP's use: a
  /// copy of the whole record (poWholeRecord) and its primary or secondary attribute field
  /// (poATTR, ATTP or ATTS), whose subfields are the values.
  /// </summary>
  public class DRAROVEL_SDTSAttrRecord : DRAROVEL_SDTSFeature
  {
    /// <summary>Copy of the record, kept apart from the module's next reads.</summary>
    public DRAROVEL_DDFRecord poWholeRecord ;

    /// <summary>Attribute field of the record.</summary>
    public DRAROVEL_DDFField poATTR ;

    /// <summary>Frees the record copy.</summary>
    protected internal override void doDestroy()
    {
      object X = poWholeRecord ;
      LorlaRel.RTL.__Global.FreeObject( ref X ) ;
      poWholeRecord = null ;
      poATTR = null ;
      base.doDestroy() ;
    }
  }
}
