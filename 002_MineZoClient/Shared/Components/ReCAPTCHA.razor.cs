/*
 * Drives a reCAPTCHA widget through JavaScript interop and reports verification results to the
 * parent. After the first render it reads the site key from the captcha service, asks JavaScript
 * to load the script and then initializes the widget with a reference to this component. Through
 * that reference the script later calls RecaptchaCallback or RecaptchaFailedToLoad. The callback
 * checks the token and InputEmail and asks the captcha service to verify them. It then passes the
 * resulting GenericHttpResponse to OnTokenGenerated and resets the widget.
 */
using MineZo.Client.Interfaces;
using MineZo.Shared.Models;
using MineZo.Shared.Models.Captcha;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Net;
using System.Threading;

namespace MineZo.Client.Shared.Components;

public partial class ReCAPTCHA : IDisposable {
  [Parameter]
  public string InputEmail { get; set; }
  [Parameter]
  public EventCallback<GenericHttpResponse> OnTokenGenerated { get; set; }

  // Logger for debugging
  [Inject]
  private ILogger<ReCAPTCHA> Logger { get; set; } = default!;
  [Inject]
  private IJSRuntime JSRuntime { get; set; } = default!;
  [Inject]
  private ICaptchaService CaptchaService { get; set; } = default!;
  private string? errorMessage;
  private bool isLoading = true;
  /// <summary>
  /// One-shot timer that hides the spinner; it is set to null once disposed, so a later render can
  /// create another.
  /// </summary>
  private Timer? timer;
  private DotNetObjectReference<ReCAPTCHA>? dotNetRef;

  protected override async Task OnAfterRenderAsync(bool firstRender) {
    if (firstRender) {
      // Retrieve the reCAPTCHA site key
      string siteKey = CaptchaService.GetSiteKey();

      // Awaited first so the load call has returned before initialization is invoked.
      await LoadRecaptchaScript();

      // Call the initialization JavaScript function
      await InitializeRecaptcha(siteKey);
    }
    if (isLoading) {
      // Runs on every render while loading, but ??= keeps a single timer alive. It fires once
      // after 600 ms, and the Infinite period stops it from repeating.
      timer ??= new Timer(HideSpinner, null, 600, Timeout.Infinite);
    }
  }

  private async Task LoadRecaptchaScript() {
    errorMessage = null;
    try {
      // Load reCAPTCHA dynamically
      await JSRuntime.InvokeVoidAsync("loadRecaptcha");
    }
    catch (Exception ex) {
      Logger.LogError(ex, "Error invoking loadRecaptcha");
    }
  }
  private async Task InitializeRecaptcha(string siteKey) {
    try {
      // Kept in a field so that Dispose can release it; JavaScript uses it to call the
      // [JSInvokable] methods below.
      dotNetRef = DotNetObjectReference.Create(this);
      await JSRuntime.InvokeVoidAsync("initializeRecaptcha",
        dotNetRef, siteKey);
    }
    catch (Exception ex) {
      Logger.LogError(ex, "Error initializing renderRecaptcha");
    }
  }

  private async Task ResetRecaptcha() {
    try {
      await JSRuntime.InvokeVoidAsync("resetRecaptcha");
    }
    catch (Exception ex) {
      Logger.LogError(ex, "Error resetting recaptcha");
    }
  }

  private void HideSpinner(object? state) {
    isLoading = false;
    DisposeTimer();
    // The timer callback runs outside the renderer's context, so the re-render is routed through
    // InvokeAsync.
    InvokeAsync(StateHasChanged); // Invoke UI update
  }

  private void DisposeTimer() {
    if (timer is null)
      return;

    timer?.Dispose();
    timer = null;
  }

  public void Dispose() {
    DisposeTimer();
    dotNetRef?.Dispose();
  }

  // JS Interop Methods

  [JSInvokable]
  public async Task RecaptchaCallback(string token) {
    // Default failure response. Each branch below replaces it, so the parent always receives a
    // response.
    GenericHttpResponse response = new GenericHttpResponse() {
      StatusCode = System.Net.HttpStatusCode.BadRequest,
      ErrorMessage = "Unexpected captcha error"
    };

    if (string.IsNullOrWhiteSpace(token)) {
      var errMessage = "Invalid captcha callback token";
      Logger.LogError(errMessage);
      response = new GenericHttpResponse() {
        StatusCode = System.Net.HttpStatusCode.BadRequest,
        ErrorMessage = errMessage
      };
    }
    else if (string.IsNullOrWhiteSpace(InputEmail)) {
      var errMessage = "Invalid email";
      Logger.LogError(errMessage);
      response = new GenericHttpResponse() {
        StatusCode = System.Net.HttpStatusCode.BadRequest,
        ErrorMessage = errMessage
      };
    }
    else {
      try {
        // Reached only when both the token and the email are non-blank.
        response = await CaptchaService.VerifyCaptcha(new VerifyUserRequest() {
          CaptchaToken = token,
          Email = InputEmail,
        });
      }
      catch (Exception ex) {
        var errMessage = "Error verifying reCAPTCHA";
        Logger.LogError(ex, errMessage);
        response = new GenericHttpResponse() {
          StatusCode = System.Net.HttpStatusCode.BadRequest,
          IsSuccessStatusCode = false,
          ErrorMessage = errMessage
        };
      }
    }

    // The parent is notified first, and the reset then runs after every outcome, success or
    // failure.
    await OnTokenGenerated.InvokeAsync(response);
    await ResetRecaptcha();
  }

  [JSInvokable]
  public void RecaptchaFailedToLoad() {
    errorMessage = "Failed to load reCAPTCHA. Please try again later.";
    // Called from JavaScript rather than from a Blazor event, so an explicit StateHasChanged is
    // needed to show the message.
    StateHasChanged();
  }
}
