/*
 * Matches text against SQL LIKE patterns with a bit-parallel automaton, where '_' stands for one
 * character and '%' for any run of characters. It also provides small containers for named bind
 * values and parameters. Prepare compiles a pattern into one bitmask per character, and Match then
 * reads those masks. In every mask and state word, a cleared bit 31-p means pattern position p.
 * SqlValue carries a kind, a value and an integer index. SqlBindList and SqlParamList keep
 * parallel name, text and SqlValue lists addressed by the same index, and release them in
 * doDestroy.
 */
using System ;
using System.Drawing.Imaging ;
using System.Windows.Forms ;
using LorlaRel.RENNORIX ;
using RTL = LorlaRel.RTL ;
using Internal;
using System.Runtime.InteropServices;

namespace Internal {
    internal class SqlLikeMatcher {
        /// <summary>
        /// One mask per UTF-16 code unit, 65536 entries in all; bit 31-p is cleared when that
        /// character may stand at pattern position p.
        /// </summary>
        private uint[] charMasks;
        /// <summary>
        /// Active positions while Match runs: a cleared bit 31-p means the first p pattern items
        /// have matched the text read so far. Because it is a field, each Match call overwrites it.
        /// </summary>
        private uint state;
        /// <summary>
        /// Bit 31-p is cleared when position p is followed by '%', so that position may stay active
        /// while it consumes any character.
        /// </summary>
        private uint wildcardMask;
        /// <summary>
        /// Only the bit of the last pattern position is set, so Match succeeds when that bit is
        /// cleared in state.
        /// </summary>
        private uint finalMask;

        /// <summary>
        /// Must run before Match. Every mask is reset first, so a later call replaces the earlier
        /// pattern. Pattern characters are stored as given, while Match runs the text through
        /// UpperCase.
        /// </summary>
        public void Prepare( string pattern ) {
            int index, position;
            uint singleMask;
            for ( index = 0 ; index <= 65535 ; index++ ) {
                charMasks [ index ] = uint.MaxValue ;
            }
            singleMask = uint.MaxValue ;
            wildcardMask = uint.MaxValue ;
            // Character code 95 is '_'. Its mask keeps bit 0 set up front.
            charMasks [ 95 ] = charMasks [ 95 ] | ~bitMask( 0 ) ;
            // Position 0 is the empty prefix, so real pattern items start at 1.
            position = 1 ;
            index = -1 ;
            while ( index < LorlaRel.RTL.__Global.StringLast( pattern ) ) {
                index++ ;
                char ch = pattern [ index ] ;
                if ( ch == '_' ) {
                    // '_' positions are gathered here and merged into every character's mask after
                    // the loop.
                    singleMask = singleMask & bitMask( position ) ;
                }
                else if ( ch == '%' ) {
                    // '%' takes no position of its own: it marks the preceding position as
                    // repeatable, and continue skips position++. A leading '%' marks position 0,
                    // so a match may begin anywhere in the text.
                    wildcardMask = wildcardMask & bitMask( position - 1 ) ;
                    continue;
                }
                else {
                    charMasks [ ch ] = charMasks [ ch ] & bitMask( position ) ;
                }
                position++ ;
            }
            // For the pattern 'A_C', position ends at 4, so finalMask holds only bit 28
            // (0x10000000).
            finalMask = ~bitMask( position - 1 ) ;
            // Skipped when the pattern has no '_', which avoids a second pass over all 65536
            // masks.
            if ( singleMask != uint.MaxValue ) {
                for ( index = 0 ; index <= 65535 ; index++ ) {
                    charMasks [ index ] = charMasks [ index ] & singleMask ;
                }
            }
        }

