/*
 * Keeps an INI file in memory as an ordered list of sections, each holding its "name=value" lines,
 * and writes it to disk when UpdateFile is called. The constructor loads the file, if present,
 * through SetStrings, which parses text into FSections. The read, write and delete overrides then
 * work on FSections alone, and GetStrings turns it back into text for saving. getSection is the
 * shared lookup that creates a missing section on demand, used by both parsing and WriteString.
 * TIniFile only passes the file name on.
 */
using System;
using System.IO;

namespace LorlaRel.RTL
{
    /**
     * <summary>
     *   Implements a memory based INI file class.
     * </summary>
     */
    public class TMemIniFile : TCustomIniFile
    {
        /// <summary>
        /// Section names in order of first appearance; Objects at the same index holds that
        /// section's TStrings of lines. Name and list must stay paired, so in this class sections
        /// are added only through getSection and removed with Delete at the name's index.
        /// </summary>
        internal TStringList FSections;

        internal void loadFile(
                       )
        {
            // A missing file is not an error: the instance starts with no sections, and a later
            // UpdateFile saves to this name.
            if (!File.Exists(
                            this.FileName
                            )
               )
                return;

            TStringList obj = new TStringList(
                                             );
            obj.ReadRaw = true;
            obj.LoadFromFile(
                            this.FileName
                            );
            // Parsing replaces whatever FSections held; at construction it is still empty.
            this.SetStrings(
                           obj
                           );
        }

        /// <summary>
        /// Returns the line list of section a, appending a new empty section to FSections when none
        /// matches, so callers always get a usable list. The read and delete methods look up
        /// FSections directly instead, so they never create sections.
        /// </summary>
        internal TStrings getSection(
                          string a
                          )
        {
            int ii;
            TStrings result;
            ii = FSections.IndexOf(
                             a
                             );
            if (ii >= 0)
                result = FSections.Objects[ii] as TStrings;
            else
            {
                result = new TStringList(
                                        );
                FSections.AddObject(
                              a,
                              result
                              );
            }

            return result;
        }
        /**
         * <summary>
         *   Creates a class instance.
         * </summary>
         * 
         * <param name="_fileName">
         *   file name to work on
         * </param>
         */
        public TMemIniFile(
                         string _fileName
                         ) : base(
                               _fileName
                               )
        {
            // FSections must exist before loadFile runs, because parsing adds sections to it.
            FSections = new TStringList(
                                  );
            loadFile(
            );
        }

        /**
         * <summary>
         *   Loads a strings.
         * </summary>
         * 
         * <param name="_strings">
         *   a TStrings object
         * </param>
         */
        public void SetStrings(
                        TStrings _strings
                        )
        {
            TStrings section;
            int iLine, eq;
            string stripped;

            // Previously held sections are dropped, so the call replaces the whole content rather
            // than merging into it.
            FSections.Clear(
            );

            // Lines met before the first section header have no section to go into and are skipped
            // by the else-if below.
            section = null;
            for (iLine = 0; iLine < _strings.Count; iLine++)
            {
                stripped = _strings[iLine].Trim(
                                               );
                // Blank lines and ';' comment lines are not stored, so they are absent from
                // anything GetStrings later writes.
                if (String.IsNullOrEmpty(
                                        stripped
                                        )
                   )
                    continue;

                if (stripped.StartsWith(
                                       new String(
                                              ';',
                                              1
                                              )
                                       )
                   )
                    continue;

                // A header is any trimmed line wrapped in brackets, and the name inside is trimmed
                // too, so "[ Net ]" selects section "Net". Because getSection reuses an existing
                // entry, a header repeated later in the text appends to the earlier section
                // instead of making a second one.
                if (stripped.StartsWith(
                                       "["
                                       ) &&
                    stripped.EndsWith(
                                     new String(
                                            ']',
                                            1
                                            )
                                     )
                   )
                {
                    section = getSection(
                                  stripped.Substring(
                                                    1,
                                                    stripped.Length - 2
                                                    ).Trim(
                                                          )
                                  );
                }
                else if (section != null)
                {
                    eq = stripped.IndexOf(
                                         '='
                                         );
                    // With an empty char array TrimEnd and TrimStart remove white space, so only
                    // the spaces next to the first '=' go: "Port  =  80" becomes "Port=80", while
                    // "a = b = c" becomes "a=b = c". Lines with no '=' are kept as trimmed.
                    if (eq >= 0)
                        stripped = stripped.Substring(
                                                     0,
                                                     eq
                                                     ).TrimEnd(
                                                              new char[] {
                                                              }
                    ) +
                                                               "=" +
                                                               stripped.Substring(
                                                                                 eq + 1,
                                                                                 stripped.Length - (eq + 1)
                                                                                 ).TrimStart(
                                                                                           new char[] {
                                                                                           }
                                                                                 );

                    section.Add(
                               stripped
                               );
                }
            }
        }

        /**
         * <summary>
         *   Gets a strings.
         * </summary>
         * 
         * <param name="_strings">
         *   a TStrings object
         * </param>
         */
        public void GetStrings(
                        TStrings _strings
                        )
        {
            int isect;
            int iident;

            TStrings sect;

            // Each section comes out in FSections order as a bracketed header, its lines, then an
            // empty separator line. Lines are appended without clearing _strings first; UpdateFile
            // passes a fresh list.
            for (isect = 0; isect < FSections.Count; isect++)
            {
                _strings.Add(
                            "[" + FSections[isect] + "]"
                            );
                sect = FSections.Objects[isect] as TStrings;
                for (iident = 0; iident < sect.Count; iident++)
                    _strings.Add(
                                sect[iident]
                                );
                _strings.Add(
                            ""
                            );
            }
        }

