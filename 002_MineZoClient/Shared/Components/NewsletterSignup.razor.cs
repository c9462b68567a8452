/*
 * Holds the state behind a newsletter email form. Each change event validates the typed address
 * against a regular expression and keeps it only when it matches. The submit button is enabled
 * only while the address is valid and not yet submitted. A click goes through HandleSubmitEmail,
 * which sets the loading flag and disables the button before SubmitEmail sends an HTTP GET. The
 * response status then sets the button text, the error message and whether the address counts as
 * submitted.
 */
using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Text.RegularExpressions;
using System.Net.Http.Json;
using System.Text.Json;

namespace MineZo.Client.Shared.Components;

public partial class NewsletterSignup {
  [Inject]
  private IJSRuntime JSRuntime { get; set; } = default!;

  // CSS STYLES
  [Parameter]
  public string CSSContainerStyle { get; set; } = "";
  [Parameter]
  public string InputBgColor { get; set; } = "var(--brown-300)";
  [Parameter]
  public string InputLabelColor { get; set; } = "var(--tan-700)";
  [Parameter]
  public string InputTextColor { get; set; } = "white";

  // UI DATA
  private string uniqueId = Path.GetRandomFileName() + "-nlEmail";
  /// <summary>
  /// Starts disabled because no valid address has been entered yet.
  /// </summary>
  private bool submitIsDisabled = true;
  private string errorSorryMessage = "Sorry about that! ";
  private string errorAdviceMessage = "Try refreshing the page or trying again later. If this issue persists, please reach out to us at ";
  private string errorContactLink = "https://studio.example/contacts/ ";
  private string submitBtnText = "SUBSCRIBE";
  private bool isloading { get; set; } = false;

  // INPUT DATA
  private string userEmail = "";
  private bool emailIsValid = false;

  // SUBMIT HELPERS
  private bool emailIsSubmitted = false;
  private string? errorMessage;

  // VALIDATION ON CHANGE
  public static bool IsValidEmail(string email) {
    var regex = new Regex(@"^(([^<>()\[\]\\.,;:\s@\""]+(\.[^<>()\[\]\\.,;:\s@\""]+)*)|("".+""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$");
    return regex.IsMatch(email.ToLower());
  }

  private void ValidateEmail(ChangeEventArgs? e) {
    var email = "";
    if (e != null && e.Value != null) {
      email = e.Value.ToString() ?? "";
    }
    // Cleared first so that an invalid entry wipes both the flag and the stored address, leaving
    // HandleSubmitEmail nothing to send.
    emailIsValid = false;
    if (!IsValidEmail(email)) {
      userEmail = "";
    }
    else {
      emailIsValid = true;
      userEmail = email;
    }
    // Once an address is submitted, the button stays disabled even if another valid address is
    // typed.
    submitIsDisabled = (!emailIsValid || emailIsSubmitted);
  }

  // button on:click() handler
  private void HandleSubmitEmail() {
    // Guards against double submission and against clicks that arrive while the button state is
    // stale.
    if (userEmail == null || !emailIsValid || emailIsSubmitted) {
      return;
    }
    isloading = true;
    submitIsDisabled = true;
    // Not awaited: this handler returns at once while the request runs, and SubmitEmail re-renders
    // the component itself when it finishes.
    SubmitEmail();
  }

  // SUBMIT EMAIL LOGIC
  private async void SubmitEmail() {
    string submitUrl = "https://httpstat.us/500";

    try {
      using HttpClient captureHttpClient = new HttpClient();
      using HttpResponseMessage httpResponse = await captureHttpClient.GetAsync(submitUrl);
      if (httpResponse.IsSuccessStatusCode) {
        errorMessage = "";
        submitBtnText = "THANK YOU!";
        emailIsSubmitted = true;
      }
      else {
        int statusCode = (int)httpResponse.StatusCode;
        // For example, a 404 response with reason "Not Found" produces "404 - Not Found".
        errorMessage = statusCode + " - " + httpResponse.ReasonPhrase;
        submitBtnText = "SUBSCRIBE";
        emailIsSubmitted = false;
      }
    }
    catch (Exception e) {
      // Only the message is set here; the button text and the submitted flag keep their previous
      // values.
      errorMessage = e.Message;
    }
    submitIsDisabled = (!emailIsValid || emailIsSubmitted);
    isloading = false;
    // Required because this continuation runs after the click handler has returned, so Blazor
    // would not re-render on its own.
    StateHasChanged();
  }

  public void Mailchimp() {
    Console.WriteLine("YES");

    string myUrl = "https://newsletter.example/subscribe/post-json";
    string mcArgs1 = "?u=YOUR_MAILCHIMP_USER_ID&amp;id=YOUR_LIST_ID&amp;f_id=YOUR_FORM_ID";
    string mcArgs2 = "&c=mytestfunc";
    string MERGE1 = "&EMAIL=" + userEmail;
    string tags = "&tags=4877064,4878068";
    string mailing = "&b_YOUR_MAILCHIMP_USER_ID_YOUR_LIST_ID=&subscribe=Subscribe&_=1680809032969";
    string subscribeUrl = myUrl + mcArgs1 + mcArgs2 + MERGE1 + tags + mailing;
  }
  
}
