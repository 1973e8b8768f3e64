/*
 * Shares key/value records between processes through a named memory-mapped file and a named mutex
 * derived from the same name. mmf_aktivieren must run first, as it creates or opens both. The
 * read, write and delete methods hold the mutex while they work on the view. Most of them read the
 * whole record text, blank the view from byte 3 with '0' digits, and write a rebuilt text back.
 * mmf_lesen returns the newest value per key and empties the map. In multidirectional mode, keys
 * and values carry sender and receiver ids, and records the reader does not consume are written
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace ClassLibGlobal
{
    /// <summary>
    /// Instances hold no record data themselves; all state lives in the named mapping. Instances
    /// created with the same name, in one process or several, therefore see the same records.
    /// </summary>
    public class class_mmf
    {
        #region privateVariablen
        /// <summary>
        /// Handle from mmf_aktivieren. The methods below open their own handles by name, so this
        /// field is what keeps the named mapping open between calls.
        /// </summary>
        private MemoryMappedFile mmf;
        /// <summary>
        /// Null until mmf_aktivieren runs. Most methods call WaitOne on it before their try block,
        /// so calling them first throws straight to the caller.
        /// </summary>
        private System.Threading.Mutex mut;
        /// <summary>
        /// Trim with these characters strips only leading and trailing apostrophes; zero bytes and
        /// the '0' fill digits are left in place.
        /// </summary>
        private char[] charstotrim = new char[] { '\'', '\''};
        /// <summary>
        /// The mutex uses this name with the prefix Global\.
        /// </summary>
        private string mmf_name = string.Empty;
        /// <summary>
        /// Scratch buffer for the '0' fill. Each use appends and then clears it, and it is only
        /// used while the mutex is held.
        /// </summary>
        private StringBuilder bufferStringBuilder;
        /// <summary>
        /// This is the mapping capacity in bytes.
        /// </summary>
        public long mmf_groesse= 524288;
        /// <summary>
        /// Read on every call. When true, writes tag keys and values as 'id'=text, mmf_lesen
        /// filters and writes back by id, and the two id-based delete methods do their work. A
        /// plain-mode reader returns tagged keys such as 'A'=temp unchanged.
        /// </summary>
        public bool modus_multidirektional = false;
        #endregion
        #region privateMethoden
        #endregion
        #region konstruktordestruktor
        /// <summary>
        /// Only stores the name; nothing is created or opened until mmf_aktivieren.
        /// </summary>
        public class_mmf(string _mmf_name)
        {
            mmf_name = _mmf_name;
            bufferStringBuilder = new StringBuilder();
        }
        /// <summary>
        /// The empty catch covers an instance whose mutex was never created because mmf_aktivieren
        /// was not called.
        /// </summary>
        ~class_mmf()
        {
            try { mut.Dispose(); } catch { } 
        }
        #endregion
        #region Methoden
        /// <summary>
        /// Must run before any other method. If no mapping of this name exists yet, CreateOrOpen
        /// creates one with mmf_groesse bytes.
        /// </summary>
        public void mmf_aktivieren()
        {
            mmf = MemoryMappedFile.CreateOrOpen(mmf_name, mmf_groesse, MemoryMappedFileAccess.ReadWrite);   //lege oder hole MemoryMappedFile an
            // The mutex is opened if another instance or process already made it. Otherwise it is
            // created with initiallyOwned false, so the first WaitOne anywhere can take it.
            if (!System.Threading.Mutex.TryOpenExisting(@"Global\" + mmf_name, out mut))
            {
                mut = new System.Threading.Mutex(false, @"Global\" + mmf_name);  //existiert noch kein Mutex, dann lege einen an
            }

        }
        /// <summary>
        /// OpenExisting throws when no mapping of this name exists. The handle disposed here is the
        /// one just opened.
        /// </summary>
        public void mmf_deaktivieren()
        {
            MemoryMappedFile mb = MemoryMappedFile.OpenExisting(mmf_name);
            mb.Dispose();   //entferne die temporäre Datei mit dem Inhalt
        }
        /// <summary>
        /// Appends one record under the mutex. Returns true on any failure and false on success,
        /// and every exception inside the try is swallowed. Nothing removes an earlier record with
        /// the same key: repeated writes pile up and readers take the newest one.
        /// </summary>
        public bool mmf_schreiben(string schluessel, string wert, string id_absender, string id_empfaenger)
        {
            bool fehler = false;
            #region Mutex_ein

            // Blocks without a timeout until the mutex is free. The finally below releases it even
            // when the body throws.
            bool p = mut.WaitOne();

            try
            #endregion
            {
                #region code

                // Example: key temp, value 21, sender A and receiver B give key 'A'=temp and value
                // 'B'=21. A receiver id is added only when a sender id is present.
                if (modus_multidirektional)
                {
                    if (!string.IsNullOrEmpty(id_absender))
                    {
                        schluessel = @"'" + id_absender + @"'=" + schluessel;
                        if (!string.IsNullOrEmpty(id_empfaenger)) wert = @"'" + id_empfaenger + @"'=" + wert;
                    }
                }
                                

                string schreibinhalt = string.Empty;
                string inhalt = string.Empty;
                // Opens a fresh handle by name for this call only, which requires the mapping to
                // exist already.
                using (MemoryMappedFile mmfmcfile = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    // Reads only the first 10 bytes. The whole-view read and the blanking below
                    // run only when this trimmed text is not empty. After a blanking, these bytes
                    // hold the three unblanked bytes and '0' digits, so the check passes and the
                    // "}," search below decides what is kept.
                    using (MemoryMappedViewStream mmfmc_view_asstream = mmfmcfile.CreateViewStream(0, 10, MemoryMappedFileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            // Trim strips only apostrophes, so zero bytes or '0' digits still
                            // count as text here.
                            inhalt = reader.ReadToEnd().Trim(charstotrim);
                        }
                    }
                    // With no arguments, the view covers the whole mapping, so one stream serves
                    // the full read and both writes below.
                    using (MemoryMappedViewStream mmfmc_view_asstream = mmfmcfile.CreateViewStream())
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            if (!string.IsNullOrEmpty(inhalt))
                            {
                                // ReadToEnd leaves the stream at its end, which is why the writer
                                // sets Position before each write.
                                schreibinhalt = reader.ReadToEnd().Trim(charstotrim);
                            }
                            using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                            {
                                if (!string.IsNullOrEmpty(inhalt))
                                {
                                    // Bytes 0 to 2 are never blanked; the rebuilt text is written
                                    // from byte 0 and covers them again.
                                    mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                    // Writes Capacity - 3 one-byte '0' digits, which fills exactly
                                    // to the end of the view. With a capacity of 524288 that is
                                    // 524285 digits at bytes 3 to 524287. This wipes the old
                                    // newline and tail, so a shorter rebuilt text leaves no stale
                                    // records behind it.
                                    writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                    bufferStringBuilder.Clear();
                                    writer.Flush();
                                }
                                
                                // Keeps the old text up to and including its last "},", which
                                // drops the newline and '0' fill, then appends the new record.
                                // Example: old text {'schluessel'='a'='1'},\n000… plus key b and
                                // value 2 gives {'schluessel'='a'='1'},{'schluessel'='b'='2'},. An
                                // old text without "}," is dropped whole.
                                schreibinhalt = (schreibinhalt.Contains("},") ? schreibinhalt.Substring(0, schreibinhalt.LastIndexOf("},") + 2) : string.Empty) + @"{'schluessel'='" + schluessel + @"'='" + wert + @"'},";
                                // Rewinds to byte 0. The text plus its newline must fit in the
                                // fixed capacity, because a view stream cannot grow.
                                mmfmc_view_asstream.Position = 0;
                                if (!string.IsNullOrEmpty(schreibinhalt))
                                {
                                    // WriteLine ends the text with a newline; the next write drops
                                    // it again when it cuts at the last "},".
                                    writer.WriteLine(schreibinhalt);
                                    writer.Flush();
                                }
                                writer.Close();
                            }
                            reader.Close();
                        }
                    }
                }
                #endregion
            }
            #region catch_finally_ein

            catch { fehler = true; } finally
            {
                // Released on every path, so a failure in the body does not leave other processes
                // blocked.
                mut.ReleaseMutex();
            }
            #endregion
            #region catch_finally_aus
            #endregion
            return fehler;
        }  //übertrage einen einzelwert in die datei
        /// <summary>
        /// Writes untagged records even in multidirectional mode. mmf_lesen treats these as having
        /// no sender and returns them to every reader unless nur_fuer_abrufer is set.
        /// </summary>
        public bool mmf_schreiben(string schluessel, string wert)
        {
            return mmf_schreiben(schluessel, wert, string.Empty, string.Empty);
        }//übertrage einen einzelwert in die datei
        /// <summary>
        /// Same steps as the single-record write, but it appends one record per dictionary entry,
        /// in enumeration order, under one mutex hold and one rewrite.
        /// </summary>
        public bool mmf_schreiben(Dictionary<string, string> dict_werte, string id_absender, string id_empfaenger)
        {
            bool fehler = false;
            string schlu, wert;
            // As in the single-record write, the receiver id is used only when a sender id is
            // present.
            bool mit_ids = modus_multidirektional && (string.IsNullOrEmpty(id_absender) ? false : true);
            #region Mutex_ein

            mut.WaitOne();

            try
            #endregion
            {
                #region code

                string schreibinhalt = string.Empty;
                string inhalt = string.Empty;
                using (MemoryMappedFile mmfmcfile = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    using (MemoryMappedViewStream mmfmc_view_asstream = mmfmcfile.CreateViewStream(0, 10, MemoryMappedFileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            inhalt = reader.ReadToEnd().Trim(charstotrim);
                        }
                    }
                    {
                        using (MemoryMappedViewStream mmfmc_view_asstream = mmfmcfile.CreateViewStream())
                        {
                            using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                            {
                                if (!string.IsNullOrEmpty(inhalt))
                                {
                                    schreibinhalt = reader.ReadToEnd().Trim(charstotrim);
                                }
                                using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                {
                                    if (!string.IsNullOrEmpty(inhalt))
                                    {
                                        mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                        writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                        bufferStringBuilder.Clear();
                                        writer.Flush();
                                    }

                                    // The old text is cut after its last "}," once, before the
                                    // loop. Each entry then adds one record, so an empty
                                    // dictionary just rewrites the existing records.
                                    schreibinhalt = schreibinhalt.Contains("},") ? schreibinhalt.Substring(0, schreibinhalt.LastIndexOf("},") + 2) : string.Empty;
                                    foreach (KeyValuePair<string, string> item in dict_werte)
                                    {

                                        if (mit_ids)
                                        {
                                            // Example: sender A, receiver B and entry (temp, 21)
                                            // give key 'A'=temp and value 'B'=21. With no
                                            // receiver, the value stays 21.
                                            schlu = @"'" + id_absender + @"'=" + item.Key;
                                            if (!string.IsNullOrEmpty(id_empfaenger))
                                            {
                                                wert = @"'" + id_empfaenger + @"'=" + item.Value;
                                            }
                                            else
                                            {
                                                wert = item.Value;
                                            }
                                        }
                                        else
                                        {
                                            schlu = item.Key; wert = item.Value;
                                        }

                                        // Each record ends in "},", so the text always ends there
                                        // and the next write can cut at its last occurrence.
                                        schreibinhalt = schreibinhalt + @"{'schluessel'='" + schlu + @"'='" + wert + @"'},";
                                    }
                                    mmfmc_view_asstream.Position = 0;
                                    if (!string.IsNullOrEmpty(schreibinhalt))
                                    {
                                        writer.WriteLine(schreibinhalt);  //neuer satz wird angefügt
                                        writer.Flush();
                                    }
                                    writer.Close();
                                }
                                reader.Close();
                            }
                        }
                    }
                }
                #endregion
            }
            #region catch_finally_ein

            catch { fehler = true; } finally
            {
                mut.ReleaseMutex();
            }
            #endregion
            #region catch_finally_aus
            #endregion
            return fehler;
        }//übertrage mehrere Werte in die Datei
        public bool mmf_schreiben(Dictionary<string, string> dict_werte)
        {
            return mmf_schreiben(dict_werte, string.Empty, string.Empty);
        }//übertrage mehrere Werte in die Datei
        /// <summary>
        /// Returns stored values keyed by plain key and removes them from the map. In plain mode
        /// every record is removed and the newest value per key is returned. In multidirectional
        /// mode, id_abrufer names the reader. Records addressed to it are returned and removed.
        /// Untagged records are returned unless nur_fuer_abrufer is set. All unconsumed records are
        /// written back. A failure appears as an entry keyed EXCEPTION holding the message.
        /// </summary>
        public Dictionary<string, string> mmf_lesen(string id_abrufer, bool nur_fuer_abrufer)
        {
            Dictionary<string, string> inhalt = new Dictionary<string, string>();
            #region Mutex_ein

            bool p = mut.WaitOne();
            try
            #endregion
            {
                #region code
                string dateiinhalt = string.Empty;
                // Records are cut apart at this marker. Piece 0 is the text before the first
                // marker, such as the three unblanked leading bytes, and is never parsed.
                string[] splitter = { "{'schluessel'" };
                using (MemoryMappedFile mb = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream(0, 10, MemoryMappedFileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            dateiinhalt = reader.ReadToEnd().Trim(charstotrim);
                        }
                    }
                    // When the 10-byte check finds no text, nothing is read or cleared and an
                    // empty dictionary is returned.
                    if (!string.IsNullOrEmpty(dateiinhalt))
                    {
                        using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                        {
                            using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                            {
                                dateiinhalt = reader.ReadToEnd().Trim(charstotrim);
                                // The whole text is already held in dateiinhalt, so the map is
                                // cleared before parsing starts. In plain mode nothing is written
                                // back, which is how a read consumes the records.
                                using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                {
                                    mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                    writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                    bufferStringBuilder.Clear();
                                    writer.Flush();
                                    writer.Close(); //erst Speicherdatei löschen
                                }
                                reader.Close();
                            }
                        }
                        string rueckgabe;
                        if (!modus_multidirektional)
                        {
                            string[] saetze = dateiinhalt.Split(splitter, StringSplitOptions.None);

                            // Walks from the last piece down to piece 1, so the newest record
                            // comes first. Because a key is only added once, the newest value
                            // wins: pieces for a=1 and then a=2 return a=2.
                            for (int i = saetze.Length - 1; i > 0; i--)
                            {
                                // The piece is cut before its first "},", which also drops the
                                // newline and '0' fill after the last record. A piece without "},"
                                // is kept whole.
                                rueckgabe = saetze.GetValue(i).ToString(); if (rueckgabe.Contains("},")) rueckgabe = rueckgabe.Substring(0, rueckgabe.IndexOf("},"));
                                if (!String.IsNullOrEmpty(rueckgabe))
                                {
                                    // Pieces that do not start with =' or that lack '=' are
                                    // skipped without error.
                                    if (rueckgabe.StartsWith("='")) // es gibt genau 1 Startbedingung "='". Sollte es weitere gar({) zugelasse in den Props geben, dann ist das jetzt ein merklicher Zeitfaktor mehrfach zu prüfen
                                    {
                                        if (rueckgabe.Contains(@"'='"))
                                        {
                                            // A record's key is the text between the marker and
                                            // the first '=' separator. Its value runs up to the
                                            // closing quote.
                                            string key_ = rueckgabe.Substring(2, rueckgabe.IndexOf(@"'='") - 2);
                                            if (!inhalt.ContainsKey(key_))
                                            {
                                                // Example: for the piece ='temp'='21' (12
                                                // characters), '=' is at index 6, so the key is temp
                                                // from index 2. The value starts at index 9 and
                                                // stops one character short of the end, dropping the
                                                // closing quote, which gives 21.
                                                int pos = rueckgabe.IndexOf(@"'='") + 3;
                                                inhalt.Add(key_, rueckgabe.Substring(pos, rueckgabe.Length - 1 - pos));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // By this point the blanking above has already run, and nothing is
                            // written back on this path.
                            if (string.IsNullOrEmpty(id_abrufer)) return inhalt;

                            // Empty pieces are kept here, as in the plain mode, so the index
                            // positions match the raw split.
                            string[] saetze = dateiinhalt.Split(splitter, StringSplitOptions.None);
                            // Collects records to write back, newest first. It has one slot per
                            // piece, so it cannot overflow, and unused slots stay null.
                            string[] uebrige_saetze = new string[saetze.Length];
                            int pos_uebrige_saetze = 0;
                            for (int i = saetze.Length - 1; i > 0; i--)
                            {
                                // orgrueckgabe is the cut piece plus its "},". Putting the marker
                                // back in front of it rebuilds the whole record.
                                string orgrueckgabe = rueckgabe = saetze.GetValue(i).ToString(); if (rueckgabe.Contains("},")) orgrueckgabe = (rueckgabe = rueckgabe.Substring(0, rueckgabe.IndexOf("},"))) + "},";
                                if (!String.IsNullOrEmpty(rueckgabe))
                                {
                                    if (rueckgabe.StartsWith("='"))
                                    {
                                        if (rueckgabe.Contains(@"'='"))
                                        {
                                            string key_ = rueckgabe.Substring(2, rueckgabe.IndexOf(@"'='") - 2);
                                            string id_ = string.Empty;
                                            // Splits a sender tag off the key: 'A'=temp gives id A
                                            // and key temp. An untagged key leaves the id empty,
                                            // which does not match a non-blank reader id.
                                            if (key_.StartsWith("'")) { id_ = key_.Substring(1, key_.IndexOf(@"'=") - 1); key_ = key_.Substring(key_.IndexOf(@"'=") + 2); }
                                            // Records this reader sent itself go to the else
                                            // branch and are kept unread. All others are checked
                                            // for a receiver tag.
                                            if (id_.Trim() != id_abrufer.Trim())
                                            {
                                                int pos = rueckgabe.IndexOf(@"'='") + 3;
                                                string value_ = rueckgabe.Substring(pos, rueckgabe.Length - 1 - pos);
                                                string id2_ = string.Empty;
                                                if (value_.StartsWith("'"))
                                                {
                                                    // Same split on the value: 'B'=21 gives receiver B
                                                    // and value 21.
                                                    id2_ = value_.Substring(1, value_.IndexOf(@"'=") - 1); value_ = value_.Substring(value_.IndexOf(@"'=") + 2);
                                                    // A record for this reader is returned and not kept,
                                                    // so it is consumed. An older record whose key was
                                                    // already taken from a newer one is dropped the same
                                                    // way.
                                                    if (id2_.Trim() == id_abrufer.Trim())
                                                    {
                                                        if (!inhalt.ContainsKey(key_))
                                                        {
                                                            //und zusätzlich in den inhalt, einzig und allein nur dann, wenn man explizit an den inhalt will
                                                            inhalt.Add(key_, value_);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Records for another receiver are kept whatever
                                                        // their key, so their duplicates survive too.
                                                        uebrige_saetze.SetValue(@"{'schluessel'" + orgrueckgabe, pos_uebrige_saetze);
                                                        pos_uebrige_saetze += 1;
                                                    }
                                                }
                                                else //nur die  "inhalte" ablegen oder Fremdwerte im Multimodus wieder in die Datei zurückspeichern
                                                {
                                                    // Untagged values are returned to any reader unless
                                                    // nur_fuer_abrufer is set.
                                                    if (!inhalt.ContainsKey(key_) && (!nur_fuer_abrufer))
                                                    {
                                                        inhalt.Add(key_, value_);
                                                    }
                                                    // The match is on the whole key field of a kept record,
                                                    // with or without a sender id. When a match is found,
                                                    // the record is not kept again.
                                                    if (!Contains(@"{'schluessel'='" + key_ + @"'='", uebrige_saetze) && !Contains(@"'=" + key_ + @"'='", uebrige_saetze))    //falls es den schlüssel bereits in den übrigen zu erhaltenen Werten gibt, dann verwirf den Wert
                                                    {
                                                        uebrige_saetze.SetValue(@"{'schluessel'" + orgrueckgabe, pos_uebrige_saetze);
                                                        pos_uebrige_saetze += 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                uebrige_saetze.SetValue(@"{'schluessel'" + orgrueckgabe, pos_uebrige_saetze);
                                                pos_uebrige_saetze += 1;
                                            }
                                        }
                                    }
                                }
                            }
                            //werte zurückspeichern
                            dateiinhalt = string.Empty;
                            // The kept records are rejoined in reverse collection order,
                            // which is oldest first.
                            for (int i = uebrige_saetze.Length - 1; i >= 0; i--)
                            {
                                rueckgabe = uebrige_saetze[i];
                                // Only filled slots pass; the null slots left over in the array
                                // are skipped.
                                if (!string.IsNullOrEmpty(rueckgabe))
                                {
                                    if (rueckgabe.StartsWith("{'schluessel'"))
                                    {
                                        dateiinhalt = dateiinhalt + rueckgabe;
                                    }
                                }
                            }   //fremdwerte zusammenbauen
                            // If nothing is kept, the map stays blanked.
                            if (!string.IsNullOrEmpty(dateiinhalt))//fremdwerte zurückspeichern
                            {
                                using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                                {
                                    using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                    {
                                        // Kept records start at byte 3, after the three bytes the
                                        // blanking left. The next split treats those bytes as
                                        // piece 0 and ignores them.
                                        mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                        // Example: with {'s still at bytes 0 to 2, the map then
                                        // reads {'s{'schluessel'=…, and a later write keeps that
                                        // whole prefix when it cuts at the last "},".
                                        writer.WriteLine(dateiinhalt);
                                        writer.Flush();
                                        writer.Close(); //schreibe Fremdwerte ab Position 3 nach dem entfernen von Speicherdatei löschen, wird nachfolgende überschrieben
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            #region catch_finally_ein

            catch (Exception e) { inhalt.Add("EXCEPTION", e.Message); } finally
            {
                mut.ReleaseMutex();
            }
            #endregion
            #region catch_finally_aus
            #endregion
            // On failure, the dictionary holds whatever was parsed before the exception plus the
            // EXCEPTION entry.
            return inhalt;
        }  //lese inhalt der Datei für den Beobachter
        /// <summary>
        /// No reader id. In plain mode this reads everything. In multidirectional mode it clears
        /// the map and returns an empty dictionary, as the id check above shows.
        /// </summary>
        public Dictionary<string, string> mmf_lesen()
        {
            return mmf_lesen(string.Empty, false);
        } //lese inhalt der Datei für den Beobachter
        /// <summary>
        /// Substring search over the kept records that skips null slots and stops at the first
        /// entry containing the text.
        /// </summary>
        private bool Contains(string abByte, string[] strarray)
        {
            bool rc = false;
            string readdata;
            for (int i = 0; i < strarray.Length; i++)
            {
                readdata = strarray[i];
                if (!string.IsNullOrEmpty(readdata))
                {
                    if (readdata.Contains(abByte))
                    {
                        rc = true;
                        break;
                    }
                }
            }
            return rc;
        }  //prüft, ob Silbe im Array vorkommt

        /// <summary>
        /// Removes every record whose key carries this caller's sender id and keeps all others,
        /// including untagged ones, in stored order. Returns false without touching the map outside
        /// multidirectional mode or when no id is given, and returns true on any failure.
        /// </summary>
        public bool mmf_loeschen_alle_eigenen(string id_aufrufer)
        {
            if (!modus_multidirektional || string.IsNullOrEmpty(id_aufrufer)) return false;

            bool fehler = false;
            string schreibe = string.Empty;
            string lese = string.Empty;
            string[] splitter = { "{'schluessel'" };
            #region Mutex_ein

            mut.WaitOne();

            try
            #endregion
            {
                #region code     
                using (MemoryMappedFile mb = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream(0, 10, MemoryMappedFileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            lese = reader.ReadToEnd().Trim(charstotrim);
                        }
                    }
                    // Reads the whole text and then blanks the map before rebuilding it, the same
                    // way mmf_lesen does.
                    if (!string.IsNullOrEmpty(lese))
                    {
                        using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                        {
                            using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                            {
                                schreibe = reader.ReadToEnd().Trim(charstotrim);
                                using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                {
                                    mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                    writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                    bufferStringBuilder.Clear();
                                    writer.Flush();
                                    writer.Close();
                                }
                                reader.Close();
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(schreibe))
                    {
                        string[] saetze = schreibe.Split(splitter, StringSplitOptions.None);
                        string[] uebrige_saetze = new string[saetze.Length];
                        int pos_uebrige_saetze = 0;
                        // Walks oldest to newest from piece 1, unlike mmf_lesen, so the rebuilt
                        // text keeps the stored order without reversing.
                        for (int i = 1; i < saetze.Length; i++)
                        {
                            string rueckgabe = saetze.GetValue(i).ToString();
                            // The kept form runs up to and including the first "},", which drops
                            // the newline and '0' fill after the last record.
                            string originalrueckgabe = rueckgabe.Contains("},") ? rueckgabe.Substring(0, rueckgabe.IndexOf("},") + 2) : rueckgabe;
                            if (!String.IsNullOrEmpty(rueckgabe))
                            {
                                if (rueckgabe.StartsWith("='"))
                                {
                                    if (rueckgabe.Contains(@"'='"))
                                    {
                                        string key_ = rueckgabe.Substring(2, rueckgabe.IndexOf(@"'='") - 2);
                                        string id_ = string.Empty;
                                        // Only the sender id is needed here: key 'A'=temp gives id
                                        // A.
                                        if (key_.StartsWith("'")) { id_ = key_.Substring(1, key_.IndexOf(@"'=") - 1); }
                                        // Both ids are trimmed before comparing, so " A" and "A"
                                        // match.
                                        if (id_.Trim() != id_aufrufer.Trim())
                                        {
                                            // The marker removed by the split is put back in
                                            // front, so the record rejoins exactly as stored.
                                            uebrige_saetze.SetValue(@"{'schluessel'" + originalrueckgabe, pos_uebrige_saetze);
                                            pos_uebrige_saetze += 1;
                                        }
                                    }
                                }
                            }
                        }

                        //fremdwerte zusammenbauen
                        schreibe = string.Empty;
                        // Filled slots sit at the start in stored order; the null slots after them
                        // are skipped.
                        for (int i = 0; i < uebrige_saetze.Length; i++)
                        {
                            string rueckgabe = uebrige_saetze[i];
                            if (!string.IsNullOrEmpty(rueckgabe))
                            {
                                if (rueckgabe.StartsWith("{'schluessel'"))
                                {
                                    schreibe = schreibe + rueckgabe;
                                }
                            }

                        }

                        //fremdwerte zurückspeichern
                        if (!string.IsNullOrEmpty(schreibe))
                        {
                            // When every record belonged to the caller, nothing is written and the
                            // map stays blanked.
                            using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                            {
                                using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                {
                                    mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                    writer.WriteLine(schreibe);
                                    writer.Flush();
                                    writer.Close(); //schreibe Fremdwerte ab Position 3 nach dem entfernen von Speicherdatei löschen, wird nachfolgende überschrieben
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            #region catch_finally_ein

            catch { fehler = true; } finally
            {
                mut.ReleaseMutex();
            }
            #endregion
            #region catch_finally_aus
            #endregion
            return fehler;
        }
        /// <summary>
        /// Removes only this caller's records for one key. A record is dropped when its trimmed
        /// sender id matches and its plain key equals schluessel_loeschen exactly, including case.
        /// Other records are kept in stored order. Returns early and reports failure the same way
        /// as mmf_loeschen_alle_eigenen.
        /// </summary>
        public bool mmf_loeschen_schluessel(string id_aufrufer, string schluessel_loeschen)
        {
            if (!modus_multidirektional || string.IsNullOrEmpty(id_aufrufer)) return false;

            bool fehler = false;
            string schreibe = string.Empty;
            string lese = string.Empty;
            string[] splitter = { "{'schluessel'" };
            #region Mutex_ein

            bool p = mut.WaitOne();

            try
            #endregion
            {
                #region code     
                using (MemoryMappedFile mb = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream(0, 10, MemoryMappedFileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                        {
                            lese = reader.ReadToEnd().Trim(charstotrim);
                        }
                    }
                    if (!string.IsNullOrEmpty(lese))
                    {
                        using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                        {
                            using (StreamReader reader = new StreamReader(mmfmc_view_asstream))
                            {
                                schreibe = reader.ReadToEnd().Trim(charstotrim);
                                using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                                {
                                    mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                    writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                    bufferStringBuilder.Clear();
                                    writer.Flush();
                                }
                                reader.Close();
                            }
                        }

                        // The split and rebuild happen inside the 10-byte check, so schreibe stays
                        // empty when that check finds nothing.
                        string[] saetze = schreibe.Split(splitter, StringSplitOptions.None);
                        string[] uebrige_saetze = new string[saetze.Length];
                        int pos_uebrige_saetze = 0;
                        for (int i = 1; i < saetze.Length; i++)
                        {
                            string rueckgabe = saetze.GetValue(i).ToString();
                            string originalrueckgabe = rueckgabe.Contains("},") ? rueckgabe.Substring(0, rueckgabe.IndexOf("},") + 2) : rueckgabe;
                            if (!String.IsNullOrEmpty(rueckgabe))
                            {
                                if (rueckgabe.StartsWith("='"))
                                {
                                    if (rueckgabe.Contains(@"'='"))
                                    {
                                        string key_ = rueckgabe.Substring(2, rueckgabe.IndexOf(@"'='") - 2);
                                        string id_ = string.Empty;
                                        // Unlike mmf_loeschen_alle_eigenen, the sender tag is also
                                        // cut off the key so the key can be compared with
                                        // schluessel_loeschen.
                                        if (key_.StartsWith("'")) { id_ = key_.Substring(1, key_.IndexOf(@"'=") - 1); key_ = key_.Substring(key_.IndexOf(@"'=") + 2); }
                                        // Example: caller A deleting temp drops the record with
                                        // key 'A'=temp but keeps those with key 'B'=temp or an
                                        // untagged temp.
                                        if (id_.Trim() != id_aufrufer.Trim() || key_ != schluessel_loeschen)
                                        {
                                            uebrige_saetze.SetValue(@"{'schluessel'" + originalrueckgabe, pos_uebrige_saetze);
                                            pos_uebrige_saetze += 1;
                                        }
                                    }
                                }
                            }
                        }

                        //fremdwerte zusammenbauen
                        schreibe = string.Empty;
                        for (int i = 0; i < uebrige_saetze.Length; i++)
                        {
                            string rueckgabe = uebrige_saetze[i];
                            if (!string.IsNullOrEmpty(rueckgabe))
                            {
                                if (rueckgabe.StartsWith("{'schluessel'"))
                                {
                                    schreibe = schreibe + rueckgabe;
                                }
                            }
                        }
                    }
                    //fremdwerte zurückspeichern
                    if (!string.IsNullOrEmpty(schreibe))
                    {
                        // Writes nothing when schreibe is empty, which is the case when the
                        // 10-byte check found no text or every record was dropped.
                        using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream())
                        {
                            using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                            {
                                mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                                writer.WriteLine(schreibe);
                                writer.Flush();
                                writer.Close(); //schreibe Fremdwerte ab Position 3 nach dem entfernen von Speicherdatei löschen, wird nachfolgende überschrieben
                            }
                        }
                    }
                }
                #endregion
            }
            #region catch_finally_ein

            catch { fehler = true; } finally
            {
                mut.ReleaseMutex();
            }
            #endregion
            #region catch_finally_aus
            #endregion
            return fehler;
        }
        /// <summary>
        /// Blanks the map from byte 3 regardless of mode or ids. Returns true on any failure,
        /// including a mapping that does not exist.
        /// </summary>
        public bool mmf_loeschen_komplett()
        {
            bool fehler = false;
            try
            {
                #region Mutex_ein
                using (MemoryMappedFile mb = MemoryMappedFile.OpenExisting(mmf_name, MemoryMappedFileRights.ReadWrite))
                {
                    // Size 0 maps the whole mapping; Write access is enough because nothing is
                    // read.
                    using (MemoryMappedViewStream mmfmc_view_asstream = mb.CreateViewStream(0, 0, MemoryMappedFileAccess.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(mmfmc_view_asstream))
                        {
                            // Position is set before the mutex is taken; only the '0' fill itself
                            // runs while the mutex is held.
                            mmfmc_view_asstream.Position = 3;       //überschreibe erst ab zeichen 3 !
                            bool p = mut.WaitOne();
                            try
                            #endregion
                            {
                                #region code
                                writer.Write(bufferStringBuilder.Append('0', System.Convert.ToInt32(mmfmc_view_asstream.Capacity - 3)).ToString());
                                bufferStringBuilder.Clear();
                                writer.Flush();
                                #endregion
                            }
                            #region catch_finally_ein

                            catch { fehler = true; } finally
                            {
                                mut.ReleaseMutex();
                            }
                            #endregion
                            #region catch_finally_aus
                            #endregion

                            writer.Close(); //Speicherdatei löschen
                        }
                    }
                }
            }
            catch { fehler = true; }


            return fehler;
        }
        #endregion properties
    }
}
