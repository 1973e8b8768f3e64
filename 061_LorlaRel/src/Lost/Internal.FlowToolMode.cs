namespace Internal
{
  /// <summary>
  /// Mode of the flow tool HydrologyFlowDirectionProcessor (written from its callers): D8 (value 0, the constructor's
  /// direction mode) computes D8 flow directions; Fill labels sinks for the sink fill.
  /// </summary>
  internal enum FlowToolMode
  {
    D8 = 0,
    Fill = 1
  }
}
