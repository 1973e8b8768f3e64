/*
 * Base for a module manager that owns slave module managers, keyed by their module info in one
 * dictionary. RegisterSlaveModule rejects a duplicate key, points the slave back at this master,
 * stores it, and only then passes it to the subclass's RegisterSlaveModuleSettings hook.
 * Subclasses supply creation, deletion, renaming, view building and listing of slaves through the
 * abstract members. Dispose empties the dictionary under a shared lock before the base class
 * disposes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core;

public abstract class MasterModuleManagerBase : ModuleManagerBase, IMasterModuleManager
{
  private Dictionary<ISlaveModuleInfo, ISlaveModuleManager> _SlaveModuleManagers;

  public MasterModuleManagerBase()
  {
    _SlaveModuleManagers = new Dictionary<ISlaveModuleInfo, ISlaveModuleManager>();
  }

  public RoadsoftModuleType ModuleType => ImplementsModule();

  public Dictionary<ISlaveModuleInfo, ISlaveModuleManager> SlaveModules
  {
    get => _SlaveModuleManagers;
    set => _SlaveModuleManagers = value;
  }

  ///<exception cref="ArgumentException">If the requested module already exists as a slave to the master indicated.</exception>
  public void RegisterSlaveModule(ISlaveModuleManager module, ISlaveModuleInfo moduleInfo)
  {
    // Keys are compared with the dictionary's default comparer, so instances such as
    // SlaveModuleInfo match through their own Equals and GetHashCode overrides, not by reference.
    if (SlaveModules.ContainsKey(moduleInfo))
      throw new ArgumentException("A slave module for '" + moduleInfo + "' has already been registered.");

    module.MasterModuleManager = this;
    SlaveModules.Add(moduleInfo, module);

    // This runs after the Add, so if the settings hook throws, the slave stays registered with its
    // master already set.
    RegisterSlaveModuleSettings(module, moduleInfo);
  }

  #region Abstract Methods

  public abstract void AddSlaveToView(ISlaveModuleInfo slaveModuleInfo, ref View view);

  public abstract void CreateNewSlaveModule();

  public abstract void DeleteSlaveModule(ISlaveModuleInfo slaveModule);

  /// <summary>
  /// Used by the Roadsoft settings subforms to obtain a list of available slave modules.
  /// </summary>
  /// <returns>An IEnumerable&lt;ISlaveModuleInfo&gt; of currently defined sublayers and their associated plugin information.</returns>
  public abstract IEnumerable<ISlaveModuleInfo> GetSlaveModuleInfos();

  public abstract Type GetSlaveModuleManagerType();

  public abstract void RegisterSlaveModuleSettings(ISlaveModuleManager module, ISlaveModuleInfo moduleInfo);

  public abstract ISlaveModuleInfo RenameSlaveModule(ISlaveModuleInfo slaveModule);

  #endregion Abstract Methods

  #region IDisposable

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      // A second or concurrent call returns here, which also skips base.Dispose.
      if (Equals(IsDisposed, true) || Equals(IsDisposing, true))
        return;

      // prevent a race condition where multiple threads call Dispose simultaneously
      Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

      lock (_DisposeLock)
      {
        IsDisposing = true;

        OnDisposing();

        try
        {
          // This clears whichever dictionary the SlaveModules setter last installed; a null there
          // throws, and the exception is swallowed below.
          _SlaveModuleManagers.Clear();
        }
        catch (Exception ex)
        {
          Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
            ") clearing the list of slave modules: " + ex.ToHumanReadableString(),
            typeof(MasterModuleManagerBase).Name);
        }

        IsDisposing = false;
      }
    }

    base.Dispose(disposing);
  }

  #endregion IDisposable
}
