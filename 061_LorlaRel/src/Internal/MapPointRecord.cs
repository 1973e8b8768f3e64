/*
 * Writes a single-point feature into a TabPointObject. Validate sets type 2 for Point shapes and
 * refreshes the bounding box. Write converts the shape's only point with context.mVVO and stores
 * it as the record's location and bounds, along with the symbol index from context.YVVo. No
 * coordinate buffer or compression origin is involved.
 */
using System ;
using System .Xml ;
using System .Data ;
using System .Drawing ;
using System .IO ;
using System .Collections .Generic ;
using System .Runtime .CompilerServices ;
using System .ComponentModel ;
using System .Reflection ;
using System .Windows .Forms ;
using System .Windows .Media ;
using System .Runtime .ExceptionServices ;
using System .Threading .Tasks ;
using System .Runtime .InteropServices ;
using System .Linq ;
using System .Security .Permissions ;
using Microsoft .Win32 ;
using LorlaRel .RTL ;
using LorlaRel .RENNORIX ;

namespace Internal
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    internal class MapPointRecord : MapRecordWriter
    {

        public MapPointRecord()
            : base()
        {
             featureClass = 1;
        }

        public override void Write(mbI context,MapObjectRecord item)
        {
            unchecked
            {
                Point pt ;
                DRAROVEL_ShapePoint shape ;
                DRAROVEL_Point point ;
                TabPointObject rec ;
                // If featureShape is not a DRAROVEL_ShapePoint, the as-cast gives null and point
                // keeps this default value, which is still converted and written.
                point = default (LorlaRel.RENNORIX.DRAROVEL_Point);
                shape = (object)featureShape as DRAROVEL_ShapePoint;
                if (shape !=null )
                {
                    point = shape.GetPoint(0,0);
                }
                pt = context.mVVO(point,false );
                rec = (object)item as TabPointObject;
                rec.Location = pt;
                // Both corners of the bounds are the same converted location, which gives a
                // zero-size box.
                rec.SetBounds(LorlaRel .RENNORIX .__Global .gVy (pt.X ,pt.Y ,pt.X ,pt.Y ));
                symbolDefIndex = context.YVVo(symbolDef);
                rec.SymbolId = (byte)(symbolDefIndex);
            }
        }

        public override int Validate(mbI context)
        {
            unchecked
            {
                if (featureShape .ShapeType ==DRAROVEL_ShapeType .Point )
                {
                    // Type 2 never goes through ValidateCoordType, so this writer keeps its type
                    // code and leaves compressionOrigin as it was.
                    mapInfoType = 2;
                }
                else
                {
                    mapInfoType = 0;
                }
                UpdateBoundingRect(context );
                return mapInfoType;
            }
        }
        public override MapRecordWriter.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public new class MetaClass : MapRecordWriter.MetaClass
        {
            public static readonly MetaClass Instance;

            protected internal MetaClass() : base()
            {
                unchecked { }
            }

            static MetaClass()
            {
                unchecked
                {
                    Instance = new MapPointRecord.MetaClass();
                }
            }

            public override Type ActualType()
            {
                return typeof(MapPointRecord);
            }

            public override object @new()
            {
                return new MapPointRecord();
            }
        }
    }
}
