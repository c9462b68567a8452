using System.Net;
using System.Net.WebSockets;
using System.Text;
using Bunit;
using Microsoft.AspNetCore.Builder;
using MineZo.Client.Interfaces;
using MineZo.Client.Security;
using MineZo.Client.Services;
using MineZo.Client.Shared.Components;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.Captcha;
using MineZo.Shared.Validation;
using MineZo.Shared.Validation.BetaInvites;
using MineZo.Shared.Validation.UserName;

namespace MineZo.Client.Tests;

/// <summary>The rules the account jobs rest on.</summary>
public class AccountRuleTests : IDisposable
{
    private readonly Browser _browser = new();

    public void Dispose() => _browser.Dispose();

    [Fact]
    public async Task UserNameRulesAndAvailability()
    {
        // Registers "taken" so the availability check has a name to clash with; "TAKEN" below is
        // refused although it differs from it only in case.
        await _browser.SignUpAsync("taken");
        var rules = new UserNameUtils(_browser.Service<IAuthService>(), new UserNameValidationCriteria());

        // "fourteen-chars" has 14 characters, one over the bound of 13, and its characters are all
        // accepted ones, since '-' passes below.
        Assert.Equal((false, "Username length must be between 2 and 13 characters"), await rules.ValidateIdentityUserNameAsync("fourteen-chars"));
        // The name is 8 characters long, inside 2..13, so the space is the only thing refused.
        Assert.Equal((false, "Username must not contain invalid characters"), await rules.ValidateIdentityUserNameAsync("bad name"));
        Assert.Equal((false, "Username is invalid or unavailable"), await rules.ValidateIdentityUserNameAsync("TAKEN"));
        // A free, well-formed name with a profane term gets the same message as a taken one; the
        // message does not say which rule refused it.
        Assert.Equal((false, "Username is invalid or unavailable"), await rules.ValidateIdentityUserNameAsync("xXShitXx"));
        // The name is exactly 13 characters, on the upper bound, and uses letters, a digit, '_',
        // '.' and '-'; on success the message repeats the name.
        Assert.Equal((true, "free_1.name-x is valid"), await rules.ValidateIdentityUserNameAsync("free_1.name-x"));
    }

    [Fact]
    public void ProfanityCheckerReadsItsShippedTermLists()
    {
        var checker = new ProfanityChecker();

        // Upper case is still caught, so matching ignores case.
        Assert.True(checker.IsProfanity("ASS"));
        Assert.True(checker.IsProfanity("xXShitXx"));
        // Dots between the letters do not hide the term.
        Assert.True(checker.IsProfanity("Mo.ther.fu.cker"));
        // "Classic" contains "ass" yet passes, so the check is not a plain substring search.
        Assert.False(checker.IsProfanity("Classic"));
    }

    [Fact]
    public void PasswordRulesMarkEachCriterion()
    {
        // Starts true so the first assertion proves the field itself reported "invalid" when it
        // first rendered.
        bool isValid = true;
        var field = _browser.Page.Render<InputTextPassword>(parameters => parameters
            .Add(p => p.ContainerId, "password")
            .Add(p => p.OnPasswordValidityChanged, valid => isValid = valid));
        // Reads the class of each criterion paragraph in page order; the cases below show that
        // order as length, upper-case letter, digit.
        string[] Classes() => field.FindAll(".pw-validation-criteria-container p").Select(p => p.ClassName!).ToArray();

        Assert.False(isValid);
        // Each password breaks exactly one criterion: "Short1a" is 7 characters, "alllowercase1"
        // has no capital, "NoDigitsInHere" has no digit.
        foreach (var (password, valid) in new[]
        {
            ("Short1a", new[] { false, true, true }),
            ("alllowercase1", new[] { true, false, true }),
            ("NoDigitsInHere", new[] { true, true, false }),
        })
        {
            // Input fires the input event, so the field checks again on every change, and the
            // validity callback stays false while any criterion fails.
            field.Find("#password-input").Input(password);
            Assert.False(isValid);
            Assert.Equal(valid.Select(v => v ? "pw-validation-criteria-valid" : "pw-validation-criteria-invalid"), Classes());
        }

        // 13 characters with a capital and a digit meet all three criteria, so the callback
        // reports true.
        field.Find("#password-input").Input("Goodpassword1");
        Assert.True(isValid);
    }

