/*
 * Reads one chart cell stored as ISO 8211 DDF records with S-57 field tags, and replays its
 * features into the owning DRAROVEL_FileS57 layer. SWMO opens the cell into module. AWsd then runs
 * ReadRecords, which files vector records into four dictionaries keyed by record id, collects
 * feature records into features, reads the DSPM multipliers and tries numbered update files next
 * to the cell. AWsd sorts the features by the layer's KWMG value and makes two passes: one
 * registers attribute names per object class, the next builds point, sounding, line or area
 * geometry by following FSPT pointers into the dictionaries. OWMz and doDestroy release the
 * records, the module and the collections.
 */
using System;
using System.Reflection;
using System.Linq;
using LorlaRel.RTL;
using System.Text;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Every method that writes output casts layer to DRAROVEL_FileS57 at each call, so the owner
	/// passed to the constructor has to be of that type for those calls to reach anything.
	/// </summary>
	internal class jEf : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
            private object layer;
            private int status;
            private string cellPath;
            private string statusText;
            private LorlaRel.RENNORIX.DRAROVEL_DDFModule module;
            /// <summary>
            /// Divisor for raw XCOO and YCOO integers. It starts at 1000000 and is replaced by the
            /// DSPM COMF value, so with COMF 10000000 a raw 523456789 becomes 52.3456789.
            /// </summary>
            private int coordMultiplier;
            /// <summary>
            /// Divisor for raw VE3D depths. It starts at 10 and is replaced by the DSPM SOMF value,
            /// so a raw 125 becomes 12.5.
            /// </summary>
            private int soundingMultiplier;
            /// <summary>
            /// The four dictionaries map a VRID RCID to a clone of its whole record: RCNM 110 goes
            /// here, 120 to connectedNodes, 130 to edges and 140 to faces.
            /// </summary>
            private  LorlaRel.RTL.TDictionary<int,object> isolatedNodes ;
            private  LorlaRel.RTL.TDictionary<int,object> connectedNodes ;
            private  LorlaRel.RTL.TDictionary<int,object> edges ;
            private  LorlaRel.RTL.TDictionary<int, object> faces;
            private int pointCount;
            private int lineCount;
            private int areaCount;
            private int soundingCount;
            private int featureCount;
            /// <summary>
            /// Clones of every FRID record in file order; AWsd reorders them in place through
            /// SortFeatures before emitting anything.
            /// </summary>
            private LorlaRel.RTL.TObjectList<object> features;
            private int skippedCount;
            private string currentName;
            private int direction ;
            private int position;

/// <summary>
/// Looks for update files that share the cell path except for its last character, and passes each
/// one that opens to ApplyUpdate. cellPath must be non-empty because its last character is
/// overwritten.
/// </summary>
protected internal void  ApplyUpdates (  )
		{
			jEf                     self = this ;
			System.Text.StringBuilder               updatePath = new System.Text.StringBuilder ( cellPath ) ;
			;
			int                 index = 0 ;
			LorlaRel.RENNORIX.DRAROVEL_DDFModule  updateModule = null ;
			int                 last = 0 ;
			;
			try {
				last = 9;
				index = 1;
				if( index <= last )
				 {
					// last becomes 10 so the do-while runs index 1 through 9, allowing at most
					// nine updates.
					last ++ ;
					do
					 {
						    // 48 + index gives the digit character, so a path ending in "000"
						    // becomes "001", then "002", and so on.
						    updatePath[ updatePath.Length - 1 ] = ( char )( short )( 48 + index );
						    if( LorlaRel.RENNORIX.__Global.SafeFileExists( updatePath.ToString (  ) ) )
						   {
							      // A fresh module is created for each update file and freed in
							      // the finally even when Open fails or ApplyUpdate throws.
							      updateModule = new LorlaRel.RENNORIX.DRAROVEL_DDFModule (  );
							      try { if( updateModule.Open( updatePath.ToString (  ) ) )
								{
									    self.ApplyUpdate( updateModule ) ;
								}
							      } finally {{ object get_ = updateModule; LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; updateModule = (LorlaRel.RENNORIX.DRAROVEL_DDFModule)get_; }} }
						   else
						   {
							// Numbering must be contiguous: the first missing file stops the
							// search, so if file 2 is absent, file 3 is never tried.
							break;
						   }
						index ++ ;
					 }
					while( index != last ) ;
				 }
			} finally {{ object get_ = updatePath; LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; updatePath = (System.Text.StringBuilder)get_; }} }

/// <summary>
/// Zeroes the six counters; SWMO calls this when the cell is already open instead of reopening it.
/// </summary>
protected internal void  ResetCounters (  )
		{
			featureCount = 0 ;
			pointCount = 0 ;
			lineCount = 0 ;
			areaCount = 0 ;
			soundingCount = 0 ;
			skippedCount = 0 ;
		}

