/*
 * Carries, as event data, a foreign type together with a model editor attribute and the custom
 * editor event arguments. All three are set once in the constructor and exposed as read-only
 * properties.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class CustomEditorTypeEventArgs : EventArgs
    {
        public CustomEditorTypeEventArgs(System.Type foreignType, ModelEditorAttribute editor, Shared.Forms.EntityMirroring.CustomEditorEventArgs args)
        {
            this.ForeignType = foreignType;
            this.Editor = editor;
            this.CustomEditorArgs = args;
        }

        public Shared.Forms.EntityMirroring.CustomEditorEventArgs CustomEditorArgs { get; }
        public ModelEditorAttribute Editor { get; }
        public Type ForeignType { get; }
    }
}
