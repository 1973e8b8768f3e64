/*
 * Shows a PDF file, a PDF stream or a FlexReport in one docked viewer, as either a print preview
 * or a plain preview window. The constructor sets the title and theme and loads the first
 * non-empty source. The Load handler then searches for a given text mark from the first page. The
 * loaders share the form's single PDF document source; on failure they dispose it, clear the
 * stored path or stream hash, and report the error in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;

using C1.Win.BeldaTor;
using C1.Win.FlexReport;

namespace Parcoursplaner
{
    public sealed partial class Reportvorschau : Form
    {
        internal bool _fenstermodus_druckvorschau;
        /// <summary>
        /// Path of the loaded PDF file; set to empty when loading fails or the file is missing.
        /// </summary>
        internal string _pdfdateipfad;
        /// <summary>
        /// Hash code of the last loaded PDF stream, or 0 after a failed stream load.
        /// </summary>
        internal int _pdfstream_hash;
        private string _navigiere_zu_textmarke;
        private C1FlexReport _flexbericht;
        private string _fenstertitel;

        public Reportvorschau()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only one source is shown, in this order of precedence: a non-empty path wins over a
        /// stream, and a stream wins over a report. For example, when both a path and a stream are
        /// given, only the file is loaded.
        /// </summary>
        public Reportvorschau(string titel, string pdfdateipfad, Stream pdfstream, C1FlexReport flexbericht, string textmarke, bool druckvorschau, string thema)
        {
            InitializeComponent();
            _navigiere_zu_textmarke = textmarke;
            _fenstermodus_druckvorschau = druckvorschau;
            _flexbericht = flexbericht;
            _fenstertitel = string.Concat(C.cgw, titel);
            _pdfdateipfad = pdfdateipfad;

            if (!string.IsNullOrEmpty(thema))
            {
                c1ThemeController1.SetTheme(c1FlexViewer1, thema);
            }

            // Title example: a print preview with titel "Parcours 1" gives "Druckvorschau -
            // Parcours 1", and with no titel just "Druckvorschau". A plain preview shows titel, or
            // else "Vorschau".
            if (druckvorschau)
            {
                this.Text = "Druckvorschau";
                if (!string.IsNullOrEmpty(titel))
                {
                    this.Text = string.Concat(this.Text, " - ", titel);
                }
                this.MinimizeBox = false;
            }
            else
            {
                if (!string.IsNullOrEmpty(titel))
                {
                    this.Text = titel;
                }
                else
                {
                    this.Text = "Vorschau";
                }
                this.MinimizeBox = true;
            }

            if (!string.IsNullOrEmpty(pdfdateipfad))
            {
                Pdfdatei_laden(pdfdateipfad);
                return;
            }
            if (pdfstream != null)
            {
                Pdfstream_laden(pdfstream);
                return;
            }
            if (flexbericht != null)
            {
                c1FlexViewer1.DocumentSource = flexbericht;
            }
        }

        /// <summary>
        /// Runs after the constructor has assigned the document source, so the search has a
        /// document to look in.
        /// </summary>
        private void Reportvorschau_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_navigiere_zu_textmarke))
            {
                Textmarke_suchen_ab_Anfang(_navigiere_zu_textmarke);
            }
        }

        private void Reportvorschau_FormClosing(object sender, FormClosingEventArgs e)
        {
            c1FlexViewer1.ZoomFactor = 1F;
        }

        /// <summary>
        /// Jumps to page index 0 so the search starts at the beginning of the document; does
        /// nothing when no document is loaded.
        /// </summary>
        internal void Textmarke_suchen_ab_Anfang(string textmarke)
        {
            if (c1FlexViewer1.DocumentSource != null)
            {
                c1FlexViewer1.GoToPage(0, false);
                c1FlexViewer1.Find(textmarke, false, false, false);
            }
        }

        /// <summary>
        /// Depth-first search of the outline tree for a node whose caption equals the text mark
        /// exactly; a match is shown in the viewer pane. The return inside a recursive call ends
        /// only that level, so the calling level's loop goes on with the next sibling.
        /// </summary>
        private void Gliederung_durchsuchen(string textmarke, OutlineNodeCollection knoten_liste)
        {
            foreach (OutlineNode knoten in knoten_liste)
            {
                if (knoten.Caption == textmarke)
                {
                    c1FlexViewer1.Pane.GotoOutline(knoten);
                    return;
                }
                if (knoten.HasChildren)
                {
                    Gliederung_durchsuchen(textmarke, knoten.Children);
                }
            }
        }

        /// <summary>
        /// Starts the search from the last page: with 5 pages, PageCount - 1 selects index 4.
        /// </summary>
        internal void Textmarke_suchen_ab_Ende(string textmarke)
        {
            if (c1FlexViewer1.DocumentSource != null)
            {
                c1FlexViewer1.GoToPage(c1FlexViewer1.Pane.PageCount - 1, false);
                c1FlexViewer1.Find(textmarke, false, false, false);
            }
        }

        /// <summary>
        /// A missing file is reported as a warning rather than as an exception. In both failure
        /// paths the path is cleared, so no file counts as loaded.
        /// </summary>
        internal void Pdfdatei_laden(string pfad)
        {
            if (File.Exists(pfad))
            {
                try
                {
                    _pdfdateipfad = pfad;
                    c1PdfDocumentSource1.LoadFromFile(pfad);
                    c1FlexViewer1.DocumentSource = c1PdfDocumentSource1;
                    c1FlexViewer1.Focus();
                }
                catch (Exception ex)
                {
                    c1PdfDocumentSource1.Dispose();
                    if (c1FlexViewer1.DocumentSource != null)
                    {
                        c1FlexViewer1.DocumentSource.Dispose();
                    }
                    _pdfdateipfad = string.Empty;
                    MessageBox.Show(string.Concat("Die PDF-Datei konnte nicht geöffnet werden.", Environment.NewLine, ex.Message), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (c1FlexViewer1.DocumentSource != null)
                {
                    c1PdfDocumentSource1.Dispose();
                    c1FlexViewer1.DocumentSource.Dispose();
                }
                _pdfdateipfad = string.Empty;
                MessageBox.Show(string.Concat("Die Datei ", pfad, " wurde nicht gefunden."), "Reportvorschau", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        internal void Pdfstream_laden(Stream pdfstream)
        {
            try
            {
                // The hash is recorded first and reset to 0 in the catch, so a non-zero value
                // marks a stream that loaded.
                _pdfstream_hash = pdfstream.GetHashCode();
                c1PdfDocumentSource1.LoadFromStream(pdfstream);
                c1FlexViewer1.DocumentSource = c1PdfDocumentSource1;
                c1FlexViewer1.Focus();
            }
            catch (Exception ex)
            {
                if (c1FlexViewer1.DocumentSource != null)
                {
                    c1PdfDocumentSource1.Dispose();
                    c1FlexViewer1.DocumentSource.Dispose();
                }
                _pdfstream_hash = 0;
                MessageBox.Show(string.Concat("Der PDF-Datenstrom konnte nicht geöffnet werden.", Environment.NewLine, ex.Message), "Reportvorschau", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
