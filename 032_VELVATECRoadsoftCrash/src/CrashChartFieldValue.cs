/*
 * Holds one chart entry's description, colour and enabled flag, set together by the constructor
 * and changed later through the properties. Each setter assigns only when the new value differs,
 * and nothing else happens on a change.
 */
using System.Diagnostics;
using System.Drawing;

namespace VELVATEC.Roadsoft.Crash
{
    public class CrashChartFieldValue
    {
        private Color _Color;
        private string _Description;
        private bool _IsEnabled;

        public CrashChartFieldValue(string description, Color color, bool isEnabled)
        {
            _Description = description;
            _Color = color;
            _IsEnabled = isEnabled;
        }

        public Color Color
        {
            // DebuggerStepThrough makes the debugger step over these getters instead of into them.
            [DebuggerStepThrough]
            get { return _Color; }
            set { if (_Color != value) { _Color = value; } }
        }

        public string Description
        {
            [DebuggerStepThrough]
            get { return _Description; }
            set { if (_Description != value) { _Description = value; } }
        }


        public bool IsEnabled
        {
            [DebuggerStepThrough]
            get { return _IsEnabled; }
            set { if (_IsEnabled != value) { _IsEnabled = value; } }
        }

    }
}
