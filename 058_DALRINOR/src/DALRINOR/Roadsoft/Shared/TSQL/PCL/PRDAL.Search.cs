using System.Data;
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    /// <summary>
    /// The PR searches and the intersection list that the PR selection dialogs read.
    /// </summary>
    public partial class PRDAL : IRoadPathDAL
    {
        private const string GET_INTERSECTIONS =
            @"SELECT f.PRNo, f.PtID, f.MP, i.Name AS IntName
                FROM dbo.FW_Intersection f
                   INNER JOIN dbo.Intersection i ON i.ID=f.PtID
                WHERE f.PRNo=@PRNo AND f.ptType IN (1,9)
                ORDER BY f.MP";

        /// <summary>
        /// The intersections along the PR, in milepoint order.
        /// </summary>
        public DataTable GetIntersections(RoadPath path)
        {
            return DALUtils.Inline.GetDataTable(ConnectionProvider, GET_INTERSECTIONS, "@PRNo", ((PR)path).PRNo);
        }

        // The PRs found go into @p; the rest of the batch lists each PR once with every jurisdiction its framework
        // segments lie in (the city or township on either side, its county beside it), as the control section
        // selection lists them.
        private const string SEARCH_PRE =
            "DECLARE @p TABLE (PRNo INT NOT NULL PRIMARY KEY); \r\n" +
            "INSERT INTO @p ";

        private const string SEARCH_POST =
            ";CREATE TABLE #tmp (PRNo int NOT NULL, Name varchar(255), Jurisdiction varchar(500) NOT NULL, fipscode int, County varchar(255), PRIMARY KEY (PRNo, Jurisdiction));\r\n" +
            "\r\n" +
            "INSERT INTO #tmp\r\n" +
            "SELECT DISTINCT f.PRNo, alias.FullName AS Name, own.Description + CASE WHEN ISNULL(own.County,'')='' THEN '' ELSE ' (' + own.County + ')' END AS Jurisdiction, own.Code, own.County \r\n" +
            "FROM dbo.FW_FWSegMst f INNER JOIN dbo.ROAD_AliasPR alias ON f.PRNo=alias.PRNo \r\n" +
            "   INNER JOIN dbo.zlkROAD_Ownership own ON f.CityTwpL=own.Code \r\n" +
            "   INNER JOIN @p p ON f.PRNo=p.PRNo \r\n" +
            "UNION SELECT DISTINCT f.PRNo, alias.FullName AS Name, own.Description + CASE WHEN ISNULL(own.County,'')='' THEN '' ELSE ' (' + own.County + ')' END AS Jurisdiction, own.Code, own.County\r\n" +
            "FROM dbo.FW_FWSegMst f INNER JOIN dbo.ROAD_AliasPR alias ON f.PRNo=alias.PRNo \r\n" +
            "   INNER JOIN dbo.zlkROAD_Ownership own ON f.CityTwpR=own.Code \r\n" +
            "   INNER JOIN @p p ON f.PRNo=p.PRNo " +
            "\r\n" +
            "\r\n" +
            "CREATE TABLE #counties (FIPSCODE int NOT NULL PRIMARY KEY, County varchar(255));\r\n" +
            "\r\n" +
            "INSERT INTO #counties\r\n" +
            "SELECT o2.Code, \r\n" +
            "\tSUBSTRING(\r\n" +
            "\t(\r\n" +
            "\t\tSELECT ', ' + z.County + ' County' AS [text()]\r\n" +
            "\t\tFROM dbo.zlkROAD_Ownership o INNER JOIN dbo.zlkFW_FIPS z ON o.Code=z.FIPSCODE\r\n" +
            "\t\tWHERE o.Code=o2.Code\r\n" +
            "\t\tORDER BY o.Code\r\n" +
            "\t\tFOR XML PATH('')\r\n" +
            "\t), 2, 2000) AS County\r\n" +
            "FROM dbo.zlkROAD_Ownership o2\r\n" +
            "\r\n" +
            "UPDATE #tmp SET #tmp.County=#counties.County\r\n" +
            "FROM #tmp INNER JOIN #counties ON #tmp.fipscode=#counties.FIPSCODE\r\n" +
            "\r\n" +
            "SELECT DISTINCT t2.PRNo, t2.Name, \r\n" +
            "\tSUBSTRING(\r\n" +
            "\t(\r\n" +
            "\t\tSELECT ', ' + t1.Jurisdiction AS [text()]\r\n" +
            "\t\tFROM #tmp t1\r\n" +
            "\t\tWHERE t1.PRNo=t2.PRNo\r\n" +
            "\t\tORDER BY t1.PRNo, t1.Jurisdiction\r\n" +
            "\t\tFOR XML PATH('')\r\n" +
            "\t), 2, 2000) AS Jurisdiction, t2.County\r\n" +
            "FROM #tmp t2\r\n" +
            "ORDER BY t2.Name, t2.PRNo\r\n" +
            "\r\n" +
            "DROP TABLE #tmp\r\n" +
            "DROP TABLE #counties";

        /// <summary>
        /// PRs whose road name holds the text (dashes and spaces already taken out), with the
        /// columns PRNo, Name, Jurisdiction and County.
        /// </summary>
        public DataTable SearchByRoadName(string name)
        {
            // Dashes and spaces are taken out of the stored name too, so "US-23" and "US 23" find the same PRs.
            return DALUtils.Inline.GetDataTable(ConnectionProvider, SEARCH_PRE +
                "SELECT DISTINCT PRNo FROM dbo.ROAD_AliasPR WHERE REPLACE(REPLACE(FullName,'-',''),' ', '') LIKE '%' + @name + '%'" +
                SEARCH_POST, "@name", name);
        }

        /// <summary>
        /// The PR with the number, with the columns PRNo, Name, Jurisdiction and County.
        /// </summary>
        public DataTable SearchByPRNo(int prNo)
        {
            return DALUtils.Inline.GetDataTable(ConnectionProvider, SEARCH_PRE +
                "SELECT DISTINCT PRNo FROM dbo.FW_FWSegMst WHERE PRNo=@PRNo" +
                SEARCH_POST, "@PRNo", prNo);
        }
    }
}
