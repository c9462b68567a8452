/*
 * Exposes the configured reCAPTCHA site key and sends captcha verification requests to the backend
 * through the plain HTTP client. It always answers with a GenericHttpResponse rather than
 * throwing.
 */
using System.Net;
using System.Net.Http.Json;
using MineZo.Client.Interfaces;
using MineZo.Client.Models.Configuration;
using MineZo.Shared.Models;
using MineZo.Shared.Models.Captcha;
using Microsoft.Extensions.Options;

namespace MineZo.Client.Services;

public class CaptchaService : BaseRallaNorService, ICaptchaService
{
    private readonly ILogger<CaptchaService> _logger;

    private readonly RecaptchaSettings _recaptchaSettings;

    public CaptchaService(IHttpClientFactory httpClientFactory, ILogger<CaptchaService> logger, IOptions<RecaptchaSettings> recaptchaSettings)
        : base(httpClientFactory)
    {
        _logger = logger;
        // Options are read once at construction, so this instance does not see later changes to
        // RecaptchaSettings.
        _recaptchaSettings = recaptchaSettings.Value;
    }

    public string GetSiteKey()
    {
        return _recaptchaSettings.SiteKey;
    }

    /// <summary>
    /// Returns a <c>GenericHttpResponse</c> indicating the response's HTTP status code, and any error messages (empty if none) from the server's response.
    /// </summary>
    public async Task<GenericHttpResponse> VerifyCaptcha(VerifyUserRequest verifyUserRequest)
    {
        try
        {
            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("api/captcha/verify", verifyUserRequest);

            if (response.IsSuccessStatusCode)
            {
                return new GenericHttpResponse
                {
                    StatusCode = response.StatusCode,
                    IsSuccessStatusCode = response.IsSuccessStatusCode
                };
            }

            // The raw error body is only logged, and the caller gets one of two fixed messages, so
            // server wording never reaches the user. For example, a body containing Invalid email
            // address keeps that text, while anything else becomes Failed to verify captcha.
            string errorMessage = await response.Content.ReadAsStringAsync();
            _logger.LogInformation(errorMessage);

            errorMessage = errorMessage.Contains("Invalid email address") ? "Invalid email address" : "Failed to verify captcha";

            return new GenericHttpResponse
            {
                StatusCode = response.StatusCode,
                IsSuccessStatusCode = response.IsSuccessStatusCode,
                ErrorMessage = errorMessage
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during VerifyCaptcha");
            // Exceptions are reported as BadRequest with their own message, distinct from both
            // server-derived messages.
            return new GenericHttpResponse
            {
                StatusCode = HttpStatusCode.BadRequest,
                IsSuccessStatusCode = false,
                ErrorMessage = "Error sending verify captcha request"
            };
        }
    }
}
