using System;
using System.Text.RegularExpressions;

namespace ClassLibGlobal
{
    /// <summary>
    /// Speichert Telefonnummer und wandelt sie in die verschiedenen Formate um.
    /// </summary>
    /// <remarks>
    /// Folgende reguläre Ausdrücke aus .NET-Abfragen werden unterstützt:
    /// 
    /// Microsoft:            +<Ziffer>[Länderkennung] <SP> ( <Ziffer>[Ortskennzahl + Vorwahl Nat.] ) [<SP> <Ziffer>[0 .. 1]][<SP> <Ziffer>[Teilnehmernummer]] Ggf. - + x [Durchwahl]
    /// DIN                   +<Ziffer>[Länderkennung] ( <Ziffer>[0 .. 1] Ortskennzahl ) Teilnehmernummer
    /// DIN5008Nat.:          <Ziffer>[0 .. 1]<Ziffer>Ortskennzahl / [<Ziffer>Teilnehmernummer][<SP>[dw [<Ziffer>Durchwahl]]]
    /// E123
    /// </remarks>
    public class ClassTelefonnummer : IDisposable
    {
        /// <summary>
        /// Formatcodes für die Telefonnummer 
        /// </summary>
        public enum TelefonnummerFormat
        {
            /// <summary>
            /// keine Telefonnummer
            /// </summary>
            KeineTelefonnummer = 0,
            /// <summary>
            /// Reine Telefonnummer
            /// </summary>
            ReineTelefonnummer = 1,
            /// <summary>
            ///             E.164-Nummer
            /// </summary>
            Microsoft = 2,
            /// <summary>
            ///             E.164-Nummer
            /// </summary>
            DIN5008 = 3,
            /// <summary>
            ///             Ortskennzahl/Teilnehmer-Nummer Ggf. - dw Durchwahl 
            /// </summary> 
            DIN5008National = 4,
            /// <summary>
            ///             E.123-Nummer
            /// </summary>
            E123 = 5,
            /// <summary>
            ///             Nationale Darstellungsform. / Blank-Trennung
            /// </summary>
            E123National = 6,
            /// <summary>
            ///             URI-Form (RFC3966) 
            /// </summary>
            URIRFC3966 = 7,
            /// <summary>
            ///             Unbekannt-Fehler
            /// </summary>
            Unbekannt = 8
        }

