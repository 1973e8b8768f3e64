using System;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Root of all layers; DRAROVEL_Layer holds their common behaviour.
    /// </summary>
    public abstract partial class DRAROVEL_LayerAbstract : DRAROVEL_ObjectDisposable
    {
    }

    /// <summary>
    ///   Root of configuration (project and layer settings) files; DRAROVEL_Config holds their
    ///   common behaviour.
    /// </summary>
    public abstract class DRAROVEL_ConfigAbstract : DRAROVEL_ObjectDisposable
    {
    }

    /// <summary>
    ///   Root of all shapes; DRAROVEL_Shape holds their common behaviour.
    /// </summary>
    public abstract class DRAROVEL_ShapeAbstract : DRAROVEL_ObjectDisposable
    {
    }
}
