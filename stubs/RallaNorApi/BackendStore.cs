// Stand-in for the RallaNor backend's storage: the accounts, tokens, codes and purchases it keeps, in memory.
using System.Security.Cryptography;
using MineZo.Shared.Models.FoundersPack;

namespace RallaNorApi;

public sealed class StoredAccount
{
    public Guid Id { get; } = Guid.NewGuid();
    public required string Email { get; init; }
    public required string UserName { get; init; }
    public required string PasswordHash { get; set; }
    public string? FirstName { get; init; }
    public string? LastName { get; init; }
    public string? DateOfBirth { get; init; }
    public bool IsEmailVerified { get; set; }
    public Guid ReferralCode { get; } = Guid.NewGuid();
    public Guid? ReferredBy { get; init; }
    public bool HasClaimedInvite { get; set; }
    public HashSet<string> ConfirmationTokens { get; } = new();
}

public sealed class StoredPurchase
{
    public Guid Id { get; } = Guid.NewGuid();
    public required Guid AccountId { get; init; }
    public required GetPurchaseFoundersPackResponse Pack { get; init; }
    public string? CountryCode { get; init; }
    public DateTimeOffset Created { get; } = DateTimeOffset.UtcNow;
    public bool IsPaid { get; set; }
}

public sealed class InviteCode
{
    public required string Code { get; init; }
    public required Guid OwnerId { get; init; }
    public Guid? ClaimedBy { get; set; }
}

public sealed class BackendStore
{
    public object Gate { get; } = new();
    public List<StoredAccount> Accounts { get; } = new();
    public List<StoredPurchase> Purchases { get; } = new();
    public List<InviteCode> InviteCodes { get; } = new();
    public HashSet<string> CaptchaTokens { get; } = new();
    public Dictionary<string, Guid> ResetTokens { get; } = new();

    // access token -> (account, refresh token issued with it)
    private readonly Dictionary<string, (Guid AccountId, string RefreshToken)> _sessions = new();

    public static string NewToken() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(24));

    public StoredAccount? FindByEmail(string? email) =>
        Accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

    public StoredAccount? FindByUserName(string? userName) =>
        Accounts.FirstOrDefault(a => string.Equals(a.UserName, userName, StringComparison.OrdinalIgnoreCase));

    public (string AccessToken, string RefreshToken) StartSession(Guid accountId)
    {
        var tokens = (AccessToken: NewToken(), RefreshToken: NewToken());
        _sessions[tokens.AccessToken] = (accountId, tokens.RefreshToken);
        return tokens;
    }

    public StoredAccount? FindByAccessToken(string? accessToken) =>
        accessToken != null && _sessions.TryGetValue(accessToken, out var session)
            ? Accounts.FirstOrDefault(a => a.Id == session.AccountId)
            : null;

    /// <summary>Ends the session of the pair; returns its account when the pair was issued together.</summary>
    public Guid? EndSession(string? accessToken, string? refreshToken)
    {
        if (accessToken == null || !_sessions.TryGetValue(accessToken, out var session) || session.RefreshToken != refreshToken)
            return null;
        _sessions.Remove(accessToken);
        return session.AccountId;
    }

    public void EndAllSessions(Guid accountId)
    {
        foreach (var token in _sessions.Where(s => s.Value.AccountId == accountId).Select(s => s.Key).ToList())
            _sessions.Remove(token);
    }

    public string NewConfirmationToken(StoredAccount account)
    {
        var token = NewToken();
        account.ConfirmationTokens.Add(token);
        return token;
    }

    public bool IsOnBeta(StoredAccount account) =>
        account.HasClaimedInvite || Purchases.Any(p => p.AccountId == account.Id && p.IsPaid);

    /// <summary>Payment is never taken here: only a test marks a purchase paid, which grants its buyer an invite code.</summary>
    public void MarkPaid(Guid purchaseId)
    {
        lock (Gate)
        {
            var purchase = Purchases.Single(p => p.Id == purchaseId);
            purchase.IsPaid = true;
            InviteCodes.Add(new InviteCode { Code = "BZR-" + NewToken()[..12].ToUpperInvariant(), OwnerId = purchase.AccountId });
        }
    }
}