        /**
         * <inheritdoc cref="TCustomIniFile.UpdateFile()"/>
         */
        public override void UpdateFile()
        {
            TStringList strings;

            // An empty file name makes saving a no-op and leaves the in-memory data untouched.
            if (this.FileName.Length == 0)
                return;

            strings = new TStringList(
                                     );
            this.GetStrings(
                           strings
                           );
            // The saved text is rebuilt from FSections, so comments, blank lines and the spacing
            // around '=' from the loaded file are not reproduced.
            strings.SaveToFile(
                              this.FileName
                              );
        }

        /**
         * <inheritdoc cref="TCustomIniFile.DeleteKey(String,String)"/>
         */
        public override void DeleteKey(
                            string _section,
                            string _ident
                            )
        {
            int i;
            int isect;

            isect = FSections.IndexOf(
                                _section
                                );
            if (isect >= 0)
            {
                // Only the matching line is removed; a missing key leaves the section's lines as
                // they were.
                i = (FSections.Objects[isect] as TStrings).IndexOfName(
                                                         _ident
                                                         );
                if (i >= 0)
                    (FSections.Objects[isect] as TStrings).Delete(
                                                    i
                                                    );

                // A section left with no lines is removed altogether, so no empty header is saved.
                // This also happens when the key was not found but the section was already empty,
                // such as a header loaded with nothing under it.
                if ((FSections.Objects[isect] as TStrings).Count == 0)
                    FSections.Delete(
                               isect
                               );
            }
        }

        /**
         * <inheritdoc cref="TCustomIniFile.EraseSection(String)"/>
         */
        public override void EraseSection(
                               string _section
                               )
        {
            int isect;

            isect = FSections.IndexOf(
                                _section
                                );
            // Removes the name and its line list together; an unknown section is ignored.
            if (isect >= 0)
                FSections.Delete(
                           isect
                           );
        }

        /**
         * <inheritdoc cref="TCustomIniFile.ReadSection(String,TStrings)"/>
         */
        public override void ReadSection(
                              string _section,
                              TStrings _strings
                              )
        {
            int iident, isect;

            // The output is cleared first, so an unknown section yields an empty list rather than
            // stale entries.
            _strings.Clear(
            );
            isect = FSections.IndexOf(
                                _section
                                );
            // Only the name part of each line is returned, as given by the section's Names.
            if (isect >= 0)
                for (iident = 0; iident < (FSections.Objects[isect] as TStrings).Count; iident++)
                    _strings.Add(
                                (FSections.Objects[isect] as TStrings).Names[iident]
                                );
        }

        /**
         * <inheritdoc cref="TCustomIniFile.ReadSections(TStrings)"/>
         */
        public override void ReadSections(TStrings _strings
                               )
        {
            // Copies the section names from FSections into _strings through Assign.
            _strings.Assign(
                           FSections
                           );
        }

        /**
         * <inheritdoc cref="TCustomIniFile.ReadSectionValues(String,TStrings)"/>
         */
        public override void ReadSectionValues(
                                    string _section,
                                    TStrings _strings
                                    )
        {
            int isect;

            _strings.Clear(
            );
            isect = FSections.IndexOf(
                                _section
                                );
            // Whole lines are copied, so each entry keeps its "name=value" form.
            if (isect >= 0)
                _strings.Assign(
                               FSections.Objects[isect] as TStrings
                               );
        }

        /**
         * <inheritdoc cref="TCustomIniFile.ReadString(String,String,String)"/>
         */
        public override string ReadString(
                               string _section,
                               string _ident,
                               string _default
                               )
        {
            int isect, iident;
            TStrings sect;
            string result;
            // The default is returned when either the section or the key is missing.
            result = _default;
            isect = FSections.IndexOf(
                                _section
                                );

            if (isect >= 0)
            {
                sect = FSections.Objects[isect] as TStrings;
                iident = sect.IndexOfName(
                                         _ident
                                         );

                // The value is everything after the first '=', so a line "Path=a=b" yields "a=b"
                // and "Key=" yields an empty string.
                if (iident >= 0)
                {
                    if (String.IsNullOrEmpty(
                                            sect[iident]
                                            )
                       )
                        result = "";
                    else
                        result = sect[iident].Substring(
                                                       sect[iident].IndexOf(
                                                                          '='
                                                                          ) + 1
                                                       );
                }
            }

            return result;
        }

        /**
         * <inheritdoc cref="TCustomIniFile.WriteString(String,String,String)"/>
         */
        public override void WriteString(
                              string _section,
                              string _ident,
                              string _value
                              )
        {
            int iident;
            string line;
            TStrings sect;

            // The line is stored as given, without trimming, so WriteString("Net", "Port", " 80")
            // reads back " 80" now, but after UpdateFile and a reload SetStrings strips the space
            // and it reads "80".
            line = _ident + "=" + _value;

            // Unlike the read methods, writing goes through getSection, so a missing section is
            // created at the end of the list.
            sect = getSection(
                       _section
                       );
            iident = sect.IndexOfName(
                                     _ident
                                     );

            // An existing key is overwritten in place and keeps its position; a new key is
            // appended to the end of its section.
            if (iident >= 0)
                sect[iident] = line;
            else
                sect.Add(
                        line
                        );
        }
    }

    /**
     * <summary>
     *   Implements an INI file class.
     * </summary>
     */
    public class TIniFile : TMemIniFile
    {
        /**
         * <summary>
         *   Creates a class instance.
         * </summary>
         * 
         * <param name="_fileName">
         *   file name to work on
         * </param>
         */
        public TIniFile(
                   string _fileName
                   ) : base(
                         _fileName
                         )
        {
        }
    }
}
