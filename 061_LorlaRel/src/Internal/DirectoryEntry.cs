/*
 * Holds one directory's name and location with sorted, duplicate-free name lists for its files and
 * subfolders. The constructor leaves both lists unset, so Prepare must run before any name is
 * added. Release, which doDestroy also calls, frees the lists and any string lists attached to
 * folder entries.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	///   Directory entry.
	/// </summary>
	internal class DirectoryEntry :  
		LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
			public string Name;
			public string Location;
			public TStringList Files;
			public TStringList Folders;
		/// <inheritdoc/>
		protected internal override void doDestroy(
										) 
		{ 
					DirectoryEntry a = this;
					a.Release();
					base.doDestroy();
		}
        public DirectoryEntry(
                        ) 
        {
        }
        /// <summary>
        ///   Prepare an empty object.
        /// </summary>
        public void Prepare(
            ) 
        {
                            Files = new TStringList();
                            Files.Sorted = true;
                            // With Sorted set, dupIgnore makes adding a name that is already
                            // present a no-op instead of a second entry.
                            Files.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;
                            Folders = new TStringList();
                            Folders.Sorted = true;
                            Folders.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;
        }

        /// <summary>
        ///   Free an object.
        /// </summary>
        public void Release(
            ) 
        {
            int a;
            object b;
            if ( Files != null )
            {
            b = Files;
            LorlaRel.RTL.__Global.FreeObject( ref b );
            Files = (LorlaRel.RTL.TStringList)b;
            }
            if ( Folders != null )
            {
            // A folder line may carry a nested TStringList as its object, and those are freed
            // before the list that holds them.
            int count = Folders.Count;
            for ( a = 0; a < count; a++ )
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil( Folders.get_Objects(a)  as LorlaRel.RTL.TStringList) ;
                }
            b = Folders;
            LorlaRel.RTL.__Global.FreeObject( ref b );
            Folders = (LorlaRel.RTL.TStringList)b;
            }
        }
     }
}
