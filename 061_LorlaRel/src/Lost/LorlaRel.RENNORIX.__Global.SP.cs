namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of __Global.ShowInfoMessage: the message text.</summary>
    internal struct SP
    {
      public string vMY7we4RmhAXq5ohm5KRpWFRkg ;
    }
  }
}
