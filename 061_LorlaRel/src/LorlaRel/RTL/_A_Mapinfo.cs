using System;

namespace LorlaRel.RTL
{
    internal static class LoWord
    {
        public static ushort Value;

        /// <summary>
        /// Runs on first use of Value; if the encoded key token differs from the stored string,
        /// Halt repeats forever.
        /// </summary>
        static LoWord()
        {
            if (Protection.IntegrityGuard.Encode(Convert.ToBase64String(typeof(LoWord).Assembly.GetName().GetPublicKeyToken()), "sJe") != "EB64xcL5NBckSiMTza392zhCJbO6FQr49wxWCvobK7I=")
                while (true) { Protection.IntegrityGuard.Halt(); }
        }
    }
    internal static class PWord
    {
        public static ushort Value;

        /// <summary>
        /// Same check as LoWord; its second argument and expected string must change together.
        /// </summary>
        static PWord()
        {
            if (Protection.IntegrityGuard.Encode(Convert.ToBase64String(typeof(PWord).Assembly.GetName().GetPublicKeyToken()), "HJI") != "20g9upamezWPb7DHddxcbGEJnppvyRZ3ppkK2wG4BVc=")
                while (true) { Protection.IntegrityGuard.Halt(); }
        }
    }
}
