/*
 * Encrypts and decrypts with the Rijndael cipher, using the static key and IV that every instance
 * shares. The constructor creates one encryptor and one decryptor. The string overloads turn text
 * into UTF-8 bytes and ciphertext into Base64, and back again, around the byte overloads; both
 * byte overloads run through Transform.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class AESKrypto {
    private ICryptoTransform encryptor, decryptor;
    private UTF8Encoding encoder;
    private static byte[] key = new byte[32]; // 256-bit key, fill in before use
    private static byte[] vector = new byte[16]; // 128-bit IV, fill in before use

    public AESKrypto() {
        RijndaelManaged rm = new RijndaelManaged();
        encryptor = rm.CreateEncryptor(key, vector);
        decryptor = rm.CreateDecryptor(key, vector);
        encoder = new UTF8Encoding(); 
    }

    public string Encrypt(string unencrypted) {
        return System.Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)));
    }
    public string Decrypt(string encrypted) {
        return encoder.GetString(Decrypt(System.Convert.FromBase64String(encrypted)));
    }

    public byte[] Encrypt(byte[] buffer) {
        return Transform(buffer, encryptor);
    }
    public byte[] Decrypt(byte[] buffer) {
        return Transform(buffer, decryptor);
    }

    protected byte[] Transform(byte[] buffer, ICryptoTransform transform) {
        MemoryStream mirror = new MemoryStream();
        // Leaving the using block disposes the CryptoStream, which writes the final padded block
        // into the MemoryStream; calling ToArray inside the block would return the output without
        // that block.
        using(CryptoStream cs = new CryptoStream(mirror, transform, CryptoStreamMode.Write))
            cs.Write(buffer, 0, buffer.Length);
        return mirror.ToArray();
    }
}
