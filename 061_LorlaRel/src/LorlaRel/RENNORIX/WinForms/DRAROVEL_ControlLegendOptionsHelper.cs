/*
 * Converts legend options between a list of integers and a combined DRAROVEL_ControlLegendOption
 * value. SetLegendOptions ORs the list items together. GetLegendOptions takes the value apart
 * again by comparing it against each option's value, from AllowParamsVisible down to AllowMove,
 * and subtracting each match. The LegendOptionValues struct, filled by InitLegendOptionValues,
 * holds each option's numeric value for that decoding.
 */
using System.Collections.Generic;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;


namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Represent helper supporting LegendOptions on DRAROVEL_ControlLegendOption
    /// </summary>
    public class DRAROVEL_ControlLegendOptionsHelper
    {

        /// <summary>
        /// Transform list of ControlLegendOption as int option
        /// </summary>
        /// <param name="_options">List</param>
        /// <returns>int option</returns>
        public static DRAROVEL_ControlLegendOption SetLegendOptions(
            List<int> _options
        )
        {
            DRAROVEL_ControlLegendOption result;
            // Starting from 0 means a null or empty list yields no options; duplicates in the list
            // add nothing, because OR ignores bits that are already set.
            result = 0;

            if (_options != null)
            {
                foreach (int option in _options)
                    result = result | (DRAROVEL_ControlLegendOption)option;
            }

            return result;
        }

        /// <summary>
        /// Transform int option as list of ControlLegendOption
        /// </summary>
        /// <param name="_options">int</param>
        /// <returns>List options</returns>
        public static List<int> GetLegendOptions(
            int _options
        )
        {
            LegendOptionValues lo;
            // Loads the numeric value of each option to compare against.
            InitLegendOptionValues(out lo);
            List<int> options = new List<int>();

            // Decoding is greedy: each check takes an option if the remainder is at least its
            // value, then subtracts that value. This recovers the combined options when every
            // value is larger than the sum of all values checked after it, as with distinct powers
            // of two in descending order. The resulting list is ordered from AllowParamsVisible
            // down to AllowMove.
            int key = _options;
            if (key >= lo.opAllowParamsVisible)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowParamsVisible);
                key -= lo.opAllowParamsVisible;
            }

            if (key >= lo.opShowSubLayers)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.ShowSubLayers);
                key -= lo.opShowSubLayers;
            }

            if (key >= lo.opShowLayerFullPath)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.ShowLayerFullPath);
                key -= lo.opShowLayerFullPath;
            }

            if (key >= lo.opShowHiddenLayers)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.ShowHiddenLayers);
                key -= lo.opShowHiddenLayers;
            }

            if (key >= lo.opAllowSelect)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowSelect);
                key -= lo.opAllowSelect;
            }

            if (key >= lo.opAllowParams)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowParams);
                key -= lo.opAllowParams;
            }

            if (key >= lo.opAllowExpand)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowExpand);
                key -= lo.opAllowExpand;
            }

            if (key >= lo.opAllowActive)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowActive);
                key -= lo.opAllowActive;
            }

            if (key >= lo.opAllowMove)
            {
                options.Add((int)DRAROVEL_ControlLegendOption.AllowMove);
                key -= lo.opAllowMove;
            }

            // Any remainder left after the AllowMove check is not reported in the list.
            return options;
        }


        /// <summary>
        /// Holds the option enum values as plain ints, one field per option, for GetLegendOptions
        /// to compare and subtract.
        /// </summary>
        internal struct LegendOptionValues
        {
            public int opAllowMove;
            public int opAllowActive;
            public int opAllowExpand;
            public int opAllowParams;
            public int opAllowSelect;
            public int opShowHiddenLayers;
            public int opShowLayerFullPath;
            public int opShowSubLayers;
            public int opAllowParamsVisible;
        }

        /// <summary>
        /// Fills every field of the struct from the matching enum member and hands the struct back
        /// through the out parameter.
        /// </summary>
        internal static void InitLegendOptionValues(out LegendOptionValues _values)
        {
        LegendOptionValues values = new LegendOptionValues();
        values.opAllowMove = (int)DRAROVEL_ControlLegendOption.AllowMove;
        values.opAllowActive = (int)DRAROVEL_ControlLegendOption.AllowActive;
        values.opAllowExpand = (int)DRAROVEL_ControlLegendOption.AllowExpand;
        values.opAllowParams = (int)DRAROVEL_ControlLegendOption.AllowParams;
        values.opAllowSelect = (int)DRAROVEL_ControlLegendOption.AllowSelect;
        values.opShowHiddenLayers =
            (int)DRAROVEL_ControlLegendOption.ShowHiddenLayers;
        values.opShowLayerFullPath =
            (int)DRAROVEL_ControlLegendOption.ShowLayerFullPath;
        values.opShowSubLayers = (int)DRAROVEL_ControlLegendOption.ShowSubLayers;
        values.opAllowParamsVisible =
            (int)DRAROVEL_ControlLegendOption.AllowParamsVisible;
        _values = values;

        }
    }
}
