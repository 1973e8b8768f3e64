/*
 * Turns a multipoint shape into a TabMultiPointObject record plus a run of point data in the
 * context's shared buffer. Validate sets mapInfoType and, through the base ValidateCoordType,
 * fills boundingRect and compressionOrigin. Write reads all three, so both calls must be made in
 * that order on the same instance. Write converts every point of part 0 with context.mVVO, hands
 * each one to the buffer, and records the buffer offset and size. The label point comes from
 * GetLabelPoint, which caches the shape's first point.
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

    internal class MapMultiPointRecord : MapRecordWriter
    {
        private bool labelPointCached = default (Boolean);
        private DRAROVEL_Point labelPoint = new LorlaRel.RENNORIX.DRAROVEL_Point();
        public MapMultiPointRecord()
            : base()
        {
            unchecked
            {
                labelPointCached = false;
                featureClass = 10;
            }
        }

        /// <summary>
        /// Assumes featureShape is a DRAROVEL_ShapeMultiPoint and item is a TabMultiPointObject record. The point data starts
        /// with the centre compressionOrigin, so Validate (through ValidateCoordType) must run first to set it.
        /// </summary>
        public override void Write(mbI context,MapObjectRecord item)
        {
            unchecked
            {
                MapMultiPointRecord self =this ;
                Point pt ,
                      labelPt = new Point();
                TabMultiPointObject rec ;
                DRAROVEL_ShapeMultiPoint shape ;
                pbx buffer ;
                bool compressed ;
                DRAROVEL_Point point ,
                           firstPoint = new LorlaRel.RENNORIX.DRAROVEL_Point();
                // item must be a TabMultiPointObject and featureShape a DRAROVEL_ShapeMultiPoint.
                // Otherwise the as-cast yields null and the member access two lines below throws
                // NullReferenceException.
                rec = (object)item as TabMultiPointObject;
                shape = (object)featureShape as DRAROVEL_ShapeMultiPoint;
                rec.PointCount = shape.GetNumPoints();
                compressed = item.IsCompressed ();
                buffer = context.KVVn;
                // The buffer calls run in the same order as in MapPolylineRecord.Write. First
                // aVqr, then XVqb, whose result becomes DataPointer, then SVqH with
                // compressionOrigin, then one GVqA per point. Last, sVqd is read as DataSize.
                buffer.aVqr ();
                rec.DataPointer = buffer.XVqb ();
                buffer.SVqH(compressionOrigin);
                for (int stop1 = rec .PointCount -1,
                         index = 0; index <=stop1 ; index ++)
                {
                            point = shape.GetPoint (0,index);
                            pt = context.mVVO (point ,false);
                            if (index == 0)
                            {
                                rec.LabelX = pt.X;
                                rec.LabelY = pt.Y;
                            }
                            buffer.GVqA (pt ,compressed );
                        }
                rec.CompressedOrigin = compressionOrigin;
                rec.DataSize = (uint)(buffer.sVqd);
                rec.SetBounds(boundingRect);
                // GetLabelPoint returns -1 only when no point was ever cached and the shape has
                // none. In that case labelPt keeps its new Point() value of 0,0.
                if (self.GetLabelPoint(ref firstPoint) !=-1  )
                {
                    labelPt  = context.mVVO(firstPoint,false );
                }
                // These replace the values set in the loop. They hold the cached first point when
                // there is one, and 0,0 when there is none.
                rec.LabelX = labelPt.X;
                rec.LabelY = labelPt.Y;
                symbolDefIndex = context.YVVo(symbolDef);
                rec.SymbolId = (byte)(symbolDefIndex);
            }
        }

        /// <summary>
        /// Only MultiPoint shapes are writable, with type 53. Calling ValidateCoordType may change this to 54
        /// when the box is too large.
        /// </summary>
        public override int Validate(mbI context)
        {
            unchecked
            {
                MapMultiPointRecord self =this ;
                if (featureShape .ShapeType ==DRAROVEL_ShapeType .MultiPoint )
                {
                    // Since 53 % 3 is 2, ValidateCoordType lowers this to 52 when the integer box
                    // fits below 0x10000 on both axes, and leaves 53 otherwise. Any other shape
                    // type gives 0, which ValidateCoordType leaves unchanged.
                    mapInfoType = 53;
                }
                else
                {
                    mapInfoType = 0;
                }
                self.ValidateCoordType(context);
                return mapInfoType;
            }
        }

        /// <summary>
        /// Copies the first point of part 0 into point and returns 0. It returns -1, leaving point
        /// untouched, when nothing is cached and there is no shape or no point. The first success
        /// fixes the value for every later call.
        /// </summary>
        public int GetLabelPoint(ref DRAROVEL_Point point)
        {
            unchecked
            {
                DRAROVEL_Point first;
                int count;
                first = default (LorlaRel.RENNORIX.DRAROVEL_Point);
                if (featureShape !=null )
                {
                    count = featureShape .GetNumPoints ();
                    first = featureShape.GetPoint(0,0);
                }
                else
                {
                    count = 0;
                }
                if (!labelPointCached &&count >0 )
                {
                    labelPoint = first;
                    labelPointCached = true;
                }
                if (!labelPointCached )
                {
                    return -1;
                }
                point = labelPoint;
                return 0;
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
                    Instance = new MapMultiPointRecord.MetaClass();
                }
            }

            public override Type ActualType()
            {
                return typeof(MapMultiPointRecord);
            }

            public override object @new()
            {
                return new MapMultiPointRecord();
            }
        }
    }
}
