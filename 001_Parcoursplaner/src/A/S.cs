/*
 * Animates an integer property of any object, looked up by name through reflection, one unit per
 * step toward a target value. After each step it pauses for a time taken from a bell-shaped curve,
 * so the motion speeds up, slows down or does both. The three internal entry points differ only in
 * the case number they pass to the private worker, which decides which stretch of the curve is
 * sampled. DoEvents after every step lets the window repaint while the UI thread sleeps.
 */
namespace A {
    using System;
    using System.Reflection;
    internal sealed class S {
        public S() {
        }

        /// <summary>
        /// Case 0 samples the curve from x = 0.5 upward, away from its peak at 0.25, so the pauses
        /// shrink as the steps go on.
        /// </summary>
        internal void sortiereNachVorn(object fenster, string objektname, int index, double neigung, int a_abzug) {
            this.sortiereNachVorn(fenster, objektname, index, neigung, a_abzug, 0);
        }

        /// <summary>
        /// Case 1 moves x from 0.5 down toward 0 and crosses the peak at 0.25 halfway, so the
        /// pauses grow until the middle and shrink after it.
        /// </summary>
        internal void sortiereNachHinten(object fenster, string objektname, int index, double neigung, int a_abzug) {
            this.sortiereNachVorn(fenster, objektname, index, neigung, a_abzug, 1);
        }

        /// <summary>
        /// Case 2 behaves like case 1 for the first half (x from 0.5 down to 0.25) and then jumps
        /// to x = 0.75 moving toward 1, giving short pauses at the end.
        /// </summary>
        internal void sortiereNachUnten(object fenster, string objektname, int index, double neigung, int a_abzug) {
            this.sortiereNachVorn(fenster, objektname, index, neigung, a_abzug, 2);
        }

        /// <summary>
        /// Returns without change if the property can't be read or already equals index; for
        /// example, index 10 and current 4 give differenz 6, richtung +1 and haelfte 3.
        /// </summary>
        private void sortiereNachVorn(object fenster, string objektname, int index, double neigung, int a_abzug, int fall) {
            object objekt = this.eigenschaftLesen(fenster, objektname);
            int aktuell;
            if (objekt != null) {
                aktuell = Convert.ToInt32(objekt);
            } else {
                return;
            }
            int differenz = Math.Abs(index - aktuell);
            int haelfte = Convert.ToInt32(differenz / 2);
            int richtung = 1;
            if (index < aktuell) {
                richtung = -1;
            }
            if (differenz == 0) { // Objekt kann nicht auf sich selbst bezogen werden
                return;
            }
            double schritt = 0;
            while (schritt < differenz) {
                objekt = this.eigenschaftLesen(fenster, objektname);
                aktuell = Convert.ToInt32(objekt);
                // Stops before the value would reach 0 or below, so this method never lowers the
                // property under 1.
                if (aktuell + richtung <= 0) {
                    break;
                }
                this.eigenschaftSetzen(fenster, objektname, true, aktuell + richtung);
                System.Windows.Forms.Application.DoEvents();
                if (fall == 0) {
                    int pause = (int)(a_abzug * this.kurve(0.5 + schritt * 0.5 / differenz, neigung));
                    System.Threading.Thread.Sleep(pause);
                } else if (fall == 1) {
                    int pause = (int)(a_abzug * this.kurve(0.5 - schritt * 0.5 / differenz, neigung));
                    System.Threading.Thread.Sleep(pause);
                } else {
                    if (schritt < haelfte) {
                        int pause = (int)(a_abzug * this.kurve(0.5 - schritt * 0.5 / differenz, neigung));
                        System.Threading.Thread.Sleep(pause);
                    } else {
                        int pause = (int)(a_abzug * this.kurve(0.5 + schritt * 0.5 / differenz, neigung));
                        System.Threading.Thread.Sleep(pause);
                    }
                }
                schritt += 1;
            }
        }

        /// <summary>
        /// With neigung 1, breite is 1/90, the peak at x = 0.25 is about 4.74 and x = 0.5 gives
        /// about 0.017; with a_abzug 10 that is 47 ms versus 0 ms after the int cast.
        /// </summary>
        private double kurve(double x, double neigung) {
            double breite = 1 / (neigung * 90);
            return 1 / Math.Sqrt(4 * breite) * Math.Exp(-Math.Pow(x - 0.25, 2) / (2 * breite) * 2);
        }

        private void eigenschaftSetzen(object ziel, string name, bool setzen, params object[] werte) {
            object ergebnis = this.aufrufen(ziel, name, BindingFlags.SetProperty, werte);
        }

        private object eigenschaftLesen(object ziel, string name) {
            return this.aufrufen(ziel, name, BindingFlags.GetProperty, null);
        }

        /// <summary>
        /// Any reflection exception yields null, so a missing property and a null value look the
        /// same to callers.
        /// </summary>
        private object aufrufen(object ziel, string name, BindingFlags flags, params object[] werte) {
            ziel.GetType();
            try {
                return ziel.GetType().InvokeMember(name, flags, null, ziel, werte);
            } catch {
                return null;
            }
        }
    }
}
