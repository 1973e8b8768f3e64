/*
 * Writes a text label as a TabTextObject, with the text bytes placed in the context's shared
 * buffer. SetTextDef stores the angle, size, colours, justification and label text, then
 * recomputes the rotated box. The overridden UpdateBoundingRect rotates the text rectangle around
 * the shape's first point, so featureShape must be set before SetTextDef, Validate or Write.
 * Validate sets type 17 for point shapes. Write fills the record with the text offset and length,
 * colours, scaled angle, converted bounds, anchor, height, and font and pen indexes.
 */
using LorlaRel.RENNORIX.Internal;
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
using System .Text ;

namespace Internal
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Writer for a text label. textBytes holds the ANSI text bytes, textAngle the angle in degrees, textHeight the
    /// height and textWidth the width, all in map units. anchorPoint is the cached anchor point, and anchorSet is
    /// true once that anchor is set.
    /// </summary>
    internal class MapTextRecord : MapRecordWriter
    {
        protected byte[] textBytes ;
        protected double textAngle ;
        protected double textHeight ;
        protected double textWidth ;
        protected DRAROVEL_Point anchorPoint ;
        protected bool anchorSet ;
        protected DRAROVEL_Color textForeColor ;
        protected DRAROVEL_Color textBackColor ;
        protected short justificationFlags ;
        protected short fontStyle ;
        public MapTextRecord ()
            : base()
        {
            unchecked
            {
                textBytes = null;
                textAngle = 0.0;
                textHeight = 0.0;
                anchorPoint = LorlaRel .RENNORIX .__Global .GisPoint (0.0 ,0.0 );
                anchorSet = false;
                textForeColor = DRAROVEL_Color .Black ;
                textBackColor = DRAROVEL_Color .White ;
                justificationFlags = 0;
                fontStyle = 0;
                textWidth = 0.0;
                featureClass = 4;
            }
        }

        public override void Write(mbI context,MapObjectRecord item)
        {
            unchecked
            {
                MapTextRecord self =this ;
                int offset ;
               MapIntBox bounds ;
               pbx buffer = context.KVVn ;
                buffer.aVqr ();
                offset = buffer.XVqb ();
                // length is 0 for both a null and an empty textBytes.
                int length =(textBytes != null ) ? textBytes.Length: 0;
                if (length >0 )
                {
                    buffer.mKCd(length,textBytes);
                }
                else
                {
                // With no text, nothing is handed to the buffer and DataPointer is written as 0
                // instead of the offset from XVqb.
                offset = 0;
                }
                TabTextObject rec = (object)item as TabTextObject;
                rec.DataPointer = offset;
                rec.DataSize = (uint)(length);
                rec.Justification = justificationFlags ;
                // The angle is multiplied by ten before RoundS, so 45 degrees is stored as 450.
                rec.Angle = (int)(LorlaRel .RTL .__Global .RoundS (textAngle *10 ));
                rec.FontStyle = fontStyle ;
                rec.ForeRed = textForeColor .R ;
                rec.ForeGreen = textForeColor .G ;
                rec.ForeBlue = textForeColor .B ;
                rec.BackRed = textBackColor .R ;
                rec.BackGreen = textBackColor .G ;
                rec.BackBlue = textBackColor .B ;
                // Recomputes the rotated box in map units only. The integer bounds are converted
                // below from featureExtent, and boundingRect is not used.
                self.UpdateBoundingRect(null );
                LorlaRel .RENNORIX .DRAROVEL_Extent extent =featureExtent ;
                Point pt =context .mVVO (LorlaRel .RENNORIX .__Global .GisPoint (extent.XMin ,extent.YMin ),false );
                bounds.XMin = pt.X;
                bounds.YMin = pt.Y;
                pt = context.mVVO(LorlaRel .RENNORIX .__Global .GisPoint (extent.XMax ,extent.YMax ),false );
                bounds.XMax = pt.X;
                bounds.YMax = pt.Y;
                // This call is made for its side effect. On first use it fills anchorPoint from
                // the centre of the rotated box, and the next line reads that field directly. Once
                // set, the anchor is not recomputed, even if the text changes.
                self.GetAnchor();
                pt = context.mVVO(anchorPoint,false );
                rec.LineEndX = pt.X;
                rec.LineEndY = pt.Y;
                // The height goes in as the Y of a point whose X is zero, and only the Y of the
                // result is kept.
                rec.TextHeight = context.JVV6(LorlaRel .RENNORIX .__Global .GisPoint (0 ,textHeight )).Y;
                fontDefIndex = context.QVVr(fontDef);
                rec.FontId = (byte)(fontDefIndex);
                rec.SetBounds(bounds);
                penDefIndex = context.wVVP(penDef);
                rec.PenId = (byte)(penDefIndex);
            }
        }

        public override int Validate(mbI context)
        {
            unchecked
            {
                if (featureShape .ShapeType ==DRAROVEL_ShapeType .Point )
                {
                    // 17 % 3 is 2, but no ValidateCoordType call follows, so the code stays 17 and
                    // compressionOrigin plays no part in this writer.
                    mapInfoType = 17;
                }
                else
                {
                    mapInfoType = 0;
                }
                UpdateBoundingRect(context );
                return mapInfoType;
            }
        }

        public DRAROVEL_Point GetAnchor()
        {
            unchecked
            {
                DRAROVEL_Point result;
                // Only the first call computes the anchor, as the centre of the rotated box. For
                // an unrotated 30 by 10 box at 100,200, the anchor is 115,205.
                if (!anchorSet)
                {
                    UpdateBoundingRect(null );
                    DRAROVEL_Extent extent =featureExtent ;
                    anchorPoint.X = (extent.XMin +extent.XMax )/2.0;
                    anchorPoint.Y = (extent.YMin +extent.YMax )/2.0;
                    anchorSet = true;
                }
                result = anchorPoint;
                return result;
            }
        }

        /// <summary>
        /// Replaces every text setting and the label. The label is the only thing read from shape;
        /// the recomputed box uses featureShape's first point, so featureShape must already be
        /// non-null.
        /// </summary>
        public void SetTextDef(double angle,double height,double width,DRAROVEL_Color foreColor,
                         DRAROVEL_Color backColor,int justification,
                         int reserved1,
                         int reserved2,DRAROVEL_Shape shape)
        {
            unchecked
            {
                textAngle = angle;
                textHeight = height;
                textWidth = width;
                textForeColor = foreColor;
                textBackColor= backColor;
                // Justification lives in the 0x600 bits of justificationFlags. A value of 1 sets
                // 0x200, 2 sets 0x400, and any other value leaves both bits clear.
                justificationFlags = (short)(((justificationFlags) & ~((short)(0x600))));
                if (justification ==1 )
                {
                    justificationFlags = (short)(((justificationFlags) | ((short)(0x200))));
                }
                else if (justification ==2 )
                {
                    justificationFlags = (short)(((justificationFlags) | ((short)(0x400))));
                }
                // The 0x1800 and 0x6000 bits are always cleared here, and nothing else in this
                // class sets them.
                justificationFlags = (short)(((justificationFlags) & ~((short)(0x1800))));
                justificationFlags = (short)(((justificationFlags) & ~((short)(0x6000))));
                // The width estimate below is based on this byte count, so the text has to be
                // stored before UpdateBoundingRect runs.
                textBytes = LorlaRel.RTL.__Global.ConvertAnsiString(shape.GetLabel());
                UpdateBoundingRect(null );
            }
        }

        /// <summary>
        /// Rotates the text box (origin, +width, +height) around the shape's first point and stores
        /// its bounding box in featureExtent. featureShape must not be null here.
        /// </summary>
        public override void UpdateBoundingRect(mbI context)
        {
            unchecked
            {
                MapTextRecord self =this ;
                double sinAngle = 0.0,
                       cosAngle = 0.0;
                double originX,
                       originY ,
                       rotatedX ,
                       rotatedY ;
                double [] cornersX = new double[4] ;
                double [] cornersY = new double[4] ;
                DRAROVEL_Point origin ;
                origin = featureShape .GetPoint (0 ,0 );
                originX = origin.X;
                originY = origin.Y;
                // SinCos takes radians, so the angle in degrees is converted first; 90 degrees
                // gives sin 1 and cos 0.
                LorlaRel .RTL .__Global .SinCos (textAngle *3.1415926535897931 /180 ,ref sinAngle,ref cosAngle);
                // A zero width is replaced by 0.6 times the height per byte, so height 10 with 5
                // bytes gives 30. The result is stored in textWidth, so later calls reuse it
                // instead of estimating again.
                if (textWidth ==0  && ((textBytes != null ) ? textBytes.Length: 0)>0 )
                {
                    self.textWidth = 0.6 * textHeight *((textBytes != null ) ? textBytes.Length: 0);
                }
                cornersX[0] = originX;
                cornersY[0] = originY;
                cornersX[1] = originX + textWidth;
                cornersY[1] = originY;
                cornersX[2] = originX + textWidth ;
                cornersY[2] = originY +textHeight ;
                cornersX[3] = originX ;
                cornersY[3] = originY +textHeight ;
                // The extent starts as the single origin point and grows with each rotated corner
                // below.
                self.SetExtent(LorlaRel .RENNORIX .__Global .GisExtent (originX ,originY ,originX,originY ));
                Point pt;
                for (int index = 0, stop1 = 3; index <= stop1; index++)
                {
                            // This rotates each corner about the origin. At 90 degrees, the corner
                            // at origin plus (30, 0) moves to about origin plus (0, 30), and
                            // origin plus (0, 10) moves to about origin plus (-10, 0).
                            rotatedX = originX + (cornersX[index ]-originX) *cosAngle - (cornersY[index ]-originY) *sinAngle;
                            rotatedY = originY + (cornersX[index ]-originX) *sinAngle + (cornersY[index ]-originY) *cosAngle;
                            if (rotatedX <featureExtent .XMin )
                            {
                                featureExtent.XMin = rotatedX;
                            }
                            if (rotatedX >featureExtent .XMax )
                            {
                                featureExtent.XMax = rotatedX;
                            }
                            if (rotatedY <featureExtent .YMin )
                            {
                                featureExtent.YMin = rotatedY;
                            }
                            if (rotatedY >featureExtent .YMax )
                            {
                                featureExtent.YMax = rotatedY;
                            }
                        }
                // With a null context only featureExtent changes. SetTextDef, GetAnchor and Write
                // all call it that way.
                if (context !=null )
                {
                    pt=context .mVVO (LorlaRel .RENNORIX .__Global .GisPoint (featureExtent .XMin ,featureExtent .YMin ),false );
                    boundingRect.XMin = pt.X;
                    boundingRect.YMin = pt.Y;
                    pt = context.mVVO(LorlaRel .RENNORIX .__Global .GisPoint (featureExtent .XMax ,featureExtent .YMax ),false );
                    boundingRect.XMax = pt.X;
                    boundingRect.YMax = pt.Y;
                }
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
                    Instance = new MapTextRecord.MetaClass();
                }
            }

            public override Type ActualType()
            {
                return typeof(MapTextRecord);
            }

            public override object @new()
            {
                return new MapTextRecord();
            }
        }
    }
}
