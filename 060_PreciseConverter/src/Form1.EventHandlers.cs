/*
 * Handles events for the main form of a coordinate converter that shows vector layers in a GIS
 * viewer control. Radio buttons switch the viewer between dragging and area selection, and the
 * paint hook draws an outline rectangle between two stored corner points after each render. A
 * static helper tests whether a point lies inside a four-sided shape using 2D cross products.
 * Other members clear the form's dictionaries, grey out two export buttons when they are disabled
 * and release designer components on disposal.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
//kml
using System.Xml.Linq;

namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        private void saveFileDialog3_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }


        //**********************************************************
        // funções

        private void GIS_PaintExtraEvent(Object _sender, DRAROVEL_RendererEventArgs _e)
        {
            // Keeps the renderer passed in with this paint event in a form field.
            rdr = _e.Renderer;
                                                              // outline color
            rdr.CanvasPen.Width = 1;
            rdr.CanvasPen.Color = DRAROVEL_Color.FromRGB(0x00ffff00);        //cor amarelo
            rdr.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
            // With a clear brush the rectangle is drawn only as an outline, so the map under it
            // stays visible.
            rdr.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;

            // When both stored corners match there is no area to show, so nothing is drawn.
            if (old_rectPos.X == old_rectPos2.X && old_rectPos.Y == old_rectPos2.Y) { return; }

            // Width and height are taken as the second corner minus the first.
            rdr.CanvasDrawRectangle(new System.Drawing.Rectangle(old_rectPos.X, old_rectPos.Y,
                old_rectPos2.X - old_rectPos.X, old_rectPos2.Y - old_rectPos.Y));

        }

        // Método que verifica se o ponto está dentro do quadrilátero usando produtos vetoriais
        static bool IsPointInQuadrilateral(double[] p, double[] a, double[] b, double[] c, double[] d)
        {
            // Calcule os vetores de cada aresta
            double[] e1 = new double[] { b[0] - a[0], b[1] - a[1] };
            // Each edge vector runs from one vertex to the next, so the four edges close the loop
            // a→b→c→d→a; the vertices must be passed in that order around the boundary.
            double[] e2 = new double[] { c[0] - b[0], c[1] - b[1] };
            double[] e3 = new double[] { d[0] - c[0], d[1] - c[1] };
            double[] e4 = new double[] { a[0] - d[0], a[1] - d[1] };

            // Calcule os produtos vetoriais entre o ponto P e as arestas do quadrilátero
            double cross1 = CrossProduct(e1, new double[] { p[0] - a[0], p[1] - a[1] });
            // Each cross product has the edge as its first operand and the vector from that edge's
            // start vertex to p as its second, so its sign tells which side of the edge p lies on.
            double cross2 = CrossProduct(e2, new double[] { p[0] - b[0], p[1] - b[1] });
            double cross3 = CrossProduct(e3, new double[] { p[0] - c[0], p[1] - c[1] });
            double cross4 = CrossProduct(e4, new double[] { p[0] - d[0], p[1] - d[1] });

            // Verifique se todos os produtos vetoriais têm o mesmo sinal
            bool positive = cross1 > 0 && cross2 > 0 && cross3 > 0 && cross4 > 0;
            // The comparisons are strict, so a point exactly on an edge or vertex gives a zero
            // product and returns false. Example: a(0,0), b(1,0), c(1,1), d(0,1) and p(0.5,0.5)
            // give four products of 0.5, so the result is true.
            bool negative = cross1 < 0 && cross2 < 0 && cross3 < 0 && cross4 < 0;
            // Accepting either sign lets the vertices run counter-clockwise (all positive) or
            // clockwise (all negative).
            return positive || negative;
        }

        // Método para calcular o produto vetorial 2D
        static double CrossProduct(double[] v1, double[] v2)
        {
            // Gives the z-component of the 3D cross product; it is positive when v2 turns
            // counter-clockwise from v1. For example, v1 (1,0) and v2 (0,1) give 1.
            return v1[0] * v2[1] - v1[1] * v2[0];
        }


        //**********************************************************
        //metodo para excuir dicionarios
        public void clear_dictionaries()
        {
            // Each of the nineteen collections below is emptied in place, so the same instances
            // stay in use afterwards.
            dicionario_anc_acessorios.Clear();
            dicionario_anc_evento.Clear();
            dicionario_anc_fixacao.Clear();
            dicionario_anc_linha.Clear();
            dicionario_batimetria.Clear();
            dicionario_cabo_fibra_otica.Clear();
            dicionario_duto_acessorio.Clear();
            dicionario_duto_conexao.Clear();
            dicionario_duto_cruzamento.Clear();
            dicionario_duto_evento.Clear();
            dicionario_duto_flexivel_umbilical.Clear();
            dicionario_duto_rigido.Clear();
            dicionario_eq_outros.Clear();
            dicionario_eq_plantas.Clear();
            dicionario_obstaculo_linear.Clear();
            dicionario_obstaculo_pontual.Clear();
            dicionario_pocos.Clear();
            dicionario_pocos_sinalizacao.Clear();
            dicionario_projetos.Clear();
        }
        //*********
                // metodos qdo formulario fecha
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {


        }

        //*********
        // métodos qdo abre exportação e algum formato
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }


        //**********************************************************
        // metodos botões principais (algumas opções já estão no menuStrip)
        private void radioBtn_Drag_CheckedChanged(object sender, EventArgs e)
        {
            GIS.Mode = DRAROVEL_ViewerMode.Drag;    
        }
        private void radiobtn_Area_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the viewer to selection mode before resetting the layers so that area
            // picking starts from an empty selection.
            GIS.Mode = DRAROVEL_ViewerMode.Select;

            // Expects GIS.Items to hold at least AMOUNT_of_open_files entries, each castable to
            // DRAROVEL_LayerVector; otherwise the index or the cast throws.
            for (int i = 0; i < AMOUNT_of_open_files; i++)
            {
                ll = (DRAROVEL_LayerVector)GIS.Items[i];
                ll.Active = true;
                ll.DeselectAll();
            }
            // Repaints the whole map so that the cleared selections show.
            GIS.InvalidateWholeMap();
        }


        //**********************************************************
        //metodos em branco
        private void label14_Click(object sender, EventArgs e)
        {

        }

          private void label19_Click(object sender, EventArgs e)
        {

        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        private void Form1_FormClosing(Object sender, FormClosingEventArgs e)
        {
         
        }

        private void textBox_coordEN_TextChanged(object sender, EventArgs e)
        {

        }

        private void label9_Click(object sender, EventArgs e)
        {

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void latitude0_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void Circles_radiobtn_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void buttonkml_trk_EnabledChanged(object sender, EventArgs e)
        {
            // A disabled button gets grey text on a light grey background so it looks inactive; an
            // enabled one goes back to the system button colours.
            if (buttonkml_trk.Enabled == false)
            {
                buttonkml_trk.ForeColor = Color.Gray;
                buttonkml_trk.BackColor = Color.LightGray;
            }
            else
            {
                buttonkml_trk.ForeColor = SystemColors.ControlText;
                buttonkml_trk.BackColor = SystemColors.ButtonFace;
            }
        }

        private void trkToDXFButton_EnabledChanged(object sender, EventArgs e)
        {
            // Uses the same colour rule as buttonkml_trk, applied to this button.
            if (trkToDXFButton.Enabled == false)
            {
                trkToDXFButton.ForeColor = Color.Gray;
                trkToDXFButton.BackColor = Color.LightGray;
            }
            else
            {
                trkToDXFButton.ForeColor = SystemColors.ControlText;
                trkToDXFButton.BackColor = SystemColors.ButtonFace;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only during an explicit dispose, not
            // from a finalizer, and only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