        /// <summary>
        /// A null value never matches.
        /// </summary>
        public bool Match(object value){
            bool result = false ;
            if (LorlaRel.RTL.__Global.VarIsNull(value)) {
                return result ;
            }
            string text = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.VarToString(value ) ) ;
            // Only bit 31 is cleared: position 0 is active and nothing has been matched yet.
            state = 2147483647u ;
            int last = LorlaRel.RTL.__Global.StringLast( text ) ;
            for ( int index = 0 ; index <= last ; index++ ) {
                int code = text [ index ] ;
                uint mask = code >= 0 ? charMasks [ code ] : uint.MaxValue ;
                // Shifting moves each active position one step on, and the OR with mask drops
                // positions where this character is not allowed. The new bit 31 comes only from
                // mask, and no character clears it, so position 0 is not restarted and matching
                // stays anchored at the start.
                uint shifted = state >> 1 | mask ;
                // A position also stays active without advancing if it was active and is followed
                // by '%'; the AND keeps a position active when either route reaches it.
                uint allowed = state | wildcardMask ;
                state = shifted & allowed ;
                // With no position active, no continuation can match, so the loop stops early.
                if ( state == uint.MaxValue ) {
                    return result ;
                }
                // Success is checked only on the final character, so the whole text must be
                // consumed. For 'A_C' and 'ABC', state goes 0xBFFFFFFF, 0xDFFFFFFF, 0xEFFFFFFF,
                // and 0xEFFFFFFF & 0x10000000 is 0.
                if ( (state & finalMask) == 0 && index == last ) {
                    result = true ;
                    return result ;
                }
            }
            // Reached when the last character leaves the final position inactive, or when last is
            // below 0 and the loop never runs.
            return result ;
        }

        public SqlLikeMatcher( ) {
            charMasks = new uint[ 65535 + 1 ] ;
        }

