/*
 * Validates a password change by reading the old, new and confirmation passwords from the
 * validated object, returning the first failed rule as a localized message tied to ValidateName.
 * Checks run in order: value equals new password, new differs from a non-empty old one, length,
 * then allowed characters.
 */
using static Client.Basic.LanguageManager;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Client.Common.Validation
{
    //密碼強度檢核，舊密碼、新密碼、確認新密碼都必需傳入
    public class CheckPassword2 : ValidationAttribute
    {
        /// <summary>
        /// Member name attached to every failure result.
        /// </summary>
        public string ValidateName { get; set; }

        //Check after write property.
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // dynamic resolves OldPass, NewPass and EnsureNewPass at runtime, so the object must
            // expose all three.
            dynamic vmInstance = validationContext.ObjectInstance;

            //檢核新密碼是否與確認密碼相同
            if (vmInstance.NewPass != (value?.ToString() ?? string.Empty))
                return new ValidationResult(Lang.StringCode_OldAndNewPasswordNotSame, new[] { ValidateName });

            //檢核新密碼是否與舊密碼相同
            if (vmInstance.EnsureNewPass == vmInstance.NewPass && vmInstance.EnsureNewPass == vmInstance.OldPass && !string.IsNullOrEmpty(vmInstance.OldPass))
                return new ValidationResult(Lang.StringCode_OldAndNewPasswordIsSame, new[] { ValidateName });

            //檢核密碼長度
            if (vmInstance.EnsureNewPass.Length < 6 || vmInstance.NewPass.Length > 16)
                return new ValidationResult(Lang.StringCode_CheckPasswordLength, new[] { ValidateName });

            //檢核密碼強度
            var regex = new Regex(@"^[0-9a-zA-Z~!@#$%^&*()_+=?<>]*[a-zA-Z][0-9a-zA-Z~!@#$%^&*()_+=?<>]*$");
            // Only listed characters, with at least one letter: "abc123" passes, "123456" fails.
            if(!regex.IsMatch(vmInstance.EnsureNewPass.ToString()))
                return new ValidationResult(Lang.StringCode_CheckPasswordRule + @"~!@#$%^&*()_+=?<>", new[] { ValidateName });

            return ValidationResult.Success;
        }
    }
}
