namespace LorlaRel.RENNORIX
{
    using System;
    using System.Linq ;
    #if !NO_WINFORMS // winforms only
    #if !LEVEL_RX30_FMX // not for FMX
    using System.Windows ;
    #endif
    #endif            // winforms only
    using System.Resources ;
    using System.Runtime.CompilerServices ;
    using System.Xml.XPath ;
    using LorlaRel.RTL ;
    using static LorlaRel.RTL.__Global ;

    /// <summary>
    ///   Builds coordinate systems from Esri projection files.
    /// </summary>
    public class DRAROVEL_CSFactoryEsri
    {
        /// <summary>
        ///   Build a coordinate system from a projection file.
        /// </summary>
        /// <param name="_file">path of the projection file</param>
        /// <returns>coordinate system or null if the file could not be interpreted</returns>
        public static DRAROVEL_CSCoordinateSystem BuildCsFromFile( String _file)
        {
            DRAROVEL_CSCoordinateSystem result = null;
            try
            {
                TStringList lst = new TStringList() ;
                try
                {
                    TStringList sourceLines = new TStringList() ;
                    try
                    {
                        sourceLines.LoadFromFile( _file ) ;

                        int i  ;
                        DRAROVEL_Tokenizer lines = default( DRAROVEL_Tokenizer ) ;
                        for ( i = 0 ; i <= sourceLines.Count - 1 ; i++ )
                        {
                            lines = new DRAROVEL_Tokenizer() ;
                            try {
                                lines.Execute( UpperCase( sourceLines[ i ] ), new char[] { ' ' } ) ;
                                if ( lines.Result.Count == 2 )
                                   lst.set_Values( lines.Result[0], lines.Result[1] ) ;
                                else if ( lines.Result.Count == 1 )
                                   lst.set_Values( lines.Result[0], "" );
                            }
                            finally
                            {
                              object tokenizerObj = lines ;
                              FreeObject( ref tokenizerObj ) ;
                            }
                        }
                    }
                    finally
                    {
                        object sourceObj = sourceLines ;
                        FreeObject( ref sourceObj ) ;
                    }

                    DRAROVEL_CSUnits units = null;
                    String proj = lst.get_Values("PROJECTION");
                    if (proj == "GEOGRAPHIC")
                    {
                        DRAROVEL_CSGeographicCoordinateSystem geocs;
                        geocs = getDatum( lst );
                        units = getUnits(lst);
                        if (units == null) result = null;
                        else if (units.EPSG != 9122) result = null;
                        else result = geocs;
                    }
                    else if (proj == "UTM")
                    {
                        int esri_epsg = 0;
                        int mode = 0;
                        int zone = 0;
                        if (CSshf(lst) == 0.0)
                        {
                            zone = getZone(lst);
                            if (zone >= 1 && zone <= 60) mode = zone;
                        }
                        else
                        {
                            zone = getZone(lst);
                            if (zone >= 1 && zone <= 60) mode = zone + 60;
                        }

                        switch (mode)
                        {
                            case 1 : esri_epsg = 32601; break;
                            case 2 : esri_epsg = 32602; break;
                            case 3 : esri_epsg = 32603; break;
                            case 4 : esri_epsg = 32604; break;
                            case 5 : esri_epsg = 32605; break;
                            case 6 : esri_epsg = 32606; break;
                            case 7 : esri_epsg = 32607; break;
                            case 8 : esri_epsg = 32608; break;
                            case 9 : esri_epsg = 32609; break;
                            case 10 : esri_epsg = 32610; break;
                            case 11 : esri_epsg = 32611; break;
                            case 12 : esri_epsg = 32612; break;
                            case 13 : esri_epsg = 32613; break;
                            case 14 : esri_epsg = 32614; break;
                            case 15 : esri_epsg = 32615; break;
                            case 16 : esri_epsg = 32616; break;
                            case 17 : esri_epsg = 32617; break;
                            case 18 : esri_epsg = 32618; break;
                            case 19 : esri_epsg = 32619; break;
                            case 20 : esri_epsg = 32620; break;
                            case 21 : esri_epsg = 32621; break;
                            case 22 : esri_epsg = 32622; break;
                            case 23 : esri_epsg = 32623; break;
                            case 24 : esri_epsg = 32624; break;
                            case 25 : esri_epsg = 32625; break;
                            case 26 : esri_epsg = 32626; break;
                            case 27 : esri_epsg = 32627; break;
                            case 28 : esri_epsg = 32628; break;
                            case 29 : esri_epsg = 32629; break;
                            case 30 : esri_epsg = 32630; break;
                            case 31 : esri_epsg = 32631; break;
                            case 32 : esri_epsg = 32632; break;
                            case 33 : esri_epsg = 32633; break;
                            case 34 : esri_epsg = 32634; break;
                            case 35 : esri_epsg = 32635; break;
                            case 36 : esri_epsg = 32636; break;
                            case 37 : esri_epsg = 32637; break;
                            case 38 : esri_epsg = 32638; break;
                            case 39 : esri_epsg = 32639; break;
                            case 40 : esri_epsg = 32640; break;
                            case 41 : esri_epsg = 32641; break;
                            case 42 : esri_epsg = 32642; break;
                            case 43 : esri_epsg = 32643; break;
                            case 44 : esri_epsg = 32644; break;
                            case 45 : esri_epsg = 32645; break;
                            case 46 : esri_epsg = 32646; break;
                            case 47 : esri_epsg = 32647; break;
                            case 48 : esri_epsg = 32648; break;
                            case 49 : esri_epsg = 32649; break;
                            case 50 : esri_epsg = 32650; break;
                            case 51 : esri_epsg = 32651; break;
                            case 52 : esri_epsg = 32652; break;
                            case 53 : esri_epsg = 32653; break;
                            case 54 : esri_epsg = 32654; break;
                            case 55 : esri_epsg = 32655; break;
                            case 56 : esri_epsg = 32656; break;
                            case 57 : esri_epsg = 32657; break;
                            case 58 : esri_epsg = 32658; break;
                            case 59 : esri_epsg = 32659; break;
                            case 60 : esri_epsg = 32660; break;

                            case 61 : esri_epsg = 32701; break;
                            case 62 : esri_epsg = 32702; break;
                            case 63 : esri_epsg = 32703; break;
                            case 64 : esri_epsg = 32704; break;
                            case 65 : esri_epsg = 32705; break;
                            case 66 : esri_epsg = 32706; break;
                            case 67 : esri_epsg = 32707; break;
                            case 68 : esri_epsg = 32708; break;
                            case 69 : esri_epsg = 32709; break;
                            case 70 : esri_epsg = 32710; break;
                            case 71 : esri_epsg = 32711; break;
                            case 72 : esri_epsg = 32712; break;
                            case 73 : esri_epsg = 32713; break;
                            case 74 : esri_epsg = 32714; break;
                            case 75 : esri_epsg = 32715; break;
                            case 76 : esri_epsg = 32716; break;
                            case 77 : esri_epsg = 32717; break;
                            case 78 : esri_epsg = 32718; break;
                            case 79 : esri_epsg = 32719; break;
                            case 80 : esri_epsg = 32720; break;
                            case 81 : esri_epsg = 32721; break;
                            case 82 : esri_epsg = 32722; break;
                            case 83 : esri_epsg = 32723; break;
                            case 84 : esri_epsg = 32724; break;
                            case 85 : esri_epsg = 32725; break;
                            case 86 : esri_epsg = 32726; break;
                            case 87 : esri_epsg = 32727; break;
                            case 88 : esri_epsg = 32728; break;
                            case 89 : esri_epsg = 32729; break;
                            case 90 : esri_epsg = 32730; break;
                            case 91 : esri_epsg = 32731; break;
                            case 92 : esri_epsg = 32732; break;
                            case 93 : esri_epsg = 32733; break;
                            case 94 : esri_epsg = 32734; break;
                            case 95 : esri_epsg = 32735; break;
                            case 96 : esri_epsg = 32736; break;
                            case 97 : esri_epsg = 32737; break;
                            case 98 : esri_epsg = 32738; break;
                            case 99 : esri_epsg = 32739; break;
                            case 100 : esri_epsg = 32740; break;
                            case 101 : esri_epsg = 32741; break;
                            case 102 : esri_epsg = 32742; break;
                            case 103 : esri_epsg = 32743; break;
                            case 104 : esri_epsg = 32744; break;
                            case 105 : esri_epsg = 32745; break;
                            case 106 : esri_epsg = 32746; break;
                            case 107 : esri_epsg = 32747; break;
                            case 108 : esri_epsg = 32748; break;
                            case 109 : esri_epsg = 32749; break;
                            case 110 : esri_epsg = 32750; break;
                            case 111 : esri_epsg = 32751; break;
                            case 112 : esri_epsg = 32752; break;
                            case 113 : esri_epsg = 32753; break;
                            case 114 : esri_epsg = 32754; break;
                            case 115 : esri_epsg = 32755; break;
                            case 116 : esri_epsg = 32756; break;
                            case 117 : esri_epsg = 32757; break;
                            case 118 : esri_epsg = 32758; break;
                            case 119 : esri_epsg = 32759; break;
                            case 120 : esri_epsg = 32760; break;
                        }
                        DRAROVEL_CSProjectedCoordinateSystem csUtm = DRAROVEL_CSFactory.ByEPSG(esri_epsg) as DRAROVEL_CSProjectedCoordinateSystem;

                        if( csUtm == null )
                            result = null;
                        else if (csUtm.EPSG == 0)
                            result = null;
                        else
                        {
                            units = getUnits(lst);
                            DRAROVEL_CSGeographicCoordinateSystem geocs = getDatum(lst);
                            if (units == null)
                                result = null;
                            else if (geocs == null)
                                result = null;
                            else
                                result = __Global.CSProjectedCoordinateSystemList().Prepare(
                                        -1,
                                        csUtm.WKT + " " + units.WKT,
                                        geocs.EPSG,
                                        units.EPSG,
                                        csUtm.Projection.EPSG,
                                        csUtm.Projection.Parameters
                                      );

                        }
                    }
                    else if (proj == "STATEPLANE")
                    {
                        int esri_zone = 0 ;
                        int esri_fips = 0 ;
                        if (!IsStringEmpty(lst.get_Values("ZONE")))
                        {
                            esri_zone = getZone( lst );

                            switch (esri_zone)
                            {
                                case 3101 : esri_zone = 101; break;
                                case 3126 : esri_zone = 102; break;
                                case 3151 : esri_zone = 201; break;
                                case 3176 : esri_zone = 202; break;
                                case 3201 : esri_zone = 203; break;
                                case 3226 : esri_zone = 301; break;
                                case 3251 : esri_zone = 302; break;
                                case 3276 : esri_zone = 401; break;
                                case 3301 : esri_zone = 402; break;
                                case 3326 : esri_zone = 403; break;
                                case 3351 : esri_zone = 404; break;
                                case 3376 : esri_zone = 405; break;
                                case 3401 : esri_zone = 406; break;
                                case 3426 : esri_zone = 407; break;
                                case 3451 : esri_zone = 501; break;
                                case 3476 : esri_zone = 502; break;
                                case 3501 : esri_zone = 503; break;
                                case 3526 : esri_zone = 600; break;
                                case 3551 : esri_zone = 700; break;
                                case 3576 : esri_zone = 903; break;
                                case 3601 : esri_zone = 901; break;
                                case 3626 : esri_zone = 902; break;
                                case 3651 : esri_zone = 1001; break;
                                case 3676 : esri_zone = 1002; break;
                                case 3701 : esri_zone = 1101; break;
                                case 3726 : esri_zone = 1102; break;
                                case 3751 : esri_zone = 1103; break;
                                case 3776 : esri_zone = 1201; break;
                                case 3801 : esri_zone = 1202; break;
                                case 3826 : esri_zone = 1301; break;
                                case 3851 : esri_zone = 1302; break;
                                case 3876 : esri_zone = 1401; break;
                                case 3901 : esri_zone = 1402; break;
                                case 3926 : esri_zone = 1501; break;
                                case 3951 : esri_zone = 1502; break;
                                case 3976 : esri_zone = 1601; break;
                                case 4001 : esri_zone = 1602; break;
                                case 4026 : esri_zone = 1701; break;
                                case 4051 : esri_zone = 1702; break;
                                case 4076 : esri_zone = 1801; break;
                                case 4101 : esri_zone = 1802; break;
                                case 4126 : esri_zone = 1900; break;
                                case 4151 : esri_zone = 2001; break;
                                case 4176 : esri_zone = 2002; break;
                                case 4201 : esri_zone = 2101; break;
                                case 4226 : esri_zone = 2102; break;
                                case 4251 : esri_zone = 2103; break;
                                case 4276 : esri_zone = 2201; break;
                                case 4301 : esri_zone = 2202; break;
                                case 4326 : esri_zone = 2203; break;
                                case 4351 : esri_zone = 2301; break;
                                case 4376 : esri_zone = 2302; break;
                                case 4401 : esri_zone = 2401; break;
                                case 4426 : esri_zone = 2402; break;
                                case 4451 : esri_zone = 2403; break;
                                case 4476 : esri_zone = 2501; break;
                                case 4501 : esri_zone = 2502; break;
                                case 4526 : esri_zone = 2503; break;
                                case 4551 : esri_zone = 2601; break;
                                case 4576 : esri_zone = 2602; break;
                                case 4601 : esri_zone = 2701; break;
                                case 4626 : esri_zone = 2702; break;
                                case 4651 : esri_zone = 2703; break;
                                case 4676 : esri_zone = 2800; break;
                                case 4701 : esri_zone = 2900; break;
                                case 4726 : esri_zone = 3001; break;
                                case 4751 : esri_zone = 3002; break;
                                case 4776 : esri_zone = 3003; break;
                                case 4801 : esri_zone = 3101; break;
                                case 4826 : esri_zone = 3102; break;
                                case 4851 : esri_zone = 3103; break;
                                case 4876 : esri_zone = 3104; break;
                                case 4901 : esri_zone = 3200; break;
                                case 4926 : esri_zone = 3301; break;
                                case 4951 : esri_zone = 3302; break;
                                case 4976 : esri_zone = 3401; break;
                                case 5001 : esri_zone = 3402; break;
                                case 5026 : esri_zone = 3501; break;
                                case 5051 : esri_zone = 3502; break;
                                case 5076 : esri_zone = 3601; break;
                                case 5101 : esri_zone = 3602; break;
                                case 5126 : esri_zone = 3701; break;
                                case 5151 : esri_zone = 3702; break;
                                case 5176 : esri_zone = 3800; break;
                                case 5201 : esri_zone = 3901; break;
                                case 5226 : esri_zone = 3902; break;
                                case 5251 : esri_zone = 4001; break;
                                case 5276 : esri_zone = 4002; break;
                                case 5301 : esri_zone = 4100; break;
                                case 5326 : esri_zone = 4201; break;
                                case 5351 : esri_zone = 4202; break;
                                case 5376 : esri_zone = 4203; break;
                                case 5401 : esri_zone = 4204; break;
                                case 5426 : esri_zone = 4205; break;
                                case 5451 : esri_zone = 4301; break;
                                case 5476 : esri_zone = 4302; break;
                                case 5501 : esri_zone = 4303; break;
                                case 5526 : esri_zone = 4400; break;
                                case 5551 : esri_zone = 4501; break;
                                case 5576 : esri_zone = 4502; break;
                                case 5601 : esri_zone = 4601; break;
                                case 5626 : esri_zone = 4602; break;
                                case 5651 : esri_zone = 4701; break;
                                case 5676 : esri_zone = 4702; break;
                                case 5701 : esri_zone = 4801; break;
                                case 5726 : esri_zone = 4802; break;
                                case 5751 : esri_zone = 4803; break;
                                case 5776 : esri_zone = 4901; break;
                                case 5801 : esri_zone = 4902; break;
                                case 5826 : esri_zone = 4903; break;
                                case 5851 : esri_zone = 4904; break;
                                case 5876 : esri_zone = 5101; break;
                                case 5901 : esri_zone = 5102; break;
                                case 5926 : esri_zone = 5103; break;
                                case 5951 : esri_zone = 5104; break;
                                case 5976 : esri_zone = 5105; break;
                                case 6001 : esri_zone = 5201; break;
                                case 6026 : esri_zone = 5200; break;
                                case 6051 : esri_zone = 5201; break;
                                case 6076 : esri_zone = 5200; break;
                                case 6101 : esri_zone = 5001; break;
                                case 6126 : esri_zone = 5002; break;
                                case 6151 : esri_zone = 5003; break;
                                case 6176 : esri_zone = 5004; break;
                                case 6201 : esri_zone = 5005; break;
                                case 6226 : esri_zone = 5006; break;
                                case 6251 : esri_zone = 5007; break;
                                case 6276 : esri_zone = 5008; break;
                                case 6301 : esri_zone = 5009; break;
                                case 6326 : esri_zone = 5010; break;
                                case 6351 : esri_zone = 2111; break;
                                case 6376 : esri_zone = 2112; break;
                                case 6401 : esri_zone = 2113; break;
                                case 6426 : esri_zone = 1703; break;
                            }
                            esri_fips = esri_zone;
                        }
                        String fipsZone = lst.get_Values("FIPSZONE");
                        if (!IsStringEmpty(fipsZone))
                            esri_fips = StrToInt(fipsZone);

                        esri_zone = 0;
                        switch (esri_fips)
                        {
                            case 201 : esri_zone = 102648; break;
                            case 202 : esri_zone = 102649; break;
                            case 203 : esri_zone = 102650; break;
                            case 401 : esri_zone = 102641; break;
                            case 402 : esri_zone = 102642; break;
                            case 403 : esri_zone = 102643; break;
                            case 404 : esri_zone = 102644; break;
                            case 405 : esri_zone = 102645; break;
                            case 406 : esri_zone = 102646; break;
                            case 407 : esri_zone = 0; break;
                            case 501 : esri_zone = 102653; break;
                            case 502 : esri_zone = 102654; break;
                            case 503 : esri_zone = 102655; break;
                            case 901 : esri_zone = 102658; break;
                            case 902 : esri_zone = 102659; break;
                            case 903 : esri_zone = 102600; break;
                            case 1101 : esri_zone = 102668; break;
                            case 1102 : esri_zone = 102669; break;
                            case 1103 : esri_zone = 102670; break;
                            case 2111 : esri_zone = 102688; break;
                            case 2112 : esri_zone = 102689; break;
                            case 2113 : esri_zone = 102690; break;
                            case 2201 : esri_zone = 102691; break;
                            case 2202 : esri_zone = 102692; break;
                            case 2203 : esri_zone = 102693; break;
                            case 2401 : esri_zone = 102696; break;
                            case 2402 : esri_zone = 102697; break;
                            case 2403 : esri_zone = 102698; break;
                            case 2500 : esri_zone = 102700; break;
                            case 2501 : esri_zone = 0; break;
                            case 2502 : esri_zone = 0; break;
                            case 2503 : esri_zone = 0; break;
                            case 2600 : esri_zone = 102704; break;
                            case 2601 : esri_zone = 0; break;
                            case 2602 : esri_zone = 0; break;
                            case 2701 : esri_zone = 102707; break;
                            case 2702 : esri_zone = 102708; break;
                            case 2703 : esri_zone = 102709; break;
                            case 3001 : esri_zone = 102712; break;
                            case 3002 : esri_zone = 102713; break;
                            case 3003 : esri_zone = 102714; break;
                            case 3101 : esri_zone = 102715; break;
                            case 3102 : esri_zone = 102716; break;
                            case 3103 : esri_zone = 102717; break;
                            case 3104 : esri_zone = 102718; break;
                            case 3900 : esri_zone = 102733; break;
                            case 3901 : esri_zone = 0; break;
                            case 3902 : esri_zone = 0; break;
                            case 4201 : esri_zone = 102737; break;
                            case 4202 : esri_zone = 102738; break;
                            case 4203 : esri_zone = 102739; break;
                            case 4204 : esri_zone = 102740; break;
                            case 4205 : esri_zone = 102741; break;
                            case 4301 : esri_zone = 102742; break;
                            case 4302 : esri_zone = 102743; break;
                            case 4303 : esri_zone = 102744; break;
                            case 4801 : esri_zone = 102752; break;
                            case 4802 : esri_zone = 102753; break;
                            case 4803 : esri_zone = 102754; break;
                            case 4901 : esri_zone = 102755; break;
                            case 4902 : esri_zone = 102756; break;
                            case 4903 : esri_zone = 102757; break;
                            case 4904 : esri_zone = 102758; break;
                            case 5001 : esri_zone = 102631; break;
                            case 5002 : esri_zone = 102632; break;
                            case 5003 : esri_zone = 102633; break;
                            case 5004 : esri_zone = 102634; break;
                            case 5005 : esri_zone = 102635; break;
                            case 5006 : esri_zone = 102636; break;
                            case 5007 : esri_zone = 102637; break;
                            case 5008 : esri_zone = 102638; break;
                            case 5009 : esri_zone = 102639; break;
                            case 5010 : esri_zone = 102640; break;
                            case 5101 : esri_zone = 102661; break;
                            case 5102 : esri_zone = 102662; break;
                            case 5103 : esri_zone = 102663; break;
                            case 5104 : esri_zone = 102664; break;
                            case 5105 : esri_zone = 102665; break;
                            case 5200 : esri_zone = 102761; break;
                            case 5201 : esri_zone = 0; break;
                            case 5202 : esri_zone = 0; break;
                            default :
                              switch ( esri_fips )
                              {
                                case 101 : esri_zone = 102629; break;
                                case 102 : esri_zone = 102630; break;
                                case 301 : esri_zone = 102651; break;
                                case 302 : esri_zone = 102652; break;
                                case 600 : esri_zone = 102656; break;
                                case 700 : esri_zone = 102657; break;
                                case 1001 : esri_zone = 102666; break;
                                case 1002 : esri_zone = 102667; break;
                                case 1201 : esri_zone = 102671; break;
                                case 1202 : esri_zone = 102672; break;
                                case 1301 : esri_zone = 102673; break;
                                case 1302 : esri_zone = 102674; break;
                                case 1401 : esri_zone = 102675; break;
                                case 1402 : esri_zone = 102676; break;
                                case 1501 : esri_zone = 102677; break;
                                case 1502 : esri_zone = 102678; break;
                                case 1601 : esri_zone = 102679; break;
                                case 1602 : esri_zone = 102680; break;
                                case 1701 : esri_zone = 102681; break;
                                case 1702 : esri_zone = 102682; break;
                                case 1801 : esri_zone = 102683; break;
                                case 1802 : esri_zone = 102684; break;
                                case 1900 : esri_zone = 102685; break;
                                case 2001 : esri_zone = 102686; break;
                                case 2002 : esri_zone = 102687; break;
                                case 2301 : esri_zone = 102694; break;
                                case 2302 : esri_zone = 102695; break;
                                case 2800 : esri_zone = 102710; break;
                                case 2900 : esri_zone = 102711; break;
                                case 3200 : esri_zone = 102719; break;
                                case 3301 : esri_zone = 102720; break;
                                case 3302 : esri_zone = 102721; break;
                                case 3401 : esri_zone = 102722; break;
                                case 3402 : esri_zone = 102723; break;
                                case 3501 : esri_zone = 102724; break;
                                case 3502 : esri_zone = 102725; break;
                                case 3601 : esri_zone = 102726; break;
                                case 3602 : esri_zone = 102727; break;
                                case 3701 : esri_zone = 102728; break;
                                case 3702 : esri_zone = 102729; break;
                                case 3800 : esri_zone = 102730; break;
                                case 4001 : esri_zone = 102734; break;
                                case 4002 : esri_zone = 102735; break;
                                case 4100 : esri_zone = 102736; break;
                                case 4400 : esri_zone = 102745; break;
                                case 4501 : esri_zone = 102746; break;
                                case 4502 : esri_zone = 102747; break;
                                case 4601 : esri_zone = 102748; break;
                                case 4602 : esri_zone = 102749; break;
                                case 4701 : esri_zone = 102750; break;
                                case 4702 : esri_zone = 102751; break;
                                case 5300 : esri_zone = 0; break;
                                case 5400 : esri_zone = 65161; break;
                              }
                            break;
                        }
                        DRAROVEL_CSProjectedCoordinateSystem csUtm = DRAROVEL_CSFactory.ByEPSG(esri_zone) as DRAROVEL_CSProjectedCoordinateSystem;
                        if (csUtm == null) result = null;
                        else if (csUtm.EPSG == 0) result = null;
                        else
                        {
                            units = getUnits(lst);
                            DRAROVEL_CSGeographicCoordinateSystem geocs = getDatum(lst);
                            if (units == null)
                                result = null;
                            else if (geocs == null)
                                result = null;
                            else
                                result = __Global.CSProjectedCoordinateSystemList().Prepare(
                                        -1,
                                        csUtm.WKT + " " + units.WKT,
                                        geocs.EPSG,
                                        units.EPSG,
                                        csUtm.Projection.EPSG,
                                        csUtm.Projection.Parameters);

                        }
                    }
                    else if (proj == "GREATBRITIAN_GRID")
                    {
                        int esri_epsg = 27700;
                        DRAROVEL_CSProjectedCoordinateSystem builtin = DRAROVEL_CSFactory.ByEPSG(esri_epsg) as DRAROVEL_CSProjectedCoordinateSystem;
                        if( builtin == null )
                            result = null;
                        else if (builtin.EPSG == 0)
                            result = null;
                        else
                        {
                            DRAROVEL_CSGeographicCoordinateSystem geocs;
                            if (datumDefined(lst)) geocs = getDatum(lst);
                            else geocs = builtin.Geocs;

                            if (unitsDefined(lst)) units = getUnits(lst);
                            else units = builtin.Units;

                            if (units == null)
                                result = null;
                            else if (geocs == null)
                                result = null;
                            else
                                result = __Global.CSProjectedCoordinateSystemList().Prepare(
                                        -1,
                                        builtin.WKT + " " + units.WKT,
                                        geocs.EPSG,
                                        units.EPSG,
                                        builtin.Projection.EPSG,
                                        builtin.Projection.Parameters);
                        }
                    }
                } finally {
                    object lstObj = lst ;
                    FreeObject( ref lstObj ) ;
                }
            }
            catch ( Exception )
            {
            }

            return result;
        }

