namespace A;

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources
{
  private static ResourceManager resourceMan;
  private static CultureInfo resourceCulture;

  internal Resources()
  {
  }

  /// <summary>
  ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  internal static ResourceManager ResourceManager
  {
    get
    {
      if (Resources.resourceMan == null)
        Resources.resourceMan = new ResourceManager(EP.Y(66858), typeof (Resources).Assembly);
      return Resources.resourceMan;
    }
  }

  /// <summary>
  ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
  ///   Ressourcenfallsuchen, die diese stark typisierte Ressourcenklasse verwenden.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  internal static CultureInfo Culture
  {
    get => Resources.resourceCulture;
    set => Resources.resourceCulture = value;
  }

  internal static Bitmap accept
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66867), Resources.resourceCulture);
  }

  internal static Bitmap accept_orange
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66880), Resources.resourceCulture);
  }

  internal static Bitmap add
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66907), Resources.resourceCulture);
  }

  internal static Bitmap application_redo
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66914), Resources.resourceCulture);
  }

  internal static Bitmap application_undo
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66947), Resources.resourceCulture);
  }

  internal static Bitmap application_view_list
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(66980), Resources.resourceCulture);
  }

  internal static Bitmap arrow_branch
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67023), Resources.resourceCulture);
  }

  internal static Bitmap arrow_down
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67048), Resources.resourceCulture);
  }

  internal static Bitmap arrow_left
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67069), Resources.resourceCulture);
  }

  internal static Bitmap arrow_right
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67090), Resources.resourceCulture);
  }

  internal static Bitmap arrow_rotate_anticlockwise
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67113), Resources.resourceCulture);
  }

  internal static Bitmap arrow_rotate_clockwise
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67166), Resources.resourceCulture);
  }

  internal static Bitmap arrow_up
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67211), Resources.resourceCulture);
  }

  internal static Bitmap asterisk_yellow
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67228), Resources.resourceCulture);
  }

  internal static Bitmap award_star_gold_3
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67259), Resources.resourceCulture);
  }

  internal static Bitmap beenden_16
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67294), Resources.resourceCulture);
  }

  internal static Bitmap cancel
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67315), Resources.resourceCulture);
  }

  internal static Bitmap cancel_12px
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67328), Resources.resourceCulture);
  }

  internal static Bitmap clock
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67351), Resources.resourceCulture);
  }

  internal static Bitmap control_down
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67362), Resources.resourceCulture);
  }

  internal static Bitmap control_down_end
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67387), Resources.resourceCulture);
  }

  internal static Bitmap control_down_orange_32
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67420), Resources.resourceCulture);
  }

  internal static Bitmap control_down_weiss
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67465), Resources.resourceCulture);
  }

  internal static Bitmap control_up
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67502), Resources.resourceCulture);
  }

  internal static Bitmap control_up_end
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67523), Resources.resourceCulture);
  }

  internal static Bitmap control_up_orange_32
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67552), Resources.resourceCulture);
  }

  internal static Bitmap control_up_weiss
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67593), Resources.resourceCulture);
  }

  internal static Bitmap cursor
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67626), Resources.resourceCulture);
  }

  internal static Bitmap cursor_frage
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67639), Resources.resourceCulture);
  }

  internal static Bitmap database_go
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67664), Resources.resourceCulture);
  }

  internal static Bitmap database_save
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67687), Resources.resourceCulture);
  }

  internal static Bitmap delete
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67714), Resources.resourceCulture);
  }

  internal static Bitmap dropdowntaste_ohne_rand
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67727), Resources.resourceCulture);
  }

  internal static Bitmap emoticon_smile
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67774), Resources.resourceCulture);
  }

  internal static Bitmap error
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67803), Resources.resourceCulture);
  }

  internal static Bitmap explorer_aufklappen
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67814), Resources.resourceCulture);
  }

  internal static Bitmap explorer_einklappen
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67853), Resources.resourceCulture);
  }

  internal static Bitmap export
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67892), Resources.resourceCulture);
  }

  internal static Bitmap export32
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67905), Resources.resourceCulture);
  }

  internal static Bitmap find
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67922), Resources.resourceCulture);
  }

  internal static Bitmap gis_flaechenmessung
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67931), Resources.resourceCulture);
  }

  internal static Bitmap gis_marker_blau
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(67970), Resources.resourceCulture);
  }

  internal static Bitmap gis_massband
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68001), Resources.resourceCulture);
  }

  internal static Bitmap gis_messung_markierer
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68026), Resources.resourceCulture);
  }

  internal static Bitmap gis_messung_radierer
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68069), Resources.resourceCulture);
  }

  internal static Bitmap gis_pan
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68110), Resources.resourceCulture);
  }

  internal static Bitmap gis_streckenmessung
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68125), Resources.resourceCulture);
  }

  internal static Bitmap help
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68164), Resources.resourceCulture);
  }

  internal static Bitmap import
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68173), Resources.resourceCulture);
  }

  internal static Bitmap knoten_linie
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68186), Resources.resourceCulture);
  }

  internal static Bitmap kopieren
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68211), Resources.resourceCulture);
  }

  internal static Bitmap kopieren_2
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68228), Resources.resourceCulture);
  }

  internal static Bitmap link
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68249), Resources.resourceCulture);
  }

  internal static Bitmap navigation_000_button_white
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68258), Resources.resourceCulture);
  }

  internal static Bitmap navigation_180_button_white
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68313), Resources.resourceCulture);
  }

  internal static Bitmap parcours_sprung
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68368), Resources.resourceCulture);
  }

  internal static Bitmap pencil
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68399), Resources.resourceCulture);
  }

  internal static Bitmap pferd
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68412), Resources.resourceCulture);
  }

  internal static Bitmap printer
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68423), Resources.resourceCulture);
  }

  internal static Bitmap punkt_pferd_grau
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68438), Resources.resourceCulture);
  }

  internal static Bitmap punkt_pferd_rot
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68471), Resources.resourceCulture);
  }

  internal static Bitmap refresh
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68502), Resources.resourceCulture);
  }

  internal static Bitmap refresh_hell
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68517), Resources.resourceCulture);
  }

  internal static Bitmap thumb_up
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68542), Resources.resourceCulture);
  }

  internal static Bitmap turnier_export
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68559), Resources.resourceCulture);
  }

  internal static Bitmap turnier_import
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68588), Resources.resourceCulture);
  }

  internal static Bitmap werkzeug
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68617), Resources.resourceCulture);
  }

  internal static Bitmap world
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68634), Resources.resourceCulture);
  }

  internal static Bitmap zoom
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68645), Resources.resourceCulture);
  }

  internal static Bitmap zoom_in
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68654), Resources.resourceCulture);
  }

  internal static Bitmap zoom_out
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68669), Resources.resourceCulture);
  }

  internal static Bitmap zwischenablage_einfuegen
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68686), Resources.resourceCulture);
  }

  internal static Bitmap zwischenablage_kopie
  {
    get => (Bitmap) Resources.ResourceManager.GetObject(EP.Y(68735), Resources.resourceCulture);
  }
}
