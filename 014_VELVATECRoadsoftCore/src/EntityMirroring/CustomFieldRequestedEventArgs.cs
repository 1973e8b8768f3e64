/*
 * Event data holding a button and a seed name, both fixed at construction and exposed read-only to
 * handlers.
 */
using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

public class CustomFieldRequestedEventArgs : EventArgs
{
    public CustomFieldRequestedEventArgs(Button externalFieldButton, string customFieldSeedName)
    {
        ExternalFieldButton = externalFieldButton;
        CustomFieldSeedName = customFieldSeedName;
    }

    public string CustomFieldSeedName { get; }

    public Button ExternalFieldButton { get; }
}
