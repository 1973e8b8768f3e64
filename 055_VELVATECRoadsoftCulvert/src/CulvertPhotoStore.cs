/*
 * Defines the culvert-specific photo store exception and event arguments. The event-args
 * constructor passes its culvert action through Translate, so the shared base event args carry a
 * general action. The culvert action and file are kept as well, for listeners that need the finer
 * detail.
 */
using System;
using System.Diagnostics;

using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// With no arguments the default message is used, and every constructor ends at the base
    /// (message, innerException) constructor.
    /// </summary>
    public class CulvertPhotoStoreException : PhotoStoreException
    {
        public CulvertPhotoStoreException()
            : this(_DefaultMessage, null)
        {
        }

        public CulvertPhotoStoreException(string message)
            : this(message, null)
        {
        }

        public CulvertPhotoStoreException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        private static string _DefaultMessage = "An unspecified RS Culvert PhotoStore exception has occured";
    }


    public class CulvertPhotoStoreEventArgs : PhotoStoreFileEventArgs
    {
        /// <summary>
        /// Translate runs before the body, so an unknown action throws before either field is set.
        /// </summary>
        public CulvertPhotoStoreEventArgs(CulvertPhotoStoreActionType action, CulvertPhotoStoreFile psFile)
            : base(Translate(action), psFile)
        {
            _Action = action;
            _File = psFile;
        }

        private CulvertPhotoStoreActionType _Action;
        private CulvertPhotoStoreFile _File;

        public CulvertPhotoStoreActionType CulvertPhotoStoreAction { [DebuggerStepThrough] get { return _Action; } }
        public CulvertPhotoStoreFile CulvertPhotoStoreFile { [DebuggerStepThrough] get { return _File; } }

        /// <summary>
        /// Several culvert actions collapse onto one shared value, so the shared action alone
        /// cannot tell them apart.
        /// </summary>
        internal static PhotoStoreActionType Translate(CulvertPhotoStoreActionType action)
        {
            switch (action)
            {
                case CulvertPhotoStoreActionType.Unspecified: return PhotoStoreActionType.Unspecified;
                case CulvertPhotoStoreActionType.Add: return PhotoStoreActionType.Add;
                case CulvertPhotoStoreActionType.Delete: return PhotoStoreActionType.Delete;
                // A demotion has no shared counterpart and reaches shared listeners as
                // Unspecified.
                case CulvertPhotoStoreActionType.DemotedToPhotoStoreFile: return PhotoStoreActionType.Unspecified;
                case CulvertPhotoStoreActionType.Get: return PhotoStoreActionType.Get;
                case CulvertPhotoStoreActionType.UpdateAlbum: return PhotoStoreActionType.UpdateAlbum;
                case CulvertPhotoStoreActionType.UpdateDateTaken: return PhotoStoreActionType.UpdateDateTaken;
                case CulvertPhotoStoreActionType.UpdateLocation: return PhotoStoreActionType.UpdateLocation;
                // UpdateEvaluationLocation and UpdateSurvey both report as UpdateLocation, so a
                // survey change looks like a location update to shared listeners.
                case CulvertPhotoStoreActionType.UpdateEvaluationLocation: return PhotoStoreActionType.UpdateLocation;
                case CulvertPhotoStoreActionType.UpdateSurvey: return PhotoStoreActionType.UpdateLocation;
                // Any value not listed, such as an enum cast from an out-of-range integer, raises
                // CulvertPhotoStoreException naming that value.
                default: throw new CulvertPhotoStoreException("Unknown PS Action Type: '" + action.ToString() + "'");
            }
        }
    }
}