/// <summary>
/// Reads records from the open module until ReadRecord returns null, sorting each by the name of
/// its field 1. Needs module set by a successful SWMO, and runs ApplyUpdates only after the whole
/// base cell is loaded.
/// </summary>
protected internal void  ReadRecords (  )
		{
			jEf                     self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFRecord record = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFField field = null ;
			do {
				record = module.ReadRecord (  ) ;
				if( record == null)
				 {
					break;
				 }
				// Field 1, not field 0, carries the tag that identifies the record kind, so each
				// comparison below tests its definition name.
				field = record.GetField( 1 ) ;
				if( field.FieldDefn.Name == "VRID")
				 {
					int recordName = 0 ;
					// RCNM selects the dictionary and RCID becomes the key; RCNM values other than
					// the four listed are read but not stored.
					recordName = record.GetIntSubfield( "VRID", 0, "RCNM", 0 ) ;
					int recordId = 0;
					 recordId = record.GetIntSubfield( "VRID", 0, "RCID", 0 );
					switch( recordName )
					 {
						// Records are cloned because the module may reuse its current record on
						// the next ReadRecord call.
						case 110: { isolatedNodes.Add( recordId, record.Clone (  ) ) ; break;}
						case 120: { connectedNodes.Add( recordId, record.Clone (  ) ) ; break;}
						case 130: { edges.Add( recordId, record.Clone (  ) ) ; break;}
						case 140: { faces.Add( recordId, record.Clone (  ) ) ; break ;}
					}
				 }
				else
				if( field.FieldDefn.Name == "FRID")
				 {
					features.Add( record.Clone (  ) ) ;
				 }
				else
				if( field.FieldDefn.Name == "DSID")
				 {
				 }
				else
				if( field.FieldDefn.Name == "DSPM")
				 {
					// Max(1, …) keeps both divisors at least 1, so a zero or missing COMF or SOMF
					// cannot cause a division by zero later.
					coordMultiplier = LorlaRel.RTL.__Global.Max( 1, record.GetIntSubfield( "DSPM", 0, "COMF", 0 ) ) ;
					  soundingMultiplier = LorlaRel.RTL.__Global.Max( 1, record.GetIntSubfield( "DSPM", 0, "SOMF", 0 ) ) ;
				 }
			} while( true ) ;
			 self.ApplyUpdates (  ) ;
		}

protected internal void  ApplyUpdate ( LorlaRel.RENNORIX.DRAROVEL_DDFModule updateModule )
		{
		}

/// <summary>
/// Emits one point object per coordinate found in the sounding feature's first FSPT target, each
/// carrying its depth as a SOUNDING attribute plus the feature's own attributes. It returns quietly
/// when the pointer, node or coordinate field is missing.
/// </summary>
protected internal void  AddSoundings ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			jEf                     self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFField pointerField = null ;
			int recordName = 0 ;
			int recordId = 0 ;
			LorlaRel.RENNORIX.DRAROVEL_DDFRecord vectorRecord = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFField coordField = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn xDefn = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn yDefn = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn zDefn = null ;
			int repeatCount = 0 ;
			int i = 0 ;
			int bytesConsumed = 0 ;
			int bytesLeft = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D point = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			pointerField = record.FindField( "FSPT", 0 ) ;
			if( pointerField == null)
			 {
				return ;
			 }
			// Only the first FSPT pointer is used. Its RCNM decides the dictionary: 110 looks in
			// isolatedNodes and anything else falls to connectedNodes.
			recordId = self.GetRecordPointer( record, pointerField, 0, ref recordName ) ;
			object       found =null ;
			if( recordName == 110)
			 {
				isolatedNodes.TryGetValue( recordId, out found );
			 }
			else
			 {
				connectedNodes.TryGetValue( recordId, out found );
			 }
			vectorRecord = found as LorlaRel.RENNORIX.DRAROVEL_DDFRecord ;
			if( vectorRecord == null)
			 {
				return ;
			 }
			// SG2D is tried first and SG3D second; a missing VE3D subfield later leaves Z at 0.
			coordField = vectorRecord.FindField( "SG2D", 0 ) ;
			if( coordField == null)
			 {
				coordField = vectorRecord.FindField( "SG3D", 0 ) ;
			 }
			if( coordField == null)
			 {
				return ;
			 }
			 xDefn = coordField.FieldDefn.FindSubfieldDefn( "XCOO" ) ;
			 yDefn = coordField.FieldDefn.FindSubfieldDefn( "YCOO" ) ;
			zDefn = coordField.FieldDefn.FindSubfieldDefn( "VE3D" ) ;
			 // Number of coordinate groups; one point object is written per group.
			 repeatCount = coordField.GetRepeatCount( vectorRecord ) ;
			 ;
			// data starts at the coordinate field's offset within the record bytes and bytesLeft
			// at the field size, forming a cursor that each read below advances.
			byte[] data =      LorlaRel.RTL.__Global.Copy( vectorRecord.Data, coordField.Data, vectorRecord.Data?.Length ?? 0 ) ;
			bytesLeft = coordField.DataSize ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMo( objectClass ) ;
			int lastIndex = repeatCount - 1;
			;
			i = 0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).hWM8( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point,
							    LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY );
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).dWMD (  ) ;
					// Values are taken in the order Y, X, then Z. After each read, bytesConsumed
					// is subtracted from bytesLeft and data is re-sliced past the consumed bytes,
					// so the next GetIntData sees the following subfield.
					point.Y = 1.0 * yDefn.GetIntData( data, bytesLeft, ref bytesConsumed ) / ( 1.0 * coordMultiplier ) ;
					bytesLeft -= bytesConsumed ;
					data = LorlaRel.RTL.__Global.Copy( data, bytesConsumed, data?.Length ?? 0 ) ;
					point.X = 1.0 * xDefn.GetIntData( data, bytesLeft, ref bytesConsumed ) / ( 1.0 * coordMultiplier ) ;
					bytesLeft -= bytesConsumed ;
					data = LorlaRel.RTL.__Global.Copy( data, bytesConsumed, data?.Length ?? 0 ) ;
					if( zDefn != null)
					{
						// Depth uses soundingMultiplier rather than coordMultiplier, so a raw 125
						// with SOMF 10 yields 12.5.
						point.Z = 1.0 * zDefn.GetIntData( data, bytesLeft, ref bytesConsumed ) / ( 1.0 * soundingMultiplier ) ;
						bytesLeft -= bytesConsumed ;
						data = LorlaRel.RTL.__Global.Copy( data, bytesConsumed, data?.Length ?? 0 ) ;
					}
					else
					{
						point.Z = 0 ;
					}
					point.M = 0 ;
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( point ) ;
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).pWMa (  ) ;
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).lWMr( "SOUNDING", LorlaRel.RTL.__Global.DotFloatToStr( point.Z ) , 'F' ) ;
					// Each sounding point is a separate object, so the feature's ATTF and NATF
					// attributes are written again for every one of them.
					self.AddAttributes( record, objectClass ) ;
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
		}