        #region Variablen
        /// <summary>
        /// Wenn false, wurde Nachbereitung der Instanz noch nicht durchgeführt
        /// </summary>
        private bool disposedValue = false;
        /// <summary>
        /// Telefonnummer im aktuellen Format.
        /// </summary>
        private string _NummernAnzeige;
        /// <summary>
        /// Telefonnummer im zum Wählen geeigneten Format.
        /// </summary>
        private string _WaehlbareNummer;
        /// <summary>
        /// Ländervorwahl aus DIN-Format
        /// </summary>
        private int _Laendercode;
        /// <summary>
        /// Ortskennzahl aus DIN-Format
        /// </summary>
        private string _Ortskennzahl;
        /// <summary>
        /// Teilnehmernummer aus DIN-Format
        /// </summary>
        private string _Teilnehmernummer;
        /// <summary>
        /// Durchwahl aus Microsoft-Format oder DIN National
        /// </summary>
        private string _Durchwahl;
        private TelefonnummerFormat _Format;
        #endregion
        #region Propertys
        /// <summary>
        /// Die Telefonnummer in lesbarer Form (gleich der als Übergabeparameter gegebenen Telefonnummer)
        /// </summary>
        public string NummernAnzeige
        {
            get
            {
                return _NummernAnzeige;
            }
        }
        /// <summary>
        /// Die Telefonnummer in einer Form, die für Rufsysteme eignet.
        /// </summary>
        public string WaehlbareNummer
        {
            get
            {
                return _WaehlbareNummer;
            }
        }
        public int Laendercode
        {
            get
            {
                return _Laendercode;
            }
        }
        public string Ortskennzahl
        {
            get
            {
                return _Ortskennzahl;
            }
        }
        public string Teilnehmernummer
        {
            get
            {
                return _Teilnehmernummer;
            }
        }
        public string Durchwahl
        {
            get
            {
                return _Durchwahl;
            }
        }
        public TelefonnummerFormat  Format
        {
            get
            {
                return _Format;
            }
        }
        #endregion
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        /// <param name="Nummer">Passt die Nummer in alle vorhandenen regulären Ausdrücke...</param>
        /// <param name="EigenerLaenderCode">Eigener Ländercode, z. B. 49</param>
        /// <param name="InternationaleVorwahl">Internationale Weitwahlnummer, z. B. "00"</param>
        /// <param name="NationaleVorwahl">Internationale Weitwahlnummer, innerhalb Nationaler Grenzen: "0"</param>
        public ClassTelefonnummer(string Nummer, short EigenerLaenderCode, string InternationaleVorwahl, string NationaleVorwahl)
        {
            _NummernAnzeige = Nummer;
            // The dial prefixes are kept as given; inputs not matching 0 or 00 followed by up to
            // four digits become empty.
            if (!new Regex("^00?[0-9][0-9]?[0-9]?[0-9]?$").IsMatch(InternationaleVorwahl))
                InternationaleVorwahl = string.Empty;
            if (!new Regex("^00?[0-9]?[0-9]?[0-9]?[0-9]?$").IsMatch(NationaleVorwahl))
                NationaleVorwahl = string.Empty;
            // Digits only without a leading zero are taken as they are; the prefix arguments are
            // not applied.
            if (new Regex(@"^[1-9][0-9]*$").IsMatch(Nummer))
            {
                _WaehlbareNummer = Nummer;
                _Laendercode = 0; //Ländercode unbekannt/unerheblich
                _Ortskennzahl = string.Empty;
                _Teilnehmernummer = string.Empty;
                _Durchwahl = string.Empty;
                _Format = TelefonnummerFormat.ReineTelefonnummer;
                return;
            }
            // Microsoft form, e.g. "+49 (30) 123-x45" does not match, but "+491-30 123-x45" style
            // input does.
            if (new Regex(@"^\+[1-9][0-9]*[1-9]-((1?[1-9][0-9]*)|(1(([1-9][1-9]?)|(0[1-9])))) [1-9][0-9]*(-x[1-9][0-9]+)?$").IsMatch(Nummer))
            {
                string[] TeileProgramm = Nummer.Split(new char[] { ' ', '+', '-' }, StringSplitOptions.RemoveEmptyEntries);
                // The first token is taken as the country code.
                _Laendercode = Convert.ToInt32(TeileProgramm[0]);
                _Ortskennzahl = TeileProgramm[1];
                if (TeileProgramm.Length > 3)
                {
                    _Teilnehmernummer = TeileProgramm[2];
                    _Durchwahl = TeileProgramm[3].Substring(1);
                }
                else
                {
                    _Teilnehmernummer = TeileProgramm[2];
                    _Durchwahl = string.Empty;
                }
                if (_Laendercode == EigenerLaenderCode)
                    _WaehlbareNummer = NationaleVorwahl + _Ortskennzahl + _Teilnehmernummer + _Durchwahl;
                else
                    _WaehlbareNummer = InternationaleVorwahl + _Laendercode.ToString() + _Ortskennzahl + _Teilnehmernummer + _Durchwahl;
                _Format = TelefonnummerFormat.Microsoft;
                return;
            }
            // DIN form such as "+49 (30) 123-45"; the parentheses are trimmed from the area code
            // token.
            if (new Regex(@"^\+[1-9][0-9]*[1-9] \(((0?[1-9])|([1-9][0-9]*))\) [1-9][0-9]*(-[1-9][0-9]+)?$").IsMatch(Nummer))
            {
                string[] TeileDIN = Nummer.Split(new char[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
                _Laendercode = Convert.ToInt32(TeileDIN[0]);
                _Ortskennzahl = TeileDIN[1].Trim('(', ')');
                // IndexOf('-') is -1 when no extension is present.
                _Teilnehmernummer = TeileDIN[2].IndexOf('-') > -1 ? TeileDIN[2].Substring(0, TeileDIN[2].IndexOf('-')) : TeileDIN[2];
                _Durchwahl = TeileDIN[2].IndexOf('-') > -1 ? TeileDIN[2].Substring(TeileDIN[2].IndexOf('-') + 1, TeileDIN[2].Length - 1 - TeileDIN[2].IndexOf('-')) : string.Empty;
                if (_Laendercode == EigenerLaenderCode)
                    _WaehlbareNummer = NationaleVorwahl + _Ortskennzahl + _Teilnehmernummer + _Durchwahl;
                else
                    _WaehlbareNummer = InternationaleVorwahl + _Laendercode.ToString() + _Ortskennzahl + _Teilnehmernummer + _Durchwahl;
                _Format = TelefonnummerFormat.DIN5008;
                return;
            }
            // DIN national form "030/123-45"; the split separates area code, subscriber number
            // and extension.
            if (new Regex(@"^0[1-9][0-9]+/[1-9][0-9]+(-[1-9][0-9]+)?$").IsMatch(Nummer))
            {
                string[] TeileDINNat= Nummer.Split(new char[] { ' ', '+', '/', '-' }, StringSplitOptions.RemoveEmptyEntries);
                _Laendercode = 0;
                _Ortskennzahl = TeileDINNat[0];
                _Teilnehmernummer = TeileDINNat[1];
                _Durchwahl = TeileDINNat.Length > 2 ? TeileDINNat[2] : string.Empty;
                _WaehlbareNummer = _Ortskennzahl + _Teilnehmernummer + _Durchwahl;
                _Format = TelefonnummerFormat.DIN5008National;
                return;
            }
            // E.123 form "+49 30123": the optional hyphen group only allows a fixed set of
            // suffixes.
            if (new Regex(@"^\+[1-9][0-9]*(-[1-9]((7(22|32|98))|(460)))? [1-9][0-9]*$").IsMatch(Nummer))
            {
                string[] TeileE123 = Nummer.Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                _Laendercode = Convert.ToInt32(TeileE123[0].Substring(1));
                _Ortskennzahl = TeileE123.Length > 2 ? TeileE123[1] : string.Empty;
                _Teilnehmernummer = TeileE123[TeileE123.Length - 1];
                _Durchwahl = string.Empty;
                if (_Laendercode == EigenerLaenderCode)
                    _WaehlbareNummer = NationaleVorwahl + _Ortskennzahl + _Teilnehmernummer;
                else
                    _WaehlbareNummer = InternationaleVorwahl + _Laendercode.ToString() + _Ortskennzahl + _Teilnehmernummer;
                _Format = TelefonnummerFormat.E123;
                return;
            }
            // E.123 national form with a leading 1: the first digit is removed from the area code,
            // so "1234-567" yields area code 234.
            if (new Regex(@"^1[0-9][0-9][0-9]-[1-9][0-9]+$").IsMatch(Nummer))
            {
                string[] TeileE123Nat = Nummer.Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                _Laendercode = 0;
                _Ortskennzahl = TeileE123Nat[0].Substring(1,TeileE123Nat[0].Length-1);
                _Teilnehmernummer = TeileE123Nat[1];
                _Durchwahl = string.Empty;
                _WaehlbareNummer = _Ortskennzahl + _Teilnehmernummer;
                _Format = TelefonnummerFormat.E123National;
                return;
            }
            // URI form "tel:+49-30123;ext=45"; the extension part matches but is not stored or
            // dialled.
            if (new Regex(@"^tel:\+[1-9][0-9]*-[1-9][0-9]+(;ext=[1-9][0-9]+)?$").IsMatch(Nummer))
            {
                string[] TeileURIRFC3966 = Nummer.Split(new char[] { ':', '=','+','-',';' }, StringSplitOptions.RemoveEmptyEntries);
                // After splitting on ':' and '+', the second token is the country code.
                _Laendercode = Convert.ToInt32(TeileURIRFC3966[1]);
                _Ortskennzahl = string.Empty;
                _Teilnehmernummer = TeileURIRFC3966[2];
                _Durchwahl = string.Empty;
                if (_Laendercode == EigenerLaenderCode)
                    _WaehlbareNummer = NationaleVorwahl + _Ortskennzahl + _Teilnehmernummer;
                else
                    _WaehlbareNummer = InternationaleVorwahl + _Laendercode.ToString() + _Ortskennzahl + _Teilnehmernummer;
                _Format = TelefonnummerFormat.URIRFC3966;
                return;
            }
            // Fallback: separators and URI prefixes are stripped, then an own country prefix
            // "00"+code is turned into the national prefix.
            Nummer = Nummer.Replace("+", string.Empty).Replace("?tel=", string.Empty).Replace("tel:", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty);
            if (Nummer.StartsWith("00"))
                if (Nummer.Substring(2).StartsWith(EigenerLaenderCode.ToString()))
                {
                    // Only the leading prefix is removed.
                    Nummer = Nummer.Substring(2 + EigenerLaenderCode.ToString().Length);
                    if (!Nummer.StartsWith(NationaleVorwahl))
                        Nummer = Nummer.Insert(0, NationaleVorwahl);
                }
                else
                    Nummer = InternationaleVorwahl + Nummer.Substring(2);
            // Only numbers that reduce to plain digits succeed; anything
            // else becomes Unbekannt with empty fields.
            if (new Regex(@"^[0-9]+$").IsMatch(Nummer))
            {
                _WaehlbareNummer = Nummer;
                _Laendercode = 0; //Ländercode unbekannt/unerheblich
                _Ortskennzahl = string.Empty;
                _Teilnehmernummer = string.Empty;
                _Durchwahl = string.Empty;
                _Format = TelefonnummerFormat.ReineTelefonnummer;
                return;
            }
            _Laendercode = 0; //Ländercode unbekannt/unerheblich
            _Ortskennzahl = string.Empty;
            _Teilnehmernummer = string.Empty;
            _Durchwahl = string.Empty;
            _WaehlbareNummer = string.Empty;
            _Format = TelefonnummerFormat.Unbekannt;
            return;
        }

        #region Dispose

        /// <summary>
        /// Destruktor. Wird auf jeden Fall ausgeführt und wenn noch nicht disposed wird er nachgeholt.
        /// </summary>
        ~ClassTelefonnummer()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No unmanaged state is held; the flag only records that Dispose ran.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        #endregion
    }
}
