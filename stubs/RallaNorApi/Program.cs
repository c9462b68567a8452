// Stand-in for the RallaNor backend the site calls (BACKEND.md): accounts, sign-in tokens, e-mail confirmation,
// password reset, referrals, closed-beta invites, founders packs (billing answers unpaid), launcher links and the
// captcha check. It keeps its state in memory and, instead of sending mail, writes the links to its console.
using System.Text.RegularExpressions;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.Auth;
using MineZo.Shared.Models.Captcha;
using MineZo.Shared.Models.Cdn;
using MineZo.Shared.Models.FoundersPack;
using MineZo.Shared.Validation;
using MineZo.Shared.Validation.BetaInvites;
using RallaNorApi;

var builder = WebApplication.CreateBuilder(args);
string siteOrigin = builder.Configuration["SiteOrigin"]!;
builder.Services.AddSingleton<BackendStore>();
builder.Services.AddSingleton<IProfanityChecker, ProfanityChecker>();
builder.Services.AddCors(options => options.AddDefaultPolicy(policy =>
    policy.WithOrigins(siteOrigin).WithHeaders("Authorization", "Content-Type").AllowAnyMethod()));

var app = builder.Build();
app.UseCors();
app.UseStaticFiles();

var store = app.Services.GetRequiredService<BackendStore>();
var mail = app.Services.GetRequiredService<ILoggerFactory>().CreateLogger("RallaNorApi.Mail");
var emailPattern = new Regex(@"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-.]+$");

List<GetPurchaseFoundersPackResponse> FoundersPacks() =>
    app.Configuration.GetSection("FoundersPacks").Get<List<GetPurchaseFoundersPackResponse>>() ?? new();

StoredAccount? Caller(HttpRequest request)
{
    string header = request.Headers.Authorization.ToString();
    return header.StartsWith("Bearer ") ? store.FindByAccessToken(header["Bearer ".Length..]) : null;
}

TokenRequest Tokens((string AccessToken, string RefreshToken) pair) =>
    new TokenRequest { AccessToken = pair.AccessToken, RefreshToken = pair.RefreshToken };

void SendConfirmation(StoredAccount account)
{
    string token = store.NewConfirmationToken(account);
    mail.LogInformation("Confirmation e-mail to {Email}: {Link}", account.Email,
        $"{siteOrigin}/verify-email?token={token}&user={Uri.EscapeDataString(account.UserName)}&intent=Registration");
}

IResult Locked(Func<IResult> handler)
{
    lock (store.Gate) return handler();
}

IResult ForCaller(HttpRequest request, Func<StoredAccount, IResult> handler) => Locked(() =>
    Caller(request) is { } account ? handler(account) : Results.Unauthorized());

app.MapPost("api/auth/register", (RegistrationRequest request) => Locked(() =>
{
    if (store.FindByEmail(request.Email) != null || store.FindByUserName(request.Username) != null)
        return Results.Conflict("The e-mail address or username is already in use");

    var account = new StoredAccount
    {
        Email = request.Email,
        UserName = request.Username,
        PasswordHash = request.Password,
        FirstName = request.FirstName,
        LastName = request.LastName,
        DateOfBirth = request.DateOfBirth,
        ReferredBy = store.Accounts.FirstOrDefault(a => a.ReferralCode == request.ReferralCode)?.Id
    };
    store.Accounts.Add(account);
    SendConfirmation(account);
    return Results.Ok(Tokens(store.StartSession(account.Id)));
}));

app.MapPost("api/auth/login", (LoginRequest request) => Locked(() =>
    store.FindByEmail(request.Email) is { } account && account.PasswordHash == request.Password
        ? Results.Ok(Tokens(store.StartSession(account.Id)))
        : Results.Unauthorized()));

app.MapPost("api/auth/logout", (TokenRequest request) => Locked(() =>
{
    store.EndSession(request.AccessToken, request.RefreshToken);
    return Results.NoContent();
}));

app.MapPost("api/auth/refreshtokens", (TokenRequest request) => Locked(() =>
    store.EndSession(request.AccessToken, request.RefreshToken) is { } accountId
        ? Results.Ok(Tokens(store.StartSession(accountId)))
        : Results.Unauthorized()));

