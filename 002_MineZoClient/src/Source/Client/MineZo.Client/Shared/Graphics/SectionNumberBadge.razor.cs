using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Graphics
{
    public partial class SectionNumberBadge : ComponentBase
    {
        [Parameter]
        public string DisplayNumber { get; set; }

        [Parameter]
        public string CSSStyles { get; set; }
    }
}
