/*
 * Renders the gameplay page from fixed text. It sets the tab title, then builds a container with
 * seven sections in order: welcome banner, curtain, adventure, board, collectibles, PvP and
 * free-to-play. Each section gets its title and description strings as component parameters. The
 * copy lives in the constants here, so changing text means editing these values, while layout
 * belongs to the section components. On initialization the page scrolls the browser to the
 * top-left immediately.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using GameSections = MineZo.Client.Shared.Sections.Game;

namespace MineZo.Client.Pages
{
    [Route("/game")]
    public class Game : ComponentBase
    {
        /// <summary>
        /// Page copy passed by value to the section components; each constant feeds exactly one
        /// named parameter in the render tree below.
        /// </summary>
        private const string PAGE_TITLE = "The Bazaar | Gameplay";
        private const string WELCOME_SUBTITLE_1 = "Merchants & Events";
        private const string WELCOME_DESCRIPTION_1 = "Meet our heroes; a colorful cast of merchant characters competes, showcasing unique wares, vying for achievements and glory.";
        private const string WELCOME_SUBTITLE_2 = "Craft your adventure";
        private const string WELCOME_DESCRIPTION_2 = "Carefully choose your assortment of wares and weapons, tailoring them to your distinct playstyle.  Experiment with different combinations to outsmart and triumph over the competition!";
        private const string WELCOME_SUBTITLE_3 = "Acquire prestige";
        private const string WELCOME_DESCRIPTION_3 = "Display prized collectibles in your profile or trade them on the marketplace, showcasing your achievements and growing your in-game wealth and reputation.";
        private const string CURTAIN_TITLE = "HEROES ABOUND";
        private const string CURTAIN_DESCRIPTION = "With unique card pools, skills, and events, each Hero plays differently than the last.";
        private const string ADVENTURE_TITLE = "CRAFT YOUR ADVENTURE";
        private const string ADVENTURE_DESCRIPTION_1 = "Unleash powerful items—tools of magic, strategy, and cunning—to dominate opponents in thrilling, tactical duels. Items may have unique active and passive effects.";
        private const string ADVENTURE_DESCRIPTION_2 = "Expand your drafting experience by unlocking item packs as you play.";
        private const string LAMPS_TITLE = "THE BOARD";
        private const string LAMPS_DESCRIPTION = "Your board is where you assemble your items and skills into your ultimate strategy!";
        private const string TRADEABLE_TITLE = "TRADEABLE COLLECTIBLES";
        private const string TRADEABLE_DESCRIPTION = "Collect, trade, and show off your rare cosmetics to other players in The Bazaar!";
        private const string PVP_TITLE = "PvP COMBAT";
        private const string PVP_DESCRIPTION = "Play at your own pace with asynchronous drafting against other players!";
        private const string FREE_DESCRIPTION = "The first free to play Hero-Builder for PC and Mac";

        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Each Open, Add and Close call carries a sequence number that Blazor uses to match this
        /// output against the previous render when diffing. The numbers should stay fixed per call
        /// site and keep increasing through the method, so new calls should take fresh numbers
        /// rather than renumbering existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle writes its child content into the document head, so the title is supplied
            // through a render fragment rather than a plain parameter.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, PAGE_TITLE)));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "game-page-container");

            builder.OpenComponent<GameSections.WelcomeBanner>(5);
            // Parameter names are matched by string to properties on the section component, so a
            // name that matches no parameter there fails at render time rather than at compile
            // time.
            builder.AddComponentParameter(6, "Subtitle1", WELCOME_SUBTITLE_1);
            builder.AddComponentParameter(7, "Description1", WELCOME_DESCRIPTION_1);
            builder.AddComponentParameter(8, "Subtitle2", WELCOME_SUBTITLE_2);
            builder.AddComponentParameter(9, "Description2", WELCOME_DESCRIPTION_2);
            builder.AddComponentParameter(10, "Subtitle3", WELCOME_SUBTITLE_3);
            builder.AddComponentParameter(11, "Description3", WELCOME_DESCRIPTION_3);
            builder.CloseComponent();

            builder.OpenComponent<GameSections.CurtainSection>(12);
            builder.AddComponentParameter(13, "Title", CURTAIN_TITLE);
            builder.AddComponentParameter(14, "Description", CURTAIN_DESCRIPTION);
            builder.CloseComponent();

            builder.OpenComponent<GameSections.AdventureSection>(15);
            builder.AddComponentParameter(16, "Title", ADVENTURE_TITLE);
            builder.AddComponentParameter(17, "Description1", ADVENTURE_DESCRIPTION_1);
            builder.AddComponentParameter(18, "Description2", ADVENTURE_DESCRIPTION_2);
            builder.CloseComponent();

            builder.OpenComponent<GameSections.LampsSection>(19);
            builder.AddComponentParameter(20, "Title", LAMPS_TITLE);
            builder.AddComponentParameter(21, "Description", LAMPS_DESCRIPTION);
            builder.CloseComponent();

            builder.OpenComponent<GameSections.TradeableCollectibles>(22);
            builder.AddComponentParameter(23, "Title", TRADEABLE_TITLE);
            builder.AddComponentParameter(24, "Description", TRADEABLE_DESCRIPTION);
            builder.CloseComponent();

            builder.OpenComponent<GameSections.PvPCombat>(25);
            builder.AddComponentParameter(26, "Title", PVP_TITLE);
            builder.AddComponentParameter(27, "Description", PVP_DESCRIPTION);
            builder.CloseComponent();

            // The free-to-play section comes from the home-page sections and receives only a
            // description, with no title.
            builder.OpenComponent<MineZo.Client.Shared.Sections.Home.FreeToPlay>(28);
            builder.AddComponentParameter(29, "Description", FREE_DESCRIPTION);
            builder.CloseComponent();

            // Closes the container div opened before the welcome banner, so all seven sections are
            // its children.
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Runs once per component instance; awaiting here lets the first render proceed while
            // the browser scroll call is in flight.
            await JSRuntime.InvokeVoidAsync("scrollTo", new ScrollToOptions());
        }

        private class ScrollToOptions
        {
            /// <summary>
            /// Serialized as the scrollTo options object: zero offsets target the page origin and
            /// "instant" suppresses smooth scrolling.
            /// </summary>
            public int top { get; set; }
            public int left { get; set; }
            public string behavior { get; set; } = "instant";
        }
    }
}
