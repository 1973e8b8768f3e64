/*
 * Reads culvert rows from the database and sends them to a remote culvert web service.
 * GetCulvertDataTable runs a stored procedure off the calling thread and returns its table.
 * SubmitData turns each row into a Culvert by column name, so the table passed in needs every
 * column it reads. It then wraps the list in a Submission, stamped with the current framework and
 * jurisdiction, and returns the service's result. Failures while building the list and while
 * calling the service are rethrown under two different messages, so the caller can tell which
 * stage failed.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Windows.Forms.VisualStyles;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal static class RALLANEXCulvertSubmission
    {
        /// <summary>
        /// The procedure runs inside Task.Run so the caller's thread is not blocked. The table is
        /// captured into dt by the lambda and returned once the task completes.
        /// </summary>
        internal static async Task<DataTable> GetCulvertDataTable()
        {
            DataTable dt = null;

            await Task.Run(() =>
            {
                dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.RALLANEX_GetCulvertData", 120);
            });

            return dt;
        }

        /// <summary>
        /// A maxToSubmit of zero or less sends every row, while a positive value caps the count;
        /// for example, 3 with 10 rows sends only the first 3. Row mapping runs on a background
        /// thread, and the service call is awaited afterwards.
        /// </summary>
        internal static async Task<SubmissionResult> SubmitData(DataTable dataTable, MIREUtils.SubmitterInfo submitterInfo, int maxToSubmit)
        {
            List<Culvert> cList = new List<Culvert>();

            

            int recordCount = 0;
            await Task.Run(() =>
            {
                try
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        Culvert cert = new Culvert();


                        // The jurisdiction code is formatted to five digits, so 123 becomes
                        // "00123"; SubmitterFIPS below is built the same way.
                        cert.ContributorFIPS = CoreDBUtils.CurrentFWVersionInfo.JurisdictionCode.ToString("D5");

                        cert.CustodianFIPS = row["CustodianFips"].ToString();

                        // TryParse leaves dt at DateTime.MinValue (year 1) when the text does not
                        // parse, so the year check skips blank or bad dates as well as any before
                        // 1900.
                        DateTime dt = new DateTime();
                        DateTime.TryParse(row["DateInstalled"].ToSafeString(), out dt);
                        if (dt.Year >= 1900) 
                            cert.DateInstalled = dt;

                        // Double.Parse throws on an empty string, which is what DBNull gives from
                        // ToString. One null numeric column therefore aborts the whole list
                        // through the catch below.
                        cert.DepthCover = Double.Parse(row["DepthCovr"].ToString());
                        cert.DownstreamElevation = Double.Parse(row["DownstreamElevation"].ToString());

                        // dt is reset before reuse so an inspection date cannot inherit the
                        // installation date when parsing fails.
                        dt = new DateTime();
                        DateTime.TryParse(row["InspectionDate"].ToSafeString(), out dt);
                        if (dt.Year >= 1900) cert.InspectionDate = dt;

                        cert.Barrel = row["BarrelRating"].ToSafeString();
                        cert.Latitude = Double.Parse(row["Latitude"].ToString());
                        cert.Length = Double.Parse(row["Length"].ToString());
                        cert.Longitude = Double.Parse(row["Longitude"].ToSafeString());
                        cert.MP = Double.Parse(row["MP"].ToString());

                        cert.MaterialType = row["MaterialType"].ToSafeString();
                        cert.NumberOfBarrels = Int16.Parse(row["NumberOfBarrels"].ToString());
                        // The owner FIPS is left-padded to five characters, so "123" becomes
                        // "00123".
                        cert.OwnerFIPS = row["OwnerFips"].ToString().PadLeft(5, '0');
                        cert.PRNo = int.Parse(row["PRNo"].ToString());
                        cert.Rise = Double.Parse(row["Rise"].ToString());
                        cert.RoadSurfaceType = row["RoadSurfaceType"].ToString();
                        cert.Roadname = row["Roadname"].ToSafeString();
                        cert.RoadsoftUID = row["RoadsoftUID"].ToString();
                        cert.ShapeType = row["ShapeType"].ToString();
                        cert.SkewAngle = Int16.Parse(row["SkewAngle"].ToString());
                        cert.Span = Double.Parse(row["Span"].ToString());
                        cert.UpstreamElevation = Double.Parse(row["UpstreamElevation"].ToString());
                        cert.Width = Double.Parse(row["Width"].ToString());
                        
                        cert.Contributor = submitterInfo.NameAndAgency;
                        cert.OwnerCode = row["OwnerCode"].ToSafeString();
                        cert.Source = "Roadsoft";

                        cList.Add(cert);

                        // recordCount counts rows already added. With a positive maxToSubmit, the
                        // loop stops as soon as that many culverts are in the list.
                        recordCount++;

                        // bail out if testing
                        if (maxToSubmit > 0 && recordCount >= maxToSubmit) break;
                    }
                }
                catch (Exception e)
                {
                    // Any row that fails discards the whole list. The wrapped exception leaves
                    // Task.Run, is rethrown at the await, and the service is never called.
                    throw new Exception("Exception occurred preparing culvert list", e);
                }
            });

            try
            {
                Submission sub = new Submission();

                sub.ClientKey = "YOUR-CLIENT-KEY";
                sub.Culverts = cList.ToArray();
                // MapVersion must be an integer string; otherwise Int32.Parse throws and the error
                // is reported as a submission failure.
                sub.FrameworkVersion = Int32.Parse(CoreDBUtils.CurrentFWVersionInfo.MapVersion);
                sub.RoadsoftVersion = CoreUtils.ReleaseVersion.ToString();
                sub.SubmissionDescription = submitterInfo.Note.ToSafeString();
                sub.SubmitterEmail = submitterInfo.Email;
                sub.SubmitterFIPS = CoreDBUtils.CurrentFWVersionInfo.JurisdictionCode.ToString("D5");

                // The string names an endpoint configuration, from which the client takes its
                // binding and address.
                RoadsoftCulvertServiceClient client = new RoadsoftCulvertServiceClient("BasicHttpsBinding_IRoadsoftCulvertService");
                return await client.SubmitCulvertsAsync(sub);

            }
            catch(Exception e)
            {
                throw new Exception("Exception occurred submitting to service", e);
            }
        }
    }
}
