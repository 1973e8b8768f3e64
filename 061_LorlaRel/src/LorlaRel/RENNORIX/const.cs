/*
 * Declares static holder classes, each exposing one mutable public static field named Value of a
 * particular type, with no initializer, constructor or method. Because the fields are static, each
 * class has a single slot that every caller in the process shares, and a write is seen by all
 * later reads. Nothing here synchronizes access, so concurrent readers and writers see whatever
 * was written last. Each field starts at its type's default value until some code assigns it.
 */
using System;


using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    static class DRAROVEL_Uid
    {
            
       /// <summary>
       /// Starts at 0 because no initializer is given.
       /// </summary>
       public static Int64 Value;
        
    
    }
 
    static class _DRAROVEL_Point
    {
            
       public static DRAROVEL_Point Value;
        
    
    }
    

    static class _DRAROVEL_Point3D
    {
            
       public static DRAROVEL_Point3D Value;
        
    
    }
    

    static class _DRAROVEL_Extent
    {
            
       public static DRAROVEL_Extent Value;
        
    
    }
    

    static class _DRAROVEL_Extent3D
    {
            
       public static DRAROVEL_Extent3D Value;
        
    
    }
    

    static class ConvertPoint
    {
            
       /// <summary>
       /// System.Drawing.Point is a struct, so Value starts as (0, 0) rather than null. Setting X
       /// through the field itself changes the stored value, but changes made to a local copy of
       /// Value do not.
       /// </summary>
       public static System.Drawing.Point Value;
        
    
    }
    

    static class ConvertRect
    {
            
       /// <summary>
       /// Rectangle is a struct, so X, Y, Width and Height all start at zero, which gives an empty
       /// rectangle at the origin.
       /// </summary>
       public static System.Drawing.Rectangle Value;
        
    
    }
    

    static class TEncoding
    {
            
       /// <summary>
       /// Encoding is a reference type, so Value is null until assigned, and calling GetBytes or
       /// GetString on it before then throws NullReferenceException.
       /// </summary>
       public static System.Text.Encoding Value;
        
    
    }
    

    static class DRAROVEL_ShapeTypes
    {
            
       public static DRAROVEL_ShapeType Value;
        
    
    }
    

    static class DRAROVEL_DimensionTypes
    {
            
       public static DRAROVEL_DimensionType Value;
        
    
    }
    

    static class DRAROVEL_OperationTypes
    {
            
       public static DRAROVEL_OperationType Value;
        
    
    }
    

    static class DRAROVEL_LayerSubTypeSet
    {
            
       /// <summary>
       /// A plain int that starts at 0, like the other int fields below.
       /// </summary>
       public static int Value;
        
    
    }
    

    static class DRAROVEL_LabelPositions
    {
            
       public static DRAROVEL_LabelPosition Value;
        
    
    }
    

    static class DRAROVEL_DeveloperKernelTypesSet
    {
            
       public static int Value;
        
    
    }
    

    static class DRAROVEL_DrawBuf
    {
            
       /// <summary>
       /// Null until assigned. Storing an array keeps only its reference, so element writes made
       /// through any other reference to that array show up here as well.
       /// </summary>
       public static System.Drawing.Point[] Value;
        
    
    }
    

    static class DRAROVEL_DrawBufF
    {
            
       public static DRAROVEL_Point[] Value;
        
    
    }
    

    static class DRAROVEL_SingleArray
    {
            
       public static float[] Value;
        
    
    }
    

    static class DRAROVEL_DoubleArray
    {
            
       public static double[] Value;
        
    
    }
    

    static class DRAROVEL_CardinalArray
    {
            
       public static uint[] Value;
        
    
    }
    

    static class DRAROVEL_IntegerArray
    {
            
       public static int[] Value;
        
    
    }
    

    static class DRAROVEL_ByteArray
    {
            
       public static byte[] Value;
        
    
    }
    

    static class DRAROVEL_VariantArray
    {
            
       public static object[] Value;
        
    
    }
    

    static class DRAROVEL_CharArray
    {
            
       public static char[] Value;
        
    
    }
    

    static class DRAROVEL_Point3DArray
    {
            
       public static DRAROVEL_Point3D[] Value;
        
    
    }
    

    static class DRAROVEL_GridArray
    {
            
       /// <summary>
       /// Jagged array: the outer array and each inner float[] are separate allocations. After the
       /// outer array is created, each row is null until assigned, and rows may differ in length.
       /// </summary>
       public static float[][] Value;
        
    
    }
    

    static class DRAROVEL_UidArray
    {
            
       public static Int64[] Value;
        
    
    }
    

    static class DRAROVEL_Matrix3x3
    {
            
       /// <summary>
       /// Rectangular array indexed as Value[row, col], with sizes from GetLength(0) and
       /// GetLength(1). The declared type does not fix the dimensions, which come from whatever
       /// array is assigned.
       /// </summary>
       public static double[,] Value;
        
    
    }
    

    static class DRAROVEL_FileTypes
    {
            
       public static DRAROVEL_FileType Value;
        
    
    }
    

    static class DRAROVEL_FieldFlagsSet
    {
            
       public static int Value;
        
    
    }
    

    static class DRAROVEL_LayerSaveOptionsSet
    {
            
       public static int Value;
        
    
    }
    

    static class DRAROVEL_SingleVectorArray
    {
            
       public static DRAROVEL_SingleVector[] Value;
        
    
    }
    

    static class DRAROVEL_SingleColorArray
    {
            
       public static DRAROVEL_SingleColor[] Value;
        
    
    }
    

    static class DRAROVEL_List
    {
            
       public static TListEx Value;
        
    
    }
    

    static class DRAROVEL_ObjectList
    {
            
       public static TObjectList<object> Value;
        
    
    }
    

    static class DRAROVEL_Strings
    {
            
       public static TStrings Value;
        
    
    }
    

    static class DRAROVEL_StringList
    {
            
       public static TStringList Value;
        
    
    }
    

    static class DRAROVEL_LayerInfoList
    {
            
       public static TList<DRAROVEL_LayerInfo> Value;
        
    
    }
    

}
