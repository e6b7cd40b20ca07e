/*
 * Validates a password change by reading OldPass, NewPass and EnsureNewPass dynamically from the
 * validated object; checks run in order and return the first failure against the member named
 * ValidateName.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Client.Common.Validation
{
    public class CheckPassword : ValidationAttribute
    {
        public string ValidateName { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            //判断旧密码和新密码是否相同?
            dynamic obj = validationContext.ObjectInstance;

            // Fails only when all three values match and OldPass is non-empty.
            if (obj.EnsureNewPass == obj.NewPass && obj.EnsureNewPass == obj.OldPass && !string.IsNullOrEmpty(obj.OldPass))
            {
                return new ValidationResult(Basic.LanguageManager.Lang.StringCode_OldAndNewPasswordIsSame, new[] { ValidateName });
            }
            //判断长度是否大于6小于16
            if (obj.OldPass == null || !(obj.OldPass.Length >= 6 && obj.OldPass.Length <= 16))
            {
                // A null OldPass, or one under 6 or over 16 characters, lands here.
                return new ValidationResult(Basic.LanguageManager.Lang.StringCode_CheckPasswordLength, new[] { ValidateName });
            }

            //正则验证密码强度是否符合(字母+数字)组合
            var pass = Regex.IsMatch(obj.OldPass, @"^[0-9a-zA-Z~!@#$%^&*()_+=?<>]*[a-zA-Z][0-9a-zA-Z~!@#$%^&*()_+=?<>]*$");
            // The pattern allows only the listed characters and needs one letter, with digits
            // optional: "abcdef" passes, "123456" fails.
            if (!pass)
                return new ValidationResult(Basic.LanguageManager.Lang.StringCode_CheckPasswordRule + "~!@#$%^&*()_+=?<>", new[] { ValidateName });

            return ValidationResult.Success;
        }
    }
}
