/*
 * Base edition with an empty GUID and name and a null product code. Its version is read from the
 * executing assembly, and key limits are compared against that version's build number.
 */
using System;
using System.Reflection;

class DefaultEdition : EditionInfoBase
{
    public override Guid EditionGuid
    {
        get { return Guid.Empty; }
    }

    public override string EditionName
    {
        get { return string.Empty; }
    }
    public override Version AssemblyVersion
    {
        get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
    }

    public virtual string ProductCode
    {
        get { return null; }
    }

}
