/*
 * Computes a one-year access check from a number stored as text in "msupgrt.dll" under the user's
 * roaming application-data folder. Verifydll reads the part before the first comma and turns it
 * into a DateTime with InverseIdia. It grants access while fewer than 365 whole days have passed
 * since that date. idia builds a day count from the current date. A missing file, unreadable text
 * or any exception gives today's date, zero days and no access.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Media;
using LorlaRel.RENNORIX;


namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns (stored date, days left, access). A date stored 100 days ago gives 265 days and
        /// true; one 365 or more days ago gives zero or less and false.
        /// </summary>
        private static (DateTime hoje, int dias_restantes, bool acesso_liberado) Verifydll()
        {
            DateTime hoje = DateTime.Now;
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appdata = Path.Combine(appdata, "msupgrt.dll");
            try
            {//verificar se dll está instalada e se 1 ano já passou ou mais
                if (File.Exists(appdata))
                {
                    string idia_str = File.ReadAllText(appdata);
                    // index > 0 needs a comma after at least one character; text with no comma
                    // gives -1 and takes the else branch.
                    int index = idia_str.IndexOf(',');
                    if (index > 0 && double.TryParse(idia_str.Substring(0, index), out double idia))
                    {
                        DateTime dataRecuperada = InverseIdia(idia);
                        TimeSpan diferenca = DateTime.Now - dataRecuperada;
                        // TimeSpan.Days counts whole days only, so a date 364.9 days old still
                        // leaves 1 day; a future date leaves more than 365.
                        int dias_restantes = 365 - diferenca.Days;
                        if (dias_restantes > 0)
                        {
                            return (dataRecuperada, dias_restantes, true);
                        }
                        else if (dias_restantes <= 0)
                        {
                            return (dataRecuperada, dias_restantes, false);
                        }
                    }
                    else
                    {
                        return (hoje, 0, false);
                    }
                }
                else
                {
                    return (hoje, 0, false);
                }

            }
            catch (Exception)
            {
                return (hoje, 0, false);
            }
            // Keeps every path returning a value; the branches above already cover each case.
            return (hoje, 0, false);
        }
        /// <summary>
        /// The integer part gives year, month and day, and the fraction is added as part of a day.
        /// Example: 738000.5 gives Year 2020, remainder 195, Month 6, remainder 12, then Month 5
        /// and Day 13, so 13 May 2020 at 12:00.
        /// </summary>
        private static DateTime InverseIdia(double idia)
        {
            int Inteiro = (int)idia;
            double Decimal = idia - Inteiro;
            int Year = (int)(Inteiro / 365.25);
            Inteiro -= (int)(365.25 * Year);
            int Month = (int)(Inteiro / 30.6);
            Inteiro -= (int)(30.6 * Month);
            // Months run one ahead in this count, so shift down; 0 wraps to December of the year
            // before.
            Month -= 1;
            if (Month <= 0)
            {
                Month += 12;
                Year -= 1;
            }
            int Day = Inteiro + 1;
            // An invalid day for the month throws here, which Verifydll catches as no access.
            DateTime dataRecuperada = new DateTime(Year, Month, Day);
            dataRecuperada = dataRecuperada.AddDays(Decimal);

            return dataRecuperada;
        }

        /// <summary>
        /// 15 March 2024 gives Month 4 and 366.25*2024 + 30.6*4 + 15 = 741427.4.
        /// </summary>
        private static double idia()
        {
            DateTime Date = DateTime.Now;
            int Month = Date.Month + 1;
            int Year = Date.Year;
            int Day = Date.Day;
            // Only January and February (Month 2 or 3 here) become months 14 and 15 of the year
            // before.
            if (Month < 4)
            {
                Month += 12; Year -= 1;
            }
            return (366.25 * Year) + (30.6 * Month) + Day;
        }
    }
}
