using System;
using System.Windows.Forms;

namespace ClassLibGlobal
{
    /// <summary>
    /// Animates one integer property of a control step by step on the calling thread, so it must
    /// run on the UI thread and blocks it until finished.
    /// </summary>
    public class class_sanftes_skalieren
    {
        /// <summary>
        /// class_sanftes_skalieren
        /// Startwert holen aus Eigenschaft
        /// Ziel-Endwert aufwärts oder abwärts
        /// Vorzeichen festlegen je nach skalierungsart
        /// begrenzt arbeiten bzw Zeitfenster für Ausführung
        /// Effekt: Steuerelement läuft langsam zu einer vorgegebenen Position
        /// Steigerungsfaktor: 10 Optimal wenn der endwert ohne Maximalgeschwindigkeit erreicht wird, 2-5 beschleunigt, aber schneller erreicht man das ziel nur durch höhreren Startwert
        /// </summary>
        public class_sanftes_skalieren()
        {
        }
        /// <summary>
        /// Wird beim Starten ab der Maximalgeschwindigkeit abgebremst - Endpunkt nach endwert bzw eine weitere Minimalgeschwindigkeitsperiode mit Effekt einer gebremsten Beschleunigung
        /// </summary>
        /// <param name="steuerelement">Control (Object-Typ), das verändert werden soll</param>
        /// <param name="eigenschaftsname">Name der Eigenschaft wie im Eigenschaftsfenster angezeigt, als string</param>
        /// <param name="endwert">Wert, wo die Eigenschaft am Ende sein soll</param>
        /// <param name="steigerungsfaktor">1 bis 10, Optimal wenn der endwert ohne Maximalgeschwindigkeit erreicht wird, 2-5 beschleunigt, aber schneller erreicht man das ziel nur durch höhreren Startwert</param>
        /// <param name="wartezeit_millisec">Pause nach Wertänderung. Wichtig: immer ungleich Null bzw wirkt bei Null wie das Gegenteil von Skalieren (bei Vergrößern).</param>
        /// <param name="untergeordnete_controls_ausblenden">Für reibungslosen Effekt kann man die untergeordneten Objekte kurz ausblenden</param>
        public void skaliere_gebremst(Object steuerelement, string eigenschaftsname, int endwert, double steigerungsfaktor, int wartezeit_millisec, bool untergeordnete_controls_ausblenden)
        {
            // Typ 0: pauses shrink from the start, so the movement starts slow and speeds up.
            dosklaliere(steuerelement, eigenschaftsname, endwert, steigerungsfaktor, wartezeit_millisec, untergeordnete_controls_ausblenden, 0);
        }
        /// <summary>
        ///  Wird beim Starten von der Minimalgeschwindigkeit ausgehend beschleunigt - Endpunkt nach endwert bzw eine weitere Minimalgeschwindigkeitsperiode mit Effekt der Beschleunigung
        /// </summary>
        /// <param name="steuerelement">Control (Object-Typ), das verändert werden soll</param>
        /// <param name="eigenschaftsname">Name der Eigenschaft wie im Eigenschaftsfenster angezeigt, als string</param>
        /// <param name="endwert">Wert, wo die Eigenschaft am Ende sein soll</param>
        /// <param name="steigerungsfaktor">1 bis 10, Optimal wenn der endwert ohne Maximalgeschwindigkeit erreicht wird, 2-5 beschleunigt, aber schneller erreicht man das ziel nur durch höhreren Startwert</param>
        /// <param name="wartezeit_millisec">Pause nach Wertänderung. Wichtig: immer ungleich Null bzw wirkt bei Null wie das Gegenteil von Skalieren (bei Vergrößern).</param>
        /// <param name="untergeordnete_controls_ausblenden">Für reibungslosen Effekt kann man die untergeordneten Objekte kurz ausblenden</param>
        public void skaliere_beschleunigt(Object steuerelement, string eigenschaftsname, int endwert, double steigerungsfaktor, int wartezeit_millisec, bool untergeordnete_controls_ausblenden)
        {
            dosklaliere(steuerelement, eigenschaftsname, endwert, steigerungsfaktor, wartezeit_millisec, untergeordnete_controls_ausblenden, 1);
        }
        /// <summary>
        /// Wird beim Starten von der Minimalgeschwindigkeit ausgehend erst beschleunigt wird und dann abgebremst -Endpunkt nach endwert bzw eine weitere Minimalgeschwindigkeitsperiode
        /// </summary>
        /// <param name="steuerelement">Control (Object-Typ), das verändert werden soll</param>
        /// <param name="eigenschaftsname">Name der Eigenschaft wie im Eigenschaftsfenster angezeigt, als string</param>
        /// <param name="endwert">Wert, wo die Eigenschaft am Ende sein soll</param>
        /// <param name="steigerungsfaktor">1 bis 10, Optimal wenn der endwert ohne Maximalgeschwindigkeit erreicht wird, 2-5 beschleunigt, aber schneller erreicht man das ziel nur durch höhreren Startwert</param>
        /// <param name="wartezeit_millisec">Pause nach Wertänderung. Wichtig: immer ungleich Null bzw wirkt bei Null wie das Gegenteil von Skalieren (bei Vergrößern).</param>
        /// <param name="untergeordnete_controls_ausblenden">Für reibungslosen Effekt kann man die untergeordneten Objekte kurz ausblenden</param>
        public void skaliere_beschleunigt_gebremst(Object steuerelement, string eigenschaftsname, int endwert, double steigerungsfaktor, int wartezeit_millisec, bool untergeordnete_controls_ausblenden)
        {
            dosklaliere(steuerelement, eigenschaftsname, endwert, steigerungsfaktor, wartezeit_millisec, untergeordnete_controls_ausblenden, 2);
        }
        /// <summary>
        /// Das eigentliche Skalieren
        /// </summary>
        /// <param name="steuerelement">Control, das verändert werden soll</param>
        /// <param name="eigenschaftsname">Name der Eigenschaft</param>
        /// <param name="endwert">Wert, wo die Eigenschaft am Ende sein soll</param>
        /// <param name="steigerungsfaktor">Steigerungsfaktor</param>
        /// <param name="wartezeit_millisec">Pause nach Wertänderung</param>
        /// <param name="untergeordnete_controls_ausblenden">Untergeordnete Controls während des Skalierens ausblenden</param>
        /// <param name="typ">typ 0 10-1-10, typ 1 1-10-1 (Maximalgeschwindigkeit nur gebremst erreicht), sonst 1-10-1-10</param>
        private void dosklaliere(Object steuerelement, string eigenschaftsname, int endwert, double steigerungsfaktor, int wartezeit_millisec, bool untergeordnete_controls_ausblenden, int typ)
        {
            // The property is read by reflection; a missing or unreadable property gives null and
            // the call ends without any change.
            object eigenschaftswert = pruefe_und_hole_prop_value(steuerelement, eigenschaftsname);
            int wert; 
            int pause;
            if (eigenschaftswert != null)
                wert = Convert.ToInt32(eigenschaftswert); //Startwert holen
            else
                return;
            if (untergeordnete_controls_ausblenden)
            {
                // Children are hidden so they do not have to be laid out again on every step.
                foreach (Control unterelement in ((Control)steuerelement).Controls)
                    unterelement.Hide();  //alle untergeordneten Controls verstecken, damits nicht mit rein skaliert wird
            }
            int differenz = Math.Abs(endwert - wert); //Differenz
            // Integer division; for a difference of 7 the switch point is 3.
            int haelfte = Convert.ToInt32(differenz / 2);
            int schrittweite = 1; //Schrittweite abhängig von Startwert und Endwert, wird angepasst
            if (endwert < wert)
                schrittweite = -1; //je nach Skalierungsart vorzeichenanpassung
            // Nothing to animate, but hidden children must still be shown again before leaving.
            if (differenz == 0)
            {
                if (untergeordnete_controls_ausblenden)
                {
                    foreach (Control unterelement in ((Control)steuerelement).Controls)
                        unterelement.Show();
                }
                return;
            }
            // The loop counter advances by 1 per iteration just as the property does, so
            // differenz steps are made and the property stops at endwert.
            double schritt = 0.1;
            while (schritt < differenz)
            {
                eigenschaftswert = pruefe_und_hole_prop_value(steuerelement, eigenschaftsname); //Aktuellen Wert holen
                wert = Convert.ToInt32(eigenschaftswert);
                // Stops before the value would reach zero or below, since a size of zero or less
                // is not allowed; for positions this also blocks moving to zero or negative
                // coordinates.
                if (wert + schrittweite <= 0)
                    break;
                uebergeordnetes_control_einstellen(steuerelement, eigenschaftsname, true, wert + schrittweite); //skaliertes Fenster wird berechnet und angezeigt
                // Lets the form repaint between steps, because the loop holds the UI thread.
                System.Windows.Forms.Application.DoEvents();
                switch (typ)
                {
                    case 0:  //10-1-10
                        // Argument runs from 0.1 up to 10 as schritt goes from 0 to differenz;
                        // with the bell curve centred at 2.5 the pause is longest near the start
                        // of the range.
                        pause = (int)(wartezeit_millisec * berechne_zeit(0.1 + schritt * 9.9 / differenz, steigerungsfaktor));
                        break;
                    case 1: //1-10-1: Maximalgeschwindigkeit nur gebremst erreicht
                        // Argument runs from 10 down to 1, so the pause grows towards the end as
                        // the value nears the bell peak.
                        pause = (int)(wartezeit_millisec * berechne_zeit(10.0 - schritt * 9 / differenz, steigerungsfaktor));
                        break;
                    case 2: //1-10-1-10
                    default:
                        // Before the half point the decreasing curve is used, after it the
                        // increasing one, giving the two-phase profile.
                        if (schritt < haelfte)
                        {
                            pause = (int)(wartezeit_millisec * berechne_zeit(10.0 - schritt * 9 / differenz, steigerungsfaktor));
                        }
                        else
                        {
                            pause = (int)(wartezeit_millisec * berechne_zeit(0.1 + schritt * 9.9 / differenz, steigerungsfaktor));
                        }
                        break;
                }
                System.Threading.Thread.Sleep(pause); //wartezeit
                schritt = schritt + 1;
            }
            if (untergeordnete_controls_ausblenden)
            {
                foreach (Control unterelement in ((Control)steuerelement).Controls)
                {
                    unterelement.Show();
                }  //alle untergeordneten Controls anzeigen
            }
        }

