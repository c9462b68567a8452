/*
 * Supplies the parameters of a page title banner: the title, inline styles for its container and
 * carpet banner (which defaults to a purple image), and fixed class names for both.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components;

public partial class PageTitleComponent {
  [Parameter]
  public string CSSContainerStyles { get; set; } = "";
  [Parameter]
  public string CSSCarpetStyles { get; set; } = "background: url(/images/carpetBanner_purple.webp)";
  [Parameter]
  public string Title { get; set; } = "Page Title";

  private const string CONTAINER_CLASSNAME = "ptc-title-container";
  private const string CARPET_CLASSNAME = "ptc-carpet-banner";
}
