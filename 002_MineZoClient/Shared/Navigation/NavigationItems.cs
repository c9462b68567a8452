/*
 * Holds the fixed list of lower navigation entries, each with display text, a link, and an
 * optional match rule or CSS class.
 */
using Microsoft.AspNetCore.Components.Routing;

using MineZo.Client.Models;

namespace MineZo.Client.Shared.Navigation;

public class NavigationItems
{
  /// <summary>
  /// Only Home sets NavLinkMatch.All, so "/" counts as active only on an exact URL match. The list
  /// is static and mutable, so it is shared by every user of this class.
  /// </summary>
  public static readonly List<NavItem> LowerNavItems = [
    new() { Text = "Home", Href = "/", Match = NavLinkMatch.All },
    new() { Text = "Game", Href = "game" },
    new() { Text = "FAQ", Href = "faq" },
    new() { Text = "Community", Href = "community" },
    new() { Text = "Press", Href = "press" },
    new() { Text = "Download", Href = "download", CssClass = "nav-item nav-item-pre-reg" },
    new() { Text = "Founder's Packs", Href = "founders", CssClass = "nav-item nav-item-founders" },
  ];
}
