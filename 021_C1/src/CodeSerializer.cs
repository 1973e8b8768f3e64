/*
 * This serializer handles chart components at design time by delegating to the serializer the
 * manager gives for Control. For a baseChart, a single statement or expression result is turned
 * into a CodeStatementCollection, and other results pass through unchanged.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;

using C1.Win.C1ChartBase;

/// <summary>
/// An attribute with no data, usable only as a marker.
/// </summary>
class ChartDesignerAttribute : Attribute
{
    public ChartDesignerAttribute()
    {
    }
}

class ChartCodeDomSerializer : CodeDomSerializer
{
    public override object Deserialize( IDesignerSerializationManager manager, object codeObject )
    {
        return GetBase( manager ).Deserialize( manager, codeObject );
    }
    private System.ComponentModel.Design.Serialization.CodeDomSerializer GetBase( IDesignerSerializationManager manager )
    {
        // Asks the manager for the CodeDomSerializer registered for Control and uses it for both
        // directions.
        return (System.ComponentModel.Design.Serialization.CodeDomSerializer)manager.GetSerializer( typeof( System.Windows.Forms.Control ), typeof( System.ComponentModel.Design.Serialization.CodeDomSerializer ) );
    }

    public override object Serialize( IDesignerSerializationManager manager, object value )
    {
        baseChart ch = null;
        if (value is baseChart)
        {
            ch = (baseChart)value;
        }

        // Example: for a baseChart, a CodeExpression result is wrapped in a
        // CodeExpressionStatement and returned as a one-item collection.
        object obj = GetBase( manager ).Serialize( manager, value );
		
        if (ch != null)
        {
            CodeStatementCollection col = null;
            if (obj is CodeStatementCollection)
            {
                col = (CodeStatementCollection)obj;
            }
            else if (obj is CodeExpression || obj is CodeStatement)
            {
                col = new CodeStatementCollection();
                CodeStatement s = null;
                if (obj is CodeStatement)
                {
                    s = (CodeStatement)obj;
                }
                if (s == null)
                {
                    s = new CodeExpressionStatement((CodeExpression)obj);
                }
                col.Add( s );
                obj = col;
            }
        }

        return obj;
    }
}