    [Fact]
    public void EmailValidation()
    {
        // An empty address gets only the required error, not the format error as well.
        Assert.Equal(["Email is required"], EmailUtility.ValidateEmail("").Errors);
        // A one-label domain such as localhost fails the format check.
        Assert.Equal(["Email is invalid. Please check for typos."], EmailUtility.ValidateEmail("user@localhost").Errors);
        // 190 + 12 = 202 characters, two over the limit; only the length error comes back.
        Assert.Equal(["Email must be at most 200 characters"], EmailUtility.ValidateEmail(new string('a', 190) + "@example.com").Errors);
        // A plus tag, a dot in the local part and a two-level domain are all accepted.
        Assert.True(EmailUtility.ValidateEmail("first.last+tag@mail.example.co").IsValid);
    }

    [Fact]
    public void InviteCodeValidation()
    {
        var rules = new BetaInviteUtils(new BetaInviteValidationCriteria());

        // 41 characters, one over the upper bound of 40.
        Assert.Equal((false, "Code length must be between 6 and 40 characters"), rules.ValidateInviteCode(new string('A', 41)));
        // '_' is refused in invite codes, although user names accept it.
        Assert.Equal((false, "Code must not contain invalid characters"), rules.ValidateInviteCode("BZR_1234"));
        // Success gives a null message, unlike the user-name rule, which repeats the name.
        Assert.Equal((true, null), rules.ValidateInviteCode("BZR-1234abcd"));
    }

    [Fact]
    public async Task LoginRefusesAMalformedEmailAndAForeignReturnUrl()
    {
        // The old login path lands on /login.
        _browser.Open("/authentication/login").WaitForAssertion(() => Assert.Equal("http://localhost/login", _browser.Navigation.Uri));

        string email = await _browser.SignUpAsync("traveller");
        // SignUpAsync leaves the user logged in; clearing storage signs them out before the login
        // page opens.
        _browser.LocalStorage.Clear();
        // The returnUrl points at another host.
        var page = _browser.Open("/login?returnUrl=" + Uri.EscapeDataString("https://elsewhere.example/account"));
        // The right password with a domain lacking a dot is refused with the format message.
        page.Find("#email-input").Input("traveller@example");
        page.Find("#password-input").Input(Browser.Password);
        page.Find("button[type=submit]").Click();
        page.WaitForAssertion(() => Assert.Contains("Email is invalid. Please check for typos.", page.Find(".login-wrapper").TextContent));

        // With the address corrected, login succeeds and the full reload goes to "/", not to the
        // foreign returnUrl.
        page.Find("#email-input").Input(email);
        page.Find("button[type=submit]").Click();
        page.WaitForAssertion(() => Assert.Equal("/", _browser.LastFullLoad));
    }

    [Fact]
    public async Task SignInIsRefreshedOnceTwelveMinutesHavePassed()
    {
        await _browser.SignUpAsync("returning");
        string oldAccessToken = _browser.LocalStorage["accessToken"];
        // lastLogin is kept as Unix seconds in text; moving it 12 minutes back makes the next page
        // load refresh the sign-in.
        string twelveMinutesAgo = DateTimeOffset.UtcNow.AddMinutes(-12).ToUnixTimeSeconds().ToString();

        _browser.LocalStorage["lastLogin"] = twelveMinutesAgo;
        var page = _browser.Open("/");
        page.WaitForAssertion(() => Assert.Contains("View Account", page.Find(".navbar-container").TextContent));
        // The refresh issued a new access token, the backend maps it to the same user, and
        // lastLogin was written again.
        Assert.NotEqual(oldAccessToken, _browser.LocalStorage["accessToken"]);
        Assert.Equal("returning", _browser.Backend.FindByAccessToken(_browser.LocalStorage["accessToken"])!.UserName);
        Assert.NotEqual(twelveMinutesAgo, _browser.LocalStorage["lastLogin"]);

        _browser.LocalStorage["lastLogin"] = twelveMinutesAgo;
        // With a refresh token that does not match the pair, the refresh fails, every stored entry
        // is removed and the navbar falls back to Log In.
        _browser.LocalStorage["refreshToken"] = "not-the-pair";
        page = _browser.Open("/");
        page.WaitForAssertion(() => Assert.Empty(_browser.LocalStorage));
        Assert.Contains("Log In", page.Find(".navbar-container").TextContent);
    }

