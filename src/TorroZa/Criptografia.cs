/*
 * Converts text to and from Base64 over ASCII bytes, so DecryptString undoes EncryptString;
 * non-ASCII characters become '?'.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace TorroZa
{
    class Criptografia
    {
        
        public String DecryptString(String sTexto)
        {
            // Input that is not valid Base64 throws FormatException here.
            byte[] decbuff = Convert.FromBase64String(sTexto);
            string result = Encoding.ASCII.GetString(decbuff);
            return result;

        }

        public String EncryptString(string sTexto)
        {
            byte[] encbuff = Encoding.ASCII.GetBytes(sTexto);
            string result = Convert.ToBase64String(encbuff);
            return result;
        }

    }
}
