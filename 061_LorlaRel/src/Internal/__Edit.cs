/*
 * Wraps a WinForms TextBox in two PVL controls: T_PvlEdit is a single-line field, and T_PvlMemo is
 * a multiline box with a vertical scroll bar. Each class builds its TextBox in doCreate, attaches
 * it to the context's native parent, and routes the TextBox's TextChanged, KeyDown, KeyUp and
 * KeyPress events through internal handlers to optional callbacks held in fields, always passing
 * oParent as the sender. The IGIS_PvlEdit and IGIS_PvlMemo accessors are explicit interface
 * methods that forward to protected internal fget_ and fset_ methods, which read or write the
 * TextBox directly. Every accessor casts oControl, so doCreate must have run first. Font setters
 * build a new System.Drawing.Font each time, and a nested MetaClass singleton per class reports
 * the concrete type and constructs instances.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

using LorlaRel.RENNORIX.PVL;


namespace Internal
{
		/// <summary>
		/// Single-line text field: the TextBox keeps Multiline at its default of false, and unlike
		/// T_PvlMemo it can suppress a typed character when the OnKeyPress callback clears it.
		/// </summary>
		internal class T_PvlEdit : DRAROVEL_PvlControlWinForms, IGIS_PvlEdit
		{
				/// <summary>
				/// Callback run on each TextChanged of the TextBox, through doTextChanged and
				/// doChange; when null, no one is notified.
				/// </summary>
				protected DRAROVEL_PvlEvent FOnChange ;
				/// <summary>
				/// Explicit interface getter; it forwards to the protected internal fget_OnChange,
				/// so interface callers and subclasses read the same field. The other interface
				/// members below forward the same way.
				/// </summary>
				DRAROVEL_PvlEvent IGIS_PvlEdit.fget_OnChange (  )
				{
						return fget_OnChange (  ) ;
					}


					/// <summary>
					/// Callback for key codes; doKeyDown calls it with KeyEventArgs.KeyValue
					/// narrowed to ushort, and a null value skips the call.
					/// </summary>
					protected DRAROVEL_PvlKeyEvent FOnKeyDown ;
					/// <summary>
					/// Callback for typed characters; if it sets its ref char to '\0', doKeyPress
					/// marks the event handled so the TextBox does not insert the character.
					/// </summary>
					protected DRAROVEL_PvlKeyPressEvent FOnKeyPress ;
			
					/// <summary>
					/// Creates the native TextBox, stores it in oControl and wires its events. Each
					/// accessor below uses oControl as a TextBox, so none of them may run before
					/// this method has.
					/// </summary>
					protected internal override void doCreate( DRAROVEL_PvlContext _context )
							{
									// The box is sized from PreferredSize, which follows the
									// current font, and then parented to _context.NativeParent;
									// the as-cast there yields null for anything that is not a
									// Control, leaving the box without a parent. The white
									// BackColor set last is the same colour fset_Editable(true)
									// applies.
									oControl = new System.Windows.Forms.TextBox ();
											(oControl as System.Windows.Forms.TextBox).Size = new System.Drawing.Size(
									(oControl as System.Windows.Forms.TextBox).PreferredSize.Width, 20);                                   ;
											(oControl as System.Windows.Forms.TextBox).Size = (oControl as System.Windows.Forms.TextBox).PreferredSize;
											(oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
											(oControl as System.Windows.Forms.TextBox).KeyDown += new System.Windows.Forms.KeyEventHandler(doKeyDownEvent);
											(oControl as System.Windows.Forms.TextBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler(doKeyPressEvent);;
											(oControl as System.Windows.Forms.TextBox).KeyUp += new System.Windows.Forms.KeyEventHandler(doKeyUpEvent);
											(oControl as System.Windows.Forms.TextBox).TextChanged += new EventHandler(doTextChanged);
											(oControl as System.Windows.Forms.TextBox).BackColor = Color.White;
							}
		
							/// <summary>
							/// Raises OnChange with oParent, not the TextBox, as the sender; the
							/// sender argument passed in is not used.
							/// </summary>
							internal void doChange(Object sender)
							{
									if (FOnChange != null )
											FOnChange(oParent);
							}
		
							/// <summary>
							/// TextChanged fires for user edits and for programmatic Text
							/// assignments such as fset_Text alike, as long as the text actually
							/// changes.
							/// </summary>
							internal void doTextChanged(Object sender, System.EventArgs e)
							{
								T_PvlEdit __self = this;
									__self.doChange(oParent);
							}
		
							/// <summary>
							/// Passes the key code by ref to OnKeyDown; a value the callback writes
							/// back stays in this local copy and is not applied to the TextBox
							/// event.
							/// </summary>
							internal void doKeyDown(Object sender, ushort key)
							{
									if (FOnKeyDown != null )
											FOnKeyDown(oParent, ref key);
							}
		
							/// <summary>
							/// KeyValue is the int key code of the pressed key, cast to ushort; for
							/// example Keys.Enter arrives as 13.
							/// </summary>
							internal void doKeyDownEvent(Object sender, System.Windows.Forms.KeyEventArgs e)
							{
								T_PvlEdit __self = this;
										__self.doKeyDown(oParent, (ushort)e.KeyValue);
							}
		
							internal void doKeyUp(Object sender, ushort key)
							{
									if (FOnKeyDown != null )
											FOnKeyDown(oParent, ref key);
							}
		
							internal void doKeyUpEvent(Object sender, System.Windows.Forms.KeyEventArgs e)
							{
								T_PvlEdit __self = this;
										__self.doKeyUp(oParent, (ushort)e.KeyValue);
							}
		
							/// <summary>
							/// Takes the original KeyPressEventArgs as well, so the callback's
							/// answer can be applied to the native event.
							/// </summary>
							internal void doKeyPress(Object sender, char key, System.Windows.Forms.KeyPressEventArgs e)
							{
									if (FOnKeyPress != null )
											FOnKeyPress(oParent, ref key);
									
									// A '\0' left after the callback, or a typed '\0' with no
									// callback set, sets Handled, which stops the TextBox from
									// processing the character. Other replacement characters are
									// not copied into e.KeyChar.
									if (key == '\0' )
																e.Handled = true;
							}
	
							/// <summary>
							/// KeyPress handler; hands the typed char and the event args on to
							/// doKeyPress.
							/// </summary>
							internal void doKeyPressEvent(Object sender, System.Windows.Forms.KeyPressEventArgs e)
							{
								T_PvlEdit __self = this;
										__self.doKeyPress(oParent, e.KeyChar, e);
							}
		
							/// <summary>
							/// Returns the TextBox content as stored: an empty box gives an empty
							/// string, and nothing is trimmed.
							/// </summary>
							protected internal new string fget_Text (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).Text ;
									return result;
							}
					string IGIS_PvlEdit.fget_Text (  )
					{
							return fget_Text (  ) ;
						}
							/// <summary>
							/// Assigning Text raises TextChanged, so when the value differs,
							/// OnChange runs synchronously from inside this setter.
							/// </summary>
							protected internal new void fset_Text ( string value )
							{
									(oControl as System.Windows.Forms.TextBox ).Text = value ;
							}
					void IGIS_PvlEdit.fset_Text ( string value )
					{
							fset_Text ( value ) ;
						}
		
							/// <summary>
							/// Font.Size is a float and is rounded with RoundS, so a fractional
							/// size such as 8.25 comes back as a whole number, and the fraction is
							/// lost in a get-then-set round trip.
							/// </summary>
							protected internal int fget_FontSize (  )
							{
									int result;
									result = LorlaRel.RTL.__Global.RoundS ( (oControl as System.Windows.Forms.TextBox ).Font.Size ) ;
									return result;
							}
					int IGIS_PvlEdit.fget_FontSize (  )
					{
							return fget_FontSize (  ) ;
						}
							/// <summary>
							/// A Font cannot be changed in place, so a new one is built from the
							/// current name and style with the integer size as a float; this
							/// constructor measures the size in points.
							/// </summary>
							protected internal void fset_FontSize ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
									(oControl as System.Windows.Forms.TextBox ).Font.Name, (float)value,
									(oControl as System.Windows.Forms.TextBox ).Font.Style );
							}
					void IGIS_PvlEdit.fset_FontSize ( int value )
					{
							fset_FontSize ( value ) ;
						}
		
							/// <summary>
							/// Translates the System.Drawing style into DRAROVEL_FontStyle flags by
							/// testing each bit and OR-ing in the matching flag. A Regular font
							/// yields default(DRAROVEL_FontStyle), and Bold plus Underline (1 | 4 =
							/// 5) yields the Bold and Underline flags combined.
							/// </summary>
							protected internal DRAROVEL_FontStyle fget_FontStyle (  )
							{
									DRAROVEL_FontStyle result;
									DRAROVEL_FontStyle flag = default(DRAROVEL_FontStyle);
											result = flag;
											// Masks 1, 2, 4 and 8 are the System.Drawing FontStyle
											// bits for Bold, Italic, Underline and Strikeout; each
											// is mapped to the matching DRAROVEL_FontStyle flag, whose
											// numeric values may differ.
											if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 1) != 0 )
											{
													flag = DRAROVEL_FontStyle.Bold;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 2) != 0 )
									{
													flag = DRAROVEL_FontStyle.Italic;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 4) != 0 )
									{
													flag = DRAROVEL_FontStyle.Underline;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 8) != 0 )
									{
													flag = DRAROVEL_FontStyle.StrikeOut;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									return result;
							}
					DRAROVEL_FontStyle IGIS_PvlEdit.fget_FontStyle (  )
					{
							return fget_FontStyle (  ) ;
						}
							/// <summary>
							/// Reverse mapping: starts from FontStyle.Regular (0) and adds the
							/// System.Drawing bit for each DRAROVEL flag that is set. Each bit is
							/// added at most once, so adding equals OR-ing; Bold and Italic give 0
							/// + 1 + 2 = 3. The new font keeps the current name and size.
							/// </summary>
							protected internal new void fset_FontStyle ( DRAROVEL_FontStyle value )
							{
									FontStyle style = FontStyle.Regular;
											if ( ((int)value & (int)DRAROVEL_FontStyle.Bold) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Bold);
											if ( ((int)value & (int)DRAROVEL_FontStyle.Italic) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Italic);
											if ( ((int)value & (int)DRAROVEL_FontStyle.Underline) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Underline);
											if ( ((int)value & (int)DRAROVEL_FontStyle.StrikeOut) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Strikeout);
											(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
											(oControl as System.Windows.Forms.TextBox ).Font.Name,
											(oControl as System.Windows.Forms.TextBox ).Font.Size, style );
									}
					void IGIS_PvlEdit.fset_FontStyle ( DRAROVEL_FontStyle value )
					{
							fset_FontStyle ( value ) ;
						}
		
							/// <summary>
							/// Returns Font.Name, the family name of the current font.
							/// </summary>
							protected internal string fget_FontFamily (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).Font.Name ;
									return result;
							}
					string IGIS_PvlEdit.fget_FontFamily (  )
					{
							return fget_FontFamily (  ) ;
						}
							/// <summary>
							/// Builds a new font with the given family name and the current size
							/// and style; System.Drawing substitutes a default family when the name
							/// is not installed.
							/// </summary>
							protected internal new void fset_FontFamily ( string value )
							{
									(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
									value, (oControl as System.Windows.Forms.TextBox ).Font.Size,
									(oControl as System.Windows.Forms.TextBox ).Font.Style );
							}
					void IGIS_PvlEdit.fset_FontFamily ( string value )
					{
							fset_FontFamily ( value ) ;
						}
		
							/// <summary>
							/// Editable is reported as the inverse of TextBox.ReadOnly.
							/// </summary>
							protected internal bool fget_Editable (  )
							{
									bool result;
									result = !((oControl as System.Windows.Forms.TextBox ).ReadOnly) ;
									return result;
							}
					bool IGIS_PvlEdit.fget_Editable (  )
					{
							return fget_Editable (  ) ;
						}
							/// <summary>
							/// Besides toggling ReadOnly, sets the back colour explicitly: white
							/// when editable and ButtonFace when read-only. Because doCreate
							/// already assigned an explicit colour, the TextBox's own read-only
							/// shading would not show without this.
							/// </summary>
							protected internal new void fset_Editable ( bool value )
							{
									(oControl as System.Windows.Forms.TextBox ).ReadOnly = !value ;
									if ( value )
											(oControl as System.Windows.Forms.TextBox ).BackColor = Color.White;
									else
											(oControl as System.Windows.Forms.TextBox ).BackColor = SystemColors.ButtonFace;
							}
					void IGIS_PvlEdit.fset_Editable ( bool value )
					{
							fset_Editable ( value ) ;
						}
		
							/// <summary>
							/// Number of selected characters; 0 when only a caret is shown.
							/// </summary>
							protected internal int fget_SelectionLength (  )
							{
									int result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectionLength ;
									return result;
							}
					int IGIS_PvlEdit.fget_SelectionLength (  )
					{
							return fget_SelectionLength (  ) ;
						}
							/// <summary>
							/// TextBox.SelectionLength rejects negative values with an
							/// ArgumentOutOfRangeException and limits the selection to the end of
							/// the text.
							/// </summary>
							protected internal void fset_SelectionLength ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).SelectionLength = value ;
							}
					void IGIS_PvlEdit.fset_SelectionLength ( int value )
					{
							fset_SelectionLength ( value ) ;
						}
		
							/// <summary>
							/// Zero-based index of the caret or of the start of the selection.
							/// </summary>
							protected internal int fget_SelectionStart (  )
							{
									int result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectionStart ;
									return result;
							}
					int IGIS_PvlEdit.fget_SelectionStart (  )
					{
							return fget_SelectionStart (  ) ;
						}
							/// <summary>
							/// Moves the caret; negative values throw, and values past the text
							/// length are limited to the end.
							/// </summary>
							protected internal void fset_SelectionStart ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).SelectionStart = value ;
							}
					void IGIS_PvlEdit.fset_SelectionStart ( int value )
					{
							fset_SelectionStart ( value ) ;
						}
		
							/// <summary>
							/// Only a getter exists; with an empty selection it returns an empty
							/// string.
							/// </summary>
							protected internal string fget_SelectedText (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectedText ;
									return result;
							}
					string IGIS_PvlEdit.fget_SelectedText (  )
					{
							return fget_SelectedText (  ) ;
						}
		
							/// <summary>
							/// Plain accessors for the callback field: storing null turns
							/// notification off, and each set replaces the earlier delegate rather
							/// than adding to it.
							/// </summary>
							protected internal DRAROVEL_PvlEvent fget_OnChange (  )
							{
									DRAROVEL_PvlEvent result;
									result = FOnChange ;
									return result;
							}
							protected internal void fset_OnChange ( DRAROVEL_PvlEvent value )
							{
									FOnChange = value ;
							}
					void IGIS_PvlEdit.fset_OnChange ( DRAROVEL_PvlEvent value )
					{
							fset_OnChange ( value ) ;
						}
		
		
							/// <summary>
							/// Same replace-on-set rule for the key-code callback; doKeyDown reads
							/// the field afresh at each key event.
							/// </summary>
							protected internal DRAROVEL_PvlKeyEvent fget_OnKeyDown (  )
							{
									DRAROVEL_PvlKeyEvent result;
									result = FOnKeyDown ;
									return result;
							}
					DRAROVEL_PvlKeyEvent IGIS_PvlEdit.fget_OnKeyDown (  )
					{
							return fget_OnKeyDown (  ) ;
						}
							protected internal void fset_OnKeyDown ( DRAROVEL_PvlKeyEvent value )
							{
									FOnKeyDown = value ;
							}
					void IGIS_PvlEdit.fset_OnKeyDown ( DRAROVEL_PvlKeyEvent value )
					{
							fset_OnKeyDown ( value ) ;
						}
		
							/// <summary>
							/// Key-press callback accessors; doKeyPress consults the stored value
							/// before deciding whether to mark a key handled.
							/// </summary>
							protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress (  )
							{
									DRAROVEL_PvlKeyPressEvent result;
									result = FOnKeyPress ;
									return result;
							}
					DRAROVEL_PvlKeyPressEvent IGIS_PvlEdit.fget_OnKeyPress (  )
					{
							return fget_OnKeyPress (  ) ;
						}
							protected internal void fset_OnKeyPress ( DRAROVEL_PvlKeyPressEvent value )
							{
									FOnKeyPress = value ;
							}
					void IGIS_PvlEdit.fset_OnKeyPress ( DRAROVEL_PvlKeyPressEvent value )
					{
							fset_OnKeyPress ( value ) ;
						}
		

					/// <summary>
					/// Gives keyboard focus to the native TextBox. Focus returns false and does
					/// nothing when the box cannot take focus, for example when it is hidden or
					/// disabled, and that result is dropped here.
					/// </summary>
					public override void SetFocus (  )
					{
							(oControl as System.Windows.Forms.TextBox ).Focus () ;
								}
		
					/// <summary>
					/// Set hyperlink like values to the control.
					/// </summary>
					public void SetAsHyperlink (  )
					{
							(oControl as System.Windows.Forms.TextBox ).ForeColor = Color.FromArgb(0, 0, 0xEE);
									(oControl as System.Windows.Forms.TextBox ).BorderStyle = BorderStyle.None;
									(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
									(oControl as System.Windows.Forms.TextBox ).Font, FontStyle.Underline );
								}
		
					/// <summary>
					/// Set font as alarm.
					/// </summary>
					public void SetFontAlarm (  )
					{
							(oControl as System.Windows.Forms.TextBox ).ForeColor = Color.FromArgb(0xC6, 0x1F, 0x1F);
								}
		
					/// <summary>
					/// Set default font.
					/// </summary>
					public void SetFontDefault (  )
					{
							(oControl as System.Windows.Forms.TextBox ).ForeColor = SystemColors.ControlText;
								}
		
					/// <summary>
					/// Set background as alarm.
					/// </summary>
					public void SetBackgroundAlarm (  )
					{
							(oControl as System.Windows.Forms.TextBox ).BackColor = Color.FromArgb(0xFA, 0xE0, 0xE0);
								}
		
					/// <summary>
					/// Set default background.
					/// </summary>
					public void SetBackgroundDefault (  )
					{
							(oControl as System.Windows.Forms.TextBox ).BackColor = SystemColors.ControlLightLight;
								}
		
		
							/// <summary>
							/// Returns the shared MetaClass singleton, so every T_PvlEdit reports
							/// the same descriptor object.
							/// </summary>
							public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
							{
								return T_PvlEdit.MetaClass.Instance;
							}
		
							/// <summary>
							/// The body is empty; the TextBox exists only once doCreate has run
							/// with a context.
							/// </summary>
							public T_PvlEdit ( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
									: base( _context, _parent )
							{
							}
		
								
						    /// <summary>
						    /// Per-class descriptor; 'new' hides the inherited MetaClass, so
						    /// T_PvlEdit.MetaClass names this nested class, which reports T_PvlEdit
						    /// as its type and builds T_PvlEdit instances.
						    /// </summary>
						    new public class  MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
						    {

						        /// <summary>
						        /// Set once by the static constructor and returned by GetMetaClass.
						        /// </summary>
						        public static  readonly 
						        T_PvlEdit .MetaClass Instance;

						        protected internal MetaClass() 
						        {
						        }

						        /// <summary>
						        /// Runs once, before the class is first used, so Instance is
						        /// assigned before any GetMetaClass call can read it.
						        /// </summary>
						        static MetaClass()
						        {
						            Instance = new T_PvlEdit .MetaClass();
						        }

						        public  override System.Type ActualType()
						        {
						            return typeof(T_PvlEdit );
						        }

						        public  override object  @new( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
						        {
						            return new T_PvlEdit ( _context, _parent );
						        }

		
						    }


		}

		/// <summary>
		/// Multiline counterpart of T_PvlEdit. It has the same event routing and font, selection
		/// and editability accessors, plus the caret position as a point, word wrap, and helpers
		/// that clear or append text. Its key-press path never suppresses characters.
		/// </summary>
		internal class T_PvlMemo : DRAROVEL_PvlControlWinForms, IGIS_PvlMemo
		{
				/// <summary>
				/// OnChange callback for the memo. AppendLine prepends "\r\n", so calling it with
				/// "abc" on an empty memo gives "\r\nabc", a blank first line. Clear and each
				/// append replace Text, which raises TextChanged and thus this callback once the
				/// text actually changes.
				/// </summary>
				protected DRAROVEL_PvlEvent FOnChange ;
				DRAROVEL_PvlEvent IGIS_PvlMemo.fget_OnChange (  )
				{
						return fget_OnChange (  ) ;
					}
					protected DRAROVEL_PvlKeyEvent FOnKeyDown ;
					protected DRAROVEL_PvlKeyPressEvent FOnKeyPress ;
			
					/// <summary>
					/// Builds a bordered TextBox, sizes it from PreferredSize, then turns on
					/// Multiline with a vertical scroll bar, parents it to the context's native
					/// parent and wires the same four events as the single-line edit.
					/// </summary>
					protected internal override void doCreate( DRAROVEL_PvlContext _context )
							{
									oControl = new System.Windows.Forms.TextBox ();
											(oControl as System.Windows.Forms.TextBox).BorderStyle = BorderStyle.FixedSingle;
											(oControl as System.Windows.Forms.TextBox).Size = new System.Drawing.Size(
									(oControl as System.Windows.Forms.TextBox).PreferredSize.Width, 40);                                   ;
											(oControl as System.Windows.Forms.TextBox).Size = (oControl as System.Windows.Forms.TextBox).PreferredSize;
											(oControl as System.Windows.Forms.TextBox).Multiline = true;
											(oControl as System.Windows.Forms.TextBox).ScrollBars = ScrollBars.Vertical;
											(oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
											(oControl as System.Windows.Forms.TextBox).KeyDown += new System.Windows.Forms.KeyEventHandler(doKeyDownEvent);
											(oControl as System.Windows.Forms.TextBox).KeyPress += new System.Windows.Forms.KeyPressEventHandler(doKeyPressEvent);;
											(oControl as System.Windows.Forms.TextBox).KeyUp += new System.Windows.Forms.KeyEventHandler(doKeyUpEvent);
											(oControl as System.Windows.Forms.TextBox).TextChanged += new EventHandler(doTextChanged);
											(oControl as System.Windows.Forms.TextBox).BackColor = Color.White;
							}
		
							/// <summary>
							/// Raises OnChange with oParent as the sender, if a callback is set.
							/// </summary>
							internal void doChange(Object sender)
							{
									if (FOnChange != null )
											FOnChange(oParent);
							}
		
							internal void doTextChanged(Object sender, System.EventArgs e)
							{
								T_PvlMemo __self = this;
									__self.doChange(oParent);
							}
		
							internal void doKeyDown(Object sender, ushort key)
							{
									if (FOnKeyDown != null )
											FOnKeyDown(oParent, ref key);
							}
		
							/// <summary>
							/// Forwards KeyValue as a ushort key code to OnKeyDown; a value the
							/// callback writes back by ref is not applied to the event.
							/// </summary>
							internal void doKeyDownEvent(Object sender, System.Windows.Forms.KeyEventArgs e)
							{
								T_PvlMemo __self = this;
										__self.doKeyDown(oParent, (ushort)e.KeyValue);
							}
		
							internal void doKeyUp(Object sender, ushort key)
							{
									if (FOnKeyDown != null )
											FOnKeyDown(oParent, ref key);
							}
		
							internal void doKeyUpEvent(Object sender, System.Windows.Forms.KeyEventArgs e)
							{
								T_PvlMemo __self = this;
										__self.doKeyUp(oParent, (ushort)e.KeyValue);
							}
		
							/// <summary>
							/// Unlike T_PvlEdit.doKeyPress, this method receives no event args, so
							/// a character the OnKeyPress callback changes or clears has no effect
							/// here and the typed key goes through unchanged.
							/// </summary>
							internal void doKeyPress(Object sender, char key)
							{
									if (FOnKeyPress != null )
											FOnKeyPress(oParent, ref key);
							}
	
							internal void doKeyPressEvent(Object sender, System.Windows.Forms.KeyPressEventArgs e)
							{
								T_PvlMemo __self = this;
										__self.doKeyPress(oParent, e.KeyChar);
							}
		
							/// <summary>
							/// Maps the caret to client coordinates: SelectionStart gives the
							/// character index, and GetPositionFromCharIndex gives that character's
							/// location inside the TextBox.
							/// </summary>
							protected internal Point fget_CursorPos (  )
							{
									Point result;
									int charIndex = (oControl as System.Windows.Forms.TextBox ).SelectionStart ;
									result = (oControl as System.Windows.Forms.TextBox ).GetPositionFromCharIndex (
									charIndex ) ;
											return result;
							}
					Point IGIS_PvlMemo.fget_CursorPos (  )
					{
							return fget_CursorPos (  ) ;
						}
							/// <summary>
							/// Inverse of fget_CursorPos: GetCharIndexFromPosition finds the
							/// character nearest the given client point, and Select(charIndex, 0)
							/// puts the caret there with an empty selection, dropping any earlier
							/// selection.
							/// </summary>
							protected internal void fset_CursorPos ( Point value )
							{
									int charIndex = (oControl as System.Windows.Forms.TextBox ).GetCharIndexFromPosition (
									value ) ;
									(oControl as System.Windows.Forms.TextBox ).Select (charIndex, 0) ;
							}
					void IGIS_PvlMemo.fset_CursorPos ( Point value )
					{
							fset_CursorPos ( value ) ;
						}
		
							/// <summary>
							/// Returns the whole multiline text with line breaks as stored, for
							/// example the "\r\n" that AppendLine inserts.
							/// </summary>
							protected internal string fget_Text (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).Text ;
									return result;
							}
					string IGIS_PvlMemo.fget_Text (  )
					{
							return fget_Text (  ) ;
						}
							protected internal new void fset_Text ( string value )
							{
									(oControl as System.Windows.Forms.TextBox ).Text = value ;
							}
					void IGIS_PvlMemo.fset_Text ( string value )
					{
							fset_Text ( value ) ;
						}
		
							/// <summary>
							/// Same RoundS rounding as the single-line edit, so fractional font
							/// sizes do not survive a get-then-set round trip.
							/// </summary>
							protected internal int fget_FontSize (  )
							{
									int result;
									result = LorlaRel.RTL.__Global.RoundS ( (oControl as System.Windows.Forms.TextBox ).Font.Size ) ;
									return result;
							}
					int IGIS_PvlMemo.fget_FontSize (  )
					{
							return fget_FontSize (  ) ;
						}
							/// <summary>
							/// Builds a new Font from the current name and style with the given
							/// size in points, since a Font cannot be changed in place.
							/// </summary>
							protected internal void fset_FontSize ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
									(oControl as System.Windows.Forms.TextBox ).Font.Name, (float)value,
									(oControl as System.Windows.Forms.TextBox ).Font.Style );
							}
					void IGIS_PvlMemo.fset_FontSize ( int value )
					{
							fset_FontSize ( value ) ;
						}
		
							/// <summary>
							/// Tests the System.Drawing bits 1, 2, 4 and 8 in turn and ORs in the
							/// matching DRAROVEL flags; a Bold Italic font (1 | 2 = 3) yields the
							/// Bold and Italic flags.
							/// </summary>
							protected internal DRAROVEL_FontStyle fget_FontStyle (  )
							{
									DRAROVEL_FontStyle result;
									DRAROVEL_FontStyle flag = default(DRAROVEL_FontStyle);
											result = flag;
											if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 1) != 0 )
											{
													flag = DRAROVEL_FontStyle.Bold;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 2) != 0 )
									{
													flag = DRAROVEL_FontStyle.Italic;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 4) != 0 )
									{
													flag = DRAROVEL_FontStyle.Underline;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									if ( ((int)(oControl as System.Windows.Forms.TextBox ).Font.Style & 8) != 0 )
									{
													flag = DRAROVEL_FontStyle.StrikeOut;
											result = (DRAROVEL_FontStyle)((int)result | (int)flag);
									}
									return result;
							}
					DRAROVEL_FontStyle IGIS_PvlMemo.fget_FontStyle (  )
					{
							return fget_FontStyle (  ) ;
						}
							/// <summary>
							/// Adds one System.Drawing bit for each set DRAROVEL flag and replaces
							/// the font, keeping its name and size; an empty value gives a Regular
							/// font.
							/// </summary>
							protected internal new void fset_FontStyle ( DRAROVEL_FontStyle value )
							{
									FontStyle style = FontStyle.Regular;
											if ( ((int)value & (int)DRAROVEL_FontStyle.Bold) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Bold);
											if ( ((int)value & (int)DRAROVEL_FontStyle.Italic) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Italic);
											if ( ((int)value & (int)DRAROVEL_FontStyle.Underline) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Underline);
											if ( ((int)value & (int)DRAROVEL_FontStyle.StrikeOut) != 0 )
													style = (FontStyle)((int)style + (int)FontStyle.Strikeout);
											(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
											(oControl as System.Windows.Forms.TextBox ).Font.Name,
											(oControl as System.Windows.Forms.TextBox ).Font.Size, style );
									}
					void IGIS_PvlMemo.fset_FontStyle ( DRAROVEL_FontStyle value )
					{
							fset_FontStyle ( value ) ;
						}
		
							/// <summary>
							/// Family name of the current font.
							/// </summary>
							protected internal string fget_FontFamily (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).Font.Name ;
									return result;
							}
					string IGIS_PvlMemo.fget_FontFamily (  )
					{
							return fget_FontFamily (  ) ;
						}
							/// <summary>
							/// New font with the given family and the current size and style; an
							/// unknown family name is replaced by a default one.
							/// </summary>
							protected internal new void fset_FontFamily ( string value )
							{
									(oControl as System.Windows.Forms.TextBox ).Font = new System.Drawing.Font(
									value, (oControl as System.Windows.Forms.TextBox ).Font.Size,
									(oControl as System.Windows.Forms.TextBox ).Font.Style );
							}
					void IGIS_PvlMemo.fset_FontFamily ( string value )
					{
							fset_FontFamily ( value ) ;
						}
		
							/// <summary>
							/// Inverse of TextBox.ReadOnly.
							/// </summary>
							protected internal bool fget_Editable (  )
							{
									bool result;
									result = !((oControl as System.Windows.Forms.TextBox ).ReadOnly) ;
									return result;
							}
					bool IGIS_PvlMemo.fget_Editable (  )
					{
							return fget_Editable (  ) ;
						}
							/// <summary>
							/// Switches the back colour with ReadOnly, because the white colour set
							/// in doCreate would otherwise hide the read-only look.
							/// </summary>
							protected internal new void fset_Editable ( bool value )
							{
									(oControl as System.Windows.Forms.TextBox ).ReadOnly = !value ;
									if ( value )
											(oControl as System.Windows.Forms.TextBox ).BackColor = Color.White;
									else
											(oControl as System.Windows.Forms.TextBox ).BackColor = SystemColors.ButtonFace;
							}
					void IGIS_PvlMemo.fset_Editable ( bool value )
					{
							fset_Editable ( value ) ;
						}
		
							protected internal int fget_SelectionLength (  )
							{
									int result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectionLength ;
									return result;
							}
					int IGIS_PvlMemo.fget_SelectionLength (  )
					{
							return fget_SelectionLength (  ) ;
						}
							protected internal void fset_SelectionLength ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).SelectionLength = value ;
							}
					void IGIS_PvlMemo.fset_SelectionLength ( int value )
					{
							fset_SelectionLength ( value ) ;
						}
		
							protected internal int fget_SelectionStart (  )
							{
									int result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectionStart ;
									return result;
							}
					int IGIS_PvlMemo.fget_SelectionStart (  )
					{
							return fget_SelectionStart (  ) ;
						}
							/// <summary>
							/// Negative values throw; values past the end of the text move the
							/// caret to the end.
							/// </summary>
							protected internal void fset_SelectionStart ( int value )
							{
									(oControl as System.Windows.Forms.TextBox ).SelectionStart = value ;
							}
					void IGIS_PvlMemo.fset_SelectionStart ( int value )
					{
							fset_SelectionStart ( value ) ;
						}
		
							protected internal string fget_SelectedText (  )
							{
									string result;
									result = (oControl as System.Windows.Forms.TextBox ).SelectedText ;
									return result;
							}
					string IGIS_PvlMemo.fget_SelectedText (  )
					{
							return fget_SelectedText (  ) ;
						}
		
							/// <summary>
							/// Takes effect because doCreate made the box multiline: when true,
							/// long lines break at the box edge; when false, they extend past it,
							/// and only a vertical scroll bar is shown.
							/// </summary>
							protected internal bool fget_WordWrap (  )
							{
									bool result;
									result = (oControl as System.Windows.Forms.TextBox ).WordWrap ;
									return result;
							}
					bool IGIS_PvlMemo.fget_WordWrap (  )
					{
							return fget_WordWrap (  ) ;
						}
							/// <summary>
							/// Changing WordWrap only re-lays out the lines; the text itself and
							/// its line breaks stay the same.
							/// </summary>
							protected internal void fset_WordWrap ( bool value )
							{
									(oControl as System.Windows.Forms.TextBox ).WordWrap = value ;
							}
					void IGIS_PvlMemo.fset_WordWrap ( bool value )
					{
							fset_WordWrap ( value ) ;
						}
		
							/// <summary>
							/// Callback accessors mirror those of T_PvlEdit: a set replaces the
							/// earlier delegate, and null disables it.
							/// </summary>
							protected internal DRAROVEL_PvlEvent fget_OnChange (  )
							{
									DRAROVEL_PvlEvent result;
									result = FOnChange ;
									return result;
							}
							protected internal void fset_OnChange ( DRAROVEL_PvlEvent value )
							{
									FOnChange = value ;
							}
					void IGIS_PvlMemo.fset_OnChange ( DRAROVEL_PvlEvent value )
					{
							fset_OnChange ( value ) ;
						}
		
		
							/// <summary>
							/// Key-code callback, read at each event by doKeyDown.
							/// </summary>
							protected internal DRAROVEL_PvlKeyEvent fget_OnKeyDown (  )
							{
									DRAROVEL_PvlKeyEvent result;
									result = FOnKeyDown ;
									return result;
							}
					DRAROVEL_PvlKeyEvent IGIS_PvlMemo.fget_OnKeyDown (  )
					{
							return fget_OnKeyDown (  ) ;
						}
							protected internal void fset_OnKeyDown ( DRAROVEL_PvlKeyEvent value )
							{
									FOnKeyDown = value ;
							}
					void IGIS_PvlMemo.fset_OnKeyDown ( DRAROVEL_PvlKeyEvent value )
					{
							fset_OnKeyDown ( value ) ;
						}
		
							/// <summary>
							/// The stored callback is called by doKeyPress, which ignores any char
							/// it writes back.
							/// </summary>
							protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress (  )
							{
									DRAROVEL_PvlKeyPressEvent result;
									result = FOnKeyPress ;
									return result;
							}
					DRAROVEL_PvlKeyPressEvent IGIS_PvlMemo.fget_OnKeyPress (  )
					{
							return fget_OnKeyPress (  ) ;
						}
							protected internal void fset_OnKeyPress ( DRAROVEL_PvlKeyPressEvent value )
							{
									FOnKeyPress = value ;
							}
					void IGIS_PvlMemo.fset_OnKeyPress ( DRAROVEL_PvlKeyPressEvent value )
					{
							fset_OnKeyPress ( value ) ;
						}
		

					/// <summary>
					/// Focuses the native TextBox; the bool result of Focus is dropped.
					/// </summary>
					public override void SetFocus (  )
					{
							(oControl as System.Windows.Forms.TextBox ).Focus () ;
								}
		
					/// <summary>
					/// Set font as alarm.
					/// </summary>
					public void SetFontAlarm (  )
					{
							(oControl as System.Windows.Forms.TextBox ).ForeColor = Color.Red;
								}
		
					/// <summary>
					/// Set default font.
					/// </summary>
					public void SetFontDefault (  )
					{
							(oControl as System.Windows.Forms.TextBox ).ForeColor = SystemColors.ControlText;
								}
		
					/// <summary>
					/// Clear.
					/// </summary>
					public void Clear (  )
					{
							(oControl as System.Windows.Forms.TextBox ).Clear () ;
								}
		
					/// <summary>
					/// Append text.
					/// </summary>
					/// <param name="s">text</param>
					public void AppendText ( string s )
					{
							(oControl as System.Windows.Forms.TextBox ).Text = (oControl as System.Windows.Forms.TextBox ).Text + s;
								}
		
					/// <summary>
					/// Append line.
					/// </summary>
					/// <param name="s">text</param>
					public void AppendLine ( string s )
					{
							(oControl as System.Windows.Forms.TextBox ).Text = (oControl as System.Windows.Forms.TextBox ).Text + "\r\n" + s;
								}
		
		
							/// <summary>
							/// Returns the T_PvlMemo descriptor singleton shared by all memos.
							/// </summary>
							public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
							{
								return T_PvlMemo.MetaClass.Instance;
							}
		
							/// <summary>
							/// Only passes context and parent to the base constructor; the TextBox
							/// exists only after doCreate has run.
							/// </summary>
							public T_PvlMemo ( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
									: base( _context, _parent )
							{
							}
		
								
						    /// <summary>
						    /// Descriptor for T_PvlMemo; 'new' hides the inherited MetaClass so
						    /// this nested class reports T_PvlMemo and builds memos.
						    /// </summary>
						    new public class  MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
						    {

						        public static  readonly 
						        T_PvlMemo .MetaClass Instance;

						        protected internal MetaClass() 
						        {
						        }

						        /// <summary>
						        /// Assigns Instance once, before the class is first used.
						        /// </summary>
						        static MetaClass()
						        {
						            Instance = new T_PvlMemo .MetaClass();
						        }

						        public  override System.Type ActualType()
						        {
						            return typeof(T_PvlMemo );
						        }

						        /// <summary>
						        /// Returns a new T_PvlMemo typed as object, so callers must cast
						        /// it.
						        /// </summary>
						        public  override object  @new( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
						        {
						            return new T_PvlMemo ( _context, _parent );
						        }

		
						    }


		}
}
