/*
 * Builds the site navigation bar, with a desktop layout and a collapsible mobile layout that show
 * the same two item groups. Initialization builds the upper and lower groups as render fragments
 * and then reads the authentication state. The upper group shows log-in and sign-up links until a
 * username is known, and after that a link to the account page that shows the shortened name.
 * BuildRenderTree always places each fragment in the desktop rows, and places it again inside the
 * mobile panel only while the menu is expanded. ToggleNavMenu flips navIsCollapsed, which controls
 * the mobile panel and the CSS classes derived from it.
 */
#nullable disable

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;

namespace MineZo.Client.Shared.Navigation
{
    public class NavMenu : ComponentBase
    {
        [CascadingParameter] private Task<AuthenticationState> AuthStateTask { get; set; }
        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; }
        [Inject] private ILogger<NavMenu> Logger { get; set; }
        [Inject] private IAuthService AuthService { get; set; }


        private const string LoginText = "Log In";
        private const string SignUpText = "Sign Up";
        private const string ViewAccountText = "View Account";
        /// <summary>
        /// Names longer than this many characters are cut to this length, and TruncateName appends
        /// "...".
        /// </summary>
        private const int UserNameCharacterLimit = 16;


        /// <summary>
        /// Built by BuildUpperNavRenderFragment and rendered in both the desktop nav and the mobile
        /// panel. It reads truncatedUserName each time it runs.
        /// </summary>
        private RenderFragment UpperNavItemsRenderFragment;

        /// <summary>
        /// The lower link group, built once during initialization and rendered in both layouts like
        /// the upper group.
        /// </summary>
        private RenderFragment LowerNavItemsRenderFragment;

        private bool IsModalVisible { get; set; }

        /// <summary>
        /// Starts true, so the mobile panel is not rendered until the toggler button is clicked.
        /// </summary>
        private bool navIsCollapsed = true;
        private AccountDetails accountDetails;
        /// <summary>
        /// A null or blank value means no signed-in name is known, and the upper group then shows
        /// the log-in and sign-up links.
        /// </summary>
        private string truncatedUserName;
        private AuthStateProvider authStateProvider;
        private string AccountText = LoginText;


