/*
 * Holds the guardrail module's one saved setting, SimpleSelection, which defaults to true and
 * raises a property-changed notification only when its value actually changes.
 */
using System;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// Module-specific settings.
    /// </summary>
    [Serializable]
    public class GuardrailModuleSettings : VELVATEC.Roadsoft.Core.ModuleSettingsBase
    {
        private bool _SimpleSelection = true;

        public bool SimpleSelection
        {
            get { return _SimpleSelection; }
            set
            {
                if (_SimpleSelection != value)
                {
                    _SimpleSelection = value;
                    OnPropertyChanged("SimpleSelection");
                }
            }
        }
    }
}
