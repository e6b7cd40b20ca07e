/*
 * Carries ciphertext or plaintext together with the AES key and IV that AesHelper reads and fills.
 * The constructor and setters keep the array references they are given, not copies, so later
 * changes to those arrays show through.
 */
namespace Core.Model;

public class EnDeCryptData
{
    private byte[] _content;
    private byte[] _rgbIV;
    private byte[] _rgbKey;

    public EnDeCryptData() { }
    public EnDeCryptData(byte[] content, byte[] rgbIV, byte[] rgbKey)
    {
        _content = content;
        _rgbIV = rgbIV;
        _rgbKey = rgbKey;
    }

    public byte[] Content
    {
        get => _content;
        set => _content = value;
    }

    public byte[] RgbIV
    {
        get => _rgbIV;
        set => _rgbIV = value;
    }

    public byte[] RgbKey
    {
        get => _rgbKey;
        set => _rgbKey = value;
    }
}
