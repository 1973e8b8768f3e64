using System;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Lookups
    {
        /// <summary>
        /// Drops the named lookup (the name of its property), so that its next read loads it from the database
        /// again; the lookups the road module resets after their tables were edited.
        /// </summary>
        public static void ResetLookup(string lookupName)
        {
            switch (lookupName)
            {
                case nameof(SurfaceTypeLookup):
                    _SurfaceTypeLookup = null;
                    break;
                case nameof(SurfaceSubTypeLookup):
                    _SurfaceSubTypeLookup = null;
                    break;
                default:
                    throw new ArgumentException("No lookup named " + lookupName + " is reset.", nameof(lookupName));
            }
        }
    }
}
