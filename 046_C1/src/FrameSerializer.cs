/*
 * Serializes and deserializes a Frame through the designer's Control CodeDom serializer, with two
 * changes. Deserializing sets the static Frame.suppressDesignPrompt flag, which a finally block
 * clears even if the base call throws. Serializing calls saveImages first, then moves the first
 * PropBag assignment to the end of the generated statements while m_serializing is set on the
 * frame.
 */
using CodeDom = System.CodeDom;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using C1.Win.GaldaTia.BaseGrid;

#region FrameSerializer

internal class FrameSerializer : CodeDomSerializer
{
    public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
    {
        Frame.suppressDesignPrompt = true;
        try
        {
            return GetBaseControlSerializer(manager).Deserialize(manager, codeObject);
        }
        finally
        {
            Frame.suppressDesignPrompt = false;
        }
    }

    private CodeDomSerializer GetBaseControlSerializer(IDesignerSerializationManager manager)
    {
        // Asks for the serializer registered for Control, not the value's own type, so the base
        // output comes without these changes.
        return (CodeDomSerializer)manager.GetSerializer(typeof(Control), typeof(CodeDomSerializer));
    }

    public override object Serialize(IDesignerSerializationManager manager, object value)
    {
        Frame frame = value as Frame;
        frame?.saveImages();     // Save images when serializing

        object result = GetBaseControlSerializer(manager).Serialize(manager, value);
        // A null result has nothing to reorder.
        if (result == null) { return result; }
        if (value != null)
        {
            if (frame != null)
            {
                frame.m_serializing = true;
            }
            CodeDom.CodeStatementCollection codeColl = result as CodeDom.CodeStatementCollection;
            // move the PropBag assignment to the end of the statements
            CodeDom.CodeAssignStatement assignCodeColl = null;
            // The loop breaks right after Remove, so the foreach never continues over a changed
            // collection and only the first PropBag assignment is moved.
            foreach (object o in codeColl)
            {
                CodeDom.CodeAssignStatement ass = o as CodeDom.CodeAssignStatement;
                if (ass != null)
                {
                    CodeDom.CodePropertyReferenceExpression cpre = ass.Left as CodeDom.CodePropertyReferenceExpression;
                    if (cpre != null)
                    {
                        if (cpre.PropertyName == "PropBag")
                        {
                            assignCodeColl = ass;
                            codeColl.Remove(ass);
                            break;
                        }
                    }
                }
            }
            // For example, statements [A, PropBag = x, B] become [A, B, PropBag = x].
            if (assignCodeColl != null) { codeColl.Add(assignCodeColl); }

            if (frame != null)
            {
                frame.m_serializing = false;
            }
        }

        return result;
    }
}

#endregion
