using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParcoursPlaner
{
    public sealed partial class P : Form
    {
        /// <summary>
        ///     Zeigt die Eingabefelder passend zum Typ des gewählten Elements.
        /// </summary>
        internal void Zeige_elementfelder()
        {

            #region  Grids

            if (Convert.ToInt32(biso_tab_element) > 1)
            {
                if (!Grid_Zugriff.Instanz.Ist_leer(Grid_Zugriff.Instanz.Wert(biso_tab_element, Spalte_Elementtyp)))
                {
                    var test = (Elementtyp)Convert.ToInt16(Grid_Zugriff.Instanz.Wert(biso_tab_element, Spalte_Elementtyp));

                    Elementfelder_zuruecksetzen();

                    switch (test)
                    {
                        case Elementtyp.Steilsprung:
                        case Elementtyp.Oxer:
                        case Elementtyp.Mauer:
                        case Elementtyp.Hecke:
                        case Elementtyp.Wall:
                        case Elementtyp.Naturhindernis:
                        case Elementtyp.Triplebarre:
                        case Elementtyp.Ständer:
                        case Elementtyp.Cavaletti:
                        case Elementtyp.Kreuz:
                        case Elementtyp.Kreuz_Vorlegestange:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Show();
                            txt_element_nummer_phase.Show();
                            lbl_element_farbe.Show();
                            txt_element_farbe.Show();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Hoehe;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Graben:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Show();
                            txt_element_nummer_phase.Show();
                            lbl_element_farbe.Show();
                            txt_element_farbe.Show();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Hoehe_Graben;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Bodenstange:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Show();
                            txt_element_nummer_phase.Show();
                            lbl_element_farbe.Show();
                            txt_element_farbe.Show();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Trabstangen:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Show();
                            txt_element_nummer_phase.Show();
                            lbl_element_farbe.Show();
                            txt_element_farbe.Show();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Hoehe_Trabstangen;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Durchfahrt:
                        case Elementtyp.Durchfahrt_Mehrfachhindernis:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Fahroxer:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Breite_Laenge;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Kegel_links:
                        case Elementtyp.Kegel_rechts:
                        case Elementtyp.Kegel_links_pfeil:
                        case Elementtyp.Kegel_rechts_pfeil:
                        case Elementtyp.Schild_links:
                        case Elementtyp.Schild_rechts:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = string.Empty;
                            txt_element_breite.Hide();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Kiste:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Hoehe_Kiste;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Startlinie:
                        case Elementtyp.Ziellinie:
                        case Elementtyp.Einfahrt:
                        case Elementtyp.Einritt:
                        case Elementtyp.Richterturm:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.WE_Kegel_links:
                        case Elementtyp.WE_Kegel_rechts:
                            lbl_element_name.Text = string.Empty;
                            txt_element_name.Hide();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = string.Empty;
                            txt_element_breite.Hide();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Hide();
                            b_rotation_links.Hide();
                            b_rotation_rechts.Hide();
                            break;
                        case Elementtyp.Baum:
                        case Elementtyp.Hügel:
                        case Elementtyp.Blumeninsel:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Flusslauf:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite_Laenge;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Breite;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Freitext:
                            lbl_element_name.Text = Title_Manu_Element_Beschreibung;
                            txt_element_name.Show();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = string.Empty;
                            txt_element_breite.Hide();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Hide();
                            b_rotation_links.Hide();
                            b_rotation_rechts.Hide();
                            break;
                        case Elementtyp.Symbol:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Linie:
                        case Elementtyp.Abstandslinie:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite_Laenge;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Rechteck:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = Title_Manu_Element_Hoehe_Kiste;
                            txt_element_hoehe.Show();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Kreis:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Hide();
                            txt_element_nummer.Hide();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = Title_Manu_Element_Breite_Radius;
                            txt_element_breite.Show();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                        case Elementtyp.Richtungspfeil:
                            lbl_element_name.Text = Title_Manu_Element_Name;
                            txt_element_name.Show();
                            lbl_element_nr.Show();
                            txt_element_nummer.Show();
                            lbl_element_phase.Hide();
                            txt_element_nummer_phase.Hide();
                            lbl_element_farbe.Hide();
                            txt_element_farbe.Hide();
                            lbl_element_breite.Text = string.Empty;
                            txt_element_breite.Hide();
                            lbl_element_hoehe.Text = string.Empty;
                            txt_element_hoehe.Hide();
                            txt_rotationswinkel.Show();
                            b_rotation_links.Show();
                            b_rotation_rechts.Show();
                            break;
                    }

                    b_element_loeschen.Enabled = true;
                }
            }

            #endregion

        }

        /// <summary>
        ///     Zeigt das Panel der Gangartlinie und blendet die übrigen Elementfelder aus.
        /// </summary>
        private void Zeige_gangartlinie()
        {

            b_plusx.Hide();
            b_plusy.Hide();
            b_minusx.Hide();
            b_minusy.Hide();
            lbl_element_beschreibung.Hide();
            txt_element_beschreibung.Hide();
            lbl_element_verschiebung.Hide();
            txt_mittelpunkt_x.Hide();
            txt_mittelpunkt_y.Hide();
            txt_rotationswinkel.Hide();
            panel_elemente_gangartlinie.Location = new Point(2000,450);
            panel_elemente_gangartlinie.Show();

            if (!Grid_Zugriff.Instanz.Ist_leer(Grid_Zugriff.Instanz.Wert(biso_tab_element, Spalte_Gangartlinie)))
            {
                check_elemente_gangartlinie_zeichnen.Enabled = false;
                check_elemente_gangartlinie_bearbeiten.Enabled = false;
                b_elemente_gangartlinie_loeschen.Enabled = true;
            }
            else
            {
                check_elemente_gangartlinie_zeichnen.Enabled = true;
                check_elemente_gangartlinie_bearbeiten.Enabled = false;
                b_elemente_gangartlinie_loeschen.Enabled = false;
            }

        }
    }
}
