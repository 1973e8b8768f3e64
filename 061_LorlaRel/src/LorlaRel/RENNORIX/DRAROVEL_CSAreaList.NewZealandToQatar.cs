/*
 * Registers the areas of use for coordinate reference systems into a shared list. Each row gives
 * an integer code, a descriptive name and four bounds whose values fit west longitude, south
 * latitude, east longitude and north latitude, as in 171.88,-42.95,173.55,-42.09. Two static
 * methods take the same AreaListTarget by ref and append straight to its _cs collection. A few
 * rows chain MarkDeprecated(true) onto the value Add returns, which flags that entry in place. No
 * code number is added by both methods, so the split between them decides only which call
 * registers a given area.
 */
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX {
    /// <summary>
    ///  List of areas of use of the Coordinate Reference Systems.
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Appends New Zealand regional rows, then rows for names from North Macedonia through the
        /// Norway onshore strips. Because list is a ref parameter, every Add goes through the
        /// caller's own variable. The method returns nothing and does no checks of its own, so any
        /// rejection of a row is left to Add.
        /// </summary>
        internal static void AddAreasNewZealandToNorway( ref AreaListTarget list )
        {
            // In each row the second bound is below the fourth and, outside the antimeridian
            // cases, the first is below the third. For Amuri, longitude runs 171.88 to 173.55 and
            // latitude runs -42.95 to -42.09, a box about 1.67° wide and 0.86° tall.
            list._cs.Add( 3788,"New Zealand - South Island - Amuri mc",171.88,-42.95,173.55,-42.09 );
            list._cs.Add( 3789,"New Zealand - South Island - Hokitika mc",170.39,-43.23,171.89,-42.41 );
            list._cs.Add( 3790,"New Zealand - South Island - Mount Pleasant mc",171.11,-43.96,173.38,-42.69 );
            list._cs.Add( 3791,"New Zealand - South Island - Okarito mc",169.21,-43.85,170.89,-43.0 );
            list._cs.Add( 3792,"New Zealand - South Island - Gawler mc",170.68,-44.25,172.26,-43.13 );
            list._cs.Add( 3794,"New Zealand - South Island - Jacksons Bay mc",168.02,-44.4,170.01,-43.67 );
            list._cs.Add( 3795,"New Zealand - South Island - Lindis Peak mc",168.62,-45.4,170.24,-43.71 );
            list._cs.Add( 3796,"New Zealand - South Island - Observation Point mc",169.77,-45.82,171.24,-44.61 );
            list._cs.Add( 3797,"New Zealand - South Island - Mount Nicholas mc",167.72,-45.58,169.11,-44.29 );
            list._cs.Add( 3798,"New Zealand - South Island - North Taieri mc",168.64,-46.73,170.87,-45.23 );
            list._cs.Add( 3799,"New Zealand - South Island - Mount York mc",166.37,-46.33,168.21,-44.53 );
            list._cs.Add( 3800,"New Zealand - South and Stewart Islands - Bluff mc",167.29,-47.33,168.97,-45.33 );
            list._cs.Add( 3801,"New Zealand - South Island - Bluff vcrs",168.01,-46.71,168.86,-46.26 );
            list._cs.Add( 3802,"New Zealand - South Island - Nelson vcrs",171.82,-42.44,174.46,-40.44 );
            list._cs.Add( 3803,"New Zealand - South Island - Dunedin vcrs",167.73,-46.4,171.28,-43.82 );
            list._cs.Add( 3804,"New Zealand - South Island - Lyttleton vcrs",168.95,-44.92,173.77,-41.6 );
            list._cs.Add( 3806,"New Zealand - South Island - Dunedin-Bluff vcrs",166.37,-46.73,169.95,-44.52 );
            list._cs.Add( 3818,"New Zealand - North Island - Tararu vcrs",175.44,-37.21,175.99,-36.78 );
            // Chatham Island lies east of 180°, so both of its longitudes are negative (-176.92 to
            // -176.2) while the mainland rows use positive values near 166–179.
            list._cs.Add( 3894,"New Zealand - Chatham Island onshore",-176.92,-44.18,-176.2,-43.67 );
            // Row position follows the code number, not the name. That is why Mozambique (3929)
            // sits between 3894 and 3970 in this ascending run of New Zealand codes.
            list._cs.Add( 3929,"Mozambique - west of 36°E",30.21,-27.58,36.0,-11.41 );
            list._cs.Add( 3970,"New Zealand - nearshore west of 168°E",165.87,-47.65,168.0,-42.59 );
            list._cs.Add( 3971,"New Zealand - nearshore 168°E to 174°E",168.0,-47.64,174.0,-33.89 );
            list._cs.Add( 3972,"New Zealand - nearshore east of 174°E",174.0,-44.13,179.27,-34.24 );
            list._cs.Add( 3973,"New Zealand - onshore",166.37,-47.33,178.63,-34.1 );
            // The west bound is exactly -180.0, the edge of the longitude range. The box therefore
            // starts at the antimeridian and runs east to -174.0.
            list._cs.Add( 3992,"New Zealand - offshore 180°W to 174°W",-180.0,-52.97,-174.0,-25.88 );
            // A second ascending run of codes starts here at 1148 and climbs to 3671 at the end of
            // the method.
            list._cs.Add( 1148,"North Macedonia",20.45,40.85,23.04,42.36 );
            list._cs.Add( 1176,"Nicaragua",-89.43,9.75,-79.76,16.26 );
            list._cs.Add( 1177,"Niger",0.16,11.69,16.0,23.53 );
            list._cs.Add( 1178,"Nigeria",2.66,1.92,14.65,13.9 );
            list._cs.Add( 1179,"Niue",-172.01,-22.49,-166.31,-16.58 );
            list._cs.Add( 1180,"Norfolk Island",163.36,-32.48,173.35,-25.61 );
            list._cs.Add( 1181,"Northern Mariana Islands",141.33,12.38,149.55,23.9 );
            list._cs.Add( 1182,"Norway",-3.34,56.08,38.0,84.72 );
            list._cs.Add( 1325,"North America - Canada and USA (CONUS, Alaska mainland)",-172.54,23.81,-47.74,86.46 );
            // The west value 167.65 is larger than the east value -47.74. Read as a box, it wraps
            // across the 180° meridian, from the western Pacific eastward to the Atlantic. Code
            // that reads these bounds must allow for that ordering.
            list._cs.Add( 1349,"North America - NAD27",167.65,7.15,-47.74,83.17 );
            list._cs.Add( 1350,"North America - NAD83",167.65,14.92,-47.74,86.46 );
            list._cs.Add( 1352,"Norway - onshore",4.68,57.93,31.22,71.21 );
            list._cs.Add( 1713,"Nigeria - east of 10.5°E",10.49,6.43,14.65,13.72 );
            list._cs.Add( 1714,"Nigeria - 6.5°E to 10.5°E",6.5,3.57,10.51,13.53 );
            list._cs.Add( 1715,"Nigeria - west of 6.5°E",2.69,3.57,6.5,13.9 );
            list._cs.Add( 1716,"Nigeria - offshore deep water - west of 6°E",2.66,1.92,6.0,6.14 );
            list._cs.Add( 1717,"Nigeria - offshore deep water",2.66,1.92,7.82,6.14 );
            // The deprecated flag is set on the returned entry in the same statement, so the area
            // is still registered under its code but marked.
            list._cs.Add( 1730,"North America - NAVD88",-168.0,25.0,-52.0,58.0 ).MarkDeprecated( true );
            // The NAD27 strips, codes 2137 to 2150, each span 6° of longitude. Some edges reach
            // slightly past the name, as with -90.01 for 2146, so neighbouring strips can share a
            // sliver of longitude.
            list._cs.Add( 2137,"North America - 144°W to 138°W and NAD27 by country",-144.0,53.47,-138.0,73.59 );
            list._cs.Add( 2138,"North America - 138°W to 132°W and NAD27 by country - onshore",-138.0,52.58,-132.0,73.04 );
            list._cs.Add( 2139,"North America - 132°W to 126°W and NAD27 by country - onshore",-132.0,49.18,-126.0,72.03 );
            list._cs.Add( 2140,"North America - 126°W to 120°W and NAD27 by country - onshore",-126.0,34.4,-120.0,77.13 );
            list._cs.Add( 2141,"North America - 120°W to 114°W and NAD27 by country - onshore",-120.0,26.93,-114.0,78.13 );
            list._cs.Add( 2142,"North America - 114°W to 108°W and NAD27 by country",-114.0,18.66,-108.0,78.81 );
            list._cs.Add( 2143,"North America - 108°W to 102°W and NAD27 by country",-108.0,17.86,-102.0,79.42 );
            list._cs.Add( 2144,"North America - 102°W to 96°W and NAD27 by country",-102.0,15.59,-96.0,80.74 );
            list._cs.Add( 2145,"North America - 96°W to 90°W and NAD27 by country",-96.0,13.63,-90.0,81.96 );
            list._cs.Add( 2146,"North America - 90°W to 84°W and NAD27 by country",-90.01,9.27,-84.0,82.54 );
            list._cs.Add( 2147,"North America - 84°W to 78°W and NAD27 by country",-84.0,7.98,-78.0,83.03 );
            list._cs.Add( 2148,"North America - 78°W to 72°W and NAD27 by country",-78.0,18.83,-72.0,83.16 );
            list._cs.Add( 2149,"North America - 72°W to 66°W and NAD27 by country",-72.0,33.61,-66.0,83.17 );
            list._cs.Add( 2150,"North America - 66°W to 60°W and NAD27 by country",-66.0,38.21,-60.0,82.97 );
            // 2331 is kept but marked deprecated. 2332 on the next line covers a box that contains
            // it: -3.35 to 38.0 against -0.5 to 32.02, and 65.0 to 84.73 against 65.0 to 72.0.
            list._cs.Add( 2331,"Norway - offshore north of 65°N",-0.5,65.0,32.02,72.0 ).MarkDeprecated( true );
            list._cs.Add( 2332,"Norway - offshore north of 65°N; Svalbard",-3.35,65.0,38.0,84.73 );
            list._cs.Add( 2333,"Norway - offshore 62°N to 65°N and west of 5°E",-0.49,62.0,5.0,65.0 );
            list._cs.Add( 2334,"Norway - North Sea - offshore south of 62°N",1.37,56.08,11.14,62.0 );
            list._cs.Add( 2371,"Nigeria - south",4.35,4.22,9.45,6.95 );
            list._cs.Add( 2601,"Norway - offshore north of 62°N; Svalbard",-3.35,62.0,38.0,84.73 );
            list._cs.Add( 2771,"Niger - southeast",7.81,12.8,14.9,16.7 );
            list._cs.Add( 2981,"Nigeria - offshore",2.66,1.92,8.49,6.38 );
            list._cs.Add( 3113,"Nigeria - OML 58",6.53,5.05,6.84,5.36 );
            // The NAD83 strips are spread over both methods. Codes 3114–3117, 3404–3407 and
            // 3419–3420 are here, and 3864, 3866, 3867 and 3872 are added by
            // AddAreasNewZealandToQatar.
            list._cs.Add( 3114,"North America - 96°W to 90°W and NAD83 by country",-96.0,25.61,-90.0,84.0 );
            list._cs.Add( 3115,"North America - 90°W to 84°W and NAD83 by country",-90.0,23.97,-84.0,84.0 );
            list._cs.Add( 3116,"North America - 84°W to 78°W and NAD83 by country",-84.0,23.81,-78.0,84.0 );
            list._cs.Add( 3117,"North America - 78°W to 72°W and NAD83 by country",-78.0,28.28,-72.0,84.0 );
            list._cs.Add( 3206,"North America - Bahamas and USA - Florida - onshore",-82.33,20.86,-72.68,30.83 );
            list._cs.Add( 3286,"Nicaragua - onshore",-87.74,10.7,-83.08,15.03 );
            list._cs.Add( 3287,"Nigeria - onshore",2.69,4.22,14.65,13.9 );
            list._cs.Add( 3338,"New Zealand - Stewart Island",167.29,-47.33,168.34,-46.63 );
            list._cs.Add( 3404,"North America - 120°W to 114°W and NAD83 by country",-120.0,30.88,-114.0,83.5 );
            list._cs.Add( 3405,"North America - 114°W to 108°W and NAD83 by country",-114.0,31.33,-108.0,84.0 );
            list._cs.Add( 3406,"North America - 108°W to 102°W and NAD83 by country",-108.0,28.98,-102.0,84.0 );
            list._cs.Add( 3407,"North America - 102°W to 96°W and NAD83 by country",-102.0,25.83,-96.0,84.0 );
            list._cs.Add( 3419,"North America - 72°W to 66°W and NAD83 by country",-72.0,14.92,-66.0,84.0 );
            list._cs.Add( 3420,"North America - 66°W to 60°W and NAD83 by country",-66.0,15.63,-60.0,84.0 );
            list._cs.Add( 3467,"North America - Great Lakes basin",-93.17,40.99,-74.47,50.74 );
            list._cs.Add( 3468,"North America - Great Lakes basin and St Lawrence Seaway",-93.17,40.99,-54.75,52.22 );
            list._cs.Add( 3590,"Nigeria - 4°N to 5°N, 6°E to 8°E",5.99,3.99,8.01,5.01 );
            // These 1° Norway onshore strips run from 10°E to 27°E. The strips west of 10°E and
            // from 27°E to 29°E are added by the other method.
            list._cs.Add( 3650,"Norway - onshore - 10°E to 11°E",10.0,58.9,11.0,65.04 );
            list._cs.Add( 3651,"Norway - onshore - 11°E to 12°E",11.0,58.88,12.0,65.76 );
            list._cs.Add( 3653,"Norway - onshore - 12°E to 13°E",12.0,59.88,13.0,68.15 );
            list._cs.Add( 3654,"Norway - onshore - 13°E to 14°E",13.0,64.01,14.0,68.37 );
            list._cs.Add( 3655,"Norway - onshore - 14°E to 15°E",14.0,64.03,15.0,69.05 );
            list._cs.Add( 3656,"Norway - onshore - 15°E to 16°E",15.0,66.14,16.0,69.35 );
            list._cs.Add( 3657,"Norway - onshore - 16°E to 17°E",16.0,66.88,17.0,69.45 );
            list._cs.Add( 3658,"Norway - onshore - 17°E to 18°E",17.0,67.94,18.0,69.68 );
            list._cs.Add( 3660,"Norway - onshore - 18°E to 19°E",18.0,68.04,19.0,70.27 );
            list._cs.Add( 3661,"Norway - onshore - 19°E to 20°E",19.0,68.33,20.0,70.34 );
            list._cs.Add( 3662,"Norway - onshore - 20°E to 21°E",20.0,68.37,21.0,70.29 );
            list._cs.Add( 3663,"Norway - onshore - 21°E to 22°E",21.0,69.03,22.0,70.71 );
            list._cs.Add( 3665,"Norway - onshore - 22°E to 23°E",22.0,68.69,23.0,70.81 );
            list._cs.Add( 3667,"Norway - onshore - 23°E to 24°E",23.0,68.62,24.0,71.08 );
            list._cs.Add( 3668,"Norway - onshore - 24°E to 25°E",24.0,68.58,25.0,71.16 );
            list._cs.Add( 3669,"Norway - onshore - 25°E to 26°E",25.0,68.59,26.0,71.21 );
            // The last row closes the second run, so the largest code this method adds is 3992,
            // from the first run.
            list._cs.Add( 3671,"Norway - onshore - 26°E to 27°E",26.0,69.71,27.0,71.17 );
        }
        /// <summary>
        /// Despite the name, this method first appends more New Zealand, Nigeria, Nicaragua, North
        /// America, Northern Mariana Islands, Norfolk Island and Norway rows that sit beside those
        /// of AddAreasNewZealandToNorway. It then adds the Oman through Qatar names and a few
        /// Norway, Portugal, Romania, Russia and Poland rows. Its statements use the same Add call,
        /// with compact spacing in the first block.
        /// </summary>
        internal static void AddAreasNewZealandToQatar(ref AreaListTarget list)
        {
            // Timaru (3793) falls inside the 3788–3806 run of South Island rows in the other
            // method, which does not add 3793 itself.
            list._cs.Add(3793,"New Zealand - South Island - Timaru mc",169.82,-44.98,171.55,-43.35);
            // This deep-water box starts at 6.0, the same value where 1716 ("west of 6°E") ends. A
            // longitude of exactly 6.0 therefore falls in both boxes.
            list._cs.Add(3812,"Nigeria - offshore deep water - east of 6°E",6.0,2.61,7.82,3.68);
            list._cs.Add(3813,"Nigeria - offshore blocks OPL 209, 219 and 220",4.01,3.25,6.96,5.54);
            list._cs.Add(3814,"Nigeria - offshore blocks OML 99-102 and OPL 222 and 223",7.16,3.25,8.25,4.51);
            list._cs.Add(3815,"Nigeria - offshore blocks OPL 209-213 and 316",3.83,4.22,5.17,6.31);
            list._cs.Add(3816,"Nigeria - offshore blocks OPL 217-223",5.58,3.24,8.0,3.86);
            list._cs.Add(3817,"Nigeria - offshore blocks OPL 210, 213, 217 and 218",4.41,3.24,6.29,5.54);
            list._cs.Add(3819,"Nigeria - offshore blocks OPL 215 and 221",5.02,3.25,7.31,4.23);
            list._cs.Add(3824,"Nigeria - Gongola Basin",9.41,8.78,12.13,11.63);
            // 12°48'N converts to 12 + 48/60 = 12.8. That value is the south bound here and the
            // north bound of 3847, so the two halves of Nicaragua meet on that line.
            list._cs.Add(3844,"Nicaragua - onshore north of 12°48'N",-87.74,12.8,-83.08,15.03);
            list._cs.Add(3847,"Nicaragua - onshore south of 12°48'N",-87.63,10.7,-83.42,12.8);
            // The east bound -119.99 reaches 0.01° past 120°W, so this strip overlaps the adjacent
            // 120°W to 114°W strip (3404), which starts at -120.0.
            list._cs.Add(3864,"North America - 126°W to 120°W and NAD83 by country",-126.0,30.54,-119.99,81.8);
            list._cs.Add(3866,"North America - 132°W to 126°W and NAD83 by country",-132.0,35.38,-126.0,80.93);
            list._cs.Add(3867,"North America - 138°W to 132°W and NAD83 by country",-138.0,48.06,-132.0,79.42);
            list._cs.Add(3872,"North America - 144°W to 138°W and NAD83 by country",-144.0,52.05,-137.99,73.59);
            // These 6° Norway strips end at 18.01 and 24.01, 0.01 past the west edge of the next
            // strip. Adjacent strips therefore share a narrow band.
            list._cs.Add(4067,"Norway - onshore - 12°E to 18°E",12.0,59.88,18.01,69.68);
            list._cs.Add(4068,"Norway - onshore - 18°E to 24°E",18.0,68.04,24.01,71.08);
            list._cs.Add(4069,"Norway - onshore - 24°E to 30°E",24.0,68.58,30.0,71.21);
            list._cs.Add(4127,"Nigeria - OML 124",6.72,5.56,6.97,5.74);
            // Like 1349, this box has west 172.42 above east -66.91, so it wraps across the 180°
            // meridian.
            list._cs.Add(4161,"North America - Mexico and USA - onshore",172.42,14.51,-66.91,71.4);
            list._cs.Add(4171,"Northern Mariana Islands - Rota, Saipan and Tinian",145.06,14.06,145.89,15.35);
            list._cs.Add(4179,"Norfolk Island - east of 168°E",168.0,-32.48,173.35,-25.61);
            list._cs.Add(4521,"Northern Mariana Islands - onshore",144.83,14.06,146.12,20.61);
            list._cs.Add(4544,"North America - Canada, US (Conus+AK), PRVI",167.65,14.92,-47.74,86.46);
            list._cs.Add(4656,"Norway - inshore and nearshore",4.08,57.75,31.77,71.38);
            // A new ascending run starts at 1183 and climbs to 3673 before the codes drop back to
            // 1197.
            list._cs.Add( 1183,"Oman",51.99,14.33,63.38,26.74 );
            list._cs.Add( 1184,"Pakistan",60.86,21.05,77.83,37.07 );
            list._cs.Add( 1185,"Palau",129.48,1.64,136.98,11.45 );
            list._cs.Add( 1186,"Panama",-84.32,5.0,-77.04,12.51 );
            list._cs.Add( 1187,"Papua New Guinea",139.2,-14.75,162.81,2.58 );
            list._cs.Add( 1188,"Paraguay",-62.65,-27.59,-54.24,-19.29 );
            list._cs.Add( 1189,"Peru",-84.68,-21.05,-68.67,-0.03 );
            list._cs.Add( 1190,"Philippines",116.04,3.0,129.95,22.18 );
            list._cs.Add( 1191,"Pitcairn",-133.43,-28.41,-121.11,-20.58 );
            list._cs.Add( 1192,"Poland",14.14,49.0,24.15,55.93 );
            // The bounds -180,-90,180,90 cover the whole longitude and latitude range. Any point
            // falls inside this area whatever other rows also match.
            list._cs.Add( 1263,"Not specified",-180.0,-90.0,180.0,90.0 );
            list._cs.Add( 1521,"Poland - 16.5°E to 19.5°E",16.5,49.39,19.5,55.93 );
            list._cs.Add( 1522,"Poland - 19.5°E to 22.5°E",19.5,49.09,22.5,54.55 );
            list._cs.Add( 1523,"Poland - east of 22.5°E",22.5,49.0,24.15,54.41 );
            list._cs.Add( 1544,"Oman - onshore west of 54°E",51.99,16.59,54.0,19.67 );
            list._cs.Add( 1545,"Oman - onshore east of 54°E",54.0,16.89,59.91,26.58 );
            // 35°35' is 35 + 35/60 ≈ 35.583, written as 35.58 here. 1685 on the next line ends at
            // 35.59, so the two Pakistan boxes overlap by about 0.01°.
            list._cs.Add( 1668,"Pakistan - north of 35°35'N",71.18,35.58,77.01,37.07 );
            list._cs.Add( 1685,"Pakistan - 28°N to 35°35'N",60.86,28.0,77.83,35.59 );
            list._cs.Add( 1686,"Pakistan - onshore south of 28°N",61.59,23.64,71.91,28.01 );
            list._cs.Add( 1687,"Pakistan - onshore west of 66°E",60.86,24.98,66.01,29.87 );
            list._cs.Add( 1688,"Pakistan - onshore 66°E to 72°E",66.0,23.64,72.01,36.56 );
            list._cs.Add( 1689,"Pakistan - east of 72°E",72.0,28.21,77.83,37.07 );
            list._cs.Add( 1698,"Philippines - zone I",116.04,6.21,118.0,18.64 );
            list._cs.Add( 1699,"Philippines - zone II",118.0,3.02,120.07,20.42 );
            list._cs.Add( 1700,"Philippines - zone III",119.7,3.0,122.21,21.62 );
            list._cs.Add( 1701,"Philippines - zone IV",121.74,3.44,124.29,22.18 );
            list._cs.Add( 1702,"Philippines - zone V",123.73,4.76,126.65,21.97 );
            list._cs.Add( 1741,"Norway - zone I",4.68,57.93,7.23,63.06 );
            list._cs.Add( 1742,"Norway - zone II",7.22,57.95,9.56,63.87 );
            list._cs.Add( 1743,"Norway - zone III",9.55,58.84,11.98,65.76 );
            list._cs.Add( 1744,"Norway - zone IV",11.97,59.88,15.06,69.06 );
            list._cs.Add( 1745,"Norway - zone V",15.05,66.15,18.89,70.19 );
            list._cs.Add( 1746,"Norway - zone VI",18.88,68.33,22.89,70.81 );
            list._cs.Add( 1747,"Norway - zone VII",22.88,68.58,26.98,71.21 );
            list._cs.Add( 1748,"Norway - zone VIII",26.97,69.02,31.22,71.17 );
            list._cs.Add( 1751,"Peru - east of 73°W",-73.0,-18.39,-68.67,-2.14 );
            list._cs.Add( 1752,"Peru - 79°W to 73°W",-79.0,-16.57,-73.0,-0.03 );
            list._cs.Add( 1753,"Peru - west of 79°W",-81.41,-8.32,-79.0,-3.38 );
            list._cs.Add( 2364,"Philippines - onshore excluding Mindanao",116.89,7.75,125.88,19.45 );
            list._cs.Add( 2365,"Philippines - Mindanao onshore",119.76,4.99,126.65,10.52 );
            list._cs.Add( 2385,"Panama - Canal Zone",-80.07,8.82,-79.46,9.45 );
            list._cs.Add( 2391,"Oman - Masirah Island",58.58,20.12,59.01,20.74 );
            list._cs.Add( 2404,"Oman - block 4",56.5,19.58,59.02,21.17 );
            list._cs.Add( 2602,"Palestine Territory",34.17,31.21,35.58,32.55 );
            list._cs.Add( 2982,"Pakistan - Karachi",66.83,24.69,68.0,25.76 );
            list._cs.Add( 2983,"Pakistan - East Sind",68.27,24.16,71.14,28.61 );
            list._cs.Add( 2984,"Pakistan - Badin and Mehran",67.74,24.0,69.87,25.64 );
            list._cs.Add( 2985,"Pakistan - offshore Indus",64.0,21.05,68.24,25.39 );
            // Deprecated like 1730 and 2331. The entry is still added, so lookups by code 3169
            // find it with the flag set.
            list._cs.Add( 3169,"Poland - 18°E to 24°E",18.0,49.03,24.0,55.95 ).MarkDeprecated( true );
            // West 98.69 exceeds east -68.0, so this area also spans the antimeridian across the
            // whole Pacific.
            list._cs.Add( 3172,"Pacific Ocean",98.69,-60.0,-68.0,66.67 );
            list._cs.Add( 3191,"Pacific - Marshall Islands, Wake - onshore",162.27,8.66,167.82,19.38 );
            // One of the smallest boxes here: 0.15° of longitude (-130.16 to -130.01) by 0.14° of
            // latitude (-25.14 to -25.0).
            list._cs.Add( 3208,"Pitcairn - Pitcairn Island",-130.16,-25.14,-130.01,-25.0 );
            list._cs.Add( 3288,"Oman - onshore",51.99,16.59,59.91,26.58 );
            list._cs.Add( 3289,"Pakistan - onshore",60.86,23.64,77.83,37.07 );
            list._cs.Add( 3290,"Panama - onshore",-83.04,7.15,-77.19,9.68 );
            list._cs.Add( 3291,"Papua New Guinea - onshore",140.85,-11.7,156.02,-1.3 );
            list._cs.Add( 3292,"Peru - onshore",-81.41,-18.35,-68.67,-0.03 );
            list._cs.Add( 3589,"Pakistan - Gambat",68.24,25.88,69.3,27.67 );
            // These are the remaining Norway 1° strips: west of 6°E up to 10°E, then 27°E to 29°E.
            // They fill the gaps left by the 10°E–27°E strips in the other method.
            list._cs.Add( 3636,"Norway - onshore - west of 6°E",4.68,58.32,6.0,62.49 );
            list._cs.Add( 3639,"Norway - onshore - 6°E to 7°E",6.0,57.93,7.0,63.02 );
            list._cs.Add( 3647,"Norway - onshore - 7°E to 8°E",7.0,57.93,8.0,63.52 );
            list._cs.Add( 3648,"Norway - onshore - 8°E to 9°E",8.0,58.03,9.0,63.87 );
            list._cs.Add( 3649,"Norway - onshore - 9°E to 10°E",9.0,58.52,10.0,64.16 );
            list._cs.Add( 3672,"Norway - onshore - 27°E to 28°E",27.0,69.9,28.0,71.17 );
            list._cs.Add( 3673,"Norway - onshore - 28°E to 29°E",28.0,69.03,29.0,71.13 );
            // The codes restart at 1197 for a third ascending run, which ends at 1516.
            list._cs.Add( 1197,"Romania",20.26,43.44,31.41,48.27 );
            // The west bound 18.92 lies above the east bound -168.97. Russia's box wraps across
            // the 180° meridian to reach its easternmost part.
            list._cs.Add( 1198,"Russia",18.92,39.87,-168.97,85.19 );
            list._cs.Add( 1294,"Portugal - mainland - onshore",-9.56,36.95,-6.19,42.16 );
            list._cs.Add( 1301,"Portugal - Azores C - onshore",-28.9,38.32,-26.97,39.14 );
            list._cs.Add( 1314,"Portugal - Madeira archipelago onshore",-17.31,32.35,-16.23,33.15 );
            list._cs.Add( 1344,"Portugal - Azores W - onshore",-31.34,39.3,-31.02,39.77 );
            list._cs.Add( 1345,"Portugal - Azores E - onshore",-25.92,36.87,-24.62,37.96 );
            // Qatar is the name in the method title. The Poland zone rows that follow are still
            // added after it.
            list._cs.Add( 1346,"Qatar - onshore",50.69,24.55,51.68,26.2 );
            // Zone I (latitude 49.0–52.34) and zone II (latitude 51.33–54.51) share the band
            // 51.33–52.34 between longitude 19.0 and 23.95. A point there matches both zones.
            list._cs.Add( 1515,"Poland - zone I",18.0,49.0,24.15,52.34 );
            list._cs.Add( 1516,"Poland - zone II",19.0,51.33,23.95,54.51 );
        }
    }
}
