/*
 * Builds a lookup value from the default entry of an enhanced lookup, setting its description and
 * an abbreviation taken from the description's leading characters.
 */
using DALRINOR.Common.DB.PCL;
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    static internal class EntityMirrorLookupHelper
    {
        public static LookupValue CreateLookupValue(Type propInfoPropertyType, string description, IEnhancedLookup<EnhancedLookupValue> valuess, object assetInstance)
        {
            // Caps the length at 15 so Substring never runs past the end: a 20-character
            // description yields a 15-character abbreviation, and a 9-character one keeps all 9.
            int max = description.Length > 15 ? 15 : description.Length;
            string abbreviation = description.Substring(0, max);
            var lookupValue = valuess.Default();
            lookupValue.Description = description;
            lookupValue.Abbreviation = abbreviation;
            return lookupValue;
        }
    }
}
