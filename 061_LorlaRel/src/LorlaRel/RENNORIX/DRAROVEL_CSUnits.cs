/*
 * Describes a unit with a symbol, a kind and a factor that turns a value in the unit into a base
 * value, plus, for the Auto kind, a list of sub-unit codes. ToBase and FromBase multiply and
 * divide by the factor, and ToUnits and FromUnits chain them between two units. AsLinear and
 * AsAreal take a base value and let AutoSelect pick the unit to show and rescale the value. They
 * then format the result through formatValue. AutoSelect resolves sub-unit codes through the
 * shared CSUnitsList.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_CSUnits : DRAROVEL_CSAbstract
    {
        internal string FSymbol;
        internal LorlaRel.RENNORIX.DRAROVEL_CSUnitsType FUnitsType;
        internal double FFactor;
        /// <summary>
        /// Codes of the units an Auto unit may display in, tried in array order by AutoSelect.
        /// </summary>
        internal int[] FSubUnits;
        /// <summary>
        /// Formats with _units, not this object. For areal units, or when _format is empty, the
        /// symbol is used bare; otherwise _format receives the symbol as its one %s argument.
        /// </summary>
        internal string formatValue(
           DRAROVEL_CSUnits _units,
           double _value,
           bool _precise,
           string _format
        )
        {
            int exp;
            string sym,
                   res; // null not allowed

            if (LorlaRel.RTL.__Global.IsStringEmpty(_format) || (_units.UnitsType == DRAROVEL_CSUnitsType.Areal))

                sym = _units.Symbol;
            else
                sym = LorlaRel.RTL.__Global.Format(_format, _units.Symbol);

            // Precise mode picks the number of decimals by size: 1234.5 gets none, 12.3 gets two
            // ("12.30") and 0.005 gets four. A negative value fails every test and gets five.
            if (_precise)
            {
                if (_value >= 1000)
                {
                    res = LorlaRel.RTL.__Global.Format("%.0f %s", _value, sym);
                }
                else if (_value >= 100)
                {
                    res = LorlaRel.RTL.__Global.Format("%.1f %s", _value, sym);
                }
                else if (_value >= 1)
                {
                    res = LorlaRel.RTL.__Global.Format("%.2f %s", _value, sym);
                }
                else if (_value >= 0.01)
                {
                    res = LorlaRel.RTL.__Global.Format("%.3f %s", _value, sym);
                }
                else if (_value >= 0.0001)
                {
                    res = LorlaRel.RTL.__Global.Format("%.4f %s", _value, sym);
                }
                else
                {
                    res = LorlaRel.RTL.__Global.Format("%.5f %s", _value, sym);
                }
            }
            else
            {
                // Rounds to ten significant digits: for 1234.5 the log gives 3, so exp is -6. A
                // zero value uses exp 0.
                if (_value == 0)
                    exp = 0;
                else
                    exp = (int)(LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Log10(LorlaRel.RTL.__Global.Abs(_value))) + 1 -
                       10);

                res = LorlaRel.RTL.__Global.Format(
                   "%g %s",
                   LorlaRel.RTL.__Global.RoundTo(_value, exp),
                   sym
                );
            }

            return res;
        }


        /// <summary>
        /// Gives a linear unit with factor 1; the symbol stays null.
        /// </summary>
        public DRAROVEL_CSUnits()
        {
            FUnitsType = DRAROVEL_CSUnitsType.Linear;
            FFactor = 1;
        }

        public DRAROVEL_CSUnits(
           int _epsg,
           String _wkt,
           String _symbol,
           DRAROVEL_CSUnitsType _type,
           double _factor
        )
        : base(_epsg, _wkt)
        {
            // Without a symbol, the WKT as passed, with underscores turned into spaces, serves as
            // one.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_symbol))
                FSymbol = _symbol;
            else
                FSymbol = LorlaRel.RTL.__Global.StringReplaceAll(_wkt, new string('_', 1), new string(' ', 1));
            
            FUnitsType = _type;

            FFactor = _factor;
        }

        public DRAROVEL_CSUnits(
           int _epsg,
           String _wkt,
           int[] _subunits
        )
        : base(_epsg, _wkt)
        {
            int i;

            FSymbol = "";

            // Array.Resize on a null field allocates a new array, so the caller's array is copied
            // rather than kept; null sub-units give an empty array.
            System.Array.Resize(ref FSubUnits, _subunits == null ? 0 : _subunits.Length);

            if (_subunits != null)
                for (i = 0; i < _subunits.Length; i++)
                    FSubUnits[i] = _subunits[i];

            // With factor 1, conversions through an Auto unit leave values unchanged; AutoSelect
            // does the scaling.
            FUnitsType = DRAROVEL_CSUnitsType.Auto;
            FFactor = 1;
        }

        public override void Assign(
           object _source
        )
        {
            int i;

            base.Assign(_source);

            // The source must be a DRAROVEL_CSUnits, or the as-cast gives null and these reads
            // throw.
            FSymbol = (_source as DRAROVEL_CSUnits).FSymbol;
            FUnitsType = (_source as DRAROVEL_CSUnits).FUnitsType;
            FFactor = (_source as DRAROVEL_CSUnits).FFactor;

            // Elements are copied one by one into an array sized to the source's, so this object
            // keeps an array of its own.
            System.Array.Resize(ref FSubUnits, (_source as DRAROVEL_CSUnits).FSubUnits == null ? 0 : (_source as DRAROVEL_CSUnits).FSubUnits.Length);

            for (i = 0; i <= FSubUnits.Length - 1; i++)
            {
                FSubUnits[i] = (_source as DRAROVEL_CSUnits).FSubUnits[i];
            }
        }

        public double ToBase(
           double _value
        )
        {
            double res;

            // With factor 1000, a value of 2 becomes 2000 in base units; FromBase reverses this,
            // and a zero factor makes it return infinity or NaN.
            res = _value * FFactor;

            return res;
        }

        public double FromBase(
           double _value
        )
        {
            double res;

            res = _value / FFactor;

            return res;
        }

        public double ToUnits(
           DRAROVEL_CSUnits _units,
           double _value
        )
        {
            double res;

            // Converts from this unit into _units through the base value: with factor 1000 here
            // and 1 there, 2 becomes 2000.
            res = _units.FromBase(this.ToBase(_value));

            return res;
        }

        public double FromUnits(
           DRAROVEL_CSUnits _units,
           double _value
        )
        {
            double res;

            // The reverse of ToUnits: _value is in _units, and the result is in this unit.
            res = this.FromBase(_units.ToBase(_value));

            return res;
        }

        public string AsLinear(
           double _value,
           bool _prec
        )
        {
            DRAROVEL_CSUnits u;
            double v;
            string res; // null not allowed

            v = _value;
            // AutoSelect may swap in a sub-unit and rescale v, so the text is shown in whichever
            // unit it returns.
            u = this.AutoSelect(false, ref v);

            res = formatValue(u, v, _prec, "");

            return res;
        }

        public string AsAreal(
           double _value,
           bool _prec,
           string _format
        )
        {
            DRAROVEL_CSUnits u;
            double v;
            string res; // null not allowed

            v = _value;
            // Areal selection divides by the square of a linear factor, so _value is expected in
            // square base units.
            u = this.AutoSelect(true, ref v);

            res = formatValue(u, v, _prec, _format);

            return res;
        }

        /// <summary>
        /// Angular values are shown in this unit as given, with no unit selection or scaling: eight
        /// decimals when precise, %g otherwise.
        /// </summary>
        public string AsAngular(
           double _value,
           bool _prec
        )
        {
            string res; // null not allowed

            if (_prec)
                res = LorlaRel.RTL.__Global.Format("%.8f %s", _value, this.Symbol);
            else
                res = LorlaRel.RTL.__Global.Format("%g %s", _value, this.Symbol);

            return res;
        }

        /// <summary>
        /// For an Auto unit, returns the chosen sub-unit and rewrites _value in it. For any other
        /// unit, returns this and rewrites _value in this unit, or sets it to 0 when the kind
        /// doesn't fit the request.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_CSUnits AutoSelect(
           bool _areal,
           ref double _value
        )
        {
            int i;
            DRAROVEL_CSUnits u1;
            double v,
                   min;
            DRAROVEL_CSUnits sel;
            DRAROVEL_CSUnits res = this;

            if (this.UnitsType == DRAROVEL_CSUnitsType.Auto)
            {
                v = 0;
                min = 0;
                sel = null;
                // Sub-units are tried in array order, and any that isn't of a fitting kind is
                // skipped. With linear sub-units of factor 1 and then 1000, a value of 1500
                // becomes 1.5 in the second, while 300 stays 300 in the first because 0.3 falls
                // below 0.5.
                for (i = 0; i <= (FSubUnits == null ? 0 : FSubUnits.Length) - 1; i++)
                {
                    u1 = __Global.CSUnitsList().ByEPSG(FSubUnits[i]);

                    if (_areal)
                    {

                        switch (u1.UnitsType)
                        {
                            // A linear unit's area factor is its factor squared.
                            case DRAROVEL_CSUnitsType.Linear: v = _value / (u1.Factor * u1.Factor); break;
                            case DRAROVEL_CSUnitsType.Areal: v = _value / u1.Factor; break;
                            default: continue;
                        };
                    }
                    else if (u1.UnitsType == LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Linear)
                        v = _value / u1.Factor;
                    else
                        continue;

                    // When the first entry fits, it is taken even if its value is below 0.5, so a
                    // selection always exists in that case.
                    if (i == 0)
                    {
                        min = v;
                        sel = u1;
                    }

                    // The scan stops at the first unit that would show less than half, keeping the
                    // previous choice.
                    if (v < 0.5)
                        break;

                    min = v;
                    sel = u1;
                }

                if (sel != null)
                {
                    _value = min;
                    res = sel;
                }
                else
                    res = __Global.CSUnitsList().ByEPSG(9001);
            }
            else if (_areal)
            {
                switch (this.UnitsType)
                {
                    case DRAROVEL_CSUnitsType.Linear: _value = _value / (this.Factor * this.Factor); break;
                    case DRAROVEL_CSUnitsType.Areal: _value = _value / this.Factor; break;
                    // Other kinds give 0.
                    default: _value = 0; break;
                };
            }
            else
            {
                if (this.UnitsType == LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Linear)
                    _value = _value / this.Factor;
                else
                    _value = 0;
            }

            return res;
        }

        public string Symbol
        {
            get
            {
                return FSymbol;
            }
        }

        public LorlaRel.RENNORIX.DRAROVEL_CSUnitsType UnitsType
        {
            get
            {
                return FUnitsType;
            }
        }

        public double Factor
        {
            get
            {
                return FFactor;
            }
        }
    }
}
