/*
 * Validates login input with data annotations: a required, well-formed email and a required
 * password.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Client.Models;

public class SigninModels
{
    public class LoginInfo
    {
        [Required(ErrorMessage = "{0} is required. ")]
        [EmailAddress(ErrorMessage = "{0} is invalid. Please check for typos. ")]
        public string Email { get; set; }

        /// <summary>
        /// Accepts one or more characters drawn only from letters, digits and !@#$%^&amp;*; a
        /// password containing a space or '-' fails with "Password is invalid."
        /// </summary>
        [Required(ErrorMessage = "{0} is required. ")]
        [RegularExpression(@"^[A-Za-z0-9!@#$%^&*]+$", ErrorMessage = "{0} is invalid. ")]
        [DataType(DataType.Password)]
        public string Password { get; set; }
    }
}
