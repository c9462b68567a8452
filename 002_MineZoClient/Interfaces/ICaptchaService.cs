/*
 * Provides the captcha site key and verifies a user request through the captcha service.
 */
using MineZo.Shared.Models;
using MineZo.Shared.Models.Captcha;

namespace MineZo.Client.Interfaces
{
    public interface ICaptchaService
    {
        string GetSiteKey();

        Task<GenericHttpResponse> VerifyCaptcha(VerifyUserRequest verifyUserRequest);
    }
}
