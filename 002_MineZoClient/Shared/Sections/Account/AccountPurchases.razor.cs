/*
 * Turns the parent's purchase list into a short recent-purchases view, plus a flag for a view-all
 * modal. The view is rebuilt at initialization and again on each parameter update, so a new list
 * from the parent replaces the old selection.
 */
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Shared.Sections.Account;

public partial class AccountPurchases
{
    private const string SECTION_TITLE = "Recent Purchases";
    private const string TARGET_ID = "RECENT PURCHASES";
    private const string LoadingText = "Loading purchases...";

    private string userAccessToken;
    private List<PurchaseListServiceResponse> recentPurchases;

    [Parameter]
    public bool IsLoading { get; set; }

    [Parameter]
    public List<PurchaseListServiceResponse> AccountPurchasesList { get; set; }
        
    [Inject]
    private ILogger<AccountPurchases> Logger { get; set; }

    [Inject]
    private IAuthService AuthService { get; set; }

    [Inject] 
    private IAccountService AccountService { get; set; }

    private bool IsModalVisible { get; set; }
    
    protected override void OnInitialized()
    {
        SetRecentPurchases();
    }

    /// <summary>
    /// Blazor reuses the component when the parent re-renders with a new list, so OnInitialized
    /// alone would leave a stale selection.
    /// </summary>
    protected override void OnParametersSet()
    {
        SetRecentPurchases();
    }

    private void SetRecentPurchases()
    { 
        // Null and empty lists both leave recentPurchases null. Otherwise five purchases yield the
        // three with the latest PurchaseDate, newest first, and two purchases yield both.
        if (AccountPurchasesList != null && AccountPurchasesList.Count > 0)
        {
            recentPurchases = AccountPurchasesList
                .OrderByDescending(p => p.PurchaseDate)
                .Take(3)
                .ToList();
        }
        else
        {
            recentPurchases = null;
        }
    }

    private void OpenViewAllModal()
    {
        IsModalVisible = true;
    }
}
