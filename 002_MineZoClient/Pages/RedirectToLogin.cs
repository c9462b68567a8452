/*
 * Handles /authentication/login by rendering nothing and checking the injected provider's
 * authentication state. If the user is not authenticated, it navigates client-side to /login, and
 * an authenticated user is left on the empty page.
 */
using MineZo.Client.Authentication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace MineZo.Client.Pages;

[Route("/authentication/login")]
public class RedirectToLogin : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }
    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthProvider.GetAuthenticationStateAsync();
        
        if (!authState.User.Identity.IsAuthenticated)
        {
            // Neither force-loads nor replaces history, so /login is added as a new history entry.
            NavManager.NavigateTo("/login", false, false);
        }
    }
    
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private AuthenticationStateProvider AuthProvider { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager NavManager { get; set; }
}