app.MapGet("api/auth/isgamertagunique", (string? gamerTag, IProfanityChecker profanityChecker) => Locked(() =>
    string.IsNullOrWhiteSpace(gamerTag) ? Results.BadRequest()
    : store.FindByUserName(gamerTag) == null && !profanityChecker.IsProfanity(gamerTag) ? Results.Ok()
    : Results.Conflict()));

app.MapPost("api/auth/resetpassword", ([Microsoft.AspNetCore.Mvc.FromBody] string email) => Locked(() =>
{
    if (store.FindByEmail(email) is { } account)
    {
        string token = BackendStore.NewToken();
        store.ResetTokens[token] = account.Id;
        mail.LogInformation("Password reset e-mail to {Email}: token {Token}", account.Email, token);
    }
    return Results.Ok();
}));

app.MapPost("api/auth/verifypasswordreset", (VerifyPasswordResetRequest request) => Locked(() =>
{
    var account = store.FindByEmail(request.Email);
    if (account == null || !store.ResetTokens.TryGetValue(request.Token, out var accountId) || accountId != account.Id)
        return Results.BadRequest("Invalid or expired reset token");

    store.ResetTokens.Remove(request.Token);
    account.PasswordHash = request.NewPassword;
    store.EndAllSessions(account.Id);
    return Results.Ok();
}));

app.MapPost("api/auth/setnewpassword", (UpdatePasswordRequest request, HttpRequest http) => ForCaller(http, account =>
{
    if (account.PasswordHash != request.OldPassword)
        return Results.BadRequest("The current password is incorrect");

    account.PasswordHash = request.NewPassword;
    return Results.Ok();
}));

app.MapPost("api/accounts/confirm", (ConfirmAccountEmailRequest request) => Locked(() =>
{
    var account = store.FindByUserName(request.UserName);
    if (account == null || !account.ConfirmationTokens.Contains(request.ConfirmationToken))
        return Results.BadRequest("Invalid confirmation token");
    if (account.IsEmailVerified)
        return Results.Conflict("The account is already verified");

    account.IsEmailVerified = true;
    return Results.NoContent();
}));

app.MapPost("api/accounts/sendconfirmation", (HttpRequest http) => ForCaller(http, account =>
{
    if (account.IsEmailVerified)
        return Results.Conflict("The account is already verified");

    SendConfirmation(account);
    return Results.Ok();
}));

app.MapGet("api/accounts/me", (HttpRequest http) => ForCaller(http, account => Results.Ok(new MyAccountResponse
{
    Id = account.Id,
    Email = account.Email,
    UserName = account.UserName,
    FirstName = account.FirstName ?? "",
    LastName = account.LastName ?? "",
    DateOfBirth = account.DateOfBirth ?? "",
    IsEmailVerified = account.IsEmailVerified
})));

app.MapGet("api/accounts/purchases", (HttpRequest http) => ForCaller(http, account => Results.Ok(
    store.Purchases.Where(p => p.AccountId == account.Id && p.IsPaid).Select(p => new
    {
        p.Pack.Name,
        p.Pack.Description,
        Price = p.Pack.Price.ToString("$0.00"),
        PurchaseDate = p.Created
    }))));

app.MapGet("api/accounts/beta/invites", (HttpRequest http) => ForCaller(http, account => Results.Ok(new GetBetaInvitesServiceResponse
{
    IsOnBeta = store.IsOnBeta(account),
    AvailableInviteCodes = store.InviteCodes.Where(c => c.OwnerId == account.Id && c.ClaimedBy == null).Select(c => c.Code).ToList(),
    InviteCodesUsed = store.InviteCodes.Where(c => c.OwnerId == account.Id && c.ClaimedBy != null)
        .Select(c => new BetaInviteData { UserName = store.Accounts.Single(a => a.Id == c.ClaimedBy).UserName, InviteCodeUsed = c.Code })
        .ToList()
})));

