/*
 * Holds a parent-supplied address list and one AddressInfoDto being edited. StateChanged writes a
 * chosen state into that DTO, which the field initializer creates up front.
 */
using System.Linq.Expressions;
using MineZo.Client.Dtos;
using MineZo.Client.Shared.Elements;
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MineZo.Client.Shared.Sections.Account;

public partial class Address
{
    [Parameter]
    public List<AddressInfoDto> Addresses { get; set; }
        
    private void StateChanged(string state)
    {
        address.State = state;
    }

    private AddressInfoDto address = new AddressInfoDto();
}
