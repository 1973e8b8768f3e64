// Suppressing warnings
#pragma warning disable 1591,1587

namespace LorlaRel.RENNORIX
{
}
// Activate warnings
#pragma warning restore 1591,1587
