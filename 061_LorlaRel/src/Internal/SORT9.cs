/*
 * Pairs a file name with the DirectoryEntry it was found in, and groups such pairs under a named
 * MapEntry that has a location. A MapEntry owns its FileEntry objects: its doDestroy frees each of
 * them and then the list. The DirectoryEntry objects they point to are not freed here.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	///   Directory entry associated with file.
	/// </summary>
	internal class FileEntry :  
		LorlaRel.RTL.DRAROVEL_Object
	{
			public DirectoryEntry Directory;
			public string FileName;
		/// <inheritdoc/>
		protected internal override void doDestroy(
										) 
		{ 
			base.doDestroy();
		}
        public FileEntry(
                        ) 
        {
        }
     }

	/// <summary>
	///   Map entry.
	/// </summary>
	internal class MapEntry :  
		LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
			public string Name;
			public TList<FileEntry> Entries;
			public string Location;
		/// <inheritdoc/>
		protected internal override void doDestroy(
										) 
		{ 
            if ( Entries  != null )
            {
            int a;
            int count = Entries.Count;
            for ( a = 0; a < count; a++ )
                {
                    // Items are freed before the list, so none is left behind when the list goes.
                    LorlaRel.RTL.__Global.FreeObjectNotNil( Entries[a] );
                }
			object b = Entries;
			LorlaRel.RTL.__Global.FreeObject( ref b );
			Entries = (TList<FileEntry>)b;
            };
            base.doDestroy();
		}
        public MapEntry(
                        ) 
        {
            Entries = new TList<FileEntry>();
        }
     }
}
