using System;
using Internal;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///v Line pattern symbol. Composed of a list of line style definitions given
	///between square brackets. Each definition is a number followed by a
	///letter: 'w' or 'W' stores the number as a negative value, 't' or 'T'
	///stores it as a positive value. Definitions that evaluate to zero are
	///skipped.<br/>
	///Example: "[7w 5t]" results in the values -7 and 5.
	/// <seealso cref="DRAROVEL_Symbol"/> for details and examples.
	/// </summary>
	public class DRAROVEL_SymbolLine : DRAROVEL_SymbolAbstract
	{
		internal Int32[ ] patternValues;
		protected internal override Int32 getSymSize()
		{

			Int32 result = (int)( LorlaRel.RTL.__Global.RoundS( FPixelSize ) );

			return result;
		}
		protected internal override Int32 getRealSymWidth()
		{

			Int32 result = 1;

			return result;
		}
		protected internal override Int32 getRealSymHeight()
		{

			Int32 result = 1;

			return result;
		}
		protected internal override void doDestroy()
		{
			base.doDestroy( );
		}



		/// <summary>
		///v Create a new line symbol based on the definition given as a textual string.
		///Only the text between '[' and ']' is evaluated; spaces are ignored.
		///Each number followed by 'w' or 'W' is added as a negative value, each
		///number followed by 't' or 'T' is added as a positive value.
		/// </summary>
		/// <param name="_name">
		///v textual definition of the symbol
		/// </param>
		public DRAROVEL_SymbolLine( string _name ) : base ( _name )
		{

			string pattern, number;
			Int32 state, last;

			bool[ ] digits;
			bool[ ] negativeChars;
			bool[ ] positiveChars;

			pattern = "";
			state = 0;
			last = LorlaRel.RTL.__Global.StringLast( _name );

			// Only the first bracketed section is copied, with spaces removed. Text after the
			// first ']' is skipped, and a name without '[' leaves the pattern empty.
			for ( int idx = 0, end = ( last + 1 ); idx != end; idx++ )
			{
				char ch = _name[idx];
				switch ( state )
				{
					case 0:
						if ( ch == '[' )
							state = 1;
						break;
					case 1:
						if ( ch == ']' )
							state = 2;
						else {
							if ( ch == ' ' )
								continue;
							pattern = pattern + new string( ch, 1 );
						}
						break;
				}
			}

			state = 0;
			number = "";
			// Starts from an empty, non-null array, so a definition with no values still yields a
			// zero-length pattern.
			Array.Resize<int>( ref  this.patternValues, 0 );
			digits = __Global.PrepareCharSet( new string[ ] {
@"09"
} )
			;

			negativeChars = __Global.PrepareCharSet( new string[ ] {
new string('w',1),
new string('W',1)
} )
			;

			positiveChars = __Global.PrepareCharSet( new string[ ] {
new string('t',1),
new string('T',1)
} )
			;

			last = LorlaRel.RTL.__Global.StringLast( pattern );
			// Example: "ab[10W 0t 3T]" gives the pattern "10W0t3T" and the values -10 and 3; the
			// zero is dropped.
			for ( int idx = 0, end = ( last + 1 ); idx != end; idx++ )
			{
				char ch = pattern[idx];
				switch ( state )
				{
					case 0:
						if ( __Global.InCharSet( ch, digits ) )
						{
							number = new string( ch, 1 );
							state = 1;
						}
						break;
					// Digits keep accumulating until a marker letter ends the number. A number
					// left at the end with no marker is never added.
					case 1:
						if ( __Global.InCharSet( ch, digits ) )
							number = number + new string( ch, 1 );
						else {
							if ( __Global.InCharSet( ch, negativeChars ) )
							{
								// The sign is prepended as text and parsed together with the
								// digits.
								this.addPatternValue( "-" + number );
								number = "";
								state = 0;
							}
							else {
								if ( __Global.InCharSet( ch, positiveChars ) )
								{
									this.addPatternValue( "+" + number );
									number = "";
									state = 0;
								}
							}
						}
						break;
				}
			}

			// Both are set to 1, the fixed width and height this symbol reports.
			FWidth = getRealSymWidth( );
			FHeight = getRealSymHeight( );

		}


		/*
		  <summary>
			This method is not functional in the Line symbol.
		  </summary>
		  <param name="_x">
			_x position on visualisation canvas
		  </param>
		  <param name="_y">
			_y position on visualisation canvas
		  </param>
		*/
		public override void Draw( Int32 _x, Int32 _y )
		{
		}

		internal void addPatternValue( string value )
		{
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( value ) )
			{
				// Null counts as length zero. The array grows by one for the new value and shrinks
				// again if it parsed to zero, so a zero is never kept.
				Array.Resize<int>( ref  this.patternValues, ( Object.ReferenceEquals( this.patternValues, null ) ? 0 : this.patternValues.Length ) + 1 );
				this.patternValues[(( Object.ReferenceEquals( this.patternValues, null ) ? 0 : this.patternValues.Length ) - 1)] = (int)( LorlaRel.RTL.__Global.StrToIntDef( value, 0 ) );
				if ( this.patternValues[(( Object.ReferenceEquals( this.patternValues, null ) ? 0 : this.patternValues.Length ) - 1)] == 0 )
					Array.Resize<int>( ref  this.patternValues, ( Object.ReferenceEquals( this.patternValues, null ) ? 0 : this.patternValues.Length ) - 1 );
			}
		}
	}
}
