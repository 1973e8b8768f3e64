/*
 * Maps named qualitative palettes to lists of opaque solid brushes. The static constructor fills a
 * table of eight named integer color lists. Each public property asks for the list under its own
 * name, and ExtendedPalette.GetBrushes turns that color list into SolidBrushes on first request
 * and caches them in a shared static dictionary, so later reads return the same list. The Brushes
 * property fills every entry of that cache and returns it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace C1.Win.Chart.Palettes
{
    /// <summary>
    /// Brushes for the categorical data.
    /// </summary>
    public class ExtendedPalette
    {
        /// <summary>
        /// Method to create brush collection
        /// </summary>
        /// <param name="clrs">Color collection for the categorical data.</param>
        protected static List<System.Drawing.Brush> CreateBrushes(IList<int> clrs)
        {
            int colorSetCount = clrs.Count;
            // Capacity matches the color count; an empty color list yields an empty brush list.
            List<System.Drawing.Brush> list = new List<System.Drawing.Brush>(colorSetCount);
            for (int ci = 0; ci < colorSetCount; ci++)
            {
                // Any alpha in the integer is replaced by 255, so values given as plain RGB, as in
                // the palette tables here, still give opaque brushes.
                Color c = Color.FromArgb(255, Color.FromArgb(clrs[ci]));
                list.Add(new System.Drawing.SolidBrush(c));
            }
            return list;
        }

        /// <summary>
        /// Get the brush collection of specified palette.
        /// </summary>
        /// <param name="clrs">Colors collection.</param>
        /// <param name="brushes">Brushes collection.</param>
        /// <param name="key">Palette name.</param>
        /// <returns>The brush collection.</returns>
        protected static IList<Brush> GetBrushes(Dictionary<string, IList<int>> clrs, Dictionary<string, IList<Brush>> brushes, string key)
        {
            IList<Brush> brushList;
            // A missing key leaves brushList null, which triggers creation. The new list is stored
            // under the key, so each palette's brushes are built once and shared by all later
            // callers.
            brushes.TryGetValue(key, out brushList);
            if (brushList == null)
            {
                // If the key is absent from clrs as well, the dictionary indexer throws
                // KeyNotFoundException.
                brushList = brushes[key] = CreateBrushes(clrs[key]);
            }

            return brushList;
        }
    }

    /// <summary>
    /// Specifies a palette of qualitative colors for the categorical data.
    /// </summary>
    public class Qualitative: ExtendedPalette
    {
        /// <summary>
        /// Maps palette names to RGB integer lists. The keys must match the property names below,
        /// because those properties look themselves up by name.
        /// </summary>
        static private Dictionary<string, IList<int>> _defaultColors;
        /// <summary>
        /// Cache of brush lists keyed by palette name, filled on demand. The Brushes property
        /// returns this same dictionary object.
        /// </summary>
        static private Dictionary<string, IList<Brush>> brushes = new Dictionary<string, IList<Brush>>();

        static Qualitative()
        {
            // Every palette lists eight colors, so each brush list built from it has eight
            // entries.
            _defaultColors = new Dictionary<string, IList<int>> { 
            {"Accent", new List<int> { 
                                        8374655, 12496596, 16629894, 16777113, 3697840, 15729279, 12540695, 6710886
                                    } 
                        },

            {"Dark2", new List<int> { 
                                        1810039, 14245634, 7696563, 15149450, 6727198, 15117058, 10909213, 6710886
                                    } 
                        },

            {"Paired", new List<int> { 
                                        10931939, 2062516, 11722634, 3383340, 16489113, 14883356, 16629615, 16744192
                                    } 
                        },

            {"Pastel1", new List<int> { 
                                        16495790, 11783651, 13429701, 14601188, 16701862, 16777164, 15063229, 16636652
                                        
                                    } 
                        },
            {"Pastel2", new List<int> { 
                                        11789005, 16633260, 13358568, 16042724, 15136201, 16773806, 15852236, 13421772
                                    } 
                        },
            {"Set1", new List<int> { 
                                        14948892, 3636920, 5091146, 9981603, 16744192, 16777011, 10901032, 16220607
                                    } 
                        },
            {"Set2", new List<int> { 
                                        6734501, 16551266, 9281739, 15174339, 10934356, 16767279, 15058068, 11776947
                                    } 
                        },
            {"Set3", new List<int> { 
                                        9294791, 16777139, 12499674, 16482418, 8434131, 16626786, 11787881, 16567781
                                    } 
                        }
            };
        }

        /// <summary>
        /// Converts the colors to brushes.
        /// </summary>
        static private IList<Brush> GetColourBrushes(
            [CallerMemberName]
            string key = "")
        {
            // With [CallerMemberName], a call from a property getter passes that property's name;
            // Accent's getter passes "Accent". Renaming a property without renaming its table key
            // makes the lookup throw.
            return GetBrushes(_defaultColors, brushes, key);
        }

        /// <summary>
        /// Brushes.
        /// </summary>
        public static IDictionary<string, IList<Brush>> Brushes
        {
            get
            {
                // Builds any palette not yet cached, so the returned dictionary holds an entry for
                // every palette name.
                foreach (string key in _defaultColors.Keys)
                {
                    GetBrushes(_defaultColors, brushes, key);
                }
                // Returns the cache itself typed as IDictionary, so its lists are the same
                // instances the single-palette properties return.
                return brushes;
            }
        }

        /// <summary>
        /// Brushes for Accent theme.
        /// </summary>
        public static IList<Brush> Accent
        {
            get
            {
                // No argument is passed; the compiler supplies "Accent" as the key.
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Dark2 theme.
        /// </summary>
        public static IList<Brush> Dark2
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Paired theme.
        /// </summary>
        public static IList<Brush> Paired
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Pastel1 theme.
        /// </summary>
        public static IList<Brush> Pastel1
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Pastel2 theme.
        /// </summary>
        public static IList<Brush> Pastel2
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Set1 theme.
        /// </summary>
        public static IList<Brush> Set1
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Set2 theme.
        /// </summary>
        public static IList<Brush> Set2
        {
            get
            {
                return GetColourBrushes();
            }
        }
        /// <summary>
        /// Brushes for Set3 theme.
        /// </summary>
        public static IList<Brush> Set3
        {
            get
            {
                return GetColourBrushes();
            }
        }
    }
}
