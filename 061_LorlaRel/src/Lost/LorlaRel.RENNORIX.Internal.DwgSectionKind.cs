namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Kind of a section of a DWG file (R2004 and later), as __Global.SectionKindFromName reads
    ///   it from the section name ("AcDb:Header" ...). Unknown names give 0.
    /// </summary>
    internal enum DwgSectionKind
    {
        Unknown          = 0 ,
        Header           = 2 ,
        Classes          = 3 ,
        SummaryInfo      = 4 ,
        Preview          = 5 ,
        VBAProject       = 6 ,
        AppInfo          = 7 ,
        FileDepList      = 8 ,
        RevHistory       = 9 ,
        Security         = 10 ,
        AcDbObjects      = 11 ,
        ObjFreeSpace     = 12 ,
        Template         = 13 ,
        Handles          = 14 ,
        AcDsPrototype_1b = 15 ,
        AuxHeader        = 16 ,
        Signature        = 17 ,
        AppInfoHistory   = 18
    }
}