/// <summary>
/// Writes a single point at the node named by the feature's first FSPT pointer, then its
/// attributes. Nothing is written, not even the object start, when the pointer or node cannot be
/// resolved.
/// </summary>
protected internal void  AddPoint ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			jEf                     self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFField pointerField = null ;
			int recordName = 0 ;
			int recordId = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D point ;
			point = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			pointerField = record.FindField( "FSPT", 0 ) ;
			if( pointerField == null)
			 {
				return ;
			 }
			recordName = 0 ;
			recordId = self.GetRecordPointer( record, pointerField, 0, ref recordName ) ;
			if( !self.GetNodePoint( recordName, recordId, ref point ) )
			 {
				return ;
			 }
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMo( objectClass ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).hWM8( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point,
					LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY );
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).dWMD (  ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( point ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).pWMa (  ) ;
			self.AddAttributes( record, objectClass ) ;
		}

/// <summary>
/// Builds one arc from the edges named in the feature's first FSPT field, walking each edge forward
/// or backward by its ORNT value and adding node points at its ends. Edges missing from the edges
/// dictionary are skipped without a gap marker.
/// </summary>
protected internal void  AddLine ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			jEf                self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFField pointerField = null ;
			int recordId = 0 ;
			int recordName = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFRecord edgeRecord = null ;
			int count = 0 ;
			int endIndex = 0 ;
			int startIndex = 0 ;
			int i =  0 ;
			int step = 0 ;
			int vertexIndex = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFField coordField = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFField areaField = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn xDefn = null ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn yDefn = null ;
			int dataSize = 0 ;
			int bytesConsumed = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D vertex ;
			 byte[] data ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D nodePoint ;
			nodePoint = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			vertex = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			 data = null ;
			pointerField = record.FindField( "FSPT", 0 ) ;
			if( pointerField == null)
			 {
				return ;
			 }
			// count is reused below for each edge's vertex count, but lastIndex is fixed from this
			// value first, so the outer loop still runs once per FSPT pointer.
			count = pointerField.GetRepeatCount( record ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMo( objectClass ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).hWM8( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc,
					LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY );
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).dWMD (  ) ;
			int lastIndex = count - 1;
			i = 0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					// The pointer id is looked up only in edges; the RCNM returned in recordName
					// is not checked here.
					recordId = self.GetRecordPointer( record, pointerField, i, ref recordName ) ;
					edges.TryGetValue( recordId, out object found );
					edgeRecord = found as LorlaRel.RENNORIX.DRAROVEL_DDFRecord ;
					if( edgeRecord == null)
					{
					}
					else
					{
						// SG2D is preferred, and AR2D is used only when SG2D is absent.
						coordField = edgeRecord.FindField( "SG2D", 0 ) ;
						if( coordField == null)
						 {
							areaField = edgeRecord.FindField( "AR2D", 0 ) ;
							if( areaField != null)
							{
								coordField = areaField ;
							}
						 }
						xDefn = null ;
						yDefn = null ;
						if( coordField != null)
						 {
							xDefn = coordField.FieldDefn.FindSubfieldDefn( "XCOO" ) ;
							yDefn = coordField.FieldDefn.FindSubfieldDefn( "YCOO" ) ;
							// With no coordinate field, count 0 makes the vertex loop run zero
							// times in either direction, so the null coordField is never touched.
							// Forward gives start 0, end -1 and step 1, and the test 0 != 0 fails
							// at once.
							count = coordField.GetRepeatCount( edgeRecord ) ;
						 }
						else
						{
							count = 0 ;
						}
						// ORNT 2 walks the vertices from last to first and swaps which VRPT entry
						// counts as the start or end node.
						if( record.GetIntSubfield( "FSPT", 0, "ORNT", i ) == 2 )
						{
							startIndex = count - 1 ;
							endIndex = 0 ;
							step = - 1 ;
						}
						else
						{
							startIndex = 0 ;
							endIndex = count - 1 ;
							step = 1 ;
						}
						// Only the first edge writes its start node; every edge writes its end
						// node. In a chain where each edge begins at the previous edge's end, this
						// avoids repeating the shared node.
						if( i == 0 )
						{
							if( step == 1 )
							{
							      recordId = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), 0, ref recordName ) ;
							}
							else
							{
							      recordId = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), 1, ref recordName ) ;
							}
							// End nodes are always looked up as RCNM 120, in connectedNodes.
							if( self.GetNodePoint( 120, recordId, ref nodePoint ) )
							{
							      (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( nodePoint ) ;
							}
						}
						// The != test works in both directions: forward from 0 to count-1, or
						// reversed from count-1 down to 0 with step -1.
						for( vertexIndex = startIndex ; vertexIndex != endIndex + step ; vertexIndex += step )
						{
							// GetSubfieldData returns the byte offset of one subfield for the
							// given vertex and sets dataSize; data becomes a slice from that
							// offset.
							data = LorlaRel.RTL.__Global.Copy( edgeRecord.Data, coordField.GetSubfieldData( edgeRecord, xDefn, ref dataSize, vertexIndex ), edgeRecord.Data?.Length ?? 0 ) ;
							vertex.X = 1.0 * xDefn.GetIntData( data, dataSize, ref bytesConsumed ) / ( 1.0 * coordMultiplier ) ;
							data = LorlaRel.RTL.__Global.Copy( edgeRecord.Data, coordField.GetSubfieldData( edgeRecord, yDefn, ref dataSize, vertexIndex ), edgeRecord.Data?.Length ?? 0 ) ;
							vertex.Y = 1.0 * xDefn.GetIntData( data, dataSize, ref bytesConsumed ) / ( 1.0 * coordMultiplier ) ;
							vertex.Z = 0;
							vertex.M = 0;
							(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( vertex ) ;
						}
						if( step == 1 )
						{
						      recordId = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), 1, ref recordName ) ;
						}
						else
						{
						      recordId = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), 0, ref recordName ) ;
						}
						if( self.GetNodePoint( 120, recordId, ref nodePoint ) )
						{
							(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( nodePoint ) ;
						}
					}
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).pWMa (  ) ;
			self.AddAttributes( record, objectClass ) ;
		}

