/*
 * Renders a password input with a live checklist of password rules and reports each edit to the
 * parent. The inner InputTextField sends every change to ValidatePassword, which runs the length,
 * mixed-case and digit checks, stores one CSS class per rule, and then raises OnPasswordChanged
 * followed by OnPasswordValidityChanged. BuildRenderTree reads those stored classes through
 * GetClassByType, so the checklist shows the result of the latest validation. Initialization
 * validates InputBindValue once, so the parent learns the starting validity before any typing.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Linq;
using MineZo.Client.Shared.Elements;
using MineZo.Shared.Validation;
using MineZo.Shared.Validation.Password;

namespace MineZo.Client.Shared.Components
{
    public class InputTextPassword : ComponentBase
    {
        [Inject] private ILogger<InputTextPassword> Logger { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }


        [Parameter] public bool IsPasswordField { get; set; } = true;
        [Parameter] public string ContainerId { get; set; }
        [Parameter] public string ContainerCssClass { get; set; }
        [Parameter] public string ContainerCssStyle { get; set; }
        [Parameter] public string InputBindValue { get; set; }
        [Parameter] public string PasswordInputLabelText { get; set; } = "Password";
        [Parameter] public string LabelText { get; set; }
        [Parameter] public EventCallback<bool> OnPasswordValidityChanged { get; set; }
        [Parameter] public EventCallback<string> OnPasswordChanged { get; set; }

        /// <summary>
        /// Supplies the rules drawn under the input. Only enabled entries are shown, and each is
        /// matched to a stored class by its Type.
        /// </summary>
        private PasswordValidationCriteria passwordValidationCriteria = new PasswordValidationCriteria();
        private string Password { get; set; }
        
        
        

        /// <summary>
        /// There is one class per rule, and each starts invalid so every rule reads as unmet before
        /// the first validation. The Validate* methods overwrite them.
        /// </summary>
        private string classLength { get; set; } = ClassInvalid;
        private string classUpperLower { get; set; } = ClassInvalid;
        private string classNumber { get; set; } = ClassInvalid;

        private bool hasValidLength;
        private bool hasValidUpperLower;
        private bool hasValidNumber;
        private bool passwordIsValid;

        private const string ClassInvalid = "pw-validation-criteria-invalid";
        private const string ClassValid = "pw-validation-criteria-valid";

        /// <summary>
        /// Validates the bound starting value so both callbacks fire before the user types. A null
        /// value takes the early path and leaves every class at its initial invalid state.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await ValidatePassword(InputBindValue);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div"); // Opens a container div
            builder.OpenComponent(1, typeof(InputTextField));
            builder.AddComponentParameter(2, "ContainerId", ContainerId);
            builder.AddComponentParameter(3, "ContainerCssClass", ContainerCssClass);
            builder.AddComponentParameter(4, "ContainerCssStyle", ContainerCssStyle);
            builder.AddComponentParameter(5, "LabelText", PasswordInputLabelText);
            builder.AddComponentParameter(6, "IsPasswordField", IsPasswordField);
            builder.AddComponentParameter(7, "InputBindValue", InputBindValue);
            // The callback is created with this component as receiver, so Blazor re-renders this
            // component after ValidatePassword finishes and the checklist picks up the new
            // classes.
            builder.AddComponentParameter(8, "OnInputValueChanged",
                EventCallback.Factory.Create<string>(this, ValidatePassword));
            builder.CloseComponent(); // Closes the InputTextField component
            builder.AddMarkupContent(9, "\r\n    ");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "pw-validation-criteria-container");
            if (passwordValidationCriteria.CriteriaList.Count > 0)
            {
                // Only enabled rules get a paragraph, and its class comes from the last check of
                // that rule type.
                foreach (var criterion in passwordValidationCriteria.CriteriaList.Where(c => c.Enabled))
                {
                    builder.OpenElement(12, "p");
                    builder.AddAttribute(13, "class", GetClassByType(criterion.Type));
                    builder.AddContent(14, criterion.Description);
                    builder.CloseElement();
                }
            }

            builder.CloseElement(); // Closes the valid criteria container
            builder.CloseElement(); // Closes the main container
        }

        /// <summary>
        /// Maps a rule type to the class its check stored. Any other type renders as invalid.
        /// </summary>
        private string GetClassByType(PasswordValidationConstraintType type)
        {
            switch (type)
            {
                case PasswordValidationConstraintType.Length:
                    return classLength;
                case PasswordValidationConstraintType.UppercaseLowercase:
                    return classUpperLower;
                case PasswordValidationConstraintType.Number:
                    return classNumber;
                default:
                    return ClassInvalid;
            }
        }

        /// <summary>
        /// Runs all three checks instead of stopping at the first failure, so every rule's class is
        /// updated on each edit. For example, "abc123" has no uppercase letter, so UpperLower turns
        /// invalid, Number turns valid, and passwordIsValid is false.
        /// </summary>
        private async Task ValidatePassword(string password)
        {
            // A null value skips the checks, so the stored classes keep their previous state.
            // Validity is reported as false, and the null is still passed to OnPasswordChanged.
            if (password == null)
            {
                passwordIsValid = false;
                await OnPasswordChanged.InvokeAsync(password);
                await NotifyPasswordValidityChanged(passwordIsValid);
                return;
            }

            hasValidLength = ValidatePasswordLength(password);
            hasValidUpperLower = ValidatePasswordUpperLower(password);
            hasValidNumber = ValidatePasswordNumber(password);

            passwordIsValid = hasValidLength && hasValidUpperLower && hasValidNumber;
            await OnPasswordChanged.InvokeAsync(password);
            await NotifyPasswordValidityChanged(passwordIsValid);
        }

        private async Task NotifyPasswordValidityChanged(bool isValid)
        {
            await OnPasswordValidityChanged.InvokeAsync(isValid);
        }


        private bool ValidatePasswordLength(string password)
        {
            if (!IsPasswordOkToValidate(password)) return false;

            // The bounds are inclusive, so a length equal to PasswordMinLength or
            // PasswordMaxLength passes.
            if (password.Length < RegistrationValidationConstraints.PasswordMinLength || password.Length > RegistrationValidationConstraints.PasswordMaxLength)
            {
                classLength = ClassInvalid;
                return false;
            }

            classLength = ClassValid;
            return true;
        }

        private bool ValidatePasswordUpperLower(string password)
        {
            if (!IsPasswordOkToValidate(password)) return false;

            // The password needs at least one uppercase and one lowercase character. Because
            // char.IsUpper and char.IsLower are used, letters from any script count.
            if (!password.Any(char.IsUpper) || !password.Any(char.IsLower))
            {
                classUpperLower = ClassInvalid;
                return false;
            }

            classUpperLower = ClassValid;
            return true;
        }

        private bool ValidatePasswordNumber(string password)
        {
            if (!IsPasswordOkToValidate(password)) return false;

            // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
            if (!password.Any(char.IsDigit))
            {
                classNumber = ClassInvalid;
                return false;
            }

            classNumber = ClassValid;
            return true;
        }

        /// <summary>
        /// Shared guard for the three checks. A null password logs a warning and returns false, and
        /// the calling check leaves its class unchanged.
        /// </summary>
        private bool IsPasswordOkToValidate(string password)
        {
            if (password == null)
            {
                Logger.LogWarning("Password is null. Will not validate");
                return false;
            }

            return true;
        }
    }
}