        /// <summary>
        /// This is applied only to the mobile nav, which is rendered only while expanded, so there
        /// it yields "mobile-nav".
        /// </summary>
        private string NavMenuCssClass => navIsCollapsed ? "mobile-nav collapse" : "mobile-nav";
        /// <summary>
        /// Class on the header logo anchor. It is "mobile-nav-show" while collapsed and
        /// "mobile-nav-hide" while the mobile panel is open.
        /// </summary>
        private string NavHideCssClass => navIsCollapsed ? "mobile-nav-show" : "mobile-nav-hide";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "navbar-container");
            builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_smokyNavbar.webp)");
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "href", "/");
            builder.AddAttribute(6, "class", "navbar-logo-anchor " + NavHideCssClass);
            builder.AddMarkupContent(8, "<img draggable=\"false\" class=\"footer-logo-btn\" src=\"/images/bazaarLogo_small.webp\" alt=\"The Bazaar logo\" width=\"150\" height=\"70\">");
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n\r\n    ");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "navbar-links-container");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "navbar-row navbar");

            // The mobile panel exists only while expanded. The backdrop and the panel both call
            // ToggleNavMenu on click, so clicking the backdrop or any link inside the panel
            // collapses it again.
            if (!navIsCollapsed)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "mobile-nav-backdrop");
                builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
                builder.CloseElement();
                builder.AddMarkupContent(20, "\r\n                ");
                builder.OpenElement(21, "nav");
                builder.AddAttribute(22, "class", NavMenuCssClass);
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "nav-mobile-container");
                builder.AddContent(28, UpperNavItemsRenderFragment);
                builder.AddMarkupContent(29, "\r\n                        ");
                builder.AddContent(30, LowerNavItemsRenderFragment);
                builder.CloseElement();
                builder.CloseElement();
            }

            // Desktop copy of the upper group, rendered whatever the collapse state.
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "nav-content-container");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "desktop-nav");
            builder.OpenElement(37, "nav");
            builder.AddAttribute(38, "style", "justify-content: flex-end;");
            builder.AddContent(40, UpperNavItemsRenderFragment);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(41, "\r\n\r\n        ");

            // The second row holds the desktop form of the lower group and the toggler button that
            // opens and closes the mobile panel.
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "navbar-row navbar navbar-bazaar");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "style", "display: flex; align-items: center; width: 100%");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "desktop-nav");
            builder.AddAttribute(50, "style", "width: 100%;");
            builder.OpenElement(52, "nav");
            builder.AddContent(54, LowerNavItemsRenderFragment);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(55, "\r\n\r\n                ");
            builder.OpenElement(56, "button");
            builder.AddAttribute(57, "title", "Navigation menu");
            builder.AddAttribute(58, "class", "navbar-toggler");
            builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
            builder.AddMarkupContent(61, "<span class=\"navbar-toggler-icon\">...</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n    <img draggable=\"false\" class=\"pagebreak-art-bottom navbar-art-bottom\" src=\"/images/pagebreak_brown.webp\" alt>");
            builder.CloseElement();
        }

        /// <summary>
        /// The fragments are built before the authentication state is awaited, so they exist for
        /// the first render. Once CheckUserAuthState completes, ComponentBase renders again and the
        /// upper group can show the username.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            base.OnInitialized();
            BuildUpperNavRenderFragment();
            BuildLowerNavRenderFragment();
            await CheckUserAuthState();
        }

        private void BuildUpperNavRenderFragment()
        {
            // The lambda reads truncatedUserName when it runs, not when it is created. The choice
            // between the guest links and the account link is therefore made at each render.
            UpperNavItemsRenderFragment = builder =>
            {
                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "nav-items-container-right");

                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "nav-mobile-logo");


                #region LOGO

                // Logo component shown at the top of the mobile panel, with its color and size set
                // through parameters.
                builder.OpenComponent(69, typeof(MineZo.Client.Shared.Graphics.TempoLogo));
                builder.AddComponentParameter(70, "FillColor", "white");
                builder.AddComponentParameter(71, "SVGHeight", "24px");
                builder.AddComponentParameter(72, "SVGWidth", "150px");
                builder.CloseComponent();

                builder.CloseElement();

                #endregion

                builder.AddMarkupContent(73, "\r\n                    ");
                builder.AddMarkupContent(74, "<div class=\"nav-item\"><a class=\"nav-link\" href=\"https://studio.example\" target=\"_blank\">\r\n                            Studio Home\r\n                        </a></div>\r\n                    ");
                builder.AddMarkupContent(75, "<div class=\"nav-item\"><a class=\"nav-link\" href=\"mailto:support@studio.example\" target=\"_blank\">\r\n                            Support\r\n                        </a></div>");

                // With no known name, the guest links are shown. NavLinkMatch.All marks each one
                // active only when the URL matches exactly.
                if (string.IsNullOrWhiteSpace(truncatedUserName))
                {
                    builder.OpenElement(76, "div");
                    builder.AddAttribute(77, "class", "nav-item nav-item-login");
                    builder.OpenComponent(79, typeof(NavLink));
                    builder.AddAttribute(80, "class", "nav-link");
                    builder.AddAttribute(81, "href", "/login");
                    builder.AddAttribute(82, "Match", NavLinkMatch.All);
                    builder.AddAttribute(83, "ChildContent",
                        (RenderFragment)(builder2 =>
                        {
                            builder2.AddContent(84, LoginText);
                        }));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.AddMarkupContent(85, "\r\n                        ");
                    builder.OpenElement(86, "div");
                    builder.AddAttribute(87, "class", "nav-item nav-item-signup");
                    builder.OpenComponent(89, typeof(NavLink));
                    builder.AddAttribute(90, "class", "nav-link");
                    builder.AddAttribute(91, "href", "/signup");
                    builder.AddAttribute(92, "Match", NavLinkMatch.All);
                    builder.AddAttribute(93, "ChildContent",
                        (RenderFragment)(builder2 =>
                        {
                            builder2.AddContent(94, SignUpText);
                        }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else
                {
                    // In the signed-in case there is a single NavLink to /account. Its content is
                    // the shortened name, a separator and the "View Account" text, and it reuses
                    // the nav-item-signup class.
                    builder.OpenElement(95, "div");
                    builder.AddAttribute(96, "class", "nav-item nav-item-signup");
                    builder.OpenComponent(98, typeof(NavLink));
                    builder.AddAttribute(99, "class", "nav-link");
                    builder.AddAttribute(100, "href", "/account");
                    builder.AddAttribute(101, "Match", NavLinkMatch.All);
                    builder.AddAttribute(102, "ChildContent",
                        (RenderFragment)(builder2 =>
                        {
                            builder2.OpenElement(103, "span");
                            builder2.AddContent(105, truncatedUserName);
                            builder2.CloseElement();
                            builder2.AddMarkupContent(106, "\r\n                                ");
                            builder2.AddMarkupContent(107, "<span class=\"nav-item-account-spacer\"> | </span>\r\n                                ");
                            builder2.OpenElement(108, "span");
                            builder2.AddContent(110, ViewAccountText);
                            builder2.CloseElement();
                        }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                builder.CloseElement();
            };
        }

        private void BuildLowerNavRenderFragment()
        {
            // Fixed lower group: a logo link, then one NavLink per NavigationItems.LowerNavItems
            // entry, then the social icons. Each NavLink takes its CSS class, href, match mode and
            // text from its entry.
            LowerNavItemsRenderFragment = builder =>
            {
                builder.OpenElement(111, "div");
                builder.AddAttribute(112, "class", "nav-container-left");

                builder.AddMarkupContent(114, "<a href=\"/\" class=\"navbar-logo-anchor nav-mobile-logo\"><img draggable=\"false\" class=\"footer-logo-btn\" src=\"/images/bazaarLogo_small.webp\" alt=\"The Bazaar logo\" width=\"150\" height=\"70\"></a>");


                // Each ChildContent lambda captures the loop variable. Since C# 5, foreach gives
                // every iteration its own variable, so each link keeps its own text.
                foreach (var item in NavigationItems.LowerNavItems)
                {
                    builder.OpenElement(115, "div");
                    builder.AddAttribute(116, "class", item.CssClass);
                    builder.OpenComponent(118, typeof(NavLink));
                    builder.AddAttribute(119, "class", "nav-link");
                    builder.AddAttribute(120, "href", item.Href);
                    builder.AddAttribute(121, "Match", item.Match);
                    builder.AddAttribute(122, "ChildContent",
                        (RenderFragment)(builder2 =>
                        {
                            builder2.AddContent(123, item.Text);
                        }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "nav-socials");

                builder.OpenElement(127, "div");
                builder.AddAttribute(128, "class", "nav-socials-icons");

                // Social icon component with the five named networks turned off through its Hide
                // parameters.
                builder.OpenComponent(130, typeof(MineZo.Client.Shared.Graphics.SocialLinks));
                builder.AddComponentParameter(131, "FillColor", "var(--tan-500)");
                builder.AddComponentParameter(132, "CssHoverClass", "logo-btn-social-hover-orange");
                builder.AddComponentParameter(133, "HideInsta", true);
                builder.AddComponentParameter(134, "HideReddit", true);
                builder.AddComponentParameter(135, "HideSpotify", true);
                builder.AddComponentParameter(136, "HideTelegram", true);
                builder.AddComponentParameter(137, "HideTwitch", true);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Called from event handlers, so the flip is followed by a re-render that adds or removes
        /// the mobile panel and swaps the logo anchor class.
        /// </summary>
        private void ToggleNavMenu()
        {
            navIsCollapsed = !navIsCollapsed;
        }

        /// <summary>
        /// A null or blank name leaves truncatedUserName as it was. The upper fragment is rebuilt
        /// either way.
        /// </summary>
        private void SetDisplayedUsername(string username)
        {
            if (!string.IsNullOrWhiteSpace(username))
            {
                truncatedUserName = TruncateName(username);
            }

            BuildUpperNavRenderFragment();
        }

        /// <summary>
        /// With the limit of 16, "ExtremelyLongUserName42" (23 characters) becomes
        /// "ExtremelyLongUse...", which is 19 characters. A name of exactly 16 characters is
        /// returned unchanged. Only a non-blank name reaches this method.
        /// </summary>
        private string TruncateName(string name)
        {
            if (name.Length <= UserNameCharacterLimit) return name;

            return name.Substring(0, UserNameCharacterLimit) + "...";
        }

        /// <summary>
        /// Resolves the name in two steps: first the cascaded state, then the injected provider's
        /// own state. Any missing or unauthenticated result keeps the guest links.
        /// </summary>
        private async Task CheckUserAuthState()
        {
            // Without a cascading authentication state there is nothing to check, so a warning is
            // logged and the guest view is kept.
            if (AuthStateTask == null)
            {
                Logger.LogWarning("AuthStateTask is null");
                SetDisplayedUsername(null);
                return;
            }

            var cascadedAuthState = await AuthStateTask;
            var user = cascadedAuthState.User;

            if (user.Identity == null || !user.Identity.IsAuthenticated)
            {
                SetDisplayedUsername(null);
                return;
            }

            // The injected provider must be the app's AuthStateProvider type, because account
            // details come from its GetUserAccountDetails. Any other registered type makes this
            // cast throw InvalidCastException.
            authStateProvider = (AuthStateProvider)AuthStateProvider;
            var authState = await authStateProvider.GetAuthenticationStateAsync();

            // The provider's own state is checked separately from the cascaded one before account
            // details are read.
            if (authState.User == null || authState.User.Identity == null || !authState.User.Identity.IsAuthenticated)
            {
                SetDisplayedUsername(null);
                return;
            }

            // Kept in accountDetails, but only its UserName is used for display.
            accountDetails = authStateProvider.GetUserAccountDetails();
            SetDisplayedUsername(accountDetails.UserName);
        }
    }
}
