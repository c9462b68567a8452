/*
 * Renders a row of social network icon links inside a section that has a per-instance id. On each
 * parameter update, a table is rebuilt that pairs every network with a deferred fragment factory
 * and that network's Hide flag. Rendering then walks that table, skips the hidden entries, and
 * calls each remaining factory. Each factory opens the matching icon component and passes it the
 * link, the SVG style, the fill color and the hover class. Those values are read when the fragment
 * runs, so they reflect the current parameters.
 */
using MineZo.Client.Shared.Graphics.SocialIcons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.IO;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// Row of social network links with customizable css and fill color.
/// </summary>
public class SocialLinks : ComponentBase
{
    /// <summary>
    /// Fixed link targets, one per network. Each one is handed to its icon component as the
    /// HrefLink parameter.
    /// </summary>
    private const string discordLink = "https://discord.com/invite/kestrelgames";
    private const string instagramLink = "https://www.instagram.com/KestrelGames/";
    private const string redditLink = "https://www.reddit.com/r/KestrelGames/";
    private const string spotifyLink = "https://open.spotify.com/user/kestrelgames";
    private const string telegramLink = "https://t.me/kestrelgamesnews";
    private const string twitchLink = "https://www.twitch.tv/kestrelgames";
    private const string twitterLink = "https://x.com/KestrelGames";
    private const string youtubeLink = "https://youtube.com/kestrelgames";

    /// <summary>
    /// Only Discord and YouTube default to visible. Every other network starts hidden until a
    /// caller passes false for its flag.
    /// </summary>
    [Parameter]
    public bool HideDiscord { get; set; }
    [Parameter]
    public bool HideInsta { get; set; } = true;
    [Parameter]
    public bool HideReddit { get; set; } = true;
    [Parameter]
    public bool HideSpotify { get; set; } = true;
    [Parameter]
    public bool HideTelegram { get; set; } = true;
    [Parameter]
    public bool HideTwitch { get; set; } = true;
    [Parameter]
    public bool HideTwitter { get; set; } = true;
    [Parameter]
    public bool HideYouTube { get; set; }
    [Parameter]
    public string CssHoverClass { get; set; } = "logo-btn-social-hover-white";
    [Parameter]
    public string CssStyles { get; set; } = "";
    [Parameter]
    public string CssStylesSVG { get; set; } = "";
    [Parameter]
    public string FillColor { get; set; } = "white";

    /// <summary>
    /// Null until OnParametersSet first runs. It is then replaced wholesale on every parameter
    /// update, never edited in place.
    /// </summary>
    private Dictionary<string, SocialIcon>? SocialIcons;

    /// <summary>
    /// Helper, need this to combat copy paste shenanigans on websites
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-SocialLinks";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        // The id is produced once, when the field initializes, so it stays the same across
        // re-renders of this instance. Separate instances get different random ids.
        builder.AddAttribute(1, "id", uniqueId);
        builder.AddAttribute(2, "style", CssStyles);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "social-links-icons-container");
        // If the table has not been built yet, the section and empty container still render with
        // no icons.
        if (SocialIcons != null)
        {
            foreach (var icon in SocialIcons.Values)
            {
                if (icon.Hide)
                    continue;
                // The factory runs here, on every render. Each fragment becomes its own content
                // region, so reusing sequence number 5 inside the loop is the expected pattern.
                builder.AddContent(5, icon.Component());
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Helper to add provided RenderFragment
    /// </summary>
    /// <param name="component"></param>
    /// <returns></returns>
    private RenderFragment RenderIcon(RenderFragment component)
    {
        return builder => builder.AddContent(0, component);
    }

    /// <summary>
    /// Creates a RenderFragment for the specified component, parameterized with
    /// href link, CssStylesSVG and FillColor
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="hrefLink"></param>
    /// <returns></returns>
    private RenderFragment CreateRenderFragment<T>(string hrefLink) where T : IComponent
    {
        return builder =>
        {
            // T must declare parameters named HrefLink, CssStylesSVG, FillColor and CssHoverClass,
            // because these attributes are passed to it as component parameters by name.
            builder.OpenComponent<T>(0);
            builder.AddAttribute(1, "HrefLink", hrefLink);
            builder.AddAttribute(2, "CssStylesSVG", CssStylesSVG);
            builder.AddAttribute(3, "FillColor", FillColor);
            builder.AddAttribute(4, "CssHoverClass", CssHoverClass);
            builder.CloseComponent();
        };
    }

    /// <summary>
    /// Rebuilding the table here captures each Hide flag as it is at this update. A later parameter
    /// change takes effect only through the next call to this method.
    /// </summary>
    protected override void OnParametersSet()
    {
        SocialIcons =
        new Dictionary<string, SocialIcon>
        {
                { "Discord", new(() => CreateRenderFragment<DiscordSVG>(discordLink), HideDiscord) },
                { "Instagram", new(() => CreateRenderFragment<InstagramSVG>(instagramLink), HideInsta) },
                { "Reddit", new(() => CreateRenderFragment<RedditSVG>(redditLink), HideReddit) },
                { "Spotify", new(() => CreateRenderFragment<SpotifySVG>(spotifyLink), HideSpotify) },
                { "Telegram", new(() => CreateRenderFragment<TelegramSVG>(telegramLink), HideTelegram) },
                { "Twitch", new(() => CreateRenderFragment<TwitchSVG>(twitchLink), HideTwitch) },
                { "Twitter", new(() => CreateRenderFragment<TwitterSVG>(twitterLink), HideTwitter) },
                { "YouTube", new(() => CreateRenderFragment<YouTubeSVG>(youtubeLink), HideYouTube) },
        }; 
    }

    /// <summary>
    /// Pairs a fragment factory with a visibility flag. Hide is settable, but the table is rebuilt
    /// from parameters on each update, so a change made directly to it is overwritten at the next
    /// update.
    /// </summary>
    public class SocialIcon
    {
        public SocialIcon(Func<RenderFragment> component, bool hide = false)
        {
            Component = component;
            Hide = hide;
        }

        public Func<RenderFragment> Component { get; }
        public bool Hide { get; set; }
    }
}
