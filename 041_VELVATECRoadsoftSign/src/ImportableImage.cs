/*
 * Represents one candidate sign image: a MUTCD entry paired with a file on disk, a set of state
 * flags saying whether it can be imported, and any extra files that matched the same code. The
 * binding list builds these objects and sets their flags. PushImagesToDatabase then reads each
 * file's bytes and writes them against the MUTCD code in a single transaction. Property setters
 * raise PropertyChanged only on real changes, and two images are equal when their MUTCD matches
 * and their paths agree ignoring case.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.DB.PCL.DALUtils;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Sign
{
	[Serializable]
    public sealed class ImportableImage : INotifyPropertyChanged
    {
        #region Static Methods
        /// <summary>
        /// Null input returns without opening a connection. The sequence is enumerated inside the
        /// transaction, so a lazily built sequence runs while it is open. Entries with no MUTCD or
        /// no existing file are skipped silently rather than failing the batch.
        /// </summary>
        public static void PushImagesToDatabase(IEnumerable<ImportableImage> images)
        {
            if (images == null) return;  // nothing to do
            using (var dbConnection = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))  // even though auto commit transactions must be enable, we still need a connection object
            {
                dbConnection.Open();
                // All updates share one transaction, so either every qualifying image is written
                // or, once an exception is caught, none are.
                using (var transaction = dbConnection.BeginTransaction())
                {
                    bool isRolledBack = false;
                    try
                    {
                        foreach (var imageEntry in images)
                        {
                            // If the image doesn't have a MUTCD then there is nothing to be imported against
                            if (imageEntry.MUTCD == null) continue;

                            // First step is to validate the image on disk
                            if (string.IsNullOrEmpty(imageEntry.LocationOnDisk) || !File.Exists(imageEntry.LocationOnDisk)) continue; // there is no file to import!
                            // Only the code and the file bytes carry values; every other parameter
                            // of SIGN_MUTCD_Update is sent as null.
                            DAL.Procs.ExecuteNonQuery(
                                transaction,
                                "SIGN_MUTCD_Update",
                                "@MUTCD", imageEntry.MUTCD.Code,
                                "@Descr",  null,
                                "@SignType",  null,
                                "@FuncCat",  null,
                                "@SignImage", imageEntry.GetImageBytesFromDisk(),
									 "@BackColor", null,
									 "@LegColor", null,
									 "@AuxColor1", null,
									 "@AuxColor2", null,
									 "@BoldSymbol", null,
									 "@SheetShape", null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rolling back before rethrowing sets isRolledBack, so the finally block
                        // skips Commit. The caught exception is kept as the inner exception.
                        transaction.Rollback();
                        isRolledBack = true;
                        throw new SignModuleException("Failed to push imagery to dataase.", ex);
                    }
                    finally
                    {
                        // Commit is reached on the success path, after the whole loop has run.
                        if (!isRolledBack) transaction.Commit();
                    }
                }
                dbConnection.Close();
            }
        }
        #endregion



        private MUTCD _MUTCD;
        private ImporatableImageState _State;
        private string _LocationOnDisk;
        private List<string> _AdditionalLocationsOnDisk;



        #region Constructors and Destructors
        internal ImportableImage()
        {
        }
        #endregion




        #region Properties
        /// <summary>
        /// Created on first read and never replaced, so callers add to the returned list directly.
        /// Such additions raise no PropertyChanged.
        /// </summary>
        public List<string> AdditionalLocationsOnDisk
        {
            [DebuggerStepThrough]
            get
            {
                if (_AdditionalLocationsOnDisk == null) _AdditionalLocationsOnDisk = new List<string>();
                return _AdditionalLocationsOnDisk;
            }
        }
        /// <summary>
        /// Indicates what type of image this is.
        /// </summary>
        public bool IsVectorImageFormat
        {
            [DebuggerStepThrough]
            get { if (!string.IsNullOrEmpty(LocationOnDisk))
                {
                    // Path.GetExtension includes the leading dot, so the comparison is against
                    // ".wmf" or ".emf". An empty path makes the property false.
                    var fileExt = Path.GetExtension(LocationOnDisk).ToLower();

                    // Vector image format extensions (can also be .emf)
                    if (fileExt.Equals(".wmf", StringComparison.OrdinalIgnoreCase) || 
                        fileExt.Equals(".emf", StringComparison.OrdinalIgnoreCase)) return true;

                } return false; } }


				public string LocationOnDisk
				{
					[DebuggerStepThrough]
					get { return _LocationOnDisk; }
					set
					{
						// The notification fires only when the value actually changes; assigning
						// the same path again does nothing.
						if (_LocationOnDisk != value)
						{
							_LocationOnDisk = value;
							OnPropertyChanged("LocationOnDisk");
						}
					}
				}

				public MUTCD MUTCD
				{
					[DebuggerStepThrough]
					get { return _MUTCD; }
					set
					{
						// The comparison uses MUTCD's own != operator, so whether a new but equal
						// MUTCD counts as a change depends on that type.
						if (_MUTCD != value)
						{
							_MUTCD = value;
							OnPropertyChanged("MUTCD");
						}
					}
				}

				/// <summary>
				/// The change notice is raised under the name "State".
				/// </summary>
				public ImporatableImageState State
				{
					[DebuggerStepThrough]
					get { return _State; }
					set
					{
						// Flag updates from the binding list pass through here, so each flag
						// change that alters the value raises one notification.
						if (_State != value)
						{
							_State = value;
							OnPropertyChanged("State");
						}
					}
				}
        #endregion


        #region Public Methods
        /// <summary>
        /// Returns null when the path is empty or the file is missing. PushImagesToDatabase checks
        /// the file itself first and skips such entries.
        /// </summary>
        public byte[] GetImageBytesFromDisk()
        {
            if (string.IsNullOrEmpty(_LocationOnDisk) ||
                !File.Exists(_LocationOnDisk)) return null;
			return File.ReadAllBytes(_LocationOnDisk);
		}

		/// <summary>
		/// The caller owns the returned Image and should dispose it, since Image.FromFile keeps the
		/// file open until then.
		/// </summary>
		public Image GetImageFromDisk()
		{
			if (string.IsNullOrEmpty(_LocationOnDisk) ||
				!File.Exists(_LocationOnDisk)) return null;
			return Image.FromFile(_LocationOnDisk);
		}

		public string GetStateString()
        {
            return GetStateString(false);
        }

		/// <summary>
		/// Builds a sentence from the flags in a fixed order. With excludeImportable set, the text
		/// starts with "; ", which the final step strips. For example, AlreadyInDB plus
		/// MultipleImagesFound builds "; Already In DB; Multiple images found for MUTCD." and
		/// returns "Already In DB; Multiple images found for MUTCD.". With no flags and exclusion
		/// on, the result is just ".".
		/// </summary>
		public string GetStateString(bool excludeImportable)
		{
            // Each check requires all bits of its flag, so a combined state reports every flag
            // present.
            bool isImportable =
                (State & ImporatableImageState.Importable) == ImporatableImageState.Importable;
            bool isInDB =
                (State & ImporatableImageState.AlreadyInDB) == ImporatableImageState.AlreadyInDB;
            bool isMUTCDNotFound =
                 (State & ImporatableImageState.MUTCDNotFound) == ImporatableImageState.MUTCDNotFound;
            bool isImageNotFound =
                (State & ImporatableImageState.NoImageFileFound) == ImporatableImageState.NoImageFileFound;
            bool isMultipleImagesFound =
                (State & ImporatableImageState.MultipleImagesFound) == ImporatableImageState.MultipleImagesFound;

            StringBuilder msgBuilder = new StringBuilder();
            if (!excludeImportable) msgBuilder.Append(isImportable ? "Importing" : "Not-Importing");
            if (isInDB) msgBuilder.Append("; Already In DB");
            if (isMUTCDNotFound) msgBuilder.Append($"; No matching MUTCD found for file '{Path.GetFileName(this.LocationOnDisk)}'");
            if (isImageNotFound) msgBuilder.Append($"; No image found for '{this.MUTCD.Code}'");
            if (isMultipleImagesFound) msgBuilder.Append("; Multiple images found for MUTCD");
            msgBuilder.Append(".");

            var msg = msgBuilder.ToString();
            if (msg.StartsWith("; ")) msg = msg.Substring(2, msg.Length - 2);
			return msg;
		}



		#endregion

		#region INotifyPropertyChanged
		/// <summary>
		/// NonSerialized keeps subscribers, such as bound controls, out of the serialized form of
		/// this Serializable class.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			// Copying to a local guards against a subscriber detaching between the null check and
			// the call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion


		#region IEquatable

		#region IEquatable<ImportableImage>
		/// <summary>
		/// Arguments of any other type become null through "as" and so compare unequal.
		/// </summary>
		public override bool Equals(object obj)
        {
            return Equals(obj as ImportableImage);
        }

        public bool Equals(ImportableImage other)
        {
            if (other == null) return false;
            // Two entries with the same MUTCD and paths "C:\A.WMF" and "c:\a.wmf" are equal. State
            // and AdditionalLocationsOnDisk play no part.
            return this.MUTCD == other.MUTCD && string.Equals(LocationOnDisk, other.LocationOnDisk, StringComparison.OrdinalIgnoreCase);
        }

		/// <summary>
		/// With this overload, == on ImportableImage no longer tests reference identity.
		/// ReferenceEquals is used inside so the check does not recurse into this operator.
		/// </summary>
		[DebuggerStepThrough]
		public static bool operator ==(ImportableImage lhs, ImportableImage rhs)
		{
			// Check for null on left side. 
			if (Object.ReferenceEquals(lhs, null))
			{
				if (Object.ReferenceEquals(rhs, null))
				{
					// null == null = true. 
					return true;
				}

				// Only the left side is null. 
				return false;
			}
			// Equals handles case of null on right side.
			return lhs.Equals(rhs);
		}
		[DebuggerStepThrough]
		public static bool operator !=(ImportableImage lhs, ImportableImage rhs)
		{
			return !(lhs == rhs);
		}

		#endregion

		/// <summary>
		/// unchecked lets the multiplication wrap instead of throwing when overflow checking is on.
		/// </summary>
		[DebuggerStepThrough]
		public override int GetHashCode()
		{
			// Combines the MUTCD and the path, ignoring case, to match Equals.
			return unchecked(((_MUTCD?.GetHashCode() ?? 0) * 397) ^
				(_LocationOnDisk == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(_LocationOnDisk)));
		}
		#endregion

		#region ToString
		/// <summary>
		/// Produces text such as "Importable : &lt;MUTCD text&gt; : C:\img\R1-1.wmf : and
		/// (C:\x\R1-1.png,)". The state's enum text comes first, then each part that is present,
		/// and every extra path is followed by a comma.
		/// </summary>
		[DebuggerStepThrough]
		public override string ToString()
		{
			string format = _State.ToString();

			if (_MUTCD != null)
				format += " : " + _MUTCD.ToString();
			if (!string.IsNullOrEmpty(_LocationOnDisk))
				format += $" : {_LocationOnDisk}";

			// Reading AdditionalLocationsOnDisk here creates the empty list if none exists yet.
			if (this.AdditionalLocationsOnDisk.Count > 0)
			{
				format += $" : and (";
				foreach (var loc in this.AdditionalLocationsOnDisk)
					format += loc + ",";
				format += ")";
			}

			return format;
		}

		#endregion
	}
}
