/*
 * Renders the founders pack purchase page and drives its checkout flow. On initialization it loads
 * pack descriptions from a static JSON file, reads login and email-verification state from the
 * cascading authentication state, and asks the purchase service which packs are available to
 * decide whether the physical vinyl is sold out. The render tree draws one section per pack with a
 * buy button, a comparison table whose country choice feeds later purchase requests, and a modal
 * holding the shipping screen. Tier 1 and Tier 2 buttons create a purchase record and open the
 * returned checkout link through JavaScript; Tier 3 and the standalone button open the modal
 * instead.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using MineZo.Client.Models;
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Elements;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.FoundersPack;
using System.Net.Http.Json;
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MineZo.Client.Dtos;
using MineZo.Client.Services;
using MineZo.Client.Utilities;

namespace MineZo.Client.Shared.Sections.FoundersPack;

/// <summary>
/// Builds all of its markup in code, so every visible element comes from BuildRenderTree, and field
/// changes reach the page only when the framework rerenders after a lifecycle step or an event
/// callback.
/// </summary>
public class FoundersPackMain : ComponentBase
{

    /// <summary>
    /// Stays null when the JSON request in OnInitializedAsync fails. The render tree then shows the
    /// apology text instead of the pack sections, and only the modal is still rendered.
    /// </summary>
    private FoundersPackData[] foundersPacksData;


    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private HttpClient Http { get; set; }
    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; }
    [Inject]
    private ILogger<FoundersPackMain> Logger { get; set; }
    [Inject]
    private IJSRuntime JS { get; set; }
    [Inject]
    private IPurchaseService PurchaseService { get; set; }
    [Inject]
    private IAuthService AuthService { get; set; }

    [Parameter]
    public string FoundersPacksDataPath { get; set; } = "/data/FoundersPacks.json?v=1.6";

    /// <summary>
    /// Holds the injected provider cast to the app's AuthStateProvider type so that
    /// GetUserAccountDetails can be called. The explicit cast throws InvalidCastException if a
    /// different provider type is registered.
    /// </summary>
    private AuthStateProvider? authStateProvider;

    /// <summary>
    /// Passed to both kinds of CtaButton. It is set true at the start of initialization and at the
    /// start of PurchaseTier. It is reset by the end of initialization, by SendToStripe, by
    /// NavigateToLogin and by the unverified-email branch.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Combined with isVerified as !isAuthenticated || !isVerified to disable every buy button.
    /// isVerified is only assigned when the user is authenticated, so it keeps its default of false
    /// otherwise.
    /// </summary>
    private bool isAuthenticated;
    private bool isVerified;
    /// <summary>
    /// Two-way bound to ModalWrapper through IsModalVisibleChanged, so the modal can close itself
    /// and write false back into this field.
    /// </summary>
    private bool IsModalVisible;
    /// <summary>
    /// Cleared only at the end of a GetFoundersPacks call that received a non-empty list. It stays
    /// true when the service returns null or an empty list.
    /// </summary>
    private bool isFoundersPacksLoading;


    // Data
    private const string SectionIdTier1 = "section-tier1";
    /// <summary>
    /// These section ids are used twice: as the id attribute of each tier section through
    /// GetTierElementId, and as the scroll targets of the nav buttons. Both uses must name the same
    /// value, or a nav button will scroll to nothing.
    /// </summary>
    private const string SectionIdTier2 = "section-tier2";
    private const string SectionIdTier3 = "section-tier3";
    private const string SectionIdCompare = "section-compare";
    /// <summary>
    /// The nav labels are fixed strings and are not taken from the JSON prices. The per-pack buy
    /// buttons use pack.Price instead. The trailing "**" points to the shipping footnote rendered
    /// near the bottom of the page.
    /// </summary>
    private const string SectionTier1ButtonText = "Tier 1 - $33";
    private const string SectionTier2ButtonText = "Tier 2 - $66";
    private const string SectionTier3ButtonText = "Tier 3 - $99**";
    private const string SectionCompareButtonText = "Comparison";
    /// <summary>
    /// GetFoundersPacks picks one of these two notices. The "almost sold out" text stays in place
    /// until the service answers, and also when it returns no packs.
    /// </summary>
    private const string VinylAlmostSoldOutNotice = "Physical Vinyl Almost Sold Out!";
    private const string VinylSoldOutNotice = "Physical Vinyl Sold Out!";
    /// <summary>
    /// Which title applies is decided once, at the end of OnInitializedAsync. A user who is both
    /// authenticated and verified keeps the empty title.
    /// </summary>
    private const string UnauthenticatedButtonTitle = "You must be logged in to purchase a founders pack";
    private const string UnverifiedButtonTitle = "You must verify your account email to purchase a founders pack";
    
    /// <summary>
    /// The service's availability list. It is only scanned for the first entry that requires an
    /// address.
    /// </summary>
    private List<GetPurchaseFoundersPackResponse> foundersPacks;

    private string vinylNoteText = VinylAlmostSoldOutNotice;
    /// <summary>
    /// Starts at StripeUtils.DefaultCountryCode. TierTable updates it through OnCountryChange, and
    /// PurchaseTier sends the current value with each Tier 1 or Tier 2 purchase request.
    /// </summary>
    private string selectedCountryCode = StripeUtils.DefaultCountryCode;
    /// <summary>
    /// Passed to both TierTable and the shipping screen so that they show the same sold-out state
    /// as the vinyl note.
    /// </summary>
    private bool isPhysicalVinylSoldOut;

    private string buttonTitleText = string.Empty;

    /// <summary>
    /// The numeric first argument of each builder call is a sequence number tied to its position in
    /// this method; the renderer uses these numbers to diff one render against the next. Inside the
    /// pack loop the same numbers repeat on every iteration. The layout is: page-break art, then
    /// either the apology or the content block, then the modal, which is always rendered.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "founders-pack-purchase-main");
        __builder.AddAttribute(2, "b-yweqto8bjy");
        __builder.AddMarkupContent(3, "<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-yweqto8bjy>");

        // Only the JSON load decides this branch. The availability data from the purchase service
        // does not affect whether the sections are shown.
        if (foundersPacksData == null)
        {
            __builder.AddMarkupContent(4, "<h2 b-yweqto8bjy>Sorry about that!</h2>\r\n        ");
            __builder.AddMarkupContent(5, "<p b-yweqto8bjy>Unable to load Founder's Pack data at this time.  Please try again later.</p>");
        }
        else
        {
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "founders-pack-purchase-content");
            __builder.AddAttribute(8, "b-yweqto8bjy");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "founders-pack-section-nav");
            __builder.AddAttribute(11, "b-yweqto8bjy");
            __builder.OpenElement(12, "button");
            // Each nav button passes a section id to scrollToTarget, which leaves the scrolling to
            // a JavaScript function.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(13, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => {scrollToTarget(SectionIdTier1);})));
            __builder.AddAttribute(14, "b-yweqto8bjy");
            __builder.AddContent(15, System.Convert.ToString(SectionTier1ButtonText));
            __builder.CloseElement();
            __builder.AddMarkupContent(16, "\r\n                ");
            __builder.OpenElement(17, "button");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(18, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => {scrollToTarget(SectionIdTier2);})));
            __builder.AddAttribute(19, "b-yweqto8bjy");
            __builder.AddContent(20, System.Convert.ToString(SectionTier2ButtonText));
            __builder.CloseElement();
            __builder.AddMarkupContent(21, "\r\n                ");
            __builder.OpenElement(22, "button");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(23, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => {scrollToTarget(SectionIdTier3);})));
            __builder.AddAttribute(24, "b-yweqto8bjy");
            __builder.AddContent(25, System.Convert.ToString(SectionTier3ButtonText));
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\r\n                ");
            __builder.OpenElement(27, "button");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(28, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(() => {scrollToTarget(SectionIdCompare);})));
            __builder.AddAttribute(29, "b-yweqto8bjy");
            __builder.AddContent(30, System.Convert.ToString(SectionCompareButtonText));
            __builder.CloseElement();
            __builder.CloseElement();

            // Packs are rendered in JSON array order. The pack local is declared inside the loop
            // body, so each lambda below captures its own pack. This matters because the click
            // handler runs long after the loop has finished.
            FoundersPackData[] packs = foundersPacksData;
            for (int index = 0; index < packs.Length; index++)
            {
                FoundersPackData pack = packs[index];
                __builder.OpenComponent<ObserverWrapper>(31);
                __builder.AddComponentParameter(32, "CSSStyles", "text-align: center;");
                __builder.AddComponentParameter(33, "ClassName", "observer-fadeInSlide");
                __builder.AddComponentParameter(34, "ThresholdValue", 0.1f);
                __builder.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                    __builder2.OpenElement(36, "section");
                    __builder2.AddAttribute(37, "id", this.GetTierElementId(pack.Tier));
                    // Every tier except Tier2 gets the extra tier1-section class. Tier2 is also
                    // the only tier whose image block is placed before the text (below), while the
                    // others place it after, so the class and the image position change together.
                    __builder2.AddAttribute(38, "class", "tier-section " + (pack.Tier != FoundersPackTier.Tier2 ? "tier1-section" : ""));
                    __builder2.AddAttribute(39, "b-yweqto8bjy");
                    if (pack.ImagePath != null && pack.Tier == FoundersPackTier.Tier2)
                    {
                        __builder2.OpenElement(40, "div");
                        __builder2.AddAttribute(41, "class", "tier-image-container");
                        __builder2.AddAttribute(42, "b-yweqto8bjy");
                        __builder2.OpenElement(43, "img");
                        __builder2.AddAttribute(44, "class", "tier-bg-image");
                        __builder2.AddAttribute(45, "src", pack.ImagePath);
                        __builder2.AddAttribute(46, "b-yweqto8bjy");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(47, "\r\n                                ");
                        __builder2.OpenComponent<FoundersRewardsCarousel>(48);
                        __builder2.AddComponentParameter(49, "TierContents", pack.TierContents);
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }

                    __builder2.OpenElement(50, "div");
                    __builder2.AddAttribute(51, "class", "tier-information");
                    __builder2.AddAttribute(52, "b-yweqto8bjy");
                    __builder2.OpenElement(53, "h2");
                    __builder2.AddAttribute(54, "class", "tier-information-title");
                    __builder2.AddAttribute(55, "b-yweqto8bjy");
                    __builder2.AddContent(56, System.Convert.ToString(pack.Name));
                    __builder2.CloseElement();
                    // Packs with no TierContents render only the title, the buy button and any
                    // notes.
                    if (pack.TierContents != null)
                    {
                        foreach (FoundersPackTierContents packTierContent in pack.TierContents)
                        {
                            __builder2.OpenElement(57, "div");
                            __builder2.AddAttribute(58, "class", "tier-contents");
                            __builder2.AddAttribute(59, "b-yweqto8bjy");
                            __builder2.OpenElement(60, "p");
                            __builder2.AddAttribute(61, "class", "tier-contents-label");
                            __builder2.AddAttribute(62, "b-yweqto8bjy");
                            __builder2.AddContent(63, packTierContent.Label);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(64, "\r\n                                        ");
                            __builder2.OpenElement(65, "p");
                            __builder2.AddAttribute(66, "class", "tier-contents-description");
                            __builder2.AddAttribute(67, "b-yweqto8bjy");
                            __builder2.AddContent(68, packTierContent.Description);
                            __builder2.CloseElement();

                            // String == is an ordinal, case-sensitive comparison, so only a
                            // content entry labelled exactly "Vinyl" gets the sold-out or
                            // almost-sold-out note.
                            if (packTierContent.Label == "Vinyl")
                            {
                                __builder2.OpenElement(69, "p");
                                __builder2.AddAttribute(70, "class", "tier-contents-note");
                                __builder2.AddAttribute(71, "b-yweqto8bjy");
                                __builder2.OpenElement(72, "i");
                                __builder2.AddAttribute(73, "b-yweqto8bjy");
                                __builder2.AddContent(74, vinylNoteText);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }

                            __builder2.CloseElement();
                        }
                    }

                    __builder2.OpenComponent<CtaButton>(75);
                    __builder2.AddComponentParameter(76, "isLoading", isLoading);
                    // Only disables the button. PurchaseTier still checks authentication and email
                    // verification again itself when it runs.
                    __builder2.AddComponentParameter(77, "isDisabled", !isAuthenticated || !isVerified);
                    __builder2.AddComponentParameter(78, "ButtonCssStyle", "font-family: var(--font-sud); letter-spacing: 1px;");
                    // A Tier3 pack whose Price is "$99" produces "Buy Now: $99**". Other tiers get
                    // no suffix.
                    __builder2.AddComponentParameter(79, "ButtonText", "Buy Now: " + pack.Price + (pack.Tier == FoundersPackTier.Tier3 ? "**" : ""));
                    __builder2.AddComponentParameter(80, "ButtonTitleText", buttonTitleText);
                    // Every pack button goes through PurchaseFoundersTier with the pack's tier, so
                    // a Tier3 button opens the modal rather than starting a purchase.
                    __builder2.AddComponentParameter(81, "OnButtonClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (System.Func<System.Threading.Tasks.Task>)(() => this.PurchaseFoundersTier(pack.Tier))));
                    __builder2.CloseComponent();
                    if (pack.AdditionalNotes != null)
                    {
                        __builder2.OpenElement(82, "p");
                        __builder2.AddAttribute(83, "class", "previous-tier-summary");
                        __builder2.AddAttribute(84, "b-yweqto8bjy");
                        __builder2.AddContent(85, pack.AdditionalNotes);
                        __builder2.CloseElement();
                    }

                    __builder2.CloseElement();
                    // Tier1 limits its carousel to a single slide and hides the carousel buttons.
                    // Tier3 passes null for MaxSlides and false for HideButtons.
                    if (pack.ImagePath != null && pack.Tier != FoundersPackTier.Tier2)
                    {
                        __builder2.OpenElement(86, "div");
                        __builder2.AddAttribute(87, "class", "tier-image-container");
                        __builder2.AddAttribute(88, "b-yweqto8bjy");
                        __builder2.OpenElement(89, "img");
                        __builder2.AddAttribute(90, "class", "tier-bg-image");
                        __builder2.AddAttribute(91, "src", pack.ImagePath);
                        __builder2.AddAttribute(92, "b-yweqto8bjy");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(93, "\r\n                                ");
                        __builder2.OpenComponent<FoundersRewardsCarousel>(94);
                        __builder2.AddComponentParameter(95, "TierContents", pack.TierContents);
                        __builder2.AddComponentParameter(96, "MaxSlides", pack.Tier == FoundersPackTier.Tier1 ? (int?)1 : null);
                        __builder2.AddComponentParameter(97, "HideButtons", pack.Tier == FoundersPackTier.Tier1);
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
            }

            __builder.OpenComponent<ObserverWrapper>(98);
            __builder.AddComponentParameter(99, "CSSStyles", "text-align: center;");
            __builder.AddComponentParameter(100, "ClassName", "observer-fadeInSlide");
            __builder.AddAttribute(101, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.AddMarkupContent(102, "<img class=\"tier-section-flourish\" src=\"/images/flourish_frame.webp\" alt role=\"presentation\" b-yweqto8bjy>");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(103, "\r\n\r\n            ");
            __builder.OpenComponent<ObserverWrapper>(104);
            __builder.AddComponentParameter(105, "CSSStyles", "text-align: center;");
            __builder.AddComponentParameter(106, "ClassName", "observer-fadeInSlide");
            __builder.AddAttribute(107, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenComponent<FoundersRewardsSpotlight>(108);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(109, "\r\n\r\n            ");
            // A standalone buy button with a fixed label. It opens the modal directly, which is
            // the same path a Tier3 pack button takes.
            __builder.OpenComponent<CtaButton>(110);
            __builder.AddComponentParameter(111, "isLoading", isLoading);

            __builder.AddComponentParameter(112, "isDisabled", !isAuthenticated || !isVerified);
            __builder.AddComponentParameter(113, "ContainerCssStyle", "max-width: 400px; margin-inline: auto;");
            __builder.AddComponentParameter(114, "ButtonCssStyle", "font-family: var(--font-sud); letter-spacing: 1px;");
            __builder.AddComponentParameter(115, "ButtonText", "Buy Now: $99**");
            __builder.AddComponentParameter(116, "ButtonTitleText", buttonTitleText);
            __builder.AddComponentParameter(117, "OnButtonClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (new System.Action(this.OpenModal))));
            __builder.CloseComponent();
            __builder.AddMarkupContent(118, "\r\n\r\n            ");
            __builder.OpenComponent<ObserverWrapper>(119);
            __builder.AddComponentParameter(120, "CSSStyles", "text-align: center;");
            __builder.AddComponentParameter(121, "ClassName", "observer-fadeInSlide");
            __builder.AddAttribute(122, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.AddMarkupContent(123, "<img class=\"tier-section-flourish\" src=\"/images/flourish_frame.webp\" alt role=\"presentation\" b-yweqto8bjy>");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(124, "\r\n\r\n            ");
            __builder.OpenComponent<ObserverWrapper>(125);
            __builder.AddComponentParameter(126, "CSSStyles", "text-align: center;");
            __builder.AddComponentParameter(127, "ClassName", "observer-fadeInSlide");
            __builder.AddAttribute(128, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                // TierTable gets the comparison id, which the "Comparison" nav button scrolls to,
                // along with the current country, the sold-out flag, and the callback that writes
                // the country back into selectedCountryCode.
                __builder2.OpenComponent<TierTable>(129);
                __builder2.AddComponentParameter(130, "SectionId", SectionIdCompare);
                __builder2.AddComponentParameter(131, "ShippingCountry", selectedCountryCode);
                __builder2.AddComponentParameter(132, "IsPhysicalVinylSoldOut", isPhysicalVinylSoldOut);
                __builder2.AddComponentParameter(133, "OnSelectedCountryChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, new System.Action<string>(OnCountryChange)));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(134, "\r\n\r\n            ");
            __builder.OpenComponent<ObserverWrapper>(135);
            __builder.AddComponentParameter(136, "CSSStyles", "text-align: center;");
            __builder.AddComponentParameter(137, "ClassName", "observer-fadeInSlide");
            __builder.AddComponentParameter(138, "ThresholdValue", 0.1f);
            __builder.AddAttribute(139, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenElement(140, "div");
                __builder2.AddAttribute(141, "class", "footnote-container");
                __builder2.AddAttribute(142, "b-yweqto8bjy");
                __builder2.AddMarkupContent(143, "<p class=\"footnote\" b-yweqto8bjy><span class=\"footnote-label\" b-yweqto8bjy>† Note: </span>Full gem amount to purchase our first two locked heroes: Pygmalien and Dooley.</p>\r\n                    ");
                __builder2.AddMarkupContent(144, "<p class=\"footnote\" b-yweqto8bjy><span class=\"footnote-label\" b-yweqto8bjy>*Note: </span>The Physical edition of the Founder's Album is only available for the first 5,000 Tier 3 purchases, shipping in Q2 2025. Grab it before it runs out!</p>\r\n                    ");
                __builder2.AddMarkupContent(145, "<p class=\"footnote\" b-yweqto8bjy><span class=\"footnote-label\" b-yweqto8bjy>**Note: </span>Price does not include shipping for Vinyl Album.</p>\r\n                    ");
                __builder2.OpenElement(146, "p");
                __builder2.AddAttribute(147, "class", "footnote");
                __builder2.AddAttribute(148, "b-yweqto8bjy");
                __builder2.OpenElement(149, "strong");
                __builder2.AddAttribute(150, "b-yweqto8bjy");
                __builder2.AddContent(151, "This product grants immediate access to digital content and contains item(s) that are made-to-order and personalized. By completing this purchase, you acknowledge that all these items are non-refundable and you waive any and all cancellation rights.");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }


        // Placed outside the null check on foundersPacksData, so the modal and its shipping screen
        // exist even when the pack data failed to load.
        __builder.OpenComponent<ModalWrapper>(152);
        __builder.AddComponentParameter(153, "NoHeader", true);
        __builder.AddComponentParameter(154, "NoFooter", true);
        __builder.AddComponentParameter(155, "CSSContentStyles", "background: transparent; padding: 0;");
        __builder.AddComponentParameter(156, "CSSBodyStyles", "display: flex; justify-content: center;");
        __builder.AddComponentParameter(157, "IsModalVisible", IsModalVisible);
        // Writes the value reported by the modal back into IsModalVisible, which keeps the field
        // and the modal's own state in agreement after the modal closes itself.
        __builder.AddComponentParameter(158, "IsModalVisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsModalVisible = __value, IsModalVisible)));
        __builder.AddAttribute(159, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            __builder2.OpenComponent<FoundersPackShippingScreen>(160);
            // Receives the same flag as the modal, so the shipping screen knows when it is being
            // shown.
            __builder2.AddComponentParameter(161, "ShippingScreenIsOpen", IsModalVisible);
            __builder2.AddComponentParameter(162, "IsFoundersPacksLoading", isFoundersPacksLoading);
            __builder2.AddComponentParameter(163, "IsPhysicalVinylSoldOut", isPhysicalVinylSoldOut);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    /// <summary>
    /// When nothing cascades this task, initialization leaves isAuthenticated false and
    /// PurchaseTier sends the user to the login page.
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState>? AuthStateTask { get; set; }

    /// <summary>
    /// The steps run in order: load the JSON, read the auth state, query availability, choose the
    /// button title, then clear isLoading. The framework renders at the first incomplete await, so
    /// early renders show the buttons in their loading state.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        isLoading = true;
        isFoundersPacksLoading = true;

        try
        {
            // GetFromJsonAsync throws on a non-success status or on malformed JSON. The catch logs
            // the error and leaves foundersPacksData null.
            foundersPacksData = await Http.GetFromJsonAsync<FoundersPackData[]>(FoundersPacksDataPath);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Unable to load founders pack data");
        }
        if (AuthStateTask != null)
        {
            ClaimsPrincipal? user = (await AuthStateTask).User;
            if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
            {
                isAuthenticated = false;
            }
            else
            {
                // Account details come from the app-specific provider, not from claims.
                // IsEmailVerified decides isVerified.
                authStateProvider = (AuthStateProvider) AuthStateProvider;
                AccountDetails userAccountDetails = authStateProvider.GetUserAccountDetails();
                isAuthenticated = true;
                isVerified = userAccountDetails.IsEmailVerified;
            }
        }

        // Runs whether or not the user is authenticated, because the sold-out state is shown to
        // everyone.
        await GetFoundersPacks();

        // Unauthenticated takes precedence over unverified, since an unauthenticated user also has
        // isVerified false.
        if (!isAuthenticated)
        {
            buttonTitleText = UnauthenticatedButtonTitle;
        }
        else if (!isVerified)
        {
            buttonTitleText = UnverifiedButtonTitle;
        }

        // Cleared only after every await above has completed.
        isLoading = false;
    }

    /// <summary>
    /// Finds the first pack that requires an address and takes its enabled flag as the vinyl's
    /// availability, then updates the vinyl note to match.
    /// </summary>
    private async Task GetFoundersPacks()
    {
        foundersPacks = await PurchaseService.GetFoundersPacksAsync();

        if (foundersPacks == null || foundersPacks.Count == 0)
        {
            Logger.LogWarning("Founders packs list is empty");
            return;
        }

        // Only the first pack that requires an address counts. For example, given [A:
        // RequiresAddress=false, B: RequiresAddress=true, IsEnabled=false], B sets
        // isPhysicalVinylSoldOut to true. If no pack requires an address, the flag keeps its
        // earlier value.
        foreach (GetPurchaseFoundersPackResponse foundersPack in foundersPacks)
        {
            if (foundersPack.RequiresAddress)
            {
                isPhysicalVinylSoldOut = !foundersPack.IsEnabled;
                break;
            }
        }

        if (isPhysicalVinylSoldOut)
        {
            vinylNoteText = VinylSoldOutNotice;
        }
        else
        {
            vinylNoteText = VinylAlmostSoldOutNotice;
        }

        isFoundersPacksLoading = false;
    }

    /// <summary>
    /// Maps the display enum onto the purchase service's TierType. Tier3 is not bought here; it
    /// opens the shipping modal instead.
    /// </summary>
    private async Task PurchaseFoundersTier(FoundersPackTier tier)
    {
        switch (tier)
        {
            case FoundersPackTier.Tier1:
                await PurchaseTier(TierType.Tier1);
                break;
            case FoundersPackTier.Tier2:
                await PurchaseTier(TierType.Tier2);
                break;
            case FoundersPackTier.Tier3:
                OpenModal();
                break;
            default:
                Logger.LogWarning("Invalid founders pack tier selected");
                break;
        }
    }

    private async Task PurchaseTier1()
    {
        await PurchaseTier(TierType.Tier1);
    }

    private async Task PurchaseTier2()
    {
        await PurchaseTier(TierType.Tier2);
    }

    /// <summary>
    /// Splits the returned payment link with StripeUtils.ParsePaymentUrl and passes the base URL
    /// and the query parameters separately to the openFoundersPurchaseLink JavaScript function. A
    /// missing or unparsable link only logs a warning. Every exit path clears isLoading.
    /// </summary>
    private async Task SendToStripe(CreatePurchaseRecordResponseDto purchaseDto)
    {
        if (purchaseDto == null || purchaseDto.PaymentLink == null)
        {
            Logger.LogWarning("No payment link to redirect to");
            isLoading = false;
            return;
        }

        StripeUtils.CheckoutLink? checkoutLink = StripeUtils.ParsePaymentUrl(purchaseDto.PaymentLink);
        if (checkoutLink == null)
        {
            Logger.LogWarning("Failed to parse payment url");
            isLoading = false;
            return;
        }

        try
        {
            // A JavaScript failure is logged rather than rethrown, so the button leaves its
            // loading state either way.
            await JS.InvokeVoidAsync("openFoundersPurchaseLink", checkoutLink.Url, checkoutLink.QueryParameters);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error invoking openFoundersPurchaseLink");
        }

        isLoading = false;
    }

    /// <summary>
    /// Checks the same conditions that disable the buttons. An unauthenticated user goes to login,
    /// an unverified user goes to /account, and otherwise a purchase record is created for the tier
    /// and the current shipping country.
    /// </summary>
    private async Task PurchaseTier(TierType tier)
    {
        isLoading = true;

        if (AuthStateTask != null)
        {
            ClaimsPrincipal? user = (await AuthStateTask).User;
            if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
            {
                NavigateToLogin();
                return;
            }

            authStateProvider = (AuthStateProvider) AuthStateProvider;
            AccountDetails userAccountDetails = authStateProvider.GetUserAccountDetails();

            if (!userAccountDetails.IsEmailVerified)
            {
                // Takes the user to the account page, where the email can be verified, instead of
                // attempting a purchase.
                NavManager.NavigateTo("/account");
                isLoading = false;
                return;
            }

            // Sends the country code stored by OnCountryChange, so a country picked in the
            // comparison table applies to Tier 1 and Tier 2 purchases.
            CreatePurchaseRecordResponseDto? purchaseRecordDto = await PurchaseService.PurchaseTierAsync(tier, selectedCountryCode, false);

            // When the service returns null, no redirect happens.
            if (purchaseRecordDto != null)
            {
                await SendToStripe(purchaseRecordDto);
            }

            return;
        }

        // Reached only when no authentication state cascades into the component.
        NavigateToLogin();
    }

    private async void scrollToTarget(string id)
    {
        // Hands the element id to a JavaScript function of the same name.
        await JS.InvokeVoidAsync("scrollToTarget", id);
    }

    private void NavigateToLogin()
    {
        string relativePath = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"login?returnUrl={Uri.EscapeDataString(relativePath)}", true);
        isLoading = false;
    }

    private void OnCountryChange(string value)
    {
        // Stores whatever code TierTable reports, without validation. Because the change arrives
        // through an EventCallback, the component rerenders and TierTable receives the new value
        // back.
        selectedCountryCode = value;
    }

    private void OpenModal()
    {
        // Called from an EventCallback, so the component rerenders afterwards and passes true to
        // the modal and the shipping screen.
        IsModalVisible = true;
    }

    /// <summary>
    /// Maps a tier onto its section id. Any other value gets an empty id, which no nav button
    /// targets.
    /// </summary>
    private string GetTierElementId(FoundersPackTier tier)
    {
        switch (tier)
        {
            case FoundersPackTier.Tier1:
                return SectionIdTier1;
            case FoundersPackTier.Tier2:
                return SectionIdTier2;
            case FoundersPackTier.Tier3:
                return SectionIdTier3;
            default:
                return "";
        }
    }
}
