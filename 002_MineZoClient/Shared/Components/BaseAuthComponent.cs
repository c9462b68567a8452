/*
 * Gives derived components the signed-in user. On initialization it awaits the cascaded
 * authentication state when one is supplied and stores its principal in User; otherwise User stays
 * null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace MineZo.Client.Shared.Components
{
    public class BaseAuthComponent : ComponentBase
    {
        [CascadingParameter] private Task<AuthenticationState> AuthStateTask { get; set; }
        protected ClaimsPrincipal User { get; private set; }

        protected override async Task OnInitializedAsync()
        {
            if (AuthStateTask != null)
            {
                var authState = await AuthStateTask;
                User = authState.User;
            }
        }
    }
}
