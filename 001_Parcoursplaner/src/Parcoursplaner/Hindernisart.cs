// The main form A.P names this catalogue E.
global using E = global::Parcoursplaner.Hindernisart;

namespace Parcoursplaner
{
    /// <summary>
    /// The enum is backed by short. Casting any short gives a value even when no member has that
    /// number, and there are unused ranges such as 14 to 19 and 32 to 49. Changing a number changes
    /// which member an existing short maps to.
    /// </summary>
    internal enum Hindernisart : short
    {
        /// <summary>
        /// Zero is default(Hindernisart), so an unassigned field or array slot of this type reads
        /// as Steilsprung.
        /// </summary>
        Steilsprung = 0,
        Oxer = 1,
        Mauer = 2,
        Graben = 3,
        Hecke = 4,
        Wall = 5,
        Naturhindernis = 6,
        Triplebarre = 7,
        Bodenstange = 8,
        Ständer = 9,
        Cavaletti = 10,
        Kreuz = 11,
        Kreuz_Vorlegestange = 12,
        Trabstangen = 13,

        Kegel_links_pfeil = 20,
        Kegel_rechts_pfeil = 21,
        Durchfahrt = 22,
        Durchfahrt_Mehrfachhindernis = 23,
        Schild_links = 24,
        Schild_rechts = 25,
        Kegel_links = 26,
        Kegel_rechts = 27,
        Kiste = 28,
        Fahroxer = 29,
        /// <summary>
        /// These five are declared among the 20s but numbered 150 to 154, so they come after
        /// Gangart_Rückwärts (111) when values are sorted, for example by Enum.GetValues.
        /// </summary>
        Planke = 150,
        Kasten = 151,
        Dreieck = 152,
        Raute = 153,
        Winkel = 154,

        Startlinie = 30,
        Ziellinie = 31,

        Einritt = 50,
        Blumeninsel = 51,
        Richterturm = 52,
        Baum = 53,
        Flusslauf = 54,

        Linie = 55,
        Kreis = 56,
        Rechteck = 57,
        Hügel = 58,
        Symbol = 59,
        Einfahrt = 60,
        Richtungspfeil = 61,
        Abstandslinie = 62,
        WE_Kegel_links = 63,
        WE_Kegel_rechts = 64,
        Freitext = 70,
        Rind = 100,
        Rückwärts = 101,
        Brücke = 102,
        Tor = 103,
        Pylon = 104,
        /// <summary>
        /// The number 105 has no member, so Tonne follows Pylon at 106.
        /// </summary>
        Tonne = 106,
        Box = 107,
        Gangart_Schritt = 108,
        Gangart_Trab = 109,
        Gangart_Galopp = 110,
        Gangart_Rückwärts = 111,

        /// <summary>
        /// Members prefixed WE_ occupy 200 to 226, with 203 and 204 unused. WE_Glockengasse_Lli is
        /// declared last but is numbered one above WE_Seitw_ü_Stang_Lli.
        /// </summary>
        WE_Tonne = 200,
        WE_2er_Tonne = 201,
        WE_3er_Tonne= 202,
        WE_Brücke = 205,
        WE_Steilsprung = 206,
        WE_Tor = 207,
        WE_Stange = 208,
        WE_Becher_umsetzen = 209,
        WE_Graben = 210,
        WE_Wall = 211,
        WE_Plane= 212,
        WE_Einfacher_Slalom = 213,
        WE_Rückwärtsslalom = 214,
        WE_Pferch = 215,
        WE_Krug = 216,
        WE_Tonne_Garrocha = 217,
        WE_Ringstechen = 218,
        WE_Glockengasse_II = 219,
        WE_Glockengasse_Lre = 220,
        WE_Parallelslalom_7 = 221,
        WE_Parallelslalom_5 = 222,
        WE_Seitw_ü_Stang_II = 223,
        WE_Seitw_ü_Stang_Lre = 224,
        WE_Seitw_ü_Stang_Lli = 225,
        WE_Glockengasse_Lli = 226
    }
}
