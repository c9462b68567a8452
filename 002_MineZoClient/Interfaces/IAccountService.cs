/*
 * Account operations against the server: email confirmation, account info, purchase history and
 * beta invites. Some calls return HTTP status codes and others return nullable results.
 */
using MineZo.Client.Dtos;
using MineZo.Shared.Models.Accounts;
using System.Net;

namespace MineZo.Client.Interfaces
{
    public interface IAccountService
    {
        Task<HttpStatusCode> ConfirmEmailAddressAsync(ConfirmAccountEmailRequest request);
        Task<bool> SendConfirmEmailAddressAsync();
        Task<MyAccountResponse?> GetAccountInfoAsync();
        Task<List<PurchaseListServiceResponse>?> GetPurchasesAsync();
        Task<GetBetaInvitesServiceResponse?> GetBetaInvitesAsync();
        Task<HttpStatusCode> ProcessBetaInviteAsync(ProcessInviteRequest request);
    }
}
