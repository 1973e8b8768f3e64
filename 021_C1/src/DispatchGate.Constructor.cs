internal partial class DispatchGate {
  /// <summary>
  /// Public parameterless constructor; it does no initialization of its own.
  /// </summary>
  public DispatchGate() {
  }
}
