/*
 * Opens a VPF database directory as a list of libraries. When the directory holds a "lat" table,
 * each of its rows becomes a VpfLibrary under that directory. Otherwise the directory itself is
 * treated as a single library. XVPi and xVPQ give the count and indexed access, and DVPB builds a
 * text summary.
 */
namespace Internal
{
using System;

    internal class rrI : LorlaRel.RTL.DRAROVEL_Object {
        /// <summary>
        /// Owns the libraries and frees them in doDestroy.
        /// </summary>
        private LorlaRel.RTL.TObjectList<object> libraries;

        protected internal int bVPm() {
            int Result = libraries.Count;
            return Result;
        }

        /// <summary>
        /// An out-of-range index gives null rather than throwing.
        /// </summary>
        protected internal VpfLibrary NVP8(
            int index
        ) {
            VpfLibrary Result;
            if ((index >= 0) && (index < libraries.Count)) {
                Result = libraries[index] as VpfLibrary;
            } else {
                Result = default;
            }
            return Result;
        }

        protected internal override void doDestroy() {
            object obj = libraries;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            libraries = (LorlaRel.RTL.TObjectList<object>)obj;
            base.doDestroy();
        }

        public rrI(
            string path
        ) {
            cc6.VTki();
            libraries = new LorlaRel.RTL.TObjectList<object>();

            string latPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(path) + "lat";
            // multiple VPF dataset
            if (LorlaRel.RENNORIX.__Global.SafeFileExists(latPath)) {
                // Each lat row is passed with the unchanged database path; the library appends its
                // own name to it.
                orM table = new orM(latPath);
                try {
                    LorlaRel.RTL.TObjectList<object> rows = table.ReadAll();
                    try {
                        int loopTo = rows.Count - 1;
                        for (
                            int i = 0;
                            i <= loopTo;
                            i++
                        ) {
                            VPFFeature latRow = rows[i] as VPFFeature;
                            VpfLibrary library = new VpfLibrary(
                                latRow,
                                path
                            );
                            libraries.Add(library);
                        }
                    } finally {
                        object obj = rows;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                } finally {
                    object obj = table;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            } else// single VPF dataset
            {
                // Without a lat table, exactly one library is created, reading its header from the
                // lht table in the same directory.
                VpfLibrary library = new VpfLibrary(path);
                libraries.Add(library);
            }
        }

        public string DVPB() {
            rrI self = this;
            // The count in this header includes every library, but the loop below adds only those
            // whose directory existed when they were constructed.
            string Result = "VPF database with " + LorlaRel.RTL.__Global.IntToStr(self.XVPi()) + " libraries:\n\r";

            int loopTo = self.XVPi() - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                // SVPa reflects the directory check made when the library was constructed, not a
                // fresh check.
                if (self.xVPQ(i).SVPa()) {
                    Result = Result + self.xVPQ(i).vVPZ() + "\r\n";
                }
            }

            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int XVPi() {
            rrI self = this;
            return self.bVPm();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public VpfLibrary xVPQ(
            int index
        ) {
            rrI self = this;
            return self.NVP8(index);
        }
    }
}
