/*
 * Backs a US state drop-down. OnInitialized fills a list of code and name pairs, a change event
 * forwards the chosen code to the parent through SelectedStateChanged, and focus and blur toggle a
 * flag. SelectedState is never written here; it changes only when the parent passes a new value
 * back, and HasValue reads it.
 */
using MineZo.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace MineZo.Client.Shared.Components;
public partial class StateDropDown {
  [Parameter] public string SelectedState { get; set; }
  [Parameter] public EventCallback<string> SelectedStateChanged { get; set; }
  private bool IsDropdownFocused { get; set; }
  /// <summary>
  /// True for any non-empty code, so the leading blank entry counts as no selection.
  /// </summary>
  private bool HasValue {
    get {
      return !string.IsNullOrEmpty(SelectedState);
    }
  }

  private List<(string value, string text)> states = new List<(string value, string text)>();

  protected override void OnInitialized() {
    // The first pair is blank to give an empty choice; the 50 states follow in alphabetical order
    // of their names.
    states = new List<(string value, string text)> {
        ("", ""),
        ("AL", "Alabama"),
        ("AK", "Alaska"),
        ("AZ", "Arizona"),
        ("AR", "Arkansas"),
        ("CA", "California"),
        ("CO", "Colorado"),
        ("CT", "Connecticut"),
        ("DE", "Delaware"),
        ("FL", "Florida"),
        ("GA", "Georgia"),
        ("HI", "Hawaii"),
        ("ID", "Idaho"),
        ("IL", "Illinois"),
        ("IN", "Indiana"),
        ("IA", "Iowa"),
        ("KS", "Kansas"),
        ("KY", "Kentucky"),
        ("LA", "Louisiana"),
        ("ME", "Maine"),
        ("MD", "Maryland"),
        ("MA", "Massachusetts"),
        ("MI", "Michigan"),
        ("MN", "Minnesota"),
        ("MS", "Mississippi"),
        ("MO", "Missouri"),
        ("MT", "Montana"),
        ("NE", "Nebraska"),
        ("NV", "Nevada"),
        ("NH", "New Hampshire"),
        ("NJ", "New Jersey"),
        ("NM", "New Mexico"),
        ("NY", "New York"),
        ("NC", "North Carolina"),
        ("ND", "North Dakota"),
        ("OH", "Ohio"),
        ("OK", "Oklahoma"),
        ("OR", "Oregon"),
        ("PA", "Pennsylvania"),
        ("RI", "Rhode Island"),
        ("SC", "South Carolina"),
        ("SD", "South Dakota"),
        ("TN", "Tennessee"),
        ("TX", "Texas"),
        ("UT", "Utah"),
        ("VT", "Vermont"),
        ("VA", "Virginia"),
        ("WA", "Washington"),
        ("WV", "West Virginia"),
        ("WI", "Wisconsin"),
        ("WY", "Wyoming")
    };
  }

  private void HandleStateChanged(ChangeEventArgs e) {
    // Forwards the option's value: the two-letter code, or an empty string for the blank entry.
    // The returned task is not awaited.
    SelectedStateChanged.InvokeAsync(e.Value.ToString());
  }
  private void OnSelectFocus() {
    // Tracks focus only, independent of whether a state has been chosen.
    IsDropdownFocused = true;
  }
  private void OnSelectBlur() {
    IsDropdownFocused = false;
  }
}
