/*
 * Loose format checks for phone numbers, e-mail addresses and user names. IsPhone drops plus signs
 * and a trailing extension before checking its characters; the other two checks test regular
 * expressions.
 */
using System;
using System.Text.RegularExpressions;

namespace Core.Model;

public class ValidationHelper
{
    private const string AdditionalPhoneNumberCharacters = "-.()";
    private const string ExtensionAbbreviationExtDot = "ext.";
    private const string ExtensionAbbreviationExt = "ext";
    private const string ExtensionAbbreviationX = "x";

    /// <summary>
    /// Example: "+1 (555) 123-4567 ext. 89" loses its '+', then " ext. 89" is cut, leaving only
    /// digits, spaces and "()-", so it passes. A '+' anywhere is dropped, not just a leading one,
    /// and input with no digit fails.
    /// </summary>
    public static bool IsPhone(string input)
    {
        if (string.IsNullOrEmpty(input)) return false;

        input = input.Replace("+", string.Empty).TrimEnd();

        input = RemoveExtension(input);

        bool containsDigits = false;
        foreach (var c in input)
        {
            if (char.IsDigit(c))
            {
                containsDigits = true;
                break;
            }
        }

        if (!containsDigits) return false;

        foreach (var c in input)
        {
            if (char.IsDigit(c)) continue;
            if (char.IsWhiteSpace(c)) continue;
            if (AdditionalPhoneNumberCharacters.IndexOf(c) != -1) continue;

            return false;
        }

        return true;
    }

    /// <summary>
    /// Tries "ext." before "ext" before "x", each at its last case-insensitive occurrence. The
    /// dotted form goes first because matching "ext" would leave ". 89", which is not all digits.
    /// Text is cut only when what follows the marker is digits, so "555x12" becomes "555" but "555
    /// ext" stays as it is.
    /// </summary>
    private static string RemoveExtension(string potentialPhoneNumber)
    {
        int extensionIndex = potentialPhoneNumber.LastIndexOf(ExtensionAbbreviationExtDot, StringComparison.OrdinalIgnoreCase);
        if (extensionIndex >= 0 && MatchesExtension(potentialPhoneNumber.Substring(extensionIndex + ExtensionAbbreviationExtDot.Length)))
        {
            return potentialPhoneNumber.Substring(0, extensionIndex);
        }

        extensionIndex = potentialPhoneNumber.LastIndexOf(ExtensionAbbreviationExt, StringComparison.OrdinalIgnoreCase);
        if (extensionIndex >= 0 && MatchesExtension(potentialPhoneNumber.Substring(extensionIndex + ExtensionAbbreviationExt.Length)))
        {
            return potentialPhoneNumber.Substring(0, extensionIndex);
        }

        extensionIndex = potentialPhoneNumber.LastIndexOf(ExtensionAbbreviationX, StringComparison.OrdinalIgnoreCase);
        if (extensionIndex >= 0 && MatchesExtension(potentialPhoneNumber.Substring(extensionIndex + ExtensionAbbreviationX.Length)))
        {
            return potentialPhoneNumber.Substring(0, extensionIndex);
        }

        return potentialPhoneNumber;
    }

    private static bool MatchesExtension(string potentialExtension)
    {
        potentialExtension = potentialExtension.TrimStart();
        if (potentialExtension.Length == 0) return false;

        foreach (var c in potentialExtension)
        {
            if (!char.IsDigit(c)) return false;
        }
        return true;
    }


    public static bool IsEmail(string input)
    {
        if (input == null)
        {
            return false;
        }
        // Local part of word characters, '-' and '.', then '@', then either '[' with three IP
        // octets or dot-ended labels, then 2–4 letters or 1–3 digits and an optional ']'. A new
        // Regex is built on each call.
        Regex regex = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        return regex.IsMatch(input);
    }

    public static bool IsUserName(string input)
    {
        if (input == null)
        {
            return false;
        }
        // The pattern then runs on the untrimmed input, so surrounding spaces still make the match
        // fail.
        if (input.Trim().Length < 4)
        {
            return false;
        }
        Regex regex = new Regex(RegConst.UserName);
        return regex.IsMatch(input);
    }
}
