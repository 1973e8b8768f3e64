/*
 * Builds a thread-guarded list of coordinate system definitions, each pairing an integer oid with
 * a name, and fills it with a fixed table of datum names. CSDefinitionList locks around each Add
 * and around Init. Init clears the list and then calls the abstract Fill, so it can be repeated
 * without piling up entries. DatumNameList implements Fill by handing itself to FillAll. FillAll
 * wraps the target list in a FillContext and runs three static parts in order, each calling Add
 * once per entry, giving an ascending oid sequence from 1024 to 6903.
 */
using System.Collections.Generic;

using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// List of the known coordinate system definitions.
    /// </summary>
    internal abstract class CSDefinitionList : DRAROVEL_CSAbstractList 
    {
        /// <summary>
        /// The meaning of the three base arguments is defined by DRAROVEL_CSAbstractList.
        /// </summary>
        public CSDefinitionList()
                : base(null, true, false)
        {
        }

        /// <summary>
        /// Add a new definition to the internal list.
        /// </summary>
        /// <param name="_oid">
        /// object identifier
        /// </param>
        /// <param name="_wkt">
        /// definition name
        /// </param>
        public virtual DRAROVEL_CSAbstract Add(int  _oid, string _wkt) 
        {
            // The lock is taken before the object is built, so naming, creating and appending act
            // as one step for callers that go through the same lock; the finally below releases it
            // even when any of them throws.
            LockThread();
            try
            {
                // The name stored is what uniqueWkt returns for this oid and name, not _wkt
                // itself; the object is built with the same oid that was given.
                var obj = new DRAROVEL_CSAbstract( _oid, uniqueWkt(_oid, _wkt) );
                // This resolves to the one-argument Add that takes the built object, a different
                // overload from this method, so there is no recursion here.
                Add(obj);        

                // Returns the same instance that was appended, so the caller gets a reference to
                // the entry now held by the list.
                return obj;
            }
            finally 
            {
                // Runs on both normal return and exception, so a failing Add does not leave the
                // list locked.
                UnlockThread();
            }
        }

        /// <summary>
		/// Initialize internal list of the known definitions.
		/// </summary>
        public override void Init()
        {
            // Clear and Fill run under one lock, so another caller taking the same lock cannot get
            // in between the emptying and the refilling and see a partial list.
            LockThread();
            try
            {
                // Emptying first means a second call to Init starts again from an empty list
                // rather than adding Fill's entries on top of the earlier ones.
                Clear();

                // Fill's own Add calls take the lock again while Init still holds it; if Fill
                // throws partway, the list keeps the entries added up to that point.
                Fill();
            }
            finally 
            {
                // Released in finally, so an exception from Clear or Fill does not keep the list
                // locked.
                UnlockThread();
            }
        }

        /// <summary>
        /// Fill internal list with the known definitions.
        /// </summary>
        public abstract void Fill();

    }

    /// <summary>
    /// List of the known datum names.
    /// </summary>
    internal class DatumNameList : CSDefinitionList
    {
          /// <summary>
        /// Fill internal list with the known definitions.
        /// </summary>
       public override void Fill()
       {
           // Passes this list as the target, so every entry from the three parts lands here.
           FillAll(this);
       }

        /// <summary>
        /// The target is a parameter rather than this, so the same table can fill any
        /// CSDefinitionList; each entry goes through the target's virtual Add, so an override of
        /// Add in the target's class sees every one.
        /// </summary>
        internal void FillAll(CSDefinitionList _cs)
        {
            // The context carries only the target list; the parts receive it by ref and read _cs
            // from it, so it must be set here before the first part runs.
            Internal.DatumNameList.FillContext ls = new Internal.DatumNameList.FillContext(); ls._cs = _cs;
            // The parts run in this order and each lists oids in ascending order: part 1 ends at
            // 6213, part 2 covers 6214 to 6668, and part 3 starts at 6670. Together they fill the
            // list in one ascending sequence.
            fillPart1(ref ls);
            // Must run after part 1 for the list to stay in ascending oid order.
            fillPart2(ref ls);
            // Runs last and adds the highest oids, ending at 6903.
            fillPart3(ref ls);
        }

        /// <summary>
        /// Static, so it touches no instance state and reaches the list only through ls._cs; a
        /// context whose _cs is null would fail with a null reference on the first Add.
        /// </summary>
        internal static void fillPart1(ref Internal.DatumNameList.FillContext ls)
        {
            // First entry of the whole table; oids here start in the 1000s and run up to 1074
            // before jumping to 6001.
            ls._cs.Add(1024 , "D_Hungarian_Datum_1909");
            ls._cs.Add(1029 , "D_Iraqi_Geospatial_Reference_System");
            ls._cs.Add(1031 , "D_MGI_1901");
            ls._cs.Add(1032 , "D_MOLDREF99");
            ls._cs.Add(1037 , "D_Cadastre_1997");
            ls._cs.Add(1042 , "D_Mexican_Datum_of_1993");
            ls._cs.Add(1043 , "D_China_2000");
            ls._cs.Add(1056 , "D_GDBD2009");
            ls._cs.Add(1058 , "D_Bhutan_National_Geodetic_Datum");
            ls._cs.Add(1060 , "D_Islands_Network_2004");
            ls._cs.Add(1061 , "D_ITRF_2008");
            ls._cs.Add(1063 , "D_Marco_Geodesico_Nacional");
            ls._cs.Add(1065 , "D_Costa_Rica_2005");
            ls._cs.Add(1074 , "D_Corrego_Alegre_1961");
            // The oid sequence jumps here from 1074 to 6001 and continues ascending through the
            // 6000s for the rest of the table.
            ls._cs.Add(6001 , "D_Airy_1830");
            ls._cs.Add(6002 , "D_Airy_Modified");
            ls._cs.Add(6003 , "D_Australian");
            ls._cs.Add(6004 , "D_Bessel_1841");
            ls._cs.Add(6005 , "D_Bessel_Modified");
            ls._cs.Add(6006 , "D_Bessel_Namibia");
            ls._cs.Add(6007 , "D_Clarke_1858");
            ls._cs.Add(6008 , "D_Clarke_1866");
            ls._cs.Add(6009 , "D_Clarke_1866_Renteno");
            ls._cs.Add(6010 , "D_Clarke_1880_Benoit");
            ls._cs.Add(6011 , "D_Clarke_1880_IGN");
            ls._cs.Add(6012 , "D_Clarke_1880_RGS");
            ls._cs.Add(6013 , "D_Clarke_1880_Arc");
            ls._cs.Add(6014 , "D_Clarke_1880_SGA");
            ls._cs.Add(6015 , "D_Everest_Adj_1937");
            ls._cs.Add(6016 , "D_Everest_Def_1967");
            ls._cs.Add(6018 , "D_Everest_Modified");
            ls._cs.Add(6019 , "D_GRS_1980");
            ls._cs.Add(6020 , "D_Helmert_1906");
            ls._cs.Add(6021 , "D_Indonesian");
            ls._cs.Add(6022 , "D_International_1924");
            ls._cs.Add(6024 , "D_Krasovsky_1940");
            ls._cs.Add(6031 , "D_GEM_10C");
            ls._cs.Add(6034 , "D_Clarke_1880");
            ls._cs.Add(6036 , "D_GRS_1967");
            ls._cs.Add(6042 , "D_Everest_1830");
            ls._cs.Add(6044 , "D_Everest_Def_1962");
            ls._cs.Add(6045 , "D_Everest_Def_1975");
            ls._cs.Add(6054 , "D_Hughes_1980");
            ls._cs.Add(6120 , "D_Greek");
            ls._cs.Add(6121 , "D_GGRS_1987");
            ls._cs.Add(6122 , "D_ATS_1977");
            ls._cs.Add(6123 , "D_KKJ");
            ls._cs.Add(6126 , "D_Lithuania_1994");
            ls._cs.Add(6128 , "D_Madzansua");
            ls._cs.Add(6130 , "D_Moznet");
            ls._cs.Add(6131 , "D_Indian_1960");
            ls._cs.Add(6132 , "D_FD_1958");
            ls._cs.Add(6133 , "D_Estonia_1992");
            ls._cs.Add(6141 , "D_Israel");
            ls._cs.Add(6142 , "D_Locodjo_1965");
            ls._cs.Add(6143 , "D_Abidjan_1987");
            ls._cs.Add(6144 , "D_Kalianpur_1937");
            ls._cs.Add(6145 , "D_Kalianpur_1962");
            ls._cs.Add(6146 , "D_Kalianpur_1975");
            ls._cs.Add(6147 , "D_Hanoi_1972");
            ls._cs.Add(6148 , "D_Hartebeesthoek_1994");
            ls._cs.Add(6149 , "D_CH1903");
            // The name contains a plus sign and is passed on to Add and uniqueWkt exactly as
            // written.
            ls._cs.Add(6150 , "D_CH1903+");
            ls._cs.Add(6154 , "D_European_1950_ED77");
            ls._cs.Add(6155 , "D_Dabola_1981");
            ls._cs.Add(6157 , "D_Mount_Dillon");
            ls._cs.Add(6159 , "D_European_Libyan_1979");
            ls._cs.Add(6160 , "D_Chos_Malal_1914");
            ls._cs.Add(6162 , "D_Korean_Datum_1985");
            ls._cs.Add(6165 , "D_Bissau");
            ls._cs.Add(6166 , "D_Korean_Datum_1995");
            ls._cs.Add(6168 , "D_Accra");
            ls._cs.Add(6169 , "D_American_Samoa_1962");
            ls._cs.Add(6173 , "D_IRENET95");
            ls._cs.Add(6176 , "D_Australian_Antarctic_1998");
            ls._cs.Add(6180 , "D_Estonia_1997");
            ls._cs.Add(6181 , "D_Luxembourg_1930");
            ls._cs.Add(6182 , "D_Azores_Occidental_Islands_1939");
            ls._cs.Add(6183 , "D_Azores_Central_Islands_1948");
            ls._cs.Add(6184 , "D_Azores_Oriental_Islands_1940");
            ls._cs.Add(6185 , "D_Madeira_1936");
            ls._cs.Add(6191 , "D_Albanian_1987");
            ls._cs.Add(6192 , "D_Douala_1948");
            ls._cs.Add(6193 , "D_Manoca_1962");
            ls._cs.Add(6196 , "D_Ammassalik_1958");
            ls._cs.Add(6198 , "D_Kousseri");
            ls._cs.Add(6199 , "D_Egypt_1930");
            ls._cs.Add(6201 , "D_Adindan");
            ls._cs.Add(6202 , "D_Australian_1966");
            ls._cs.Add(6203 , "D_Australian_1984");
            ls._cs.Add(6204 , "D_Ain_el_Abd_1970");
            ls._cs.Add(6205 , "D_Afgooye");
            ls._cs.Add(6206 , "D_Agadez");
            ls._cs.Add(6207 , "D_Lisbon");
            ls._cs.Add(6208 , "D_Aratu");
            ls._cs.Add(6209 , "D_Arc_1950");
            ls._cs.Add(6210 , "D_Arc_1960");
            ls._cs.Add(6211 , "D_Batavia");
            ls._cs.Add(6212 , "D_Barbados_1938");
            // Last entry of part 1; part 2 continues with the next oid, 6214.
            ls._cs.Add(6213 , "D_Beduaram");
        }

        /// <summary>
        /// Same pattern as fillPart1: static, works only through ls._cs and appends its entries in
        /// ascending oid order.
        /// </summary>
        internal static void fillPart2(ref Internal.DatumNameList.FillContext ls)
        {
            ls._cs.Add(6214 , "D_Beijing_1954");
            ls._cs.Add(6215 , "D_Belge_1950");
            ls._cs.Add(6216 , "D_Bermuda_1957");
            ls._cs.Add(6218 , "D_Bogota");
            ls._cs.Add(6219 , "D_Bukit_Rimpah");
            ls._cs.Add(6220 , "D_Camacupa");
            ls._cs.Add(6221 , "D_Campo_Inchauspe");
            ls._cs.Add(6222 , "D_Cape");
            ls._cs.Add(6223 , "D_Carthage");
            ls._cs.Add(6224 , "D_Chua");
            ls._cs.Add(6225 , "D_Corrego_Alegre");
            ls._cs.Add(6226 , "D_Cote_d_Ivoire");
            ls._cs.Add(6227 , "D_Deir_ez_Zor");
            ls._cs.Add(6228 , "D_Douala");
            ls._cs.Add(6229 , "D_Egypt_1907");
            ls._cs.Add(6230 , "D_European_1950");
            ls._cs.Add(6231 , "D_European_1987");
            ls._cs.Add(6232 , "D_Fahud");
            ls._cs.Add(6234 , "D_Garoua");
            ls._cs.Add(6235 , "D_Guyane_Francaise");
            ls._cs.Add(6236 , "D_Hu_Tzu_Shan");
            ls._cs.Add(6237 , "D_Hungarian_1972");
            ls._cs.Add(6238 , "D_Indonesian_1974");
            ls._cs.Add(6239 , "D_Indian_1954");
            ls._cs.Add(6240 , "D_Indian_1975");
            ls._cs.Add(6241 , "D_Jamaica_1875");
            ls._cs.Add(6242 , "D_Jamaica_1969");
            ls._cs.Add(6243 , "D_Kalianpur_1880");
            ls._cs.Add(6244 , "D_Kandawala");
            ls._cs.Add(6245 , "D_Kertau");
            ls._cs.Add(6246 , "D_Kuwait_Oil_Company");
            ls._cs.Add(6247 , "D_La_Canoa");
            ls._cs.Add(6249 , "D_Lake");
            ls._cs.Add(6250 , "D_Leigon");
            ls._cs.Add(6251 , "D_Liberia_1964");
            ls._cs.Add(6252 , "D_Lome");
            ls._cs.Add(6253 , "D_Luzon_1911");
            ls._cs.Add(6254 , "D_Hito_XVIII_1963");
            ls._cs.Add(6255 , "D_Herat_North");
            ls._cs.Add(6256 , "D_Mahe_1971");
            ls._cs.Add(6257 , "D_Makassar");
            ls._cs.Add(6258 , "D_ETRS_1989");
            ls._cs.Add(6259 , "D_Malongo_1987");
            ls._cs.Add(6260 , "D_Manoca");
            ls._cs.Add(6261 , "D_Merchich");
            ls._cs.Add(6262 , "D_Massawa");
            ls._cs.Add(6263 , "D_Minna");
            ls._cs.Add(6265 , "D_Monte_Mario");
            ls._cs.Add(6266 , "D_Mporaloko");
            ls._cs.Add(6274 , "D_Datum_73");
            ls._cs.Add(6283 , "D_GDA_1994");
            ls._cs.Add(6288 , "D_Loma_Quintana");
            ls._cs.Add(6289 , "D_Amersfoort");
            ls._cs.Add(6306 , "D_Bern_1938");
            ls._cs.Add(6312 , "D_MGI");
            ls._cs.Add(6313 , "D_Belge_1972");
            ls._cs.Add(6314 , "D_Deutsches_Hauptdreiecksnetz");
            ls._cs.Add(6315 , "D_Conakry_1905");
            ls._cs.Add(6316 , "D_Dealul_Piscului_1933");
            ls._cs.Add(6317 , "D_Dealul_Piscului_1970");
            ls._cs.Add(6319 , "D_Kuwait_Utility");
            // The oids jump from 6319 to 6600 here, with no entries between them.
            ls._cs.Add(6600 , "D_Anguilla_1957");
            ls._cs.Add(6601 , "D_Antigua_1943");
            ls._cs.Add(6602 , "D_Dominica_1945");
            ls._cs.Add(6603 , "D_Grenada_1953");
            ls._cs.Add(6604 , "D_Montserrat_1958");
            ls._cs.Add(6608 , "D_NAD_1927_Definition_1976");
            ls._cs.Add(6609 , "D_NAD_1927_CGQ77");
            ls._cs.Add(6611 , "D_Hong_Kong_1980");
            ls._cs.Add(6612 , "D_JGD_2000");
            ls._cs.Add(6613 , "D_Gunung_Segara");
            ls._cs.Add(6621 , "D_Fort_Marigot");
            ls._cs.Add(6623 , "D_CSG_1967");
            ls._cs.Add(6625 , "D_Fort_Desaix");
            ls._cs.Add(6630 , "D_IGN72_Nuku_Hiva");
            ls._cs.Add(6632 , "D_Combani_1950");
            ls._cs.Add(6633 , "D_IGN56_Lifou");
            ls._cs.Add(6634 , "D_IGN72_Grande_Terre");
            ls._cs.Add(6639 , "D_MOP78");
            ls._cs.Add(6641 , "D_IGN53_Mare");
            ls._cs.Add(6646 , "D_Grand_Comoros");
            ls._cs.Add(6647 , "D_ITRF_1988");
            ls._cs.Add(6648 , "D_ITRF_1989");
            ls._cs.Add(6649 , "D_ITRF_1990");
            ls._cs.Add(6650 , "D_ITRF_1991");
            ls._cs.Add(6651 , "D_ITRF_1992");
            ls._cs.Add(6652 , "D_ITRF_1993");
            ls._cs.Add(6653 , "D_ITRF_1994");
            ls._cs.Add(6654 , "D_ITRF_1996");
            ls._cs.Add(6655 , "D_ITRF_1997");
            ls._cs.Add(6656 , "D_ITRF_2000");
            ls._cs.Add(6658 , "D_Hjorsey_1955");
            ls._cs.Add(6659 , "D_Islands_Network_1993");
            ls._cs.Add(6660 , "D_Helle_1954");
            ls._cs.Add(6661 , "D_Latvia_1992");
            ls._cs.Add(6664 , "D_Azores_Oriental_Islands_1995");
            ls._cs.Add(6665 , "D_Azores_Central_Islands_1995");
            ls._cs.Add(6666 , "D_Lisbon_1890");
            ls._cs.Add(6667 , "D_Iraq_Kuwait_Boundary_1992");
            // Last entry of part 2 at 6668; part 3 resumes at 6670, so 6669 is not in the table.
            ls._cs.Add(6668 , "D_European_1979");
        }

        /// <summary>
        /// Same pattern as the other parts; FillAll runs it last, and it holds the highest oids.
        /// </summary>
        internal static void fillPart3(ref Internal.DatumNameList.FillContext ls)
        {
            ls._cs.Add(6670 , "D_IGM_1995");
            ls._cs.Add(6672 , "D_Chatham_Island_1971");
            ls._cs.Add(6673 , "D_Chatham_Islands_1979");
            ls._cs.Add(6675 , "D_Guam_1963");
            ls._cs.Add(6677 , "D_Lao_1993");
            ls._cs.Add(6678 , "D_Lao_National_Datum_1997");
            ls._cs.Add(6679 , "D_Jouik_1961");
            ls._cs.Add(6682 , "D_Gulshan_303");
            ls._cs.Add(6684 , "D_Gan_1970");
            ls._cs.Add(6686 , "D_MAGNA");
            ls._cs.Add(6688 , "D_Fatu_Iva_1972");
            ls._cs.Add(6689 , "D_IGN63_Hiva_Oa");
            ls._cs.Add(6691 , "D_Moorea_1987");
            ls._cs.Add(6692 , "D_Maupiti_1983");
            ls._cs.Add(6695 , "D_Katanga_1955");
            ls._cs.Add(6696 , "D_Kasai_1953");
            ls._cs.Add(6697 , "D_IGC_1962_Arc_of_the_6th_Parallel_South");
            ls._cs.Add(6698 , "D_Kerguelen_Island_1949");
            ls._cs.Add(6699 , "D_Le_Pouce_1934");
            ls._cs.Add(6700 , "D_IGN_Astro_1960");
            ls._cs.Add(6701 , "D_Institut_Geographique_du_Congo_Belge_1955");
            ls._cs.Add(6702 , "D_Mauritania_1999");
            ls._cs.Add(6703 , "D_Mhast_1951");
            ls._cs.Add(6704 , "D_Mhast_Onshore");
            ls._cs.Add(6705 , "D_Mhast_Offshore");
            ls._cs.Add(6706 , "D_Egypt_Gulf_of_Suez_S_650_TL");
            ls._cs.Add(6708 , "D_Anna_1_1965");
            ls._cs.Add(6709 , "D_Beacon_E_1945");
            ls._cs.Add(6710 , "D_DOS_71_4");
            ls._cs.Add(6711 , "D_Astro_1952");
            ls._cs.Add(6712 , "D_Ascension_Island_1958");
            ls._cs.Add(6713 , "D_Ayabelle");
            ls._cs.Add(6714 , "D_Bellevue_IGN");
            ls._cs.Add(6715 , "D_Camp_Area");
            ls._cs.Add(6716 , "D_Canton_1966");
            ls._cs.Add(6717 , "D_Cape_Canaveral");
            ls._cs.Add(6719 , "D_Easter_Island_1967");
            ls._cs.Add(6720 , "D_Fiji_1986");
            ls._cs.Add(6721 , "D_Fiji_1956");
            ls._cs.Add(6722 , "D_ISTS_061_1968");
            ls._cs.Add(6723 , "D_Grand_Cayman_1959");
            ls._cs.Add(6724 , "D_ISTS_073_1969");
            ls._cs.Add(6725 , "D_Johnston_Island_1961");
            ls._cs.Add(6726 , "D_Little_Cayman_1961");
            ls._cs.Add(6727 , "D_Midway_1961");
            ls._cs.Add(6735 , "D_Kusaie_1951");
            ls._cs.Add(6736 , "D_Deception_Island");
            ls._cs.Add(6737 , "D_Korea_2000");
            ls._cs.Add(6738 , "D_Hong_Kong_1963");
            ls._cs.Add(6739 , "D_Hong_Kong_1963_67");
            ls._cs.Add(6741 , "D_Faroe_Datum_1954");
            ls._cs.Add(6742 , "D_GDM_2000");
            ls._cs.Add(6743 , "D_Karbala_1979_Polservice");
            ls._cs.Add(6747 , "D_Greenland_1996");
            ls._cs.Add(6751 , "D_Kertau_RSO");
            ls._cs.Add(6753 , "D_fk89");
            ls._cs.Add(6754 , "D_Libyan_Geodetic_Datum_2006");
            ls._cs.Add(6755 , "D_Datum_Geodesi_Nasional_1995");
            ls._cs.Add(6758 , "D_Jamaica_2001");
            ls._cs.Add(6761 , "D_Croatian_Terrestrial_Reference_System");
            ls._cs.Add(6762 , "D_Bermuda_2000");
            // After 6762 the oids jump to 6896; the last three entries are 6896, 6901 and 6903.
            ls._cs.Add(6896 , "D_ITRF_2005");
            ls._cs.Add(6901 , "D_ATF");
            // Highest oid in the table and the last Add that FillAll triggers.
            ls._cs.Add(6903 , "D_Madrid_1870");
        }

        #region Nested Types
        /// <summary>
        /// Private helper structure.
        /// </summary>   
        internal struct FillContext
        {
            /// <summary>
            /// The only member; set once in FillAll and read by every Add in the three parts.
            /// </summary>
            public CSDefinitionList _cs;
        }
        #endregion
    }
}
