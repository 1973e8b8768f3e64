using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Internal cache of opened VPF files.
    /// </summary>
    internal class VpfFileCache : DRAROVEL_ObjectDisposable
    {
        /**
          * Read a VPF file and return its instance for future operation.
          * @param fileName File name to be read.
          * @return Handle or null if file not found.
          */
        public orM Open(string fileName)
        {
            int i = 0;
            orM result = null;
            if (files.Find(fileName, ref i))
            {
                result = files.get_Objects(i) as orM;
            }
            else if (LorlaRel.RTL.__Global.FileExists(fileName))
            {
                result = new orM(fileName);
                files.AddObject(fileName, (object)result);
            }
            return result;
        }

        /**
        * Destructor.
        */
        protected internal override void doDestroy()
        {
            int i;
            orM vpfFile;
            int last = files.Count - 1;
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    // Every cached file is freed here, so handles from Open become invalid after
                    // this object is destroyed.
                    vpfFile = files.get_Objects(i) as orM;
                    object obj = vpfFile;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    vpfFile = (orM)obj;
                    i++;
                } while (i != last);
            }
            object list;
            list = files;
            LorlaRel.RTL.__Global.FreeObject(ref list);
            files = (TStringList)list;
            base.doDestroy();
        }



        private TStringList files;

        public VpfFileCache() : base()
        {
            files = new TStringList();
            // A sorted list is needed for Find to perform its lookup.
            files.Sorted = true;
        }
    }

}