/// <summary>
/// Builds one polygon from every FSPT field of the feature, in field order. For each edge found, it
/// writes the start node, the edge's interior vertices in ORNT direction, the end node and the
/// start node again, after a dWMD call for that edge.
/// </summary>
protected internal void  AddArea ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			jEf                 self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFField pointerField = null ;
			int fieldIndex = 0 ;
			int value = 0 ;
			int i = 0 ;
			 object found ;
			 LorlaRel.RENNORIX.DRAROVEL_DDFRecord edgeRecord = null ;
			int step = 0 ;
			int recordName = 0 ;
			int edgeId = 0 ;
			int startPointer = 0 ;
			int endPointer = 0 ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D startPoint ;
			 LorlaRel.RENNORIX.DRAROVEL_Point3D endPoint ;
			bool hasStart = false ;
			startPoint = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			endPoint = new LorlaRel.RENNORIX.DRAROVEL_Point3D ( ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMo( objectClass ) ;
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).hWM8( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon,
					LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY );
			fieldIndex = 0 ;
			// FindField is called with rising indices until it returns null, so repeated FSPT
			// fields are all consumed, unlike in AddLine.
			pointerField = record.FindField( "FSPT", fieldIndex ) ;
			while( pointerField != null)
			 {
				value = pointerField.GetRepeatCount( record ) ;
				// lastIndex is taken from value before value is reused to hold node ids inside the
				// loop.
				int lastIndex = value - 1;
				i = 0;
				if( i <= lastIndex )
				 {
					lastIndex ++ ;
					do
					 {
						edgeId = self.GetRecordPointer( record, pointerField, i, ref recordName ) ;
						edges.TryGetValue( edgeId, out found );
						edgeRecord = found as LorlaRel.RENNORIX.DRAROVEL_DDFRecord ;
						if( edgeRecord == null)
						{
						}
						else
						{
							(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).dWMD (  ) ;
							// Orientation is read from the same FSPT field as the pointer.
							if( record.GetIntSubfield( "FSPT", fieldIndex, "ORNT", i ) == 2 )
							{
								startPointer = 1 ;
								endPointer = 0 ;
								step = - 1 ;
							}
							else
							{
								startPointer = 0 ;
								endPointer = 1 ;
								step = 1 ;
							}
							// For ORNT 2, VRPT entry 1 is the start and entry 0 is the end,
							// matching the reversed vertex walk.
							value = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), startPointer, ref recordName ) ;
							hasStart = false;
							if( self.GetNodePoint( 120, value, ref startPoint ) )
							{
							      (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( startPoint ) ;
							      hasStart = true;
							}
							// step 1 emits the vertices in stored order and -1 emits them
							// reversed; the bool result is ignored here.
							self.AddEdgeVertices( edgeRecord, step );
							value = self.GetRecordPointer( edgeRecord, edgeRecord.FindField( "VRPT", 0 ), endPointer, ref recordName ) ;
							if( self.GetNodePoint( 120, value, ref endPoint ) )
							{
							      (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( endPoint ) ;
							}
							// The start node is repeated only if it was found, so an edge without
							// a resolvable start node is left unclosed.
							if( hasStart)
							{
							      (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( startPoint ) ;
							}
						}
						i ++ ;
					 }
					while( i != lastIndex ) ;
				 }
				// Advances to the next FSPT field of the same record; the ORNT lookup above uses
				// the same fieldIndex, so pointer and orientation stay paired.
				fieldIndex ++ ;
				pointerField = record.FindField( "FSPT", fieldIndex ) ;
			 }
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).pWMa (  ) ;
			self.AddAttributes( record, objectClass ) ;
		}

