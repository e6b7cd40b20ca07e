/*
 * Validates a password change: the value must match the confirmation field and the new password
 * must differ from the old one, be 6 to 16 characters, and contain a letter. Rules run in order,
 * and only the first failure is returned, tagged with ValidateName.
 */
using static Client.Basic.LanguageManager;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Client.Common.Validation
{
    /// <summary>
    /// 密码的合法性校验特性
    /// </summary>
    public class CheckPassword1 : ValidationAttribute
    {
        /// <summary>
        /// 所要校验的属性名称
        /// </summary>
        public string ValidateName { get; set; }
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Through dynamic, EnsureNewPass, NewPass and OldPass resolve at run time, so a model
            // without them throws instead of failing to compile.
            dynamic instance = validationContext.ObjectInstance;
            // A null value is compared as an empty string.
            if (instance.EnsureNewPass != (value?.ToString() ?? string.Empty))
            {
                return new ValidationResult(Lang.StringCode_OldAndNewPasswordNotSame, new[] { ValidateName });
            }
            if (instance.EnsureNewPass == instance.NewPass && instance.EnsureNewPass == instance.OldPass && !string.IsNullOrEmpty(instance.OldPass))
            {
                return new ValidationResult(Lang.StringCode_OldAndNewPasswordIsSame, new[] { ValidateName });
            }
            if (instance.NewPass.Length < 6 || instance.NewPass.Length > 16) return new ValidationResult(Lang.StringCode_CheckPasswordLength, new[] { ValidateName });
            // At least one letter is required among the allowed characters; for example "123456"
            // fails and "abc123" passes.
            if (!System.Text.RegularExpressions.Regex.IsMatch(instance.NewPass, "^[0-9a-zA-Z~!@#$%^&*()_+=?<>]*[a-zA-Z][0-9a-zA-Z~!@#$%^&*()_+=?<>]*$"))
            {
                return new ValidationResult(Lang.StringCode_CheckPasswordRule + "~!@#$%^&*()_+=?<>",
                    new[] { ValidateName });
            }
            return ValidationResult.Success;
        }
    }
}
