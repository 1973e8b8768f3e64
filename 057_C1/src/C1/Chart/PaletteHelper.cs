/*
 * Holds sixteen fixed tables of nine packed 32-bit color values each and hands out colors by index
 * from whichever table Update last selected. Update only swaps the reference held in _clrs and
 * copies nothing. GetColor cycles through the selected table with a modulo, so any number of
 * series reuses the nine entries in turn. Until a table has been chosen, GetColor returns a fixed
 * fallback value.
 */
using System.ComponentModel;

namespace C1.Chart
{
    /// <summary>
    /// Provides color values to fill items in a <see cref="FlexChartBase{T}"/>.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PaletteHelper : IPalette
    {
        /// <summary>
        /// Currently selected table, null until Update matches a Palette value. It refers to one of
        /// the static arrays rather than a copy, so every instance that selects the same palette
        /// shares that array.
        /// </summary>
        private uint[] _clrs;

        /// <summary>
        /// Every table below has exactly nine entries, which sets the cycle length in GetColor; the
        /// order of entries is the order in which series indices receive them.
        /// </summary>
        static uint[] standard = new uint[] { 
                4287151590u,
                4294685272u,
                4287679895u,
                4294355657u,
                4290749780u,
                4290550215u,
                4293778758u,
                4293951086u,
                4287401100u
            };

        static uint[] cocoa = new uint[] { 
                4282805168u,
                4291343394u,
                4279535726u,
                4290070582u,
                4285421892u,
                4287314034u,
                4285772331u,
                4290278176u,
                4279505940u
            };

        static uint[] coral = new uint[] { 
                4286894304u,
                4294214230u,
                4288006028u,
                4293895638u,
                4290413650u,
                4289435074u,
                4293781968u,
                4293487485u,
                4287137928u
            }; 

        static uint[] dark = new uint[] { 
                4278214573u,
                4293944320u,
                4278227760u,
                4293132465u,
                4290140160u,
                4285147036u,
                4292190737u,
                4292608295u,
                4278190080u
            }; 

        static uint[] highcontrast = new uint[] { 
                4294935216u,
                4279097900u,
                4278198699u,
                4290572940u,
                4279878203u,
                4287171898u,
                4284514045u,
                4279990016u,
                4278190080u
            };

        static uint[] light = new uint[] { 
                4292725402u,
                4286025195u,
                4291534779u,
                4290112226u,
                4285690046u,
                4289120167u,
                4288583111u,
                4288000199u,
                4288387995u
            };

        static uint[] midnight = new uint[] { 
                4286819018u,
                4293097545u,
                4279542890u,
                4292909018u,
                4288834900u,
                4289037495u,
                4292385876u,
                4293421462u,
                4281087035u
            };

        static uint[] modern = new uint[] { 
                4281180103u,
                4293695804u,
                4287218229u,
                4293097380u,
                4289104177u,
                4289098406u,
                4291870785u,
                4293089365u,
                4285034602u
            };

        static uint[] organic = new uint[] {
                4288448729u,
                4288927591u,
                4287546304u,
                4293510057u,
                4287736630u,
                4292136128u,
                4284595160u,
                4293056367u,
                4286607706u
            };

        static uint[] slate = new uint[] { 
                4285830093u,
                4294547488u,
                4285641862u,
                4293174417u,
                4291528763u,
                4289627044u,
                4290432092u,
                4293227626u,
                4283456869u
            };

        static uint[] zen = new uint[] { 
                4286297518u,
                4293055111u,
                4287805658u,
                4293575883u,
                4286286781u,
                4291285385u,
                4290355400u,
                4292850583u,
                4289309097u
            };

        static uint[] cyborg = new uint[] { 
                4280983510u,
                4286034688u,
                4288230348u,
                4294936576u,
                4291559424u,
                4278242467u,
                4282215884u,
                4283585106u,
                4278190080u
            };

        static uint[] superhero = new uint[] { 
                4284266588u,
                4293963086u,
                4284203230u,
                4292432719u,
                4288633822u,
                4282833804u,
                4290164846u,
                4283325804u,
                4281024075u
            };

        static uint[] flatly = new uint[] {
                4279811228u,
                4281637083u,
                4294155282u,
                4285317566u,
                4288259401u,
                4287583413u,
                4293348412u,
                4287273113u,
                4281089616u
            };

        static uint[] darkly = new uint[] { 
                4281817727u,
                4278238348u,
                4281637083u,
                4294155282u,
                4293348412u,
                4287586739u,
                4289759013u,
                4283058505u,
                4278190080u
            };

        static uint[] cerulean = new uint[] { 
                4278402678u,
                4287086664u,
                4284056108u,
                4283675627u,
                4294731014u,
                4292092707u,
                4293114624u,
                4291611852u,
                4280427042u
            };

        /// <summary>
        /// Update the palette color when switch palette.
        /// </summary>
        /// <param name="palette">The switched palette</param>
        public void Update(Palette palette)
        {
            // A Palette value with no case here leaves the previous selection in place, so
            // GetColor keeps returning the earlier table or the fallback.
            switch (palette)
            {
                case Palette.Standard:
                    _clrs = standard;
                    break;
                case Palette.Cocoa:
                    _clrs = cocoa;
                    break;
                case Palette.Coral:
                    _clrs = coral;
                    break;
                case Palette.Dark:
                    _clrs = dark;
                    break;
                case Palette.Highcontrast:
                    _clrs = highcontrast;
                    break;
                case Palette.Light:
                    _clrs = light;
                    break;
                case Palette.Midnight:
                    _clrs = midnight;
                    break;
                case Palette.Modern:
                    _clrs = modern;
                    break;
                case Palette.Organic:
                    _clrs = organic;
                    break;
                case Palette.Slate:
                    _clrs = slate;
                    break;
                case Palette.Zen:
                    _clrs = zen;
                    break;
                case Palette.Cyborg:
                    _clrs = cyborg;
                    break;
                case Palette.Superhero:
                    _clrs = superhero;
                    break;
                case Palette.Darkly:
                    _clrs = darkly;
                    break;
                case Palette.Flatly:
                    _clrs = flatly;
                    break;
                case Palette.Cerulean:
                    _clrs = cerulean;
                    break;
            }
        }

        /// <summary>
        /// Get the color by fill index.
        /// </summary>
        /// <param name="i">The index</param>
        /// <returns>Return the filled color</returns>
        public object GetColor(int i)
        {
            // The length check keeps the modulo below from dividing by zero on an empty table.
            if (_clrs != null && _clrs.Length > 0)
            {
                // The modulo wraps the index, so with nine entries i = 10 gives 10 % 9 = 1, the
                // second entry. The uint is cast to int bit-for-bit in the default unchecked
                // context, so entries above int.MaxValue come back negative. A negative i gives a
                // negative remainder in C#, and the array access then throws, so callers must pass
                // i >= 0.
                return (int)_clrs[i % _clrs.Length];
            }

            // Fallback returned when no table has been selected yet or the selected table is
            // empty.
            return unchecked((int)0xFF000000);
        }
    }
}