/// <summary>
/// Writes the feature's ATTF attributes and then its NATF attributes to the layer, after one HWMC
/// call for the object class. Each ATTL code is turned into a name and type by oWMu, and codes it
/// rejects are skipped.
/// </summary>
protected internal void  AddAttributes ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).HWMC( objectClass ) ;
			// If the record has no ATTF field the method returns here, before NATF is looked at.
			LorlaRel.RENNORIX.DRAROVEL_DDFField attributeField = record.FindField( "ATTF", 0 ) ;
			if( attributeField == null)
			 {
				return ;
			 }
			int count = attributeField.GetRepeatCount( record ) ;
			int lastIndex = count - 1;
			;
			int i =0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					 // The i-th repeat of ATTL and ATVL in the first ATTF field form one code and
					 // value pair.
					 int attributeCode = record.GetIntSubfield( "ATTF", 0, "ATTL", i ) ;
					 string attributeValue = record.GetStringSubfield( "ATTF", 0, "ATVL", i ) ;
					 char attributeType = ' ';
					 string attributeName = "";
					 if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMu( attributeCode , out attributeName , out attributeType ) )
					{
						 (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).lWMr(
								  attributeName, attributeValue, attributeType
						 ) ;
					}
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
			 // NATF is read in the same way, using its own ATTL and ATVL repeats.
			 LorlaRel.RENNORIX.DRAROVEL_DDFField nationalField = record.FindField( "NATF", 0 ) ;
			if( nationalField == null)
			 {
				return ;
			 }
			count = nationalField.GetRepeatCount( record ) ;
			lastIndex = count - 1;
			;
			i =0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					 int attributeCode = record.GetIntSubfield( "NATF", 0, "ATTL", i ) ;
					 string attributeValue = record.GetStringSubfield( "NATF", 0, "ATVL", i ) ;
					 char attributeType = ' ';
					 string attributeName = "";
					 if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMu( attributeCode , out attributeName , out attributeType ) )
					{
						 (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).lWMr(
								  attributeName, attributeValue, attributeType
						 ) ;
					}
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
		}

/// <summary>
/// Same ATTF then NATF walk as AddAttributes, but passes null as every value so only attribute
/// names and types reach lWMr. AWsd calls it during its first pass, before any geometry is written.
/// </summary>
protected internal void  RegisterAttributes ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
			int objectClass )
		{
			 LorlaRel.RENNORIX.DRAROVEL_DDFField attributeField = record.FindField( "ATTF", 0 ) ;
			if( attributeField == null)
			 {
				return ;
			 }
			int count = attributeField.GetRepeatCount( record ) ;
			int lastIndex = count - 1;
			;
			int i =0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					 int attributeCode = record.GetIntSubfield( "ATTF", 0, "ATTL", i ) ;
					 char attributeType = ' ';
					 string attributeName = "";
					 if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMu( attributeCode , out attributeName , out attributeType ) )
					{
						 (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).lWMr(
								  attributeName, null, attributeType
						 ) ;
					}
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
			 LorlaRel.RENNORIX.DRAROVEL_DDFField nationalField = record.FindField( "NATF", 0 ) ;
			if( nationalField == null)
			 {
				return ;
			 }
			count = nationalField.GetRepeatCount( record ) ;
			lastIndex = count - 1;
			;
			i =0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					 int attributeCode = record.GetIntSubfield( "NATF", 0, "ATTL", i ) ;
					 char attributeType = ' ';
					 string attributeName = "";
					 if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMu( attributeCode , out attributeName , out attributeType ) )
					{
						 (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).lWMr(
								  attributeName, null, attributeType
						 ) ;
					}
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
		}

/// <summary>
/// Decodes the index-th NAME subfield of a pointer field into an RCNM, written to recordName, and a
/// record id, which is returned. Both are 0 when fewer than five bytes are available.
/// </summary>
protected internal int GetRecordPointer ( LorlaRel.RENNORIX.DRAROVEL_DDFRecord record,
				      LorlaRel.RENNORIX.DRAROVEL_DDFField field,
				      int index,
				      ref int recordName )
		{
			byte[] data = null ;
			int dataSize = 0 ;
			dataSize = 0 ;
			 // Only the offset of the subfield is used; dataSize is filled but not checked.
			 int offset = field.GetSubfieldData( record, field.FieldDefn.FindSubfieldDefn( "NAME" ), ref dataSize, index ) ;
			// The slice asks for up to 32767 bytes from the offset, and only the first five are
			// read.
			data = LorlaRel.RTL.__Global.Copy( record.Data, offset, 32767 ) ;
			if( ( data == null ) || ( data.Length < 5 ) )
			{
				recordName = 0;
				return 0;
			}
			recordName = data[0];
			// Byte 0 is RCNM and bytes 1 to 4 are the id, low byte first. For example, bytes 130,
			// 5, 1, 0, 0 give recordName 130 and id 5 + 1×256 = 261.
			int result = data[1] + ( data[2] * 256 ) + ( data[3] * 256 * 256 ) + ( data[4] * 256 * 256 * 256 ) ;
			return result;
		}

