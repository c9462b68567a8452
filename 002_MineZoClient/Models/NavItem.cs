/*
 * Describes one navigation link: its text, an optional target, a CSS class that defaults to
 * nav-item, and the NavLink match mode.
 */
using Microsoft.AspNetCore.Components.Routing;

namespace MineZo.Client.Models
{
    public record NavItem
    {
        public string Text { get; set; }
        public string? Href { get; set; }
        public string? CssClass { get; set; } = "nav-item";
        public NavLinkMatch Match { get; set; }
    }
}
