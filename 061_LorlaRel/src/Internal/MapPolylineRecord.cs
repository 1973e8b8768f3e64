/*
 * Writes a line or polyline feature in one of three layouts chosen by Validate. These are a
 * two-point TabLineObject (type 5), a single-section polyline (7 or 8), or a multi-section
 * polyline with one MapSectionHeader per part (37, 38, 49 or 50). Validate must run first. It
 * fixes mapInfoType and, for every type but 5, calls ValidateCoordType, which fills boundingRect
 * and compressionOrigin and picks the lower code of a pair when the box fits. Write then branches
 * on mapInfoType and the shape type, converting points with context.mVVO into the line record or
 * into the context's shared buffer. GetMidPoint supplies and caches the label point.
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
using System .Diagnostics ;

namespace Internal
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    internal class MapPolylineRecord : MapRecordWriter
    {
        /// <summary>
        /// midPointCached, midPointX and midPointY form a cache filled by GetMidPoint. Nothing in
        /// this class clears them, so a later change of featureShape does not move the label.
        /// </summary>
        private bool midPointCached =default (Boolean);
        private double midPointX =default (Double);
        private double midPointY =default (Double);
        /// <summary>
        /// With the false values the constructor gives, two-point arcs become type 5 lines and
        /// Smooth is written as false.
        /// </summary>
        private bool smoothFlag = default (Boolean);
        private bool twoPointsAsPolyline = default (Boolean);
        public MapPolylineRecord()
            : base()
        {
            unchecked
            {
                midPointCached = false;
                smoothFlag = false;
                twoPointsAsPolyline = false;
                featureClass = 5;
            }
        }

        public override int Validate(mbI context)
        {
            unchecked
            {
                MapPolylineRecord self =this ;
                mapInfoType = 0;
                // With no shape, Validate returns 0 before any box update, so boundingRect and
                // compressionOrigin keep their previous values.
                if (featureShape ==null )
                {
                    return 0;
                }
                int parts =featureShape .GetNumParts ();
                DRAROVEL_ShapeArc arc,
                                      multiArc ;
                int count,
                    totalCount ;
                if (featureShape .ShapeType ==DRAROVEL_ShapeType .Arc  && (parts ==1 ))
                {
                    arc = (object)featureShape as DRAROVEL_ShapeArc;
                    count = arc.GetNumPoints();
                    // These thresholds apply to the point count of a single-part arc. Above 0x7fff
                    // (32767) the arc goes to the large section layout (50). From 3 to 32767
                    // points it gets 8. Exactly 2 gives 8 or 5 depending on twoPointsAsPolyline,
                    // and 0 or 1 point gives 0, which Write ignores.
                    if (count >0x7fff )
                    {
                        mapInfoType = 50;
                    }
                    else if (count >2 )
                    {
                        mapInfoType = 8;
                    }
                    else if (count ==2 && (twoPointsAsPolyline))
                    {
                        mapInfoType = 8;
                    }
                    else if (count ==2 && (!(twoPointsAsPolyline )))
                    {
                        mapInfoType = 5;
                    }
                    else
                    {
                        mapInfoType = 0;
                    }
                }
                else if (featureShape .ShapeType ==DRAROVEL_ShapeType .Arc  && (parts >1 ))
                {
                    multiArc = (object)featureShape as DRAROVEL_ShapeArc;
                    // Multi-part arcs always use the section layout. The total point count over
                    // all parts, not the size of any single part, decides the switch to 50.
                    mapInfoType = 38;
                    totalCount = multiArc.GetNumPoints();
                    if (totalCount >0x7fff )
                    {
                        mapInfoType = 50;
                    }
                }
                else
                {
                    mapInfoType = 0;
                }
                // Type 5 stores its endpoints directly and has no centre. The other types need
                // ValidateCoordType to set the centre and to choose between the paired types.
                if (mapInfoType !=5 )
                {
                    self.ValidateCoordType(context);
                }
                else
                {
                    UpdateBoundingRect(context );
                }
                return mapInfoType;
            }
        }

        public override void Write(mbI context, MapObjectRecord item)
        {
            unchecked
            {
                MapPolylineRecord self =this ;
                DRAROVEL_ShapeArc arc ;
                pbx buffer ;
                TabLineObject line ;
                DRAROVEL_Point point ,
                           endPoint ;
                int count,
                    bytes,
                    offset;
                bool compressed;
                TabPolyObject rec ;
                int parts ;
                MapSectionHeader [] partInfo = null;
                bool large;
                int headerSize;
                DRAROVEL_Extent extent;
                int pointIndex;
                DRAROVEL_Point midPoint = new LorlaRel.RENNORIX.DRAROVEL_Point();
                Point pt ;
                // This branch also needs exactly two points at write time. A type of 0, or any
                // combination that matches no branch, leaves item unchanged.
                if (((mapInfoType ==5 )||(mapInfoType ==4 ))&&(featureShape .ShapeType ==DRAROVEL_ShapeType .Arc ) && (featureShape .GetNumPoints ()==2 ))
                {
                    line = (object)item as TabLineObject;
                    arc = (object)featureShape as DRAROVEL_ShapeArc;
                    point = arc.GetPoint(0,0);
                    endPoint = arc.GetPoint(0,1);
                    line.StartPoint = context.mVVO(point,false );
                    line.EndPoint = context.mVVO(endPoint,false );
                    line.SetBounds(LorlaRel .RENNORIX .__Global .gVy (line.StartPoint.X ,line.StartPoint.Y ,line.EndPoint.X ,line.EndPoint.Y ));
                    penDefIndex = context.wVVP(penDef);
                    line.PenId = (byte)(penDefIndex);
                }
                else if (((mapInfoType ==8 )||(mapInfoType ==7 ))&&(featureShape .ShapeType ==DRAROVEL_ShapeType .Arc  ))
                {
                    compressed = item.IsCompressed ();
                    arc = (object)featureShape as DRAROVEL_ShapeArc;
                    count = arc.GetNumPoints();
                    buffer = context.KVVn;
                    buffer.aVqr ();
                    offset = buffer.XVqb ();
                    buffer.SVqH(compressionOrigin);
                    for (int stop1 = count -1,
                             index = 0; index <=stop1 ; index ++)
                    {
                                point = arc.GetPoint (0 ,index );
                                buffer.GVqA(context.mVVO(point,false),compressed);
                            }
                    bytes = buffer.sVqd;
                    rec = (object)item as TabPolyObject;
                    rec.DataPointer = offset;
                    rec.DataSize = (uint)(bytes);
                    rec.SectionCount = 1;
                    rec.Smooth = smoothFlag;
                    rec.SetBounds(boundingRect);
                    // The label is the middle vertex of part 0 by index. Only when GetMidPoint
                    // returns -1 is compressionOrigin, already an integer Point, used instead.
                    if (self.GetMidPoint(ref midPoint)!=-1 )
                    {
                        rec.LabelPoint = context .mVVO (midPoint ,false );
                    }
                    else
                    {
                        rec.LabelPoint = compressionOrigin ;
                    }
                    rec.CompressedOrigin = compressionOrigin;
                    penDefIndex = context.wVVP(penDef);
                    rec.PenId = (byte)(penDefIndex);
                }
                else if (((mapInfoType ==38 )||(mapInfoType ==37 )||(mapInfoType ==50 )||(mapInfoType ==49 ))&&(featureShape .ShapeType ==DRAROVEL_ShapeType .Arc  ))
                {
                    compressed = item.IsCompressed ();
                    buffer = context.KVVn;
                    buffer.aVqr ();
                    offset = buffer.XVqb ();
                    buffer.SVqH(compressionOrigin);
                    parts = featureShape .GetNumParts ();
                    Array.Resize<MapSectionHeader>(ref partInfo,parts);
                    // 50 is set only when the point total exceeds 0x7fff, and 49 comes from it
                    // through ValidateCoordType, so only these two codes use the larger headers.
                    large = (mapInfoType ==50 )||(mapInfoType ==49 );
                    if (large)
                    {
                        // Each part's header takes 28 bytes in the large layout and 24 otherwise.
                        // With three parts that gives 84 or 72.
                        headerSize = 28 *parts ;
                    }
                    else
                    {
                        headerSize = 24 *parts ;
                    }
                    arc = (object)featureShape as DRAROVEL_ShapeArc;
                    pointIndex = 0;
                    for (int stop1 = parts -1,
                             index = 0; index <=stop1 ; index ++)
                    {
                                extent = arc.Extent ;
                                partInfo[index].VertexCount = arc.GetPartSize (index );
                                partInfo[index ].HoleCount = 0;
                                pt = context.mVVO (LorlaRel .RENNORIX .__Global .GisPoint (extent.XMin ,extent.YMin ),false );
                                partInfo[index].Bounds.XMin = pt.X;
                                partInfo[index].Bounds.YMin = pt.Y;
                                pt = context.mVVO(LorlaRel .RENNORIX .__Global .GisPoint (extent.XMax ,extent.YMax ),false );
                                partInfo[index].Bounds.XMax = pt.X;
                                partInfo[index].Bounds.YMax = pt.Y;
                                // VertexOffset counts 8 bytes per vertex after all headers. Take
                                // the small layout with parts of 4, 5 and 6 points: headerSize is
                                // 72, FirstVertex is 0, 4 and 9, and VertexOffset is 72, 104 and
                                // 144.
                                partInfo[index ].VertexOffset = headerSize +pointIndex *4 *2;
                                partInfo[index ].FirstVertex = pointIndex;
                                pointIndex += arc.GetPartSize (index );
                            }
                    buffer.uVqL(large,parts,partInfo,compressed);
                    // partInfo is dropped right after uVqL, so the headers serve only that call.
                    partInfo = null;

                    arc = (object)featureShape as DRAROVEL_ShapeArc;
                    for (int stop1 = parts -1,
                             index = 0; index <=stop1 ; index ++)
                    {
                                count = arc.GetPartSize (index );
                                for (int stop2 = count -1,
                                         index2 = 0; index2 <=stop2 ; index2 ++)
                                {
                                            point = arc.GetPoint (index ,index2 );
                                            buffer.GVqA (context.mVVO (point,false ),compressed);
                                        }
                            }
                    bytes = buffer.sVqd;
                    rec = (object)item as TabPolyObject;
                    rec.DataPointer = offset;
                    rec.DataSize = (uint)(bytes);
                    rec.SectionCount = (ushort)(parts);
                    rec.Smooth = smoothFlag;
                    rec.SetBounds(boundingRect);
                    if (self.GetMidPoint(ref midPoint) !=-1 )
                    {
                        rec.LabelPoint = context.mVVO(midPoint,false );
                    }
                    else
                    {
                        rec.LabelPoint = compressionOrigin;
                    }
                    rec.CompressedOrigin = compressionOrigin;
                    penDefIndex = context.wVVP(penDef);
                    rec.PenId = (byte)(penDefIndex);
                }
            }
        }

        /// <summary>
        /// Puts the middle vertex of part 0, by index, into point and returns 0. It returns -1,
        /// leaving point untouched, when there is no shape, or when there are no points and nothing
        /// is cached. Parts after the first are never considered.
        /// </summary>
        public int GetMidPoint(ref DRAROVEL_Point point)
        {
            unchecked
            {
                DRAROVEL_Point first ,
                           second ;
                int half;
                if (featureShape ==null )
                {
                    return -1;
                }
                if (!(midPointCached )&&(featureShape .GetNumPoints ()>0 ))
                {
                    // An even part size averages the two central vertices: 4 points gives half 2
                    // and the mean of points 1 and 2. An odd size takes the centre vertex: 5
                    // points gives half 2 and point 2 itself.
                    half = featureShape.GetPartSize(0) / 2;
                    if (featureShape .GetPartSize (0 )%2 ==0 )
                    {
                      first = featureShape.GetPoint(0,half - 1);
                      second = featureShape.GetPoint(0,half);
                      midPointX = (first.X + second.X) / 2.0;
                      midPointY = (first.Y + second.Y) / 2.0;
                    }
                    else
                    {
                    first = featureShape.GetPoint(0,half);
                    midPointX = first.X;
                    midPointY = first.Y;
                    }
                    // From here on, a null featureShape still returns -1. Otherwise later calls
                    // return these coordinates without reading the shape again.
                    midPointCached = true;
                }
                if (!(midPointCached ))
                {
                    return -1;
                }
                point.X = midPointX;
                point.Y = midPointY;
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
                    Instance = new MapPolylineRecord.MetaClass();
                }
            }

            public override Type ActualType()
            {
                return typeof(MapPolylineRecord);
            }

            public override object @new()
            {
                return new MapPolylineRecord();
            }
        }
    }
}