/// <summary>
/// Fills point from a node record and returns true, or returns false without touching point when
/// the node is unknown or has neither SG2D nor SG3D. recordName 110 looks in isolatedNodes and any
/// other value in connectedNodes.
/// </summary>
protected internal bool  GetNodePoint ( int recordName,
			int recordId,
			ref LorlaRel.RENNORIX.DRAROVEL_Point3D point
			)
		{
			LorlaRel.RENNORIX.DRAROVEL_DDFRecord nodeRecord = null ;
			bool result = false ;
			result = false ;
			object       found =null ;
			if( recordName == 110)
			 {
				isolatedNodes.TryGetValue( recordId, out found );
			 }
			else
			 {
				connectedNodes.TryGetValue( recordId, out found );
			 }
			nodeRecord = found as LorlaRel.RENNORIX.DRAROVEL_DDFRecord ;
			if( nodeRecord == null)
			 {
				return result;
			 }
			// Z and M are cleared so a two-dimensional node never keeps a depth left in the
			// caller's point.
			point.X = 0 ;
			point.Y = 0 ;
			point.Z = 0 ;
			point.M = 0 ;
			// Only the first coordinate repeat is read, because a node holds a single position.
			if( nodeRecord.FindField( "SG2D", 0 ) != null)
			 {
				point.X = 1.0 * nodeRecord.GetIntSubfield( "SG2D", 0, "XCOO", 0 ) / ( 1.0 * coordMultiplier ) ;
				point.Y = 1.0 * nodeRecord.GetIntSubfield( "SG2D", 0, "YCOO", 0 ) / ( 1.0 * coordMultiplier ) ;
			 }
			else
			 if( nodeRecord.FindField( "SG3D", 0 ) != null)
			 {
				point.X = 1.0 * nodeRecord.GetIntSubfield( "SG3D", 0, "XCOO", 0 ) / ( 1.0 * coordMultiplier ) ;
				point.Y = 1.0 * nodeRecord.GetIntSubfield( "SG3D", 0, "YCOO", 0 ) / ( 1.0 * coordMultiplier ) ;
				// Only the SG3D branch sets Z, scaled by soundingMultiplier.
				point.Z = 1.0 * nodeRecord.GetIntSubfield( "SG3D", 0, "VE3D", 0 ) / ( 1.0 * soundingMultiplier ) ;
			 }
			else
			 {
				return result;
			 }
			result = true;
			return result;
		}

/// <summary>
/// Writes an edge record's vertices to the layer in stored order when direction is positive,
/// otherwise in reverse. It returns false only when neither XCOO nor YCOO is defined, and true when
/// the edge has no coordinate field or no vertices.
/// </summary>
protected internal bool AddEdgeVertices(LorlaRel.RENNORIX.DRAROVEL_DDFRecord record, int direction)
        {
            int count = 0 ;
            int dataSize = 0 ;
            LorlaRel.RENNORIX.DRAROVEL_DDFField coordField = null ;
            LorlaRel.RENNORIX.DRAROVEL_DDFField areaField = null ;
            LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn xDefn = null ;
            LorlaRel.RENNORIX.DRAROVEL_DDFSubfieldDefn yDefn = null ;
            bool fastRead = false ;
            byte[] data = null ;
            LorlaRel.RENNORIX.DRAROVEL_Point3D point ;
            int rawY = 0 ;
            int i = 0 ;
            int offset = 0 ;
            int number = 0 ;
            LorlaRel.RENNORIX.DRAROVEL_Point3DList points = null ;
            bool result = true ;
            fastRead = true;
            coordField = record.FindField( "SG2D", 0 ) ;
            areaField = record.FindField( "AR2D", 0 ) ;
            if( (coordField == null) && (areaField != null))
            {
                coordField = areaField;
            }
            if( coordField != null)
            {
                xDefn = coordField.FieldDefn.FindSubfieldDefn( "XCOO" );
                yDefn = coordField.FieldDefn.FindSubfieldDefn( "YCOO" );
                // The check needs both definitions to be null before it returns early.
                if( (xDefn == null ) && (yDefn == null))
                {
                    result = false;
                    return result;
                }
                count = coordField.GetRepeatCount( record );
            }
            else
            {
                return result;
            }
            if( count == 0 )
            {
                return result;
            }
            // The fast path requires exactly two subfields, both with format b24, meaning four
            // binary bytes per value that BitConverter.ToInt32 can read directly.
            if( coordField.FieldDefn.SubfieldCount != 2 )
            {
                fastRead = false;
            }
            if( ( xDefn.Format != "b24" ) || ( yDefn.Format != "b24" ))
            {
                fastRead = false;
            }
            points = new LorlaRel.RENNORIX.DRAROVEL_Point3DList ();
            try {
                if( fastRead)
                {
                    // The fast path takes one slice from the YCOO offset of vertex 0 and reads all
                    // vertices from it as consecutive 8-byte pairs, Y first and then X.
                    data = LorlaRel.RTL.__Global.Copy( record.Data, coordField.GetSubfieldData( record, yDefn, ref dataSize, 0 ), record.Data?.Length ?? 0 );
                    offset = 0 ;
                    // count is capped to the whole pairs that fit, so a 20-byte slice allows at
                    // most 2 vertices and 3 declared vertices cannot read past the end.
                    if( count > ( data?.Length ?? 0 ) / 8 )
                    {
                        count = ( data?.Length ?? 0 ) / 8 ;
                    }
                    int lastIndex = count - 1;;
                    i = 0;
                    if( i <= lastIndex )
                    {
                        lastIndex ++ ;
                        do
                        {
                            rawY = System.BitConverter.ToInt32( data, offset );
                            offset += 4;
                            number = System.BitConverter.ToInt32( data, offset );
                            offset += 4 ;
                            point.X = 1.0 * number / ( 1.0 * coordMultiplier );
                            point.Y = 1.0 * rawY / ( 1.0 * coordMultiplier );
                            point.Z = 0;
                            point.M = 0;
                            points.Add( point );
                            i ++ ;
                        }
                        while( i != lastIndex ) ;
                    }
                }
                else
                {
                    // The slow path looks up each vertex's subfield offsets through
                    // GetSubfieldData and decodes them with GetIntData, for any subfield layout.
                    int lastIndex = count - 1;;
                    i = 0;
                    if( i <= lastIndex )
                    {
                        lastIndex ++ ;
                        do
                        {
                            data = LorlaRel.RTL.__Global.Copy( record.Data, coordField.GetSubfieldData( record, xDefn, ref dataSize, i ), record.Data?.Length ?? 0 );
                            point.X = 1.0 * xDefn.GetIntData( data, dataSize, ref number ) / ( 1.0 * coordMultiplier );
                            data = LorlaRel.RTL.__Global.Copy( record.Data, coordField.GetSubfieldData( record, yDefn, ref dataSize, i ), record.Data?.Length ?? 0 );
                            point.Y = 1.0 * xDefn.GetIntData( data, dataSize, ref number ) / ( 1.0 * coordMultiplier );
                            point.Z = 0;
                            point.M = 0;
                            points.Add( point );
                            i ++ ;
                        }
                        while( i != lastIndex ) ;
                    }
                }
                // Points are collected first and emitted second, so reversing is only a change of
                // iteration order.
                if( direction > 0 )
                {
                    int lastIndex = points.Count - 1;;
                    i = 0;
                    if( i <= lastIndex )
                    {
                        lastIndex ++ ;
                        do
                        {
                            (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( points[i] ) ;
                            i ++ ;
                        }
                        while( i != lastIndex ) ;
                    }
                }
                else
                {
                    // stopIndex becomes -1, so the loop runs from Count-1 down to 0; an empty list
                    // skips it.
                    int stopIndex = 0 ;
                    i = points.Count - 1;
                    if( i >= stopIndex )
                    {
                        stopIndex -- ;
                        do
                        {
                            (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).SWMF( points[i] ) ;
                            i -- ;
                        }
                        while( i != stopIndex ) ;
                    }
                }
            } finally {{ object get_ = points; LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; points = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)get_; }} 
            return result;
        }


