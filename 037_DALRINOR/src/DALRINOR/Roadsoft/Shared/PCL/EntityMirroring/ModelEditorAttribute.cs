/*
 * Marks a model class with the kind of editor that should handle it, optionally naming one of its
 * properties for that editor to use, as ProjectBase does with its Associations collection.
 */
using System;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelEditorAttribute : Attribute
    {
        public enum EditorType
        {
            EntityEditor,
            MultipleMapAssociatedAssets,
            /// <summary>
            /// Default shares EntityEditor's underlying value, so the two compare equal.
            /// </summary>
            Default = EntityEditor,
        }

        public EditorType Editor { get; }

        public string CorrespondingProperty { get; }

        public ModelEditorAttribute(EditorType editor)
        {
            Editor = editor;
        }

        public ModelEditorAttribute(EditorType editor, string associationsProperty)
        {
            Editor = editor;
            // The associationsProperty argument is stored under the name CorrespondingProperty; it
            // stays null when the single-argument constructor is used.
            CorrespondingProperty = associationsProperty;
        }
    }
}
