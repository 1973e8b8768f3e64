namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Source of localized strings for __Global.GisLocalizedStringsFromString and
    ///   GisLocalizedStringsFromFile: G5QZ is handed to GisLocalizedStrings and replaces each
    ///   original text by the "key=text" entry of the list. Keys that the list doesn't hold keep
    ///   their text; when an error path is given they are written there as "key=text" lines when
    ///   the object is freed.
    /// </summary>
    internal class WAT : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        private LorlaRel.RTL.TStringList FList ;
        private string FErrPath ;
        private LorlaRel.RTL.TStringList FMissing ;

        public WAT( LorlaRel.RTL.TStringList _list, string _errpath )
        {
            FList = _list ;
            FErrPath = _errpath ;
            FMissing = new LorlaRel.RTL.TStringList() ;
        }

        protected internal override void doDestroy()
        {
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( FErrPath ) && ( FMissing.Count > 0 ) )
                System.IO.File.WriteAllText( FErrPath, FMissing.Text ) ;
            object obj = FMissing ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FMissing = null ;
            base.doDestroy() ;
        }

        /// <summary>
        ///   Localizes one text.
        /// </summary>
        /// <param name="_original">text to be replaced by its localized form</param>
        /// <param name="_key">key of the text</param>
        public void G5QZ( ref string _original, string _key )
        {
            if ( FList.IndexOfName( _key ) >= 0 )
                _original = FList.get_Values( _key ) ;
            else if ( !LorlaRel.RTL.__Global.IsStringEmpty( FErrPath ) )
                FMissing.Add( _key + "=" + _original ) ;
        }
    }
}
