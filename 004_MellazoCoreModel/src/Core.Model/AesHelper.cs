/*
 * Wraps .NET AES for strings and byte arrays. Strings become UTF-16 bytes through GetBytes.
 * Encrypt either makes a fresh key and IV or uses the ones carried in an EnDeCryptData. Decrypt
 * reverses it with that same key and IV, and GetString turns the result back into text.
 */
namespace Core.Model;

public class AesHelper
{
    public static byte[] GetBytes(string s)
    {
        return System.Text.Encoding.Unicode.GetBytes(s);
    }

    public static string GetString(byte[] bytes)
    {
        return System.Text.Encoding.Unicode.GetString(bytes);
    }

    public static EnDeCryptData EncryptString(string input)
    {
        return Encrypt(GetBytes(input));
    }

    public static EnDeCryptData EncryptString(string input, byte[] rgbIV, byte[] rgbKey)
    {
        return Encrypt(new EnDeCryptData(GetBytes(input), rgbIV, rgbKey));
    }

    /// <summary>
    /// Aes.Create picks a new random key and IV on every call, so the returned RgbKey and RgbIV are
    /// the only way to decrypt Content later. With the default CBC mode and PKCS7 padding, "abc" (6
    /// UTF-16 bytes) becomes 16 bytes of ciphertext.
    /// </summary>
    public static EnDeCryptData Encrypt(byte[] input)
    {
        var edc = new EnDeCryptData();
        edc.Content = input;
        using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
        {
            edc.RgbIV = aes.IV;
            edc.RgbKey = aes.Key;
            System.Security.Cryptography.ICryptoTransform encryptor = aes.CreateEncryptor();
            edc.Content = encryptor.TransformFinalBlock(input, 0, input.Length);
        }
        return edc;
    }

    /// <summary>
    /// Overwrites Content on the object passed in and returns that same instance, so the plaintext
    /// bytes are no longer held there.
    /// </summary>
    public static EnDeCryptData Encrypt(EnDeCryptData edc)
    {
        using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
        {
            System.Security.Cryptography.ICryptoTransform encryptor = aes.CreateEncryptor(edc.RgbKey, edc.RgbIV);
            edc.Content = encryptor.TransformFinalBlock(edc.Content, 0, edc.Content.Length);
        }
        return edc;
    }

    public static byte[] Decrypt(EnDeCryptData edc)
    {
        using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
        {
            System.Security.Cryptography.ICryptoTransform decryptor = aes.CreateDecryptor(edc.RgbKey, edc.RgbIV);
            return decryptor.TransformFinalBlock(edc.Content, 0, edc.Content.Length);
        }
    }
}
