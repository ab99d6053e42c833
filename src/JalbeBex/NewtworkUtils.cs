using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace JalbeBex
{
    public class NewtworkUtils
    {
        /// <summary>
        /// '#' wins over '?', so a fragment's parameters are returned instead of the query's. With
        /// neither, the result is empty.
        /// </summary>
        public static Dictionary<String, String> ExtractUrlParams(String url)
        {
            int start = url.IndexOf('#');

            if (start == -1)
                start = url.IndexOf('?');

            Dictionary<String, String> dict = new Dictionary<String, String>();

            if (start == -1)
                return dict;

            string[] pairs = url.Substring(start + 1).Split('&'.ToString().ToCharArray()[0]);

            foreach (String pair in pairs)
                dict.Add(pair.Split('='.ToString().ToCharArray()[0])[0],
                        pair.Split('='.ToString().ToCharArray()[0])[1]);

            return dict;
        }

        /// <summary>
        /// Returns 32 lowercase hex characters: two per byte of the 16-byte hash.
        /// </summary>
        public static String GetMD5Hash(String input)
        {
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            bytes = md5Provider.ComputeHash(bytes);
            StringBuilder builder = new StringBuilder();
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("x2").ToLower());
            }
            string result = builder.ToString();
            return result;
        }
    }
}
