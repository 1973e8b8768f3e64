/*
 * Defines the built-in system tags, whose names are fixed by each class and whose names and values
 * callers cannot set. TagSys supplies the shared behaviour: its constructor takes the name from
 * the abstract GetName, SetName and the Value setter throw, the Value getter returns null, and
 * AssignFrom copies nothing. TagPage groups the page-related tags and TagUsageInfo groups the
 * generated/printed date, last file and last printer tags. TagHyperlinkPageNo derives from TagSys
 * directly.
 */
using System;

namespace C1.TalreNex
{

    internal abstract class TagSys : TagBase
    {
        #region Internals --------------------------------------------------
        internal TagSys() : base()
        {
            // GetName is abstract and is called from the base constructor before any subclass
            // constructor body runs. This works because every override here just returns a string
            // literal and reads no instance state. SetName is overridden to throw, so the name is
            // set through SetNameDirect.
            SetNameDirect(GetName());
        }
        #endregion
        
        #region Base class overrides--------------------------------------------
        protected abstract String GetName();
        /// <summary>
        /// Any rename throws, even to the same name, and the message includes the tag's fixed name.
        /// </summary>
        protected override void SetName(String newName)
        {
            throw new Exception(String.Format("Name of system tag [{0}] cannot be changed.", GetName()));
        }
        /// <summary>
        /// Left empty, so assigning from another item never changes a system tag.
        /// </summary>
        public override void AssignFrom(NamedCollectionItem source)
        {
        }
        /// <summary>
        /// None of the classes shown here override Value, so they all read null and reject writes
        /// with an exception naming the tag.
        /// </summary>
        public override object Value
        {
            get
            {
                return null;
            }
            set
            {
                throw new Exception(String.Format("Value of system tag [{0}] cannot be changed.", GetName()));
            }
        }
        #endregion


    } // abstract class TagSys

    /// <summary>
    /// Abstract grouping class for the page tags PageNo, PageCount, PageX, PageXCount, PageY and
    /// PageYCount; it adds no members.
    /// </summary>
    internal abstract class TagPage : TagSys
    {
        #region Internals --------------------------------------------------
        internal TagPage() : base()
        {
        }
        #endregion Internals

    } // abstract class TagPage

    internal class TagPageNo : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageNo() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        /// <summary>
        /// Each concrete tag supplies its fixed name through GetName. This string becomes the tag's
        /// Name and appears in the exceptions thrown by SetName and the Value setter.
        /// </summary>
        protected override String GetName() { return "PageNo";}

        #endregion
    } // class TagPageNo

    internal class TagPageCount : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageCount() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        /// <summary>
        /// The tags differ only in these literals, so a new system tag needs just a subclass with
        /// its own GetName.
        /// </summary>
        protected override String GetName() { return "PageCount";}

        #endregion
    } // class TagPageCount

    internal class TagPageX : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageX() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "PageX";}

        #endregion
    } // class TagPageX

    internal class TagPageXCount : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageXCount() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "PageXCount";}

        #endregion
    } // class TagPageXCount

    internal class TagPageY : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageY() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "PageY";}

        #endregion
    } // class TagPageY

    internal class TagPageYCount : TagPage
    {
        #region Internals --------------------------------------------------
        internal TagPageYCount() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "PageYCount";}

        #endregion
    } // class TagPageYCount

    /// <summary>
    /// Derives from TagSys directly rather than from TagPage, so code that tests for TagPage does
    /// not match it.
    /// </summary>
    internal class TagHyperlinkPageNo : TagSys
    {
        #region Internals --------------------------------------------------
        internal TagHyperlinkPageNo() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "HyperlinkPageNo";}

        #endregion
    } // class TagHyperlinkPageNo

    /// <summary>
    /// Abstract grouping class for GeneratedDateTime, PrintedDateTime, LastFileName and
    /// LastPrinterName; it adds no members.
    /// </summary>
    internal abstract class TagUsageInfo : TagSys
    {
        #region Internals --------------------------------------------------
        internal TagUsageInfo() : base()
        {
        }
        #endregion Internals

    } // class TagUsageInfo

    internal class TagGeneratedDateTime : TagUsageInfo
    {
        #region Internals --------------------------------------------------
        internal TagGeneratedDateTime() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "GeneratedDateTime";}

        #endregion
    } // class TagGeneratedDateTime

    internal class TagPrintedDateTime : TagUsageInfo
    {
        #region Internals --------------------------------------------------
        internal TagPrintedDateTime() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "PrintedDateTime";}

        #endregion
    } // class TagPrintedDateTime

    internal class TagLastFileName : TagUsageInfo
    {
        #region Internals --------------------------------------------------
        internal TagLastFileName() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "LastFileName";}

        #endregion
    } // class TagLastFileName

    internal class TagLastPrinterName : TagUsageInfo
    {
        #region Internals --------------------------------------------------
        internal TagLastPrinterName() : base()
        {
        }
        #endregion Internals

        #region Base class overrides--------------------------------------------
        protected override String GetName() { return "LastPrinterName";}

        #endregion
    } // class TagLastPrinterName

}
