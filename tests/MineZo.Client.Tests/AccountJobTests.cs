/*
 * End-to-end account tests. Each one drives the real pages or services, then checks the rendered
 * markup, the navigation, local storage and the backend's in-memory records. xUnit builds a new
 * class instance for every test, so each test has its own _browser, with fresh backend state,
 * disposed through Dispose. SignUpAsync leaves the new account's tokens in local storage, so tests
 * clear storage or log in again to act as another user. MarkPaid is called directly to reach paid
 * purchases, which the site itself never produces.
 */
using Bunit;
using MineZo.Client.Interfaces;
using MineZo.Client.Services;
using MineZo.Client.Shared.Components;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Auth;

namespace MineZo.Client.Tests;

/// <summary>The account jobs, each through the real pages and services against the backend stand-in.</summary>
public class AccountJobTests : IDisposable
{
    private readonly Browser _browser = new();

    public void Dispose() => _browser.Dispose();

    [Fact]
    public async Task SignUpWithCaptchaRulesAndReferralGoesToRequestVerifyEmailSignedIn()
    {
        await _browser.SignUpAsync("referrer");
        Guid referralCode = _browser.Backend.FindByUserName("referrer")!.ReferralCode;
        // Clearing storage drops the referrer's tokens, so the sign-up page opens signed out.
        _browser.LocalStorage.Clear();

        var page = _browser.Open("/signup?referral=" + referralCode);
        // This address has no dot after the domain label, so it fails the e-mail pattern and
        // submit stays disabled.
        page.Find("#email-input").Input("newbie@example");
        Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));
        page.Find("#email-input").Input("newbie@example.com");
        page.Find("button[type=submit]").Click();

        var captcha = page.WaitForComponent<ReCAPTCHA>();
        // The backend removes a captcha token when it verifies it, so each issued token passes
        // once; the test hands it in as the widget callback would.
        string token = await _browser.CaptchaTokenAsync();
        await page.InvokeAsync(() => captcha.Instance.RecaptchaCallback(token));

        page.WaitForElement("#username-input").Input("newbie");
        page.Find("#password-input").Input("Secretpass12");
        // The username verdict arrives asynchronously, so the test waits for it before checking
        // the consent gate.
        page.WaitForAssertion(() => Assert.Contains("newbie is valid", page.Find(".username-validation-criteria-container").TextContent));
        Assert.Contains("You must confirm all three to continue", page.Markup);
        Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));
        // All three consent boxes must be checked before submit enables.
        foreach (string id in new[] { "#tempo-privacy-policy", "#tempo-terms", "#age-confirmation" })
            page.Find(id).Change(true);
        page.Find("button[type=submit]").Click();

        page.WaitForAssertion(() => Assert.Equal("http://localhost/request-verify-email", _browser.Navigation.Uri));
        var account = _browser.Backend.FindByUserName("newbie")!;
        // The backend stores the request's password unchanged, so a stored SHA-256 hex shows that
        // the client hashed it before sending.
        Assert.Equal(CryptoUtils.ToSHA256("Secretpass12"), account.PasswordHash);
        // The referral query string reached registration, whose code resolves to the referrer's
        // account id.
        Assert.Equal(_browser.Backend.FindByUserName("referrer")!.Id, account.ReferredBy);
        // Registration starts a session, and the token the page stored maps back to the new
        // account.
        Assert.Same(account, _browser.Backend.FindByAccessToken(_browser.LocalStorage["accessToken"]));

        page.WaitForElement(".req-verify-email-lower button").Click();
        // Registration issued one confirmation token, the resend button adds a second, and the
        // page stays where it is.
        page.WaitForAssertion(() => Assert.Equal(2, account.ConfirmationTokens.Count));
        Assert.Equal("http://localhost/request-verify-email", _browser.Navigation.Uri);
    }

    [Fact]
    public async Task LogInGoesToTheReturnUrlAndTheNavMenuThenShowsTheUser()
    {
        string email = await _browser.SignUpAsync("loginuser");
        _browser.LocalStorage.Clear();

        var page = _browser.Open("/login?returnUrl=%2Ffounders");
        page.Find("#email-input").Input(email);
        page.Find("#password-input").Input("Wrongpass123");
        page.Find("button[type=submit]").Click();
        // Login answers Unauthorized for the wrong password, and the page shows its error without
        // navigating.
        page.WaitForAssertion(() => Assert.Contains("The email and password combination did not work", page.Find(".login-wrapper").TextContent));
        page.Find("#password-input").Input(Browser.Password);
        page.Find("button[type=submit]").Click();
        // The returnUrl %2Ffounders decodes to /founders, which the successful login loads in
        // full.
        page.WaitForAssertion(() => Assert.Equal("/founders", _browser.LastFullLoad));

        // A fresh page reads the stored session, so the nav bar shows the account link and the
        // username.
        var home = _browser.Open("/");
        home.WaitForAssertion(() => Assert.Contains("View Account", home.Find(".navbar-container").TextContent));
        Assert.Contains("loginuser", home.Find(".navbar-container").TextContent);
    }

    [Fact]
    public void ForgotPasswordModalRequestsAResetForAWellFormedEmail()
    {
        var page = _browser.Open("/login");
        page.Find(".forgot-password a").Click();
        var email = page.WaitForElement("#forgot-password-request-email-input");

        // "someone@" has no domain, so the validator reports it invalid and keeps submit disabled.
        email.Input("someone@");
        Assert.Contains("Email is invalid", page.Find(".forgot-password-content-wrapper").TextContent);
        Assert.True(page.Find(".forgot-password-content-wrapper button[type=submit]").HasAttribute("disabled"));

        email.Input("someone@example.com");
        // No account uses this address, but the reset endpoint answers OK regardless, so the modal
        // still confirms.
        page.Find(".forgot-password-content-wrapper button[type=submit]").Click();
        page.WaitForAssertion(() => Assert.Contains("Request sent!", page.Find(".forgot-password-content-wrapper").TextContent));
    }

    [Fact]
    public async Task PasswordResetWithTheIssuedTokenSetsTheNewPassword()
    {
        string email = await _browser.SignUpAsync("forgetful");
        var auth = _browser.Service<IAuthService>();
        Assert.True(await auth.RequestPasswordResetAsync(email));
        // Only one reset was requested, so the store holds exactly one token, and it belongs to
        // this account.
        string token = _browser.Backend.ResetTokens.Single().Key;

        // A token the store never issued fails. The issued one succeeds and is then removed.
        Assert.False(await auth.VerifyPasswordResetAsync(new VerifyPasswordResetRequest { Email = email, NewPassword = "Newpassword34", Token = "wrong" }));
        Assert.True(await auth.VerifyPasswordResetAsync(new VerifyPasswordResetRequest { Email = email, NewPassword = "Newpassword34", Token = token }));

        // The reset replaced the password, so the old one no longer logs in.
        Assert.False(await auth.LoginAsync(new LoginRequest { Email = email, Password = Browser.Password }));
        Assert.True(await auth.LoginAsync(new LoginRequest { Email = email, Password = "Newpassword34" }));
    }

    [Fact]
    public async Task ConfirmationEmailIsResentFromEachPlaceThatOffersIt()
    {
        await _browser.SignUpAsync("resender", verified: false);
        // tokens is the account's own live set, so the counts below grow without a new lookup;
        // sign-up left one token in it.
        var tokens = _browser.Backend.FindByUserName("resender")!.ConfirmationTokens;

        var page = _browser.Open("/request-verify-email");
        page.Find(".req-verify-email-lower button").Click();
        page.WaitForAssertion(() => Assert.Equal(2, tokens.Count));

        // The account page's inline button resends and then moves to the request page, adding the
        // third token.
        page = _browser.OpenLoaded("/account");
        page.WaitForElement(".inline-button").Click();
        page.WaitForAssertion(() => Assert.Equal("http://localhost/request-verify-email", _browser.Navigation.Uri));
        Assert.Equal(3, tokens.Count);

        page = _browser.OpenLoaded("/founders");
        page.WaitForAssertion(() => Assert.Contains("Your account must be verified!", page.Markup));
        page.Find(".account-notice-banner-inline-button").Click();
        // The founders banner button resends as well, adding the fourth token, and it carries
        // returnUrl=founders.
        page.WaitForAssertion(() => Assert.Equal("http://localhost/request-verify-email?returnUrl=founders", _browser.Navigation.Uri));
        Assert.Equal(4, tokens.Count);
    }

    [Fact]
    public async Task ConfirmationLinkVerifiesOnceAndFoundersIntentGoesToTheFoundersPage()
    {
        await _browser.SignUpAsync("confirmer", verified: false);
        // The unverified sign-up issued exactly one confirmation token.
        string token = _browser.Backend.FindByUserName("confirmer")!.ConfirmationTokens.Single();

        // A token that is not in the account's set gets BadRequest from confirm.
        var page = _browser.Open("/verify-email?token=wrong&user=confirmer&intent=Registration");
        page.WaitForAssertion(() => Assert.Contains("Unable to verify email", page.Find(".verify-email-container").TextContent));

        page = _browser.Open($"/verify-email?token={token}&user=confirmer&intent=Registration");
        page.WaitForAssertion(() => Assert.Contains("Success!", page.Find(".verify-email-container").TextContent));
        Assert.True(_browser.Backend.FindByUserName("confirmer")!.IsEmailVerified);
        Assert.False(_browser.LocalStorage.ContainsKey("accessToken"));

        // Confirm does not remove the token, so the same link passes the token check and then hits
        // the already-verified Conflict.
        page = _browser.Open($"/verify-email?token={token}&user=confirmer&intent=Registration");
        page.WaitForAssertion(() => Assert.Contains("This account has already been verified", page.Find(".verify-email-container").TextContent));

        await _browser.SignUpAsync("founder", verified: false);
        token = _browser.Backend.FindByUserName("founder")!.ConfirmationTokens.Single();
        // With intent=foundersPack, a successful confirmation leads to /founders.
        page = _browser.Open($"/verify-email?token={token}&user=founder&intent=foundersPack");
        page.WaitForAssertion(() => Assert.Equal("http://localhost/founders", _browser.Navigation.Uri));
    }

    [Fact]
    public async Task AccountPageShowsTheUserAndItsMenuScrollsToEachSection()
    {
        // This runs before any sign-up, so there is no session and the account page redirects to
        // login.
        _browser.Open("/account").WaitForAssertion(() => Assert.Equal("http://localhost/login?returnUrl=account", _browser.Navigation.Uri));

        string email = await _browser.SignUpAsync("viewer", verified: false);
        var page = _browser.OpenLoaded("/account");
        // The first detail input holds the e-mail and the second holds the username.
        page.WaitForAssertion(() => Assert.Equal(new[] { email, "viewer" },
            page.FindAll(".account-main-section-fields-container input").Select(input => input.GetAttribute("value"))));
        Assert.Contains("Your email is currently unverified.", page.Markup);
        Assert.Contains("Please verify your email to access closed beta invites.", page.Markup);

        // The third menu button calls scrollToTarget through JS interop with the referral
        // heading's id, and exactly one h1 carries that id.
        page.FindAll(".account-main-nav-menu button")[2].Click();
        page.WaitForAssertion(() => Assert.Equal("REFER-A-FRIEND", _browser.Page.JSInterop.VerifyInvoke("scrollToTarget").Arguments[0]));
        Assert.Single(page.FindAll("h1#REFER-A-FRIEND"));
    }

    [Fact]
    public async Task UpdatePasswordFromTheAccountDetailsReplacesTheOldPassword()
    {
        string email = await _browser.SignUpAsync("updater");
        var page = _browser.OpenLoaded("/account");
        // The CTA in the details section opens the update-password screen.
        page.WaitForElement(".account-main-section-fields-container .cta-button").Click();

        page.WaitForElement("#current-password-input").Input("Wrongpass123");
        page.Find("#new-password-input").Input("Newpassword34");
        page.Find(".account-main-section-fields-container .cta-button").Click();
        // The backend rejects a wrong current password, and the screen shows its failure text.
        page.WaitForAssertion(() => Assert.Contains("Unable to update password", page.Markup));

        // Only the current password is retyped; the new-password field keeps its earlier value.
        page.Find("#current-password-input").Input(Browser.Password);
        page.Find(".account-main-section-fields-container .cta-button").Click();
        page.WaitForAssertion(() => Assert.Contains("Your password has been updated.", page.Markup));
        var auth = _browser.Service<IAuthService>();
        Assert.False(await auth.LoginAsync(new LoginRequest { Email = email, Password = Browser.Password }));
        Assert.True(await auth.LoginAsync(new LoginRequest { Email = email, Password = "Newpassword34" }));

        // The return button leaves the screen, and the account menu shows again.
        page.Find("button.inline-button").Click();
        page.WaitForAssertion(() => Assert.Contains("REFER-A-FRIEND", page.Find(".account-main-nav-menu").TextContent));
    }

    [Fact]
    public async Task ReferAFriendShowsTheLinkAndTheFriendsWhoSignedUpThroughIt()
    {
        string email = await _browser.SignUpAsync("referrer");
        Guid referralCode = _browser.Backend.FindByUserName("referrer")!.ReferralCode;
        // Eleven verified friends plus one unverified latecomer, all signed up with the referrer's
        // code, make twelve referrals.
        for (int i = 1; i <= 11; i++)
            await _browser.SignUpAsync("friend" + i, referralCode: referralCode);
        await _browser.SignUpAsync("latecomer", verified: false, referralCode: referralCode);
        // The sign-ups above replaced the referrer's session, so it logs in again to see its own
        // referrals.
        await _browser.Service<IAuthService>().LoginAsync(new LoginRequest { Email = email, Password = Browser.Password });

        var page = _browser.OpenLoaded("/account");
        page.WaitForAssertion(() => Assert.Contains("latecomer", page.Find(".account-main-section:has(#REFER-A-FRIEND)").TextContent));
        var section = page.Find(".account-main-section:has(#REFER-A-FRIEND)");
        Assert.Equal("http://localhost/signup?referral=" + referralCode, section.QuerySelector("input")!.GetAttribute("value"));
        // At this many referrals the progress bar is full.
        Assert.Contains("width: 100%", section.QuerySelector(".referral-progress-fill")!.GetAttribute("style"));
        // Only ten friend names appear inline, outside the virtualized list. The eleventh shows up
        // in the modal opened next.
        Assert.Equal(10, section.QuerySelectorAll(".referrals-names-container:not(.virtualize-container) .referral-name").Count(name => name.TextContent.StartsWith("friend")));

        section.QuerySelector(".referrals-names-additional")!.Click();
        const string referralsModal = ".modal-parent-wrapper:has(.referrals-names-modal)";
        page.WaitForAssertion(() => Assert.Contains("display: flex", page.Find(referralsModal).GetAttribute("style")));
        Assert.Contains("friend11", page.Find(referralsModal).TextContent);
    }

    [Fact]
    public async Task ClosedBetaCodeFromAPaidPurchaseIsClaimedOnceByAFriend()
    {
        await _browser.SignUpAsync("buyer");
        // The backend refuses a pack that needs an address if no country code is given, so "US" is
        // passed.
        var purchase = await _browser.Service<IPurchaseService>().PurchaseTierAsync(TierType.Tier1, "US");
        _browser.Backend.MarkPaid(Guid.Parse(purchase.PurchaseId));
        // The one paid purchase granted the buyer exactly one invite code.
        string code = _browser.Backend.InviteCodes.Single().Code;

        // Signing up the invitee makes it the current user on the account page.
        await _browser.SignUpAsync("invitee");
        var page = _browser.OpenLoaded("/account");
        var claim = page.WaitForElement(".closed-beta-invites-field-container input");
        // First a code with disallowed characters, then a code that no account was issued.
        foreach (var (input, message) in new[]
        {
            ("bad_code!", "Code must not contain invalid characters"),
            ("UNKNOWN-CODE", "It may be invalid or already claimed."),
        })
        {
            claim.Input(input);
            page.Find(".closed-beta-invites-field-container button").Click();
            page.WaitForAssertion(() => Assert.Contains(message, page.Find(".closed-beta-invites-error-message").TextContent));
        }
        claim.Input(code);
        page.Find(".closed-beta-invites-field-container button").Click();
        page.WaitForAssertion(() => Assert.Contains("Closed Beta access confirmed ✔", page.Markup));

        // Back as the buyer, the claimed code is listed under completed invites with the invitee's
        // name. The paid purchase puts the buyer on the beta too.
        await _browser.Service<IAuthService>().LoginAsync(new LoginRequest { Email = "buyer@example.com", Password = Browser.Password });
        page = _browser.OpenLoaded("/account");
        page.WaitForAssertion(() => Assert.Contains("Completed invites", page.Markup));
        Assert.Equal(new[] { "invitee", code }, page.FindAll(".closed-beta-invites-list-container input").Select(input => input.GetAttribute("value")));
        Assert.Contains("Closed Beta access confirmed ✔", page.Markup);
    }

    [Fact]
    public async Task RecentPurchasesShowTheThreeNewestPaidAndViewAllShowsEvery()
    {
        await _browser.SignUpAsync("shopper");
        var page = _browser.OpenLoaded("/account");
        // A new account has no paid purchases, so the section shows its empty text.
        page.WaitForAssertion(() => Assert.Contains("No purchases to display.", page.Find(".account-purchases-title").ParentElement!.ParentElement!.ParentElement!.TextContent));

        var purchases = _browser.Service<IPurchaseService>();
        // Four paid purchases in the order Tier1, Tier2, Tier3, Tier1, then an unpaid Tier2 that
        // the purchases endpoint leaves out.
        foreach (var tier in new[] { TierType.Tier1, TierType.Tier2, TierType.Tier3, TierType.Tier1 })
            _browser.Backend.MarkPaid(Guid.Parse((await purchases.PurchaseTierAsync(tier, "US")).PurchaseId));
        await purchases.PurchaseTierAsync(TierType.Tier2, "US");

        page = _browser.OpenLoaded("/account");
        // The list runs newest first and stops at three: the second Tier1, then Tier3, then Tier2.
        // The first Tier1 appears only in the full list.
        page.WaitForAssertion(() => Assert.Equal(new[] { "Tier 1 Founder's Pack", "Tier 3 Founder's Pack", "Tier 2 Founder's Pack" },
            page.FindAll(".account-purchases-items-container .account-purchases-item-name").Select(name => name.TextContent)));
        page.Find(".account-purchases-btn").Click();
        // View all lists every paid purchase, four here, with prices in the backend's $0.00
        // format.
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll(".account-purchases-items-container-modal .account-purchases-item").Count));
        Assert.Contains("$99.00", page.Find(".account-purchases-items-container-modal").TextContent);
    }

    [Fact]
    public async Task LogOutFromTheAccountPageEndsTheSession()
    {
        await _browser.SignUpAsync("leaver");
        string accessToken = _browser.LocalStorage["accessToken"];
        var page = _browser.OpenLoaded("/account");
        // LOGOUT ends the session on the backend as well as on the client.
        page.FindAll(".account-main-nav-menu button").Single(b => b.TextContent == "LOGOUT").Click();

        page.WaitForAssertion(() => Assert.Equal("/", _browser.LastFullLoad));
        Assert.Empty(_browser.LocalStorage);
        // Logout reloads the home page in full, empties storage, and the backend no longer maps
        // the old access token to any account.
        Assert.Null(_browser.Backend.FindByAccessToken(accessToken));
        var home = _browser.Open("/");
        Assert.Contains("Log In", home.Find(".navbar-container").TextContent);
    }
}
