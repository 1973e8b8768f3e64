namespace LorlaRel.RTL
{
    /// <summary>
    /// Root of the kernel's interfaces (Delphi's IInterface); it adds no member.
    /// </summary>
    public interface IInterface
    {
    }
}
