/*
 * Holds an extent value alongside a name; both fields stay null after construction.
 */
namespace Internal
{
    class ExtentEntry
    {
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent;
        public string Name;
        public ExtentEntry()
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
        }
    }
}
