/*
 * Builds a field definition from one directory entry and creates its subfield definitions.
 * Initialize reads two code bytes and three delimited strings: name, array descriptor and format
 * controls. For non-elementary fields it then calls BuildSubfields and then ApplyFormats. That
 * order matters because ApplyFormats indexes the subfields array that BuildSubfields fills.
 * ExpandFormat and ExtractSubstring recursively unroll repeat counts and parentheses, so each
 * comma-separated item lines up with one subfield. The field owns its subfields and frees them in
 * doDestroy.
 */
using System;

using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_DDFFieldDefn : DRAROVEL_ObjectDisposable  
	{
	internal DRAROVEL_DDFModule module;
	internal string tag;
	internal string fieldName;
	internal string arrayDescr;
	internal string formatControls;
	/// <summary>
	/// Set when the array descriptor contains a '*' before its last character.
	/// </summary>
	internal bool repeatingSubfields;
	/// <summary>
	/// Sum of the subfield widths, or 0 as soon as any subfield is variable.
	/// </summary>
	internal int fixedWidth;
	internal DRAROVEL_DDFDataStructCode dataStructCode;
	internal DRAROVEL_DDFDataTypeCode dataTypeCode;
	internal int subfieldCount;
	internal DRAROVEL_DDFSubfieldDefn[] subfields = null;
	/// <summary>
	/// Splits arrayDescr on '!' and creates one unformatted subfield per token, named by that
	/// token. Example: "X!Y" gives subfields X and Y. If a '*' appears anywhere but at the end,
	/// only the last '*'-separated token is used and the field is marked repeating.
	/// </summary>
	internal bool BuildSubfields() 
	{
		  DRAROVEL_DDFFieldDefn self = this;
		  string  descr   = arrayDescr;
		  int     starPos = -1;
		  int     i   ;
		  DRAROVEL_Tokenizer tokenizer;
		  DRAROVEL_DDFSubfieldDefn subfield;
		  {
			  int __stop21 = (int)(RTL.__Global.StringLast(descr));
			  i = 0;
			  if ( i <= __stop21 )
				  do 
				  {
					  if ( descr[i] == '*' ) 
						  starPos = i;
					  
					  i++;
				  } while (!( i == __stop21 + 1));
		  } /* for */
		  object freeObject = null;
		  // A '*' in last position leaves the descriptor unchanged and the field non-repeating.
		  if ( ( starPos > -1 ) 
			  && ( starPos != RTL.__Global.StringLast( descr ) ) 
			 ) 
		  {
			  tokenizer = new DRAROVEL_Tokenizer();
			  try
			  {
				  tokenizer.ExecuteEx(descr, '*');
				  if ( tokenizer.Result.Count > 0 ) 
				  {
					  descr = tokenizer.Result[tokenizer.Result.Count - 1];
					  repeatingSubfields = true;
				  }
			  }
			  finally
			  {
				  freeObject = tokenizer;
				  RTL.__Global.FreeObject( ref freeObject  );
				  tokenizer = (DRAROVEL_Tokenizer)freeObject;
			  }
		  }
		  
		  tokenizer = new DRAROVEL_Tokenizer();
		  try
		  {
			  tokenizer.ExecuteEx(descr, '!');
			  {
				  int __stop22 = (int)(tokenizer.Result.Count - 1);
				  i = 0;
				  if ( i <= __stop22 )
					  do 
					  {
						  subfield = new DRAROVEL_DDFSubfieldDefn(module);
						  subfield.SetName( tokenizer.Result[i] );
						  self.AddSubfield( subfield, true ) ;
						  i++;
					  } while (!( i == __stop22 + 1));
			  } /* for */
		  }
		  finally
		  {
			  freeObject = tokenizer;
			  RTL.__Global.FreeObject( ref freeObject  );
			  tokenizer = (DRAROVEL_Tokenizer)freeObject;
		  }
		  
		  return true;
	}
	
	/// <summary>
	/// Returns false unless the controls are wrapped in "(...)", a subfield's SetFormat fails, or
	/// there are fewer format items than subfields. Extra items past subfieldCount are ignored.
	/// </summary>
	internal bool ApplyFormats() 
	{
		  DRAROVEL_DDFFieldDefn self = this;
		  string        controls = formatControls;
		  string expanded, item;
		  DRAROVEL_Tokenizer tokenizer;
		  int i, digits;
		  if ( ! ( ( ( ( ( controls != null ) ? controls.Length : 0 ) >= 2 ) 
				  && ( ( formatControls[ 0 ] == '(' ) 
						  && ( formatControls[ RTL.__Global.StringLast( formatControls ) ] == ')' ) 
				  ) 
				  )
				) 
			  )
			  return false;
		  
		  expanded = self.ExpandFormat( formatControls );
		  tokenizer = new DRAROVEL_Tokenizer();
		  try
		  {
			  tokenizer.ExecuteEx(expanded, ',');
			  {
				  int __stop23 = (int)(tokenizer.Result.Count - 1);
				  i = 0;
				  if ( i <= __stop23 )
					  do 
					  {
						  item = tokenizer.Result[i];
						  // Leading digits are skipped, so only the format code reaches SetFormat.
						  digits = 0;
						  while (( item[digits] >= '0' ) 
							    && ( item[digits] <= '9' ) 
							    )
							    digits++;
						  if ( i >= subfieldCount ) 
							  break;
						  
						  if ( !subfields[ i ].SetFormat( RTL.__Global.Copy( item, digits, 32767 ) ) ) 
							  return false;
						  
						  i++;
					  } while (!( i == __stop23 + 1));
			  } /* for */
		  }
		  finally
		  {
			  object freeObject = tokenizer;
			  RTL.__Global.FreeObject( ref freeObject  );
			  tokenizer = (DRAROVEL_Tokenizer)freeObject;
		  }
		  
		  if ( i < subfieldCount ) 
			  return false;
		  
		  fixedWidth = 0;
		  {
			  int __stop24 = (int)(subfieldCount - 1);
			  i = 0;
			  if ( i <= __stop24 )
				  do 
				  {
					  // One variable-width subfield makes the whole field variable, so the sum is
					  // dropped.
					  if ( subfields[ i ].Width == 0 ) 
						  { fixedWidth = 0; break; }
					  
					  fixedWidth += subfields[ i ].Width;
					  i++;
				  } while (!( i == __stop24 + 1));
		  } /* for */
		  return true;
	}
	
	/// <summary>
	/// Copies src, expanding parenthesized groups and repeat counts that start the string or follow
	/// a comma. "(2A,I)" becomes "A,A,I" and "2(A,I)" becomes "A,I,A,I". A '(' after a letter, as
	/// in "I(3)", is copied as is.
	/// </summary>
	internal string ExpandFormat( string src ) 
	{
		  DRAROVEL_DDFFieldDefn self = this;
		  int  pos ;
		  int  code = 0;
		  int  repeat = 0;
		  int  k;
		  string result = null;
		  string contents, expanded, rest;
		  {
			  int __stop25 = (int)(RTL.__Global.StringLast(src));
			  pos = 0;
			  while (( pos <= __stop25 ))
			  {
				  if ( ( ( pos != 0 ) ? src[ pos - 1 ] == ',' : true ) 
					  && ( src[ pos ] == '(' ) 
					  ) 
				  {
					  contents = self.ExtractSubstring( RTL.__Global.Copy( src, pos, (src != null) ? src.Length : 0 ) ) ;
					  expanded = self.ExpandFormat( contents ) ;
					  result += expanded;
					  // +2 skips the parentheses that ExtractSubstring removed.
					  pos += contents.Length + 2;
				  }
				  else if ( ( ( pos != 0 ) ? src[ pos - 1 ] == ',' : true ) 
								&&  ( IsDigit(src[pos]) ) 
								) 
				  {
					  // The repeat count is parsed from the text at pos; the following loop then
					  // moves pos past its digits.
					  RTL.__Global.Val(RTL.__Global.Copy(src, pos, 32767),ref repeat,ref code);
					  for (  ; IsDigit( src[pos] ); pos++ )
						  ;
					  rest = RTL.__Global.Copy( src, pos, (src != null) ? src.Length : 0 ) ;
					  contents = self.ExtractSubstring( rest ) ;
					  expanded = self.ExpandFormat( contents ) ;
					  {
						  int __stop26 = (int)(repeat - 1);
						  k = 0;
						  if ( k <= __stop26 )
							  do 
							  {
								  result += expanded;
								  if ( k < repeat - 1 ) 
									  result += ",";
								  
								  k++;
							  } while (!( k == __stop26 + 1));
					  } /* for */
					  // Only a parenthesized group has the two extra bracket characters to skip.
					  if ( rest[ 0 ] == '(' ) 
						  pos += contents.Length + 2;
					  else 
						  pos += contents.Length;
					  
				  }
				  else 
				  {
					  result += new string( src[ pos ], 1 ) ;
					  pos++;
				  }
				  
			  } /* while */
		  }
		  return result;
	}
	
	/// <summary>
	/// Takes text up to the first comma outside parentheses, or to the end. If the text starts with
	/// '(', the first and last characters of that span are dropped. "(A,I),B" gives "A,I" and "A,B"
	/// gives "A".
	/// </summary>
	internal string ExtractSubstring( string src ) 
	{
		  int  depth = 0;
		  int  pos = 0;
		  while (( pos <= RTL.__Global.StringLast(src) ) 
			    && ( depth <= 0 ? src[ pos ] != ',' : true ) 
			    )
		  {
			  if ( src[ pos ] == '(' ) 
				  depth++;
			  else if ( src[ pos ] == ')' ) 
				  depth--;
			  
			  pos++;
		  } /* while */
		  string sub;
		  if ( src[ 0 ] == '(' ) 
			  sub = RTL.__Global.Copy( src, 1, pos - 2 - 0 ) ;
		  else 
			  sub = RTL.__Global.Copy( src, 0, pos - 0 ) ;
		  
		  string result = sub;
		  return result;
	}
	
	/// <summary>
	/// Frees every subfield before clearing the array, then runs the base cleanup.
	/// </summary>
	protected internal override void doDestroy()
	{
		  {
			  int __stop27 = (int)(subfieldCount - 1);
			  int i = 0;
			  if ( i <= __stop27 )
				  do 
				  {
					  object freeObject = subfields[ i ];
					  RTL.__Global.FreeObject( ref freeObject  );
					  subfields[ i ] = (DRAROVEL_DDFSubfieldDefn)freeObject;
					  i++;
				  } while (!( i == __stop27 + 1));
		  } /* for */
		  subfields = null;
		  base.doDestroy();
	}
	
	
	public DRAROVEL_DDFFieldDefn()
	{
		  module = null;
		  tag = "";
		  fieldName = "";
		  arrayDescr = "";
		  formatControls = "";
		  subfieldCount = 0;
		  subfields = null;
		  repeatingSubfields = false;
		  fixedWidth = 0;
	}
		
	/// <summary>
	/// Field text starts after GetFieldControlLength bytes. Each DDFFetchVariable call reports in
	/// len how far to advance pos, with 31 and 30 as the delimiters. Unrecognised code bytes fall
	/// back to elementary and char_string.
	/// </summary>
	public bool Initialize(DRAROVEL_DDFModule _module, string _sTag, int _nSize, byte[] _record, int _offset)
	{
	  DRAROVEL_DDFFieldDefn self = this;
	  int  pos ;
	  int  len = 0;
	  
	  pos = _module.GetFieldControlLength();
	  
	  module = _module ;
	  tag = _sTag ;
	  
	  switch ( _record[ _offset + 0 ] ) 
	  {
		  case (byte)' ': dataStructCode = DRAROVEL_DDFDataStructCode.elementary; break;
		  case 48: dataStructCode = DRAROVEL_DDFDataStructCode.elementary; break;
		  case 49: dataStructCode = DRAROVEL_DDFDataStructCode.vector; break;
		  case 50: dataStructCode = DRAROVEL_DDFDataStructCode.array; break;
		  case 51: dataStructCode = DRAROVEL_DDFDataStructCode.concatenated; break;
		  default: dataStructCode = DRAROVEL_DDFDataStructCode.elementary; break;
	  } /* switch */
	  
	  switch ( _record[ _offset + 1 ] ) 
	  {
		  case (byte)' ': dataTypeCode = DRAROVEL_DDFDataTypeCode.char_string; break;
		  case 48: dataTypeCode = DRAROVEL_DDFDataTypeCode.char_string; break;
		  case 49: dataTypeCode = DRAROVEL_DDFDataTypeCode.implicit_point; break;
		  case 50: dataTypeCode = DRAROVEL_DDFDataTypeCode.explicit_point; break;
		  case 51: dataTypeCode = DRAROVEL_DDFDataTypeCode.explicit_point_scaled; break;
		  case 52: dataTypeCode = DRAROVEL_DDFDataTypeCode.char_bit_string; break;
		  case 53: dataTypeCode = DRAROVEL_DDFDataTypeCode.bit_string; break;
		  case 54: dataTypeCode = DRAROVEL_DDFDataTypeCode.mixed_data_type; break;
		  default: dataTypeCode = DRAROVEL_DDFDataTypeCode.char_string; break;
	  } /* switch */
	  
	  fieldName = module.DDFFetchVariable(_record, _offset + pos, _nSize - pos, 31, 30, ref len);
	  pos += len;
	  arrayDescr = module.DDFFetchVariable(_record, _offset + pos, _nSize - pos, 31, 30, ref len);
	  pos += len;
	  formatControls = module.DDFFetchVariable(_record, _offset + pos, _nSize - pos, 31, 30, ref len);
	  
	  // Elementary fields get no subfields, and Initialize succeeds without reading the
	  // descriptor.
	  if ( dataStructCode != DRAROVEL_DDFDataStructCode.elementary ) 
	  {
		  if (!self.BuildSubfields()) 
			  return false;
		  
		  if (!self.ApplyFormats()) 
			  return false;
		  
	  }
	  return true;
	} /* Initialize */
	
	/// <summary>
	/// Grows the array by one slot per call, so subfields keep the order in which they were added.
	/// </summary>
	public void AddSubfield(DRAROVEL_DDFSubfieldDefn _poNewSFDefn, bool _bDontAddToFormat)
	{
	  subfieldCount++;
	  System.Array.Resize<DRAROVEL_DDFSubfieldDefn>( ref subfields, subfieldCount );
	  
	  subfields[ subfieldCount - 1 ] = _poNewSFDefn ;
	  
	  if (_bDontAddToFormat) 
		  return  ;
	} /* AddSubfield */
	
	/// <summary>
	/// Out-of-range indexes return null instead of throwing.
	/// </summary>
	public DRAROVEL_DDFSubfieldDefn GetSubfield( int _i )
	{
	  if ( ( _i < 0 ) 
		  || ( _i >= subfieldCount ) 
		  )
		  return null;
	  else 
		  return subfields[ _i ] ;
	}
	
	/// <summary>
	/// Returns the first subfield whose name matches exactly and case-sensitively, or null.
	/// </summary>
	public DRAROVEL_DDFSubfieldDefn FindSubfieldDefn(string _sMnemonic)
	{
	  DRAROVEL_DDFSubfieldDefn  found = null;
	  int  i ;
	  {
		  int __stop28 = (int)(subfieldCount - 1);
		  i = 0;
		  if ( i <= __stop28 )
			  do 
			  {
				  if ( subfields[i].Name == _sMnemonic ) 
				  { 
					  found = subfields[ i ] ; 
					  break; 
				  }
				  
				  i++;
			  } while (!( i == __stop28 + 1));
	  } /* for */
	  
	  return found;
	}
	
	
	public int SubfieldCount
	{
		get 
		{
			return subfieldCount;
		}
	} 
	
	public int FixedWidth
	{
		get 
		{
			return fixedWidth;
		}
	} 
	
	public string Name
	{
		get 
		{
			return tag;
		}
	} 

	public bool IsRepeating
	{
		get 
		{
			return repeatingSubfields;
		}
		set 
		{
			repeatingSubfields = value;
		}
	}
	
	/// <summary>
	/// Tests membership in a Set&lt;char&gt; built from the byte table. ExpandFormat uses it where
	/// a repeat count is read.
	/// </summary>
	internal static bool IsDigit( char ch ) 
	{
		  bool result = RTL.__Global.CharInSet(ch, new Set<char>( new byte[]{ 0, 0, 0, 0, 0, 0, 255, 3} ) ) ;
		  return result;
	}
	}
}