        /// <summary>
        /// Gaussian centred at 2.5 with variance a = 2π/faktor; for faktor 2 a ≈ 3.14 and the peak
        /// value is about 0.56, so pauses are that fraction of wartezeit_millisec at most; a larger
        /// factor narrows the curve and raises its peak.
        /// </summary>
        private double berechne_zeit(double wert, double faktor)
        {
            double a = 2 * 2 * Math.PI / (faktor * 2);
            return 2.5 / Math.Sqrt(2 * Math.PI * a) * Math.Exp(Math.Pow(wert - 2.5, 2) / (2 * a) * -1); //glockenkurve
        }

        private void uebergeordnetes_control_einstellen(Object steuerelement, string eigenschaftsname, Boolean setzen, params Object[] werte)
        {
            // The result of a setter invocation is always null; errors are swallowed inside
            // invoke_member.
            Object invokeresult = invoke_member(steuerelement, eigenschaftsname, System.Reflection.BindingFlags.SetProperty, werte);
        }

        private Object pruefe_und_hole_prop_value(Object steuerelement, string eigenschaftsname)
        {
            return invoke_member(steuerelement, eigenschaftsname,
                                    System.Reflection.BindingFlags.GetProperty |
                                    System.Reflection.BindingFlags.NonPublic |
                                    System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.Instance, null);
        }

        private Object invoke_member(Object ziel, string name, System.Reflection.BindingFlags flags, params Object[] argumente)
        {
            Type eins = ziel.GetType();
            try
            {
                // Any reflection error, such as an unknown name or a wrong argument type, is
                // turned into null for the caller.
                return ziel.GetType().InvokeMember(name, flags, null, ziel, argumente);
            }
            catch
            {
                return null;
            }
        }
    }
}
