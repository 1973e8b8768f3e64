namespace LorlaRel.RENNORIX.WPF{
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Input;
  using System.Windows.Input.StylusPlugIns;
  using LorlaRel.RENNORIX;
  using LorlaRel.RTL;

  /// <summary>
  /// Host mouse button event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void HostMouseButtonEventHandler(
    object _sender, HostMouseButtonEventArgs _e
  );

  /// <summary>
  /// Host mouse event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void HostMouseEventHandler(
    object _sender, HostMouseEventArgs _e
  );

  /// <summary>
  /// Host mouse wheel event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void HostMouseWheelEventHandler(
    object _sender, HostMouseWheelEventArgs _e
  );

  /// <summary>
  /// Key press routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void KeyPressRoutedEventHandler(
    object _sender, KeyPressRoutedEventArgs _e
  );

  /// <summary>
  /// Key routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void KeyRoutedEventHandler(
    object _sender, KeyRoutedEventArgs _e
  );

  /// <summary>
  /// Busy routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_BusyRoutedEventHandler(
    object _sender, DRAROVEL_BusyRoutedEventArgs _e
  );

  /// <summary>
  /// Editor point change routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_EditorPointChangeRoutedEventHandler(
    object _sender, DRAROVEL_EditorPointChangeRoutedEventArgs _e
  );

  /// <summary>
  /// Editor point editing routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_EditorPointEditingRoutedEventHandler(
    object _sender, DRAROVEL_EditorPointEditingRoutedEventArgs _e
  );

  /// <summary>
  /// Editor snap point routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_EditorSnapPointRoutedEventHandler(
    object _sender, DRAROVEL_EditorSnapPointRoutedEventArgs _e
  );

  /// <summary>
  /// Help routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_HelpRoutedEventHandler(
    object _sender, DRAROVEL_HelpRoutedEventArgs _e
  );

  /// <summary>
  /// Hierarchy group routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_HierarchyGroupRoutedEventHandler(
    object _sender, DRAROVEL_HierarchyGroupRoutedEventArgs _e
  );

  /// <summary>
  /// Layer routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_LayerRoutedEventHandler(
    object _sender, DRAROVEL_LayerRoutedEventArgs _e
  );

  /// <summary>
  /// Paint exception routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_PaintExceptionRoutedEventHandler(
    object _sender, DRAROVEL_PaintExceptionRoutedEventArgs _e
  );

  /// <summary>
  /// Paint routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_PaintRoutedEventHandler(
    object _sender, DRAROVEL_PaintRoutedEventArgs _e
  );

  /// <summary>
  /// Renderer routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_RendererRoutedEventHandler(
    object _sender, DRAROVEL_RendererRoutedEventArgs _e
  );

  /// <summary>
  /// Tap routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate void DRAROVEL_TapRoutedEventHandler(
    object _sender, DRAROVEL_TapRoutedEventArgs _e
  );

  /// <summary>
  /// Template producer routed event.
  /// </summary>
  /// <param name="_sender">Source of the event.</param>
  /// <param name="_e">Future arguments.</param>
  public delegate string DRAROVEL_TemplateProducerRoutedEventHandler(
    object _sender, DRAROVEL_TemplateProducerRoutedEventArgs _e
  );

} // namespace LorlaRel.RENNORIX.WPF
