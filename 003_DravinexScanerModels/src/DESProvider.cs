/*
 * Converts strings to and from hex-encoded Triple DES ciphertext with one shared static key, ECB
 * mode and PKCS7 padding; Encrypt's output round-trips through Decrypt, and both return their
 * input unchanged on any exception.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// Des加密解密
    /// </summary>
    public class DESProvider
    {
        static string _DesKey= "REPLACE_WITH_24CHAR_KEY!";

        /// <summary>
        /// 解密
        /// </summary>
        public static string Decrypt(string decryptString)
        {
            try
            {
                var input = Dravinex.Utilities.HexUtils.Hex2Bytes(decryptString);
                using (TripleDES des = TripleDES.Create())
                {
                    var key = Encoding.UTF8.GetBytes(_DesKey);
                    // Triple DES accepts only 16- or 24-byte keys; any other length throws here
                    // and the input is returned.
                    des.Key = key;
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;

                    var ret = des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
                    return Encoding.UTF8.GetString(ret);
                }
            }
            catch(Exception)
            {
                // Callers cannot tell a failed decryption from text that was never encrypted.
                return decryptString;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        public static string Encrypt(string encryptString)
        {
            try
            {
                var input = Encoding.UTF8.GetBytes(encryptString);
                using (TripleDES des = TripleDES.Create())
                {
                    var key = Encoding.UTF8.GetBytes(_DesKey);
                    des.Key = key;
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;

                    // PKCS7 pads a 5-byte input to one 8-byte block; ECB uses no IV, so equal
                    // inputs give equal output.
                    var ret = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                    return Dravinex.Utilities.HexUtils.Bytes2Hex(ret, 0, ret.Length, false);
                }
            }
            catch (Exception)
            {
                return encryptString;
            }
        }
    }
}