        /// <summary>
        /// Returns all ones except bit 31-position; for example, position 1 gives 0xBFFFFFFF.
        /// ANDing a mask with it marks that position as allowed.
        /// </summary>
        internal static uint bitMask( int position ) {
            uint mask = ~( 2147483648u >> position );
            return mask;
        }

    }

    /// <summary>
    /// One value slot: Kind and Value describe the content, and Index is an integer that the bind
    /// and parameter lists start at -1.
    /// </summary>
    internal class SqlValue {
        public SqlValueKind Kind ;
        public object Value ;
        public int Index ;

        public SqlValue( ) {
            Kind = SqlValueKind.None;
            Value = LorlaRel.RTL.__Global.Unassigned()
            ;
            Index = 0;
        }

        /// <summary>
        /// Value is copied as a reference, so both instances share the same object.
        /// </summary>
        public SqlValue( SqlValue source ) {
            Kind = source.Kind ;
            Value = source.Value ;
            Index = source.Index ;
        }

        public SqlValue( SqlValueKind kind, object value ) {
            Kind = kind;
            Value = value;
            Index = 0;
        }

        public SqlValue( int index ) {
            Kind = SqlValueKind.None;
            Value = LorlaRel.RTL.__Global.Unassigned()
            ;
            Index = index;
        }

        /// <summary>
        /// Index is not assigned here, so it keeps the field default of 0.
        /// </summary>
        public SqlValue( SqlNode node ) {
            Kind = SqlValueKind.Object;
            Value = LorlaRel.RENNORIX.__Global.NodeToObject(node) ;
        }
    }

    /// <summary>
    /// Keeps names and values as parallel lists, where entry i of each belongs to the same bind
    /// name.
    /// </summary>
    internal class SqlBindList : LorlaRel.RTL.DRAROVEL_Object {
        private LorlaRel.RTL.TStringList names;
        private RTL.TList<SqlValue> values ;
        internal SqlValue getItemAt( int index ) {
            SqlValue item = values [ index ] ;
            return item ;
        }

        internal string getNameAt( int index ) {
            string name = names [ index ] ;
            return name ;
        }

        internal int getCount( ) {
            int count = values.Count ;
            return count ;
        }

        internal void setIndexAt( int index, int value ) {
            values [ index ].Index = value ;
        }

        internal void setValueAt( int index, object value ) {
            values [ index ].Value = value ;
        }

        public SqlBindList( ) {
            names = new RTL.TStringList();
            values = new RTL.TList<SqlValue>( );
        }

        /// <summary>
        /// FreeObject takes a ref object, so each field passes through a local and gets back
        /// whatever FreeObject leaves in it.
        /// </summary>
        protected internal override void doDestroy( ) {
            object item = names ;
            LorlaRel.RTL.__Global.FreeObject( ref item);
            names = (RTL.TStringList)item ;
            item = values ;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            values = (RTL.TList<SqlValue>)item ;
            base.doDestroy( ) ;
        }

        public void Clear( ) {
            names.Clear( ) ;
            values.Clear( ) ;
        }

        /// <summary>
        /// A name already present returns its existing index and adds nothing. A new name gets a
        /// SqlValue with Index -1, and the returned index addresses both lists because they grow
        /// together.
        /// </summary>
        public int Add( string name, DRAROVEL_SqlQueryBindFun bindFun ) {
            int index = names.IndexOf( name ) ;
            if ( index < 0 ) {
                index = names.Add( name ) ;
                values.Add( new SqlValue( -1 ) ) ;
            }
            return index ;
        }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        public SqlValue this[int index] { get { return this.getItemAt( index ) ; } }

        public string Name( int index ) { return this.getNameAt( index ) ; }

        public void SetIndex( int index, int value ) {  this.setIndexAt( index, value ) ; }

        public void SetValue( int index, object value ) {  this.setValueAt( index, value ) ; }

        public int Count { get { return this.getCount( ) ; } }

    }

    /// <summary>
    /// Keeps names, value texts and values as three parallel lists that share one index.
    /// </summary>
    internal class SqlParamList : LorlaRel.RTL.DRAROVEL_Object {
        private LorlaRel.RTL.TStringList names;
        private LorlaRel.RTL.TStringList valueTexts;
        private RTL.TList<SqlValue> values ;
        internal SqlValue getItemAt( int index ) {
            SqlValue item = values [ index ] ;
            return item ;
        }

        internal string getNameAt( int index ) {
            string name = names [ index ] ;
            return name ;
        }

        internal string getValueTextAt( int index ) {
            string text = valueTexts [ index ] ;
            return text ;
        }

        internal int getCount( ) {
            int count = values.Count ;
            return count ;
        }

        internal void setValueAt( int index, object value ) {
            values [ index ].Value = value ;
        }

        public SqlParamList( ) {
            names = new RTL.TStringList();
            valueTexts = new RTL.TStringList();
            values = new RTL.TList<SqlValue>( );
        }

        protected internal override void doDestroy( ) {
            object item = names ;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            names = (RTL.TStringList)item ;
            item = valueTexts ;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            valueTexts = (RTL.TStringList)item ;
            item = values ;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            values = (RTL.TList<SqlValue>)item ;
            base.doDestroy( ) ;
        }

        public void Clear( ) {
            names.Clear( ) ;
            valueTexts.Clear( ) ;
            values.Clear( ) ;
        }

        /// <summary>
        /// Returns the index from valueTexts, which equals the names index while the lists grow
        /// together. A duplicate name keeps its first value text.
        /// </summary>
        public int Add( string name, string valueText ) {
            int index = names.IndexOf( name ) ;
            if ( index < 0 ) {
                index = names.Add( name ) ;
                index = valueTexts.Add( valueText ) ;
                values.Add( new SqlValue( -1 ) ) ;
            }
            return index ;
        }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        public SqlValue this[int index] { get { return this.getItemAt( index ) ; } }

        public string Name( int index ) { return this.getNameAt( index ) ; }

        public string ValueText( int index ) { return this.getValueTextAt( index ) ; }

        public void ValueObject( int index, object value ) {  this.setValueAt( index, value ) ; }

        public int Count { get { return this.getCount( ) ; } }

    }
}
