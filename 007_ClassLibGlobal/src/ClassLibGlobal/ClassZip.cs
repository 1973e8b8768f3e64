/*
 * Wraps System.IO.Compression zip archives for callers outside this library: creating, filling,
 * extracting, listing and pruning zip files, storing and reading images, and gzip-compressing byte
 * arrays. Every zip-path method first requires the lowercased extension of the zip path to end
 * with the table string at offset 5495, then checks that the files or folders it needs exist.
 * Errors inside the try blocks are reported as false, -1, 0, null or partly filled lists rather
 * than thrown. Byte-array decompression tries GZip first and falls back to the C1 zlib reader.
 */
using ClassLibGlobal;
using AssemblyLoading;
using C1.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.IO;

namespace ClassLibGlobal {
	#region Schnittstellen
		public static class ClassZip {
			#region Schnittstelle zu außerhalb dieser Dll: Dateien direkt von und zu Zipdateien komprimieren/dekomprimieren
				/// <summary>
				/// Opens the path in Create mode and disposes the archive at once, leaving a zip
				/// with no entries; if the file already exists, Create mode throws and the result
				/// is false.
				/// </summary>
				public static bool erzeuge_leere_zipdatei(string pfad_zipdatei) {
					bool erfolg = false;

					// A null path makes GetExtension return null, so ToLower throws here, before
					// any try.
					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					try {
						using (ZipArchive erzeugt = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Create)) {}
						erfolg = true;
					}
					catch (Exception) {
						erfolg = false;
					}

					return erfolg;
				}


