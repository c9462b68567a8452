/*
 * Reports the chosen shipping country: each change event stores the selected value as a code and
 * forwards it to the parent through OnSelectedCountryChanged.
 */
using MineZo.Client.Utilities;
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components; 

public partial class ShippingCountrySelect  {

  [Parameter]
  public string SelectedCountry { get; set; }

  [Parameter]
  public EventCallback<string> OnSelectedCountryChanged { get; set; }

  private string selectedCountryCode;

  private void OnCountryChange(ChangeEventArgs e)
  {
    selectedCountryCode = e.Value.ToString();
    OnSelectedCountryChanged.InvokeAsync(selectedCountryCode);
  }
}