/// <summary>
/// Releases the module and feature records through OWMz, then frees the four dictionaries and the
/// features list, and calls the base destructor last.
/// </summary>
protected internal override void  doDestroy (  )
		{
			jEf                  self = this ;
			self.OWMz (  ) ;
			 object get_ = isolatedNodes;
			LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; isolatedNodes = (LorlaRel.RTL.TDictionary<int,object>)get_;
			get_ = connectedNodes;
			LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; connectedNodes = (LorlaRel.RTL.TDictionary<int,object>)get_;
			get_ = edges;
			LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; edges = (LorlaRel.RTL.TDictionary<int,object>)get_;
			get_ = features;
			LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; features = (LorlaRel.RTL.TObjectList<object>)get_;
			get_ = faces;
			LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; faces = (LorlaRel.RTL.TDictionary<int,object>)get_;
			base.doDestroy (  ) ;
		}
		/// <summary>
		/// Stores owner as layer and path as cellPath, sets default multipliers and creates empty
		/// collections. Nothing opens the file until SWMO.
		/// </summary>
		public jEf(string path,
			   object owner) 
		{{ avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3(); }{ mbd.rbKt(); }
			layer = owner ;
			cellPath = path ;
			statusText = "";
			module = null ;
			status = 0 ;
			coordMultiplier = 1000000 ;
			soundingMultiplier = 10 ;
			featureCount = 0 ;
			pointCount = 0 ;
			lineCount = 0 ;
			areaCount = 0 ;
			soundingCount = 0 ;
			skippedCount = 0 ;
			currentName = "";
			direction = 1 ;
			position = 0 ;
			isolatedNodes = new LorlaRel.RTL.TDictionary<int,object>() ;
			connectedNodes = new LorlaRel.RTL.TDictionary<int,object>() ;
			edges = new LorlaRel.RTL.TDictionary<int,object>() ;
			// The list is created with false and its entries are freed one by one in OWMz.
			features = new LorlaRel.RTL.TObjectList<object>(false) ;
			faces = new LorlaRel.RTL.TDictionary<int,object>() ;
		}
		/// <summary>
		/// Frees every feature record and then the module. All of it is skipped when module is
		/// null, so the features list is not emptied and its entries stay referenced.
		/// </summary>
		public void OWMz (  )
		{
			if( module != null)
			 {
				int i ;
				int lastIndex = features.Count - 1;;
				i = 0;
				if( i <= lastIndex )
				 {
					lastIndex ++ ;
					do
					 {
						LorlaRel.RTL.__Global.FreeObjectNotNil( features[i] ) ;
						i ++ ;
					 }
					while( i != lastIndex ) ;
				 }
				object get_ = module;
				LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; module = (LorlaRel.RENNORIX.DRAROVEL_DDFModule)get_;
			 }
		}

		/// <summary>
		/// Opens cellPath as a DDF module and returns false, with module freed and left null, if
		/// the open fails or the file has no DSID field definition. A second call while the module
		/// is open only resets the counters and returns true.
		/// </summary>
		public bool SWMO(  )
		{
			 jEf                  self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFFieldDefn fieldDefn = null ;
			bool result = true ;
			if( module != null)
			 {
				self.ResetCounters (  ) ;
				result = true;
				return result;
			 }
			module = new LorlaRel.RENNORIX.DRAROVEL_DDFModule (  ) ;
			if( ! module.Open( cellPath ) )
			 {
				 object get_ = module;
				 LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; module = (LorlaRel.RENNORIX.DRAROVEL_DDFModule)get_;
				result = false;
				return result;
			 }
			if( module.FindFieldDefn( "DSID") == null)
			 {
				 object get_ = module;
				 LorlaRel.RTL.__Global.FreeObject( ref get_ ) ; module = (LorlaRel.RENNORIX.DRAROVEL_DDFModule)get_;
				result = false;
				return result;
			 }
			// Marking the FSPT definition as repeating lets GetRepeatCount and indexed subfield
			// reads see every pointer in the field.
			fieldDefn = module.FindFieldDefn( "FSPT" ) ;
			if( fieldDefn != null)
			 {
				if( ! fieldDefn.IsRepeating)
				 {
					fieldDefn.IsRepeating = true;
				 }
			 }
			featureCount = 0;
			pointCount = 0;
			lineCount = 0;
			areaCount = 0;
			soundingCount = 0;
			skippedCount = 0;
			return result;
		}

		/// <summary>
		/// Runs the whole conversion: reads records, sorts features, registers attributes per
		/// object class, then writes geometry per feature. Requires a prior successful SWMO.
		/// </summary>
		public void AWsd (  )
		{
			jEf                     self = this ;
			LorlaRel.RENNORIX.DRAROVEL_DDFRecord record = null ;
			;
			int objectClass = 0 ;
			int i = 0 ;
			  self.ReadRecords (  ) ;
			 // Sorting by KWMG value sets the order in which both passes present classes and
			 // features to the layer.
			 self.SortFeatures( 0, features.Count - 1);
			int lastClass = - 1;
			int lastIndex = features.Count - 1;;
			i = 0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					record = features[i] as LorlaRel.RENNORIX.DRAROVEL_DDFRecord;
					// After JWMh is called with the class, the layer's mWMI flag makes both passes
					// skip the feature.
					objectClass = record.GetIntSubfield( "FRID", 0, "OBJL", 0 );
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).JWMh( objectClass ) ;
					if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).mWMI )
					 {
						;
					 }
					else
					if( lastClass == objectClass)
					 {
					 }
					else
					 {
						(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).oWMo( objectClass ) ;
						// Only the previous class is compared, so a class is registered again if a
						// record of another class with the same KWMG value sits between two of its
						// records.
						self.RegisterAttributes( record, objectClass ) ;
						lastClass = objectClass;
					 }
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
			 int primitive = 0;
			lastIndex = features.Count - 1;;
			i = 0;
			if( i <= lastIndex )
			 {
				lastIndex ++ ;
				do
				 {
					record = features[i] as LorlaRel.RENNORIX.DRAROVEL_DDFRecord;
					objectClass = record.GetIntSubfield( "FRID", 0, "OBJL", 0 );
					// PRIM 1 goes to AddSoundings when OBJL is 129 and to AddPoint otherwise; 2
					// goes to AddLine, 3 to AddArea, and any other value is skipped.
					primitive= record.GetIntSubfield( "FRID", 0, "PRIM", 0 );
					(layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).JWMh( objectClass ) ;
					if( (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).mWMI )
					 {
						;
					 }
					else
					if( primitive== 1)
					 {
						if( objectClass == 129)
						{
							self.AddSoundings( record, objectClass ) ;
						}
						else
						{
							self.AddPoint( record, objectClass ) ;
						}
					 }
					else
					if( primitive== 2)
					 {
						self.AddLine( record, objectClass ) ;
					 }
					else
					if( primitive== 3)
					 {
						self.AddArea( record, objectClass ) ;
					 }
					i ++ ;
				 }
				while( i != lastIndex ) ;
			 }
		}

		/// <summary>
		/// Orders two feature records by the KWMG value of their OBJL, returning -1, 0 or 1;
		/// records with equal values compare as 0 even when their classes differ.
		/// </summary>
		internal int CompareFeatures ( object left, object right )
		{
			int classLeft, classRight, orderLeft, orderRight, result;
			classLeft = (left as LorlaRel.RENNORIX.DRAROVEL_DDFRecord).GetIntSubfield("FRID",0,"OBJL",0);
			classRight = (right as LorlaRel.RENNORIX.DRAROVEL_DDFRecord).GetIntSubfield("FRID",0,"OBJL",0);
			orderLeft = (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).KWMG(classLeft);
			orderRight = (layer as LorlaRel.RENNORIX.DRAROVEL_FileS57).KWMG(classRight);
			if( orderLeft == orderRight )
			{
				result = 0;
			}
			else
			if( orderLeft < orderRight )
			{
				result = -1;
			}
			else
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Sorts features[left..right] in place with a Hoare-style quicksort. It recurses into the
		/// left part and loops on the right part, so equal keys may change their relative order.
		/// </summary>
		internal void SortFeatures ( int left, int right)
		{
			int i, j;
			if (left >= right) return;
			do
			{
				i = left;
				j = right;
				// The pivot is the middle element, for example index 2 for left 0 and right 4. It
				// is held as an object, so swaps that move it do not change the comparison value.
				object pivot = features[(left + right) >> 1];
				do
				{
					for (; CompareFeatures(features[i], pivot) < 0; i++)
					{
					}
					for (; CompareFeatures(features[j], pivot) > 0; j--)
					{
					}
					// Once the scans stop, both i and j step past the swapped pair, and the inner
					// loop ends when they cross.
					if (i <= j)
					{
						if (i != j)
						{
							var temp = features[i];
							features[i] = features[j];
							features[j] = temp;
						}
						i++;
						j--;
					}
				} while (i <= j);
				// The left partition is handled by recursion, while setting left = i lets the
				// outer do-while continue on the right partition.
				if (left < j) SortFeatures(left, j);
				left = i;
			} while (i < right);
		}
	}
}
