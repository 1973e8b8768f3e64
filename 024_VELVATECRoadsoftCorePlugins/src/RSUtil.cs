/*
 * Defines the callback signature for handlers given a sender and a PhotologEntry.
 */
using System;
using System.Windows.Forms;
using DALRINOR.ExceptionHandling.WinForms;

using VELVATEC.Roadsoft.Core.Plugins.Translation;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public delegate void PhotologEntryEventHandler(Object sender, PhotologEntry plInfo);

}