				/// <summary>
				/// Replaces any zip at the target path with a new one holding only the source file,
				/// stored under its bare file name.
				/// </summary>
				public static bool komprimiere_datei_zu_zipdatei(string pfad_quelldatei, string pfad_zipdatei) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_quelldatei)) {
						return erfolg;
					}

					// The delete runs outside the try, so a failing delete reaches the caller as
					// an exception.
					if (File.Exists(pfad_zipdatei)) {
						File.Delete(pfad_zipdatei);
					}


					try {
						using (ZipArchive zipdatei = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Create))
						{
							zipdatei.CreateEntryFromFile(pfad_quelldatei, Path.GetFileName(pfad_quelldatei), CompressionLevel.Optimal);
						}
						erfolg = true;
					}
					catch (Exception) {
						erfolg = false;
					}

					return erfolg;
				}


				/// <summary>
				/// Adds the source file to an existing zip under its file name and replaces an
				/// entry of the same name. E.g. adding a new bild.png to an archive that already
				/// holds bild.png leaves a single bild.png entry with the new content.
				/// </summary>
				public static bool komprimiere_datei_zu_zipdatei_hinzu(string pfad_quelldatei, string pfad_zipdatei) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (!File.Exists(pfad_quelldatei)) {
						return erfolg;
					}


					string name_datei = Path.GetFileName(pfad_quelldatei);

					try {
						using (ZipArchive zipdatei = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Update)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								eintrag.Delete();  //Hinweis: ZipArchive immer im Modus Update öffnen, sonst wird der Eintrag nicht gelöscht
							}

							ZipArchiveEntry eintrag2 = zipdatei.CreateEntryFromFile(pfad_quelldatei, Path.GetFileName(name_datei), CompressionLevel.Optimal);
						}
						erfolg = true;
					}
					catch (Exception) {
						erfolg = false;
					}


					return erfolg;
				}


				/// <summary>
				/// Zips the folder's contents into a fresh zip, deleting any earlier file first;
				/// the false argument keeps the folder itself out of the entry paths.
				/// </summary>
				public static bool komprimiere_ordner_zu_zipdatei(string pfad_quellordner, string pfad_zipdatei) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!Directory.Exists(pfad_quellordner)) {
						return erfolg;
					}

					if (File.Exists(pfad_zipdatei)) {
						File.Delete(pfad_zipdatei);
					}


					try {
						ZipFile.CreateFromDirectory(pfad_quellordner, pfad_zipdatei, CompressionLevel.Optimal, false);
						erfolg = true;
					} catch {
						erfolg = false;
					}


					return erfolg;
				}

				
				/// <summary>
				/// Extracts every entry into an existing target folder and never overwrites
				/// existing files.
				/// </summary>
				public static bool dekomprimiere_zipdatei(string pfad_zipdatei, string pfad_zielordner) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}


					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (!Directory.Exists(pfad_zielordner)) {
						return erfolg;
					}


					try {
						// The target is made absolute and given a trailing separator so the prefix
						// test compares whole folder names; without it, target C:\ziel would also
						// match C:\zielordner\x.txt.
						pfad_zielordner = Path.GetFullPath(pfad_zielordner);
						if (!pfad_zielordner.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase)) {
							pfad_zielordner += Path.DirectorySeparatorChar;
						}

						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							foreach (ZipArchiveEntry eintrag in zipdatei.Entries) {
								// An entry whose resolved path leaves the target folder is
								// skipped, e.g. target C:\ziel\ and entry ..\x.txt resolve to
								// C:\x.txt. Paths ending in a separator are folder entries and
								// only create the folder. An existing target file makes
								// ExtractToFile throw, which ends the loop with false while
								// earlier entries stay extracted.
								string erzeugter_pfad = Path.GetFullPath(Path.Combine(pfad_zielordner, eintrag.FullName));
								if (erzeugter_pfad.StartsWith(pfad_zielordner, StringComparison.OrdinalIgnoreCase)) {
									if (erzeugter_pfad.EndsWith(Path.DirectorySeparatorChar.ToString())) {
										if (!Directory.Exists(erzeugter_pfad)) {
											DirectoryInfo erzeugt = Directory.CreateDirectory(erzeugter_pfad);
										}
									}
									else {
										eintrag.ExtractToFile(erzeugter_pfad, false);
									}
								}
							}
						}
						erfolg = true;
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}

				/// <summary>
				/// Extracts one entry, looked up by its full name in the archive. The result is
				/// true only when the entry exists, resolves inside the target folder and is
				/// written without overwriting.
				/// </summary>
				public static bool dekomprimiere_datei_aus_zipdatei(string pfad_zipdatei, string pfad_zielordner, string name_datei) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}


					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (!Directory.Exists(pfad_zielordner)) {
						return erfolg;
					}


					if (string.IsNullOrEmpty(name_datei)) {
						return erfolg;
					}


					try {
						pfad_zielordner = Path.GetFullPath(pfad_zielordner);
						if (!pfad_zielordner.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase)) {
							pfad_zielordner += Path.DirectorySeparatorChar;
						}

						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								string erzeugter_pfad = Path.GetFullPath(System.IO.Path.Combine(pfad_zielordner, eintrag.FullName));
								if (erzeugter_pfad.StartsWith(pfad_zielordner, StringComparison.OrdinalIgnoreCase)) {
									eintrag.ExtractToFile(erzeugter_pfad, false);
									erfolg = true;
								}
							}
						}
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}
			#endregion


			#region Schnittstelle zu außerhalb dieser Dll: Alles steuern
				/// <summary>
				/// Returns entry names, which are only the last path segment, so folder entries
				/// give empty names and equal names from different folders repeat. The out list
				/// holds local last-write times at the same index. If reading throws, both lists
				/// keep what was read so far.
				/// </summary>
				public static List<string> gib_dateinamenliste_aus_zipdatei(string pfad_zipdatei, out List<DateTime> dateidatumsliste) {
					List<string> ergebnis = new List<string>();
					dateidatumsliste = new List<DateTime>();

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return ergebnis;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return ergebnis;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							foreach (ZipArchiveEntry eintrag in zipdatei.Entries) {
								ergebnis.Add(eintrag.Name);
								dateidatumsliste.Add(eintrag.LastWriteTime.LocalDateTime);
							}
						}
					}
					catch { }

					return ergebnis;
				}

				/// <summary>
				/// Returns DateTime.MinValue when a check fails, the entry is missing or reading
				/// throws.
				/// </summary>
				public static DateTime gib_lastwritetime_von_datei_aus_zipdatei(string pfad_zipdatei, string name_datei) {
					DateTime ergebniszeit = new DateTime(0001, 1, 1);

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return ergebniszeit;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return ergebniszeit;
					}

					if (string.IsNullOrEmpty(name_datei)) {
						return ergebniszeit;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								ergebniszeit = eintrag.LastWriteTime.LocalDateTime;
							}
						}
					}
					catch { }


					return ergebniszeit;
				}


				/// <summary>
				/// -1 means a check or the read failed, while 0 is a valid count for an empty
				/// archive. Folder entries are counted too.
				/// </summary>
				public static int gib_dateianzahl_aus_zipdatei(string pfad_zipdatei) {
					int ergebnisanzahl = -1;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return ergebnisanzahl;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return ergebnisanzahl;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ergebnisanzahl = zipdatei.Entries.Count;
						}
					}
					catch { }

					return ergebnisanzahl;
				}


				/// <summary>
				/// Also returns true when no entry of that name exists. The removal is written when
				/// the Update-mode archive is disposed.
				/// </summary>
				public static bool loesche_datei_aus_zipdatei(string pfad_zipdatei, string name_datei) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (string.IsNullOrEmpty(name_datei)) {
						return erfolg;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Update)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								eintrag.Delete();
							}
						}
						erfolg = true;
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}

				/// <summary>
				/// Names not found in the archive are ignored. The result is true as long as
				/// nothing throws.
				/// </summary>
				public static bool loesche_dateien_aus_zipdatei(string pfad_zipdatei, List<string> liste_dateinamen) {
					bool erfolg = false;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (liste_dateinamen == null) {
						return erfolg;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Update)) {
							foreach (string name_datei in liste_dateinamen) {
								ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
								if (eintrag != null) {
									eintrag.Delete();
								}
							}
						}
						erfolg = true;
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}
			#endregion


			#region Schnittstelle zu außerhalb dieser Dll: Einzeldatei existent?, Bilder direkt von und zur Zipdatei komprimieren/dekomprimieren
				/// <summary>
				/// Result codes: 0 means a check failed (extension, missing zip, empty name); 2
				/// means found, with the local last-write time in the out value; 3 means not found;
				/// -1 means reading threw. The initial 1 is always overwritten before returning.
				/// </summary>
				public static int ist_datei_in_zipdatei_vorhanden(string pfad_zipdatei, string name_datei, out DateTime lastwritetime) {
					int ergebnis = 1;
					lastwritetime = new DateTime(0001,1,1);

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return 0;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return 0;
					}

					if (string.IsNullOrEmpty(name_datei)) {
						return 0;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								ergebnis = 2;
								lastwritetime = eintrag.LastWriteTime.LocalDateTime;
							}
							else {
								ergebnis = 3;
							}
						}
					}
					catch {
						ergebnis = -1;
					}


					return ergebnis;
				}

				/// <summary>
				/// Uses the same result codes as the overload above, without the time.
				/// </summary>
				public static int ist_datei_in_zipdatei_vorhanden(string pfad_zipdatei, string name_datei) {
					int ergebnis = 1;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return 0;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return 0;
					}

					if (string.IsNullOrEmpty(name_datei)) {
						return 0;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								ergebnis = 2;
							}
							else {
								ergebnis = 3;
							}
						}
					}
					catch {
						ergebnis = -1;
					}


					return ergebnis;
				}


				/// <summary>
				/// Extracts the entry to a fixed temp file, named by the table string at offset
				/// 5504 plus the entry's extension, and overwrites any earlier one. It returns a
				/// Bitmap copy because Image.FromFile keeps the file open until that image is
				/// disposed. Any failure, including a missing entry, gives null.
				/// </summary>
				public static Image dekomprimiere_image_aus_zipdatei(string pfad_zipdatei, string pfad_tempordner, string name_datei) {
					Image ergebnis_bild = null;

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return null;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return null;
					}

					if (!Directory.Exists(pfad_tempordner)) {
						return null;
					}


					try {
						pfad_tempordner = Path.GetFullPath(pfad_tempordner);
						if (!pfad_tempordner.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase)) {
							pfad_tempordner += Path.DirectorySeparatorChar;
						}

						using (ZipArchive zipdatei = ZipFile.OpenRead(pfad_zipdatei)) {
							ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
							if (eintrag != null) {
								string erzeugter_pfad = Path.GetFullPath(pfad_tempordner + StringTable.ReadString(5504) + Path.GetExtension(name_datei));
								eintrag.ExtractToFile(erzeugter_pfad, true);

								using (Image bild = Image.FromFile(erzeugter_pfad)) {
									ergebnis_bild = new Bitmap(bild);
								}
							}
						}
					}
					catch {
						ergebnis_bild = null;
					}

					return ergebnis_bild;
				}

				/// <summary>
				/// Saves the image with Image.Save(string) to the temp folder under name_datei,
				/// then adds that file through komprimiere_datei_zu_zipdatei_hinzu, which replaces
				/// an entry of the same name. The temp file is deleted afterwards.
				/// </summary>
				public static bool komprimiere_image_zu_zipdatei_hinzu(string pfad_zipdatei, string pfad_tempordner, string name_datei, Image das_bild) {
					bool erfolg = false;


					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (!Directory.Exists(pfad_tempordner)) {
						return erfolg;
					}

					if (string.IsNullOrEmpty(name_datei)) {
						return erfolg;
					}

					if (das_bild == null) {
						return erfolg;
					}


					try {
						string pfad_neudatei = pfad_tempordner + Path.DirectorySeparatorChar + name_datei;
						das_bild.Save(pfad_neudatei);

						erfolg = komprimiere_datei_zu_zipdatei_hinzu(pfad_neudatei, pfad_zipdatei);

						File.Delete(pfad_neudatei);
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}


				/// <summary>
				/// Opens the zip once in Update mode. For each image path that exists, it stores
				/// the image returned by thumbnail_erzeugen(120, ...) under the source file name,
				/// replacing any entry of that name; paths that don't exist are skipped.
				/// </summary>
				public static bool komprimiere_images_zu_zipdatei_hinzu(string pfad_zipdatei, string pfad_tempordner, List<string> liste_bilddateipfade) {
					bool erfolg = false;

					ClassGlobalWinF classwinf = new ClassGlobalWinF(StringTable.ReadString(2257));

					if (!Path.GetExtension(pfad_zipdatei).ToLower().EndsWith(StringTable.ReadString(5495))) {
						return erfolg;
					}

					if (!File.Exists(pfad_zipdatei)) {
						return erfolg;
					}

					if (!Directory.Exists(pfad_tempordner)) {
						return erfolg;
					}

					if (liste_bilddateipfade == null) {
						return erfolg;
					}


					try {
						using (ZipArchive zipdatei = ZipFile.Open(pfad_zipdatei, ZipArchiveMode.Update)) {
							foreach (string pfad in liste_bilddateipfade) {
								if (File.Exists(pfad)) {
									using (Image bild = classwinf.thumbnail_erzeugen(120, new Bitmap(Image.FromFile(pfad)))) {
										string name_datei = Path.GetFileName(pfad);
										// The temp path comes from the format string at offset
										// 5523, with folder, separator and file name as arguments
										// 0, 1 and 2.
										string pfad_neudatei = string.Format(StringTable.ReadString(5523), pfad_tempordner, Path.DirectorySeparatorChar, name_datei);
										
										bild.Save(pfad_neudatei);

										ZipArchiveEntry eintrag = zipdatei.GetEntry(name_datei);
										if (eintrag != null) {
											eintrag.Delete();  //Hinweis: ZipArchive immer im Modus Update öffnen, sonst wird der Eintrag nicht gelöscht
										}

										ZipArchiveEntry eintrag2 = zipdatei.CreateEntryFromFile(pfad_neudatei, name_datei, CompressionLevel.Optimal);

										File.Delete(pfad_neudatei);
									}
								}
							}
						}
						erfolg = true;
					}
					catch {
						erfolg = false;
					}


					return erfolg;
				}
			#endregion


			#region Schnittstelle zu außerhalb dieser Dll: Array und Stream komprimieren/dekomprimieren
				/// <summary>
				/// GZip-compresses the rest of the file stream into a byte array and returns null
				/// if compressing threw. The source stream is closed in the finally block in both
				/// cases.
				/// </summary>
				public static byte[] komprimiere_filestream_zu_bytearray(FileStream quell_stream) {
					byte[] ergebnis_bytearray = null;

					try {
						using (var ziel_stream = new MemoryStream()) {
							using (var sicherer_ziel_stream = new GZipStream(ziel_stream, CompressionMode.Compress)) {
								quell_stream.CopyTo(sicherer_ziel_stream);
								// The GZipStream must be closed before ToArray so that its final
								// block and trailer reach the MemoryStream.
								sicherer_ziel_stream.Close();
							}
							ergebnis_bytearray = ziel_stream.ToArray();
							ziel_stream.Close();
						}
					}
					catch (Exception) {}
					finally {
						quell_stream.Close();
					}


					return ergebnis_bytearray;
				}


				/// <summary>
				/// Tries GZip first; on an exception it rewinds the source and tries
				/// C1ZStreamReader, setting ist_c1komprimiert if that succeeds. If both fail, null
				/// is returned. The returned stream is positioned at its end, so a reader must set
				/// Position to 0 first.
				/// </summary>
				public static MemoryStream dekomprimiere_bytearray_zu_stream(byte[] quell_array, out bool ist_c1komprimiert) {
					MemoryStream ergebnis_stream = new MemoryStream();
					ist_c1komprimiert = false;

					using (MemoryStream quell_stream = new MemoryStream(quell_array)) {
						quell_stream.Position = 0;

						#region Am Ende ist ergebnis_stream == null, wenn weder die geläufige, noch die C1Zlib zum Dekomprimieren taugen
							try {
								// leaveOpen is true so the source stays usable and can be rewound
								// for the C1 attempt.
								using (var sicherer_quell_stream = new GZipStream(quell_stream, CompressionMode.Decompress, true)) {
									sicherer_quell_stream.CopyTo(ergebnis_stream);
								}
							}
							catch (Exception) {
								quell_stream.Position = 0;
								try {
									using (var sicherer_quell_stream = new C1ZStreamReader(quell_stream)) {
										((Stream)sicherer_quell_stream).CopyTo(ergebnis_stream);
									}

									ist_c1komprimiert = true;
								}
								catch (Exception) {
									ergebnis_stream = null;
								}
							}
						#endregion

						quell_stream.Close();
					}


					return ergebnis_stream;
				}

				/// <summary>
				/// Same decompression, discarding which decoder succeeded.
				/// </summary>
				public static MemoryStream dekomprimiere_bytearray_zu_stream(byte[] quell_array) {
					bool ist_c1komprimiert;
					return dekomprimiere_bytearray_zu_stream(quell_array, out ist_c1komprimiert);
				}


				/// <summary>
				/// Uses the same GZip-then-C1 fallback but writes into a file created or truncated
				/// at pfad_zieldatei. The file remains even when both decoders fail and the result
				/// is false.
				/// </summary>
				public static bool dekomprimiere_bytearray_zu_datei(string pfad_zieldatei, byte[] quell_array, out bool ist_c1komprimiert) {
					bool erfolg = false;
					ist_c1komprimiert = false;

					using (MemoryStream quell_stream = new MemoryStream(quell_array)) {
						quell_stream.Position = 0;

						using (FileStream ziel_stream = File.Create(pfad_zieldatei)) {
							#region Am Ende bleibt erfolg == false, wenn weder die geläufige, noch die C1Zlib zum Dekomprimieren taugen
								try {
									using (var sicherer_quell_stream = new GZipStream(quell_stream, CompressionMode.Decompress, true)) {
										sicherer_quell_stream.CopyTo(ziel_stream);
									}
									erfolg = true;
								}
								catch (Exception) {
									quell_stream.Position = 0;
									try {
										using (var sicherer_quell_stream = new C1ZStreamReader(quell_stream)) {
											((Stream)sicherer_quell_stream).CopyTo(ziel_stream);
										}

										ist_c1komprimiert = true;
										erfolg = true;
									}
									catch (Exception) {
										erfolg = false;
									}
								}
							#endregion

							ziel_stream.Close();
						}

						quell_stream.Close();
					}


					return erfolg;
				}

				/// <summary>
				/// Same as above, discarding which decoder succeeded.
				/// </summary>
				public static bool dekomprimiere_bytearray_zu_datei(string pfad_zieldatei, byte[] quell_array) {
					bool ist_c1komprimiert;
					return dekomprimiere_bytearray_zu_datei(pfad_zieldatei, quell_array, out ist_c1komprimiert);
				}
			#endregion
		}
	#endregion
}
