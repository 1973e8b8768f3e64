using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class BRATETOR
    {
        private const string CURVE_SETTING_PREFIX = "Curve_Setting_";
        private static Dictionary<string, string> _CurveSettings;

        /// <summary>
        /// The curve settings stored in GlobalSettings (keys "Curve_Setting_" + a <see cref="CurveSetting"/>'s
        /// description without spaces), keyed by the setting's name; read once and kept until
        /// <see cref="BRATETOR_ResetSettings"/>. A setting that is not stored is not in the result.
        /// </summary>
        public static Dictionary<string, string> CurveSettingsFromDB(out BRATETORSettings settings)
        {
            if (_CurveSettings == null)
            {
                var byKey = Enum.GetValues(typeof(CurveSetting)).Cast<CurveSetting>()
                    .ToDictionary(s => CURVE_SETTING_PREFIX + string.Concat(s.GetDescription().Where(c => !char.IsWhiteSpace(c))), s => s.ToString());
                var values = new Dictionary<string, string>();
                using (DataTable table = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT [Key], [Value] FROM GlobalSettings WHERE [Key] LIKE @prefix", "@prefix", CURVE_SETTING_PREFIX + "%"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        string name;
                        if (byKey.TryGetValue(row["Key"].ToString(), out name))
                            values[name] = row["Value"].ToSafeString();
                    }
                }
                _CurveSettings = byKey.Values.Where(values.ContainsKey).ToDictionary(name => name, name => values[name]);
            }

            var result = new Dictionary<string, string>(_CurveSettings);
            settings = new BRATETORSettings();
            string value;
            if (result.TryGetValue(CurveSetting.InferTreatments.ToString(), out value)) settings.InferTreatments = value;
            if (result.TryGetValue(CurveSetting.RatingYear.ToString(), out value))
            {
                settings.RatingYear = value;
                // "Fiscal Year : 09/30": the fiscal year's end, month and day, follows the colon.
                string spec = value.Split(':').First().Trim();
                if (spec == RatingYearSpecification.FiscalYear.GetDescription() && value.Contains(":"))
                    settings.FiscalEnd = DateTime.ParseExact(value.Split(':').Last().Trim() + "/1900", "M/dd/yyyy", CultureInfo.CurrentUICulture);
            }
            if (result.TryGetValue(CurveSetting.UseRounding.ToString(), out value)) settings.UseRounding = value == "True";
            if (result.TryGetValue(CurveSetting.InitialAge.ToString(), out value)) settings.InitialAge = value == "True";
            if (result.TryGetValue(CurveSetting.SinglePointMethod.ToString(), out value)) settings.SinglePointMethod = value == "True";
            return result;
        }

        /// <summary>Drops the kept curve settings, so that the next read takes them from the database again.</summary>
        public static void BRATETOR_ResetSettings()
        {
            _CurveSettings = null;
        }
    }
}
