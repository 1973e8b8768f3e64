/*
 * Keeps a sorted, bindable list of ImportableImage entries that pairs sign codes from the database
 * with image files found under a root folder. Setting ImageryRootFolder, through the constructor
 * or the internal setter, triggers Repopulate. Repopulate loads sign codes, crawls the folder up
 * to five levels deep, matches files to codes by name ignoring case, and sets each entry's state
 * flags. List change events are held back during the rebuild, and a single reset is raised at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL.DALUtils;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Sign
{
	public class ImportableImagesBindingList : BindingList<ImportableImage>
	{
		private string _ImageryRootFolder;

		#region Constructors and Destructors
		/// <summary>
		/// The parameterless constructor leaves the list empty; nothing is loaded until a root
		/// folder is set.
		/// </summary>
		public ImportableImagesBindingList()
        {
		}

        public ImportableImagesBindingList(string imageryRootPath) : this()
        {
            ImageryRootFolder = imageryRootPath;
        }
        #endregion


        #region Properties
        public string ImageryRootFolder
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ImageryRootFolder; }
			internal set
			{
				// Assigning the same folder again does not reload. A different value rebuilds the
				// whole list from the database and disk.
				if (_ImageryRootFolder != value)
				{
					_ImageryRootFolder = value;
					this.Repopulate();
				}
			}
		}
		#endregion


		#region Private Methods
		/// <summary>
		/// Depth 1 is the folder itself, so a maxDepth of 5 covers the root plus four levels of
		/// subfolders.
		/// </summary>
		private List<string> CrawlFolder(string folder, int maxDepth)
        {
            var output = new List<string>();
            CrawlFolder(output, folder, 1, maxDepth);
            return output;
        }
        private void CrawlFolder(List<string> filesList, string folder, int currentDepth, int maxDepth)
        {
            if (currentDepth > maxDepth) return;

            // Results are grouped by extension within each folder, and subfolders follow. A
            // three-letter pattern such as *.jpg also matches longer extensions such as .jpeg.
            filesList.AddRange(Directory.GetFiles(folder, "*.wmf", SearchOption.TopDirectoryOnly));
            filesList.AddRange(Directory.GetFiles(folder, "*.bmp", SearchOption.TopDirectoryOnly));
            filesList.AddRange(Directory.GetFiles(folder, "*.png", SearchOption.TopDirectoryOnly));
            filesList.AddRange(Directory.GetFiles(folder, "*.jpg", SearchOption.TopDirectoryOnly));

            foreach (var subFolder in Directory.GetDirectories(folder, "*.*", SearchOption.TopDirectoryOnly))
            {
                this.CrawlFolder(filesList, subFolder, currentDepth + 1, maxDepth);
            }
        }
        private void Repopulate()
        {
            try
            {
                // Suppressing events stops bound controls from refreshing on each Add. The finally
                // block restores them and calls ResetBindings even if loading fails partway.
                this.RaiseListChangedEvents = false;
                this.ClearItems();

                // Step 1:  Find what MUTCD are awaiting images
                var mutcdImageStatuses = new Dictionary<string, ImportableImage>();
                // Null filters ask for every MUTCD row. Each row must supply Code, Description,
                // hasImage and SignType.
                using (var dataTable = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, true,
                     "SIGN_MUTCD_Get", "@MUTCD",  null,      // Get All MUTCD
                                       "@Type", null,       // Regulatory MUTCDs
                                       "@FuncCat",  null))    // Don't care about this
                {
                    // Get all regulatory signs
                    foreach (System.Data.DataRow row in dataTable.Rows)
                    {
                        string mutcdCode = row["Code"].ToString();
                        string description = row["Description"].ToString();
                        bool isImagePreImported = (bool)row["hasImage"];

                        // Only want regulatory signs
                        if (byte.Parse(row["SignType"].ToString()) > 0)
                        {
                            var mutcd = new MUTCD(mutcdCode, description);
                            // Every kept row starts as NoImageFileFound, and the crawl below
                            // clears that flag when a file name matches.
                            var iiEntry = new ImportableImage() { MUTCD = mutcd, State = ImporatableImageState.NoImageFileFound };

                            if (isImagePreImported)
                                iiEntry.State |= ImporatableImageState.AlreadyInDB;

                            // Keys are lowercased so that a file named "r1-1" meets a code "R1-1".
                            // Two codes differing only by case would make Add throw.
                            mutcdImageStatuses.Add(mutcdCode.ToLower(), iiEntry);
                        }
                    }
                }

                // Step 2: Crawl the root folder for images
                foreach (var filePath in this.CrawlFolder(_ImageryRootFolder, 5))
                {
                    // Make sure we're looking at the same case everywhere
                    var fileName = Path.GetFileNameWithoutExtension(filePath).ToLower();
                    // Matching uses the name without its extension, so "R1-1.wmf" and
                    // "sub\r1-1.png" both map to the key "r1-1".
                    if (mutcdImageStatuses.ContainsKey(fileName))
                    {
                        // Found a match
                        var entry = mutcdImageStatuses[fileName];
                        RemoveFlag(entry, ImporatableImageState.NoImageFileFound);

                        // Check if we're already found one for this MUTCD
                        if ((entry.State & ImporatableImageState.Importable) == ImporatableImageState.Importable
                            || (entry.State & ImporatableImageState.MUTCDNotFound) == ImporatableImageState.MUTCDNotFound
                            || (entry.State & ImporatableImageState.MultipleImagesFound) == ImporatableImageState.MultipleImagesFound)
                        {
                            // A second file for the same key lands here. The entry loses
                            // Importable and gains MultipleImagesFound. Its first path stays in
                            // LocationOnDisk, and later paths go to AdditionalLocationsOnDisk. The
                            // MUTCDNotFound test covers two files sharing a name that no code
                            // matches: the second file joins the entry the first one created.
                            RemoveFlag(entry, ImporatableImageState.Importable);
                            SetFlag(entry, ImporatableImageState.MultipleImagesFound);
                            entry.AdditionalLocationsOnDisk.Add(filePath);
                        }
                        else
                        {
                            SetFlag(entry, ImporatableImageState.Importable);
                            entry.LocationOnDisk = filePath;
                        }
                    }
                    else
                    {
                        // Key not found so we have a MUTCD image defined for a MUTCD code not in the regulatory signs
                        var iiEntry = new ImportableImage() { LocationOnDisk = filePath };
                        // Entries for unmatched files have no MUTCD and are stored under the
                        // file's key, so they sort among the database entries.
                        SetFlag(iiEntry, ImporatableImageState.MUTCDNotFound);
                        mutcdImageStatuses.Add(fileName, iiEntry);
                    }
                }

                // Step 3: order the images
                foreach (var key in mutcdImageStatuses.Keys.OrderBy(item => item))
                {
                    // Keys are ordered with the default string comparer, so the list reads
                    // alphabetically by lowercased code or file name.
                    this.Add(mutcdImageStatuses[key]);
                }
            }
            finally
            {
                this.RaiseListChangedEvents = true;
                this.ResetBindings();
            }
        }
		private void RemoveFlag(ImportableImage importableImage, ImporatableImageState imporatableImageState)
		{
			// XOR runs only when every bit of the flag is set, so it always clears the flag and
			// never turns on a missing one.
			if ((importableImage.State & imporatableImageState) == imporatableImageState)
				importableImage.State ^= imporatableImageState;
		}
		private void SetFlag(ImportableImage importableImage, ImporatableImageState imporatableImageState)
		{
			// The flag is only set when it is missing, so the State setter is not called
			// needlessly.
			if ((importableImage.State & imporatableImageState) != imporatableImageState)
				importableImage.State |= imporatableImageState;
		}
		#endregion
    }
}
