using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Database access of the ADO layers. An ADO (OLE DB) connection string is opened through
    /// System.Data's OLE DB provider; cursors, tables and commands are those of
    /// DRAROVEL_DbAdoNet.
    /// </summary>
    public class DRAROVEL_DbAdo : DRAROVEL_DbAdoNet
    {
        /// <summary>
        /// Provider name under which the OLE DB classes stand in the factory table.
        /// </summary>
        private const string ADO_PROVIDER = "System.Data.OleDb" ;

        private ADODB._Connection FSharedConnection = null ;

        /// <summary>
        /// Connection given by the host; when set, its connection string is used instead of the
        /// layer's ADO parameter.
        /// </summary>
        public ADODB._Connection SharedConnection
        {
            get { return FSharedConnection ; }
            set { FSharedConnection = value ; }
        }

        /// <inheritdoc/>
        public override void sqlConnect( String _folder, LorlaRel.RTL.TStrings _sqlParameters )
        {
            String adoConnection ;

            if ( FSharedConnection != null )
                adoConnection = FSharedConnection.ConnectionString ;
            else {
                adoConnection = _sqlParameters.get_Values( __Global.GIS_INI_LAYERSQL_CONNECTOR_ADO ) ;
                // Relative Data Source paths are made absolute against the layer folder.
                adoConnection = sqlPathAbsolute( _folder, adoConnection, ';', "Data Source", '=' ) ;
            }

            this.FAdoConnection = __Global.SharedConnections().OpenADONET(
                                    adoConnection, ADO_PROVIDER, _sqlParameters
                                  ) ;
        }
    }
}