    [Fact]
    public async Task ServicesMapTheBackendAnswers()
    {
        var captcha = _browser.Service<ICaptchaService>();
        // A fresh valid token does not help a malformed e-mail; the service passes the backend's
        // error text through.
        var invalidEmail = await captcha.VerifyCaptcha(new VerifyUserRequest { CaptchaToken = await _browser.CaptchaTokenAsync(), Email = "user@nowhere" });
        Assert.Equal("Invalid email address", invalidEmail.ErrorMessage);
        var unknownToken = await captcha.VerifyCaptcha(new VerifyUserRequest { CaptchaToken = "made-up", Email = "user@example.com" });
        Assert.Equal("Failed to verify captcha", unknownToken.ErrorMessage);
        // CaptchaTokenAsync fetches a new one-use token on each call, so this check does not reuse
        // the first token.
        Assert.True((await captcha.VerifyCaptcha(new VerifyUserRequest { CaptchaToken = await _browser.CaptchaTokenAsync(), Email = "user@example.com" })).IsSuccessStatusCode);

        await _browser.SignUpAsync("mapper");
        var accounts = _browser.Service<IAccountService>();
        // Status codes come back as values, not exceptions: a 5-character code gives
        // UnprocessableEntity, a well-formed unknown code NotFound.
        Assert.Equal(HttpStatusCode.UnprocessableEntity, await accounts.ProcessBetaInviteAsync(new ProcessInviteRequest { InviteId = "short" }));
        Assert.Equal(HttpStatusCode.NotFound, await accounts.ProcessBetaInviteAsync(new ProcessInviteRequest { InviteId = "UNKNOWN-CODE" }));

        // Without stored tokens, the account calls return null and false instead of throwing.
        _browser.LocalStorage.Clear();
        Assert.Null(await accounts.GetAccountInfoAsync());
        Assert.False(await accounts.SendConfirmEmailAddressAsync());
    }

    [Fact]
    public async Task TokenClaimsAreReadFromAUrlSafePayload()
    {
        // {"name":"???>>>"}: its base64url form holds '_' and '-'
        _browser.Page.JSInterop.Setup<string>("sessionStorage.getItem", "accessToken").SetResult("header.eyJuYW1lIjoiPz8_Pj4-In0.signature");
        // The provider reads the token through the JS runtime's sessionStorage.getItem, which the
        // setup above answers.
        var provider = new CustomAuthenticationStateProvider(_browser.Page.JSInterop.JSRuntime, new HttpClient());

        var state = await provider.GetAuthenticationStateAsync();

        // The name claim holds the decoded text, so '-' and '_' were mapped back before base64
        // decoding.
        Assert.Equal("???>>>", state.User.FindFirst("name")!.Value);
    }

    [Fact]
    public async Task WebSocketMessageIsReceivedWhole()
    {
        // 300 repeats of 9 characters give 2,700 characters but 3,000 UTF-8 bytes, since é takes
        // two bytes; Receive must return all of it decoded correctly.
        string text = string.Concat(Enumerable.Repeat("Bazaar é ", 300));
        await using var server = WebApplication.Create();
        // Port 0 lets the system choose a free port; the real address is read back from Urls
        // before connecting.
        server.Urls.Add("http://127.0.0.1:0");
        server.UseWebSockets();
        server.Run(async context =>
        {
            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            // The whole text goes out as one message, with end-of-message set, and the output side
            // is then closed.
            await socket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, default);
            await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, default);
        });
        await server.StartAsync();
        var service = new WebSocketService();

        // Replacing "http" with "ws" turns the bound address into the WebSocket address.
        await service.Connect(server.Urls.Single().Replace("http", "ws"), default);

        Assert.Equal(text, await service.Receive(default));
    }
}
