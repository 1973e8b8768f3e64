/*
 * Converts legend options between one combined bit mask and a list of single flag values, using
 * the nine powers of two from 1 to 256 that OptionValues records. SetLegendOptions ORs a list into
 * one mask. GetLegendOptions splits a mask back into flags, highest first, by comparing it against
 * the values that initOptionValues fills in.
 */
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
	/// <summary>
    /// Helper class for DRAROVEL_ControlLegendOption.
	/// </summary>
	public class DRAROVEL_ControlLegendOptionsHelper {    
	    /// <summary>
	    /// Method to convert List of integers to DRAROVEL_ControlLegendOption
	    /// </summary>
	    public static  DRAROVEL_ControlLegendOption SetLegendOptions(
	      System.Collections.Generic.List<int> _options) {
            // Starts from no options; a null or empty list yields 0, repeated entries change
            // nothing because values are ORed, and any int is accepted, not only the nine flags.
            DRAROVEL_ControlLegendOption result = (DRAROVEL_ControlLegendOption)0;
            if (_options != null)
            {
                foreach (int i in _options)
                {
                    // Example: a list of 16, 4 and 1 gives 21.
                    result = (DRAROVEL_ControlLegendOption)((int)result | i);
                }
            }
	        return result;
	    }

	    /// <summary>
	    /// Method to convert DRAROVEL_ControlLegendOption to List of integers
	    /// </summary>
	    public static  System.Collections.Generic.List<int> GetLegendOptions(
	      int _options) {
	        OptionValues opts = default(OptionValues);
            // opts must be filled before the comparisons below, because a default record holds
            // zeros and every test would then pass.
            initOptionValues(ref opts);
            List<int> result = new System.Collections.Generic.List<int>();

            int i = _options;
            // Checks run from 256 down to 1 and subtract each matched flag; this works because
            // every flag is larger than the sum of all smaller ones, so for 21 the steps match 16,
            // then 4, then 1 and return [16, 4, 1].
            if (i >= opts.opAllowParamsVisible)
            {
                // The literal added equals opts.opAllowParamsVisible, so the literals and the
                // record values have to stay in step.
                result.Add(256);
                i -= opts.opAllowParamsVisible;
            }

            if (i >= opts.opShowSubLayers)
            {
                result.Add(128);
                i -= opts.opShowSubLayers;
            }

            if (i >= opts.opShowLayerFullPath)
            {
                result.Add(64);
                i -= opts.opShowLayerFullPath;
            }

            if (i >= opts.opShowHiddenLayers)
            {
                result.Add(32);
                i -= opts.opShowHiddenLayers;
            }

            if (i >= opts.opAllowSelect)
            {
                result.Add(16);
                i -= opts.opAllowSelect;
            }

            if (i >= opts.opAllowParams)
            {
                result.Add(8);
                i -= opts.opAllowParams;
            }

            if (i >= opts.opAllowExpand)
            {
                result.Add(4);
                i -= opts.opAllowExpand;
            }

            if (i >= opts.opAllowActive)
            {
                result.Add(2);
                i -= opts.opAllowActive;
            }

            if (i >= opts.opAllowMove)
            {
                result.Add(1);
                i -= opts.opAllowMove;
            }


	        // A mask of zero or below matches no flag and returns an empty list.
	        return result;
	    }

        public DRAROVEL_ControlLegendOptionsHelper() {
            global::Internal.cc6.VTki();
        }


        /// <summary>
        /// Fill option values record with flag values.
        /// </summary>
        internal static void initOptionValues(ref DRAROVEL_ControlLegendOptionsHelper.OptionValues opts) {
            // Each value has a single bit set, which both the OR in SetLegendOptions and the
            // subtraction in GetLegendOptions depend on.
            opts.opAllowMove = 1;
            opts.opAllowActive = 2;
            opts.opAllowExpand = 4;
            opts.opAllowParams = 8;
            opts.opAllowSelect = 16;
            opts.opShowHiddenLayers = 32;
            opts.opShowLayerFullPath = 64;
            opts.opShowSubLayers = 128;
            opts.opAllowParamsVisible = 256;
        }
		
		/// <summary>
		/// Record of legend option flag values
		/// </summary>
		internal struct OptionValues {
			/// <summary>
			/// opAllowMove 
			/// </summary>
			public int opAllowMove;

			/// <summary>
			/// opAllowActive 
			/// </summary>
			public int opAllowActive;

			/// <summary>
			/// opAllowExpand 
			/// </summary>
			public int opAllowExpand;

			/// <summary>
			/// opAllowParams 
			/// </summary>
			public int opAllowParams;

			/// <summary>
			/// opAllowSelect 
			/// </summary>
			public int opAllowSelect;

			/// <summary>
			/// opShowHiddenLayers 
			/// </summary>
			public int opShowHiddenLayers;

			/// <summary>
			/// opShowLayerFullPath 
			/// </summary>
			public int opShowLayerFullPath;

			/// <summary>
			/// opShowSubLayers 
			/// </summary>
			public int opShowSubLayers;

			/// <summary>
			/// opAllowParamsVisible 
			/// </summary>
			public int opAllowParamsVisible;

		}
	}
}