        internal static Double CSshf(TStringList lst)
        {
            String sVal = lst.get_Values("YSHIFT");
            Double value;
            if (IsStringEmpty(sVal))
                value = 0.0;
            else
                value = DotStrToFloat(sVal);
            return value;
        }

        internal static int getZone(TStringList lst)
        {
            String sVal = lst.get_Values("ZONE");
            int value = StrToInt(sVal);
            return value;
        }

        internal static Boolean unitsDefined( TStringList lst)
        {
            return !IsStringEmpty( lst.get_Values("UNITS") );
        }

        internal static DRAROVEL_CSUnits getUnits( TStringList lst)
        {
            string sVal = lst.get_Values("UNITS");
            DRAROVEL_CSUnits result;
            if (sVal == "DD")
                result = __Global.CSUnitsList( ).ByEPSG(9122);
            else if (sVal == "METERS")
                result = __Global.CSUnitsList( ).ByEPSG(9001);
            else if (sVal == "FEET")
                result = __Global.CSUnitsList( ).ByEPSG(9003);
            else
                result = null;
            return result;
        }

        internal static Boolean datumDefined( TStringList lst)
        {
            return !IsStringEmpty(lst.get_Values("DATUM"));
        }

        internal static DRAROVEL_CSGeographicCoordinateSystem getDatum( TStringList lst)
        {
            string sVal = lst.get_Values("DATUM");
            DRAROVEL_CSGeographicCoordinateSystem result = __Global.CSGeographicCoordinateSystemList( ).ByWKT(sVal);
            if (result == null)
                result = __Global.CSGeographicCoordinateSystemList( ).ByEPSG(4326);
            return result;
        }
    }
}