app.MapPost("api/accounts/beta/invite/process", (ProcessInviteRequest request, HttpRequest http) => ForCaller(http, account =>
{
    if (request.InviteId.Length < BetaInviteValidationConstraints.BetaInviteCodeMinLength
        || request.InviteId.Length > BetaInviteValidationConstraints.BetaInviteCodeMaxLength
        || !BetaInviteRegexPatterns.InviteCodeAllowedCharacters().IsMatch(request.InviteId))
        return Results.UnprocessableEntity("Malformed invite code");

    var code = store.InviteCodes.FirstOrDefault(c => c.Code == request.InviteId);
    if (code == null)
        return Results.NotFound("Unknown invite code");
    if (code.ClaimedBy != null || code.OwnerId == account.Id)
        return Results.Conflict("The invite code cannot be claimed");

    code.ClaimedBy = account.Id;
    account.HasClaimedInvite = true;
    return Results.NoContent();
}));

app.MapGet("api/accounts/referral/code", (HttpRequest http) => ForCaller(http, account =>
    Results.Ok(new ReferAFriendResponse(account.ReferralCode))));

app.MapGet("api/accounts/referral/stats", (HttpRequest http) => ForCaller(http, account =>
{
    var friends = store.Accounts.Where(a => a.ReferredBy == account.Id).ToList();
    var verified = friends.Where(f => f.IsEmailVerified).Select(f => f.UserName).ToList();
    var unverified = friends.Where(f => !f.IsEmailVerified).Select(f => f.UserName).ToList();
    return Results.Ok(new GetMyReferralStatsServiceResponse
    {
        TotalReferrals = friends.Count,
        VerifiedReferralCount = verified.Count,
        UnverifiedReferralCount = unverified.Count,
        VerifiedReferredFriends = verified,
        UnverifiedReferredFriends = unverified,
        AllRewards = new()
    });
}));

app.MapGet("api/cdn/launcher-download-links", () =>
    Results.Ok(app.Configuration.GetSection("LauncherDownloadLinks").Get<LauncherDownloadLinksResponse>() ?? new()));

app.MapPost("api/captcha/verify", (VerifyUserRequest request) => Locked(() =>
    string.IsNullOrWhiteSpace(request.CaptchaToken) || !store.CaptchaTokens.Remove(request.CaptchaToken)
        ? Results.BadRequest("Invalid captcha token")
    : !emailPattern.IsMatch(request.Email) ? Results.BadRequest("Invalid email address")
    : Results.NoContent()));

// The reCAPTCHA stand-in script (wwwroot/recaptcha/api.js) gets its tokens here.
app.MapPost("recaptcha/token", () => Locked(() =>
{
    string token = BackendStore.NewToken();
    store.CaptchaTokens.Add(token);
    return Results.Ok(token);
}));

app.MapGet("api/FoundersPack", FoundersPacks);

app.MapPost("api/FoundersPack", (PurchaseFoundersPackRequest request, HttpRequest http) => ForCaller(http, account =>
{
    var pack = FoundersPacks().FirstOrDefault(p => p.FoundersPackId == request.FoundersPackId && p.IsEnabled);
    if (pack == null || (pack.RequiresAddress && string.IsNullOrEmpty(request.CountryCode)))
        return Results.BadRequest("The founders pack cannot be bought");

    var purchase = new StoredPurchase { AccountId = account.Id, Pack = pack, CountryCode = request.CountryCode };
    store.Purchases.Add(purchase);
    string paymentLink = $"{http.Scheme}://{http.Host}/checkout/{purchase.Id}" +
        $"?locale={Uri.EscapeDataString(request.Locale)}&prefilled_email={Uri.EscapeDataString(account.Email)}";
    return Results.Ok(new { PurchaseId = purchase.Id.ToString(), PaymentLink = paymentLink });
}));

// The checkout page the payment link opens: no payment is taken, the purchase stays unpaid.
app.MapGet("checkout/{purchaseId:guid}", (Guid purchaseId) => Locked(() =>
    store.Purchases.FirstOrDefault(p => p.Id == purchaseId) is { } purchase
        ? Results.Content($"<!DOCTYPE html><html><body><h1>{System.Net.WebUtility.HtmlEncode(purchase.Pack.Name)}: {purchase.Pack.Price:$0.00}</h1>" +
            "<p>This is the backend stand-in's checkout page. No payment is taken here; the purchase stays unpaid.</p>" +
            $"<p><a href=\"{siteOrigin}/founders\">Back to the site</a></p></body></html>", "text/html")
        : Results.NotFound()));

app.Run();
