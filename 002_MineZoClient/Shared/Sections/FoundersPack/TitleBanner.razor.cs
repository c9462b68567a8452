/*
 * Holds the title and description text for the founders pack banner; the parent page can override
 * both parameters, and the defaults here apply only when it does not.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Sections.FoundersPack;

public partial class TitleBanner : ComponentBase
{
    //////////////////////////////////////////////////////////////////////////////////
    // Parameters passed in from root page
    //////////////////////////////////////////////////////////////////////////////////

    [Parameter]
    public string Title { get; set; } = "Founder's packs";

    [Parameter]
    public string Description { get; set; } = "Prepurchase one of three Founder’s Packs and unlock unique collectibles to show off during battle in The Bazaar. All Founder’s Packs include Closed Beta Access for you—AND a friend!";
}
