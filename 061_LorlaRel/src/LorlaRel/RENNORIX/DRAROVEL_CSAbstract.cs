/*
 * Holds one catalogue entry: a numeric code, an optional master code that turns the entry into an
 * alias, a name in WKT form, an optional extended description and a deprecated flag. Display text
 * is built from the WKT with underscores turned into spaces. Codes from 7000000 up are handed out
 * by El to entries created with a negative code, and the friendly name leaves them out.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_CSAbstract : DRAROVEL_Object
    {
        internal int FEPSG;
        /// <summary>
        /// A nonzero value makes this entry an alias, and the list lookups then return the entry
        /// with this code instead.
        /// </summary>
        internal int FMasterEPSG;
        internal string FWKT;
        internal string FDescriptionEx;
        internal bool FDeprecated;
        protected internal virtual string fget_Description(
        )
        {
            string res;

            // Underscores become spaces, so a WKT of "A_B" reads "A B".
            res = LorlaRel.RTL.__Global.StringReplaceAll(this.WKT, new string('_', 1), new string(' ', 1));

            return res;
        }

        protected internal virtual string fget_FriendlyName(
        )
        {
            string res = ""; // null not allowed

            string d;

            d = LorlaRel.RTL.__Global.StringReplaceAll(this.WKT, new string('_', 1), new string(' ', 1));

            // With WKT "A_B", code 1234 and master 5678 this gives "A B (epsg:1234 alias:5678)". A
            // code of 7000000 or more is left out, so code 7000001 with no master gives just "A
            // B".
            if (this.MasterEPSG > 0)
                if (this.EPSG < 7000000)
                    res = LorlaRel.RTL.__Global.Format("%s (epsg:%d alias:%d)", d, this.EPSG, this.MasterEPSG);
                else
                    res = LorlaRel.RTL.__Global.Format("%s (alias:%d)", d, this.MasterEPSG);
            else if (this.EPSG < 7000000)
                res = LorlaRel.RTL.__Global.Format("%s (epsg:%d)", d, this.EPSG);
            else
                res = LorlaRel.RTL.__Global.Format("%s", d);

            return res;
        }

        public DRAROVEL_CSAbstract()
        {
            FEPSG = 0;
            FMasterEPSG = 0;
            FWKT = "";
            FDeprecated = false;
        }

        public DRAROVEL_CSAbstract(
           int _epsg,
           String _wkt
        )
        {
            // A negative code draws a fresh temporary code from El. The WKT is stored in the form
            // CanonicalWKT returns, which is also the form ByWKT looks up.
            FEPSG = __Global.El(_epsg);
            FWKT = __Global.CanonicalWKT(_wkt);
        }

        public virtual void Assign(
           object _source
        )
        {
            // Only the code and WKT are copied; the master code, deprecated flag and extended
            // description stay as they were. The source must be of this type, or the as-cast
            // yields null and the field read throws.
            FEPSG = (_source as DRAROVEL_CSAbstract).FEPSG;
            FWKT = (_source as DRAROVEL_CSAbstract).FWKT;
        }

        public virtual void MarkDeprecated(
          bool _deprecated
        )
        {
            FDeprecated = _deprecated;
        }

        public override string ToString()
        {
            string res;

            // An extended description, when set and not empty, takes precedence over the one
            // derived from the WKT.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(this.DescriptionEx))
                res = this.DescriptionEx;
            else
                res = this.Description;

            return res;
        }

        public int EPSG
        {
            get
            {
                return FEPSG;
            }
        }

        public int MasterEPSG
        {
            get
            {
                return FMasterEPSG;
            }
        }

        public string WKT
        {
            get
            {
                return FWKT;
            }
        }

        public string Description
        {
            get
            {
                return fget_Description();
            }
        }

        public string DescriptionEx
        {
            get
            {
                return FDescriptionEx;
            }
            set
            {
                FDescriptionEx = value;
            }
        }

        public string FriendlyName
        {
            get
            {
                return fget_FriendlyName();
            }
        }

        public bool Deprecated
        {
            get
            {
                return FDeprecated;
            }
        }
    }

    public static partial class __Global
    {
        /// <summary>
        /// Starts one below 7000000, so the first Increment returns exactly 7000000.
        /// </summary>
        private static int FTemporaryEPSG = 7000000 - 1;

        /// <summary>
        ///   The code an item is listed under. A negative code (-1) asks for a new temporary code:
        ///   each such call hands out the next one from 7000000 up, which reports as "TMP:". Any
        ///   other code stands as given.
        /// </summary>
        internal static int El(int _epsg)
        {
            // Zero counts as a given code, not as a request for a temporary one.
            if (_epsg >= 0)
                return _epsg;

            // Interlocked.Increment gives concurrent callers distinct codes, for example 7000000
            // and then 7000001.
            return System.Threading.Interlocked.Increment(ref FTemporaryEPSG);
        }
    }
}
