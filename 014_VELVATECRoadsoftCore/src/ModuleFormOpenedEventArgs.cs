/*
 * Carries a newly opened module form to event handlers, with a split-docking flag that stays
 * settable after construction; a null form is rejected.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core;

public class ModuleFormOpenedEventArgs : EventArgs
{
  private readonly Form _ModuleForm;
  private bool _OpenSplitDocked;

  public ModuleFormOpenedEventArgs(Form moduleForm)
    : this(moduleForm, false) { }

  public ModuleFormOpenedEventArgs(Form moduleForm, bool openSplitDocked)
  {
    if (moduleForm == null)
      throw new ArgumentNullException("moduleForm", "Parameter 'moduleForm' can not be null.");

    _ModuleForm = moduleForm;
    _OpenSplitDocked = openSplitDocked;
  }

  /// <summary>
  /// True only when the form derives from the docking library's DockContent.
  /// </summary>
  public bool IsDockable => _ModuleForm is DockContent;

  public Form ModuleForm => _ModuleForm;

  public bool OpenSplitDocked
  {
    get => _OpenSplitDocked;
    set
    {
      if (_OpenSplitDocked != value)
        _OpenSplitDocked = value;
    }
  }
}
