/*
 * A CodeDOM serializer that hands both serialization and deserialization to the serializer the
 * design host supplies for Control. For baseChart values, the output is always returned as a
 * CodeStatementCollection, even when the Control serializer produced a single statement or
 * expression.
 */
using System;
using System.ComponentModel.Design.Serialization;
using C1.Win.C1Chart3DBase;
using System.CodeDom;
using System.Windows.Forms;

class MarkerAttribute : System.Attribute
{
}

class BaseChartCodeDomSerializer : CodeDomSerializer
{
    public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
    {
        CodeDomSerializer baseSerializer = this.GetCodeDomSerializer(manager);
        return baseSerializer.Deserialize(manager, codeObject);
    }

    /// <summary>
    /// Asks the serialization manager for the CodeDomSerializer registered for the Control type.
    /// </summary>
    private CodeDomSerializer GetCodeDomSerializer(IDesignerSerializationManager manager)
    {
        return (CodeDomSerializer)manager.GetSerializer(typeof(Control), 
                                                   typeof(CodeDomSerializer));
    }

    /// <summary>
    /// Values that are not baseChart instances are returned exactly as the Control serializer
    /// produced them.
    /// </summary>
    public override object Serialize(IDesignerSerializationManager manager, object value)
    {
        baseChart c1 = null;

        if (value is baseChart)
        {
            c1 = (baseChart)value;
        }

        object res = this.GetCodeDomSerializer(manager).Serialize(manager, value);
        
        if (c1 != null)
        {            
            CodeStatementCollection csc = null;
            if (res is CodeStatementCollection)
            {
                csc = (CodeStatementCollection)res;
            }
            // A lone statement is added as it is, and a lone expression is wrapped in a
            // CodeExpressionStatement first. Any other result, such as null, is passed through
            // unchanged.
            if (csc == null)
            {
                if ((res is CodeExpression) || (res is CodeStatement))
                {
                    csc = new CodeStatementCollection();
                    CodeStatement cs = null;
                    if (res is CodeStatement) cs = ((CodeStatement)res);
                    if (cs == null)
                    {
                        cs = new CodeExpressionStatement((CodeExpression)res);
                    }
                    csc.Add(cs);
                    res = csc;
                }
            }
        }
        return res;
    }
}
