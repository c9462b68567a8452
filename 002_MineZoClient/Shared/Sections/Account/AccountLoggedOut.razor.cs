using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Sections.Account;

public partial class AccountLoggedOut
{
        
}
