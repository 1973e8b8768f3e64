/*
 * A callback that passes the post-import parameters as an object array.
 */
namespace VELVATEC.Roadsoft.Core
{
    public delegate void ProcessPostImportEventHandler(object[] parms);
}
