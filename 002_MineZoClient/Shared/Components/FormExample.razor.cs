/*
 * Demonstrates a validated Blazor form. One ExampleModel instance is bound by an EditForm, and the
 * data annotations on its Name property drive validation before HandleSubmit writes the submitted
 * name to the console.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MineZo.Client.Shared.Components;

/// <example>
/// <EditForm Model="@exampleModel" OnSubmit="HandleSubmit">
///     <DataAnnotationsValidator />
///     <ValidationSummary />
///
///     <div class="form-floating">
///         <InputText @bind-Value="exampleModel.Name" class="form-control" id="name" placeholder="example.email@example.com"></InputText>
///         <label for="name" style="color: @InputLabelColor">Email Address</label>
///     </div>
///     <button type="submit">Submit</button>
/// </EditForm>
/// </example>
public partial class FormExample
{
    [Parameter]
    public string InputBgColor { get; set; } = "var(--brown-300)";

    [Parameter]
    public string InputLabelColor { get; set; } = "var(--tan-700)";

    [Parameter]
    public string InputTextColor { get; set; } = "white";

    /// <summary>
    /// A random file name plus a fixed suffix gives each component instance its own id string;
    /// Path.GetRandomFileName creates no file.
    /// </summary>
    private string uniqueId = $"{Path.GetRandomFileName()}-nlEmail";

    private ExampleModel exampleModel = new();
    public class ExampleModel
    {
        /// <summary>
        /// An empty name fails Required, and a name of 11 or more characters such as "abcdefghijk"
        /// fails StringLength with "Name is too long."
        /// </summary>
        [Required]
        [StringLength(10, ErrorMessage = "Name is too long.")]
        public string Name { get; set; }
    }

    private void HandleSubmit()
    {
        Console.WriteLine("HandleSubmit called");
        Console.WriteLine(exampleModel.Name);
    }
}
