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
        /// neither, the result is empty. An empty pair is skipped, a name without '=' gets an empty
        /// value, and a repeated name keeps its last value.
        /// </summary>
        public static Dictionary<String, String> ExtractUrlParams(String url)
        {
            int start = url.IndexOf('#');

            if (start == -1)
                start = url.IndexOf('?');

            Dictionary<String, String> dict = new Dictionary<String, String>();

            if (start == -1)
                return dict;

            string[] pairs = url.Substring(start + 1).Split('&');

            foreach (String pair in pairs)
            {
                if (pair.Length == 0)
                    continue;
                string[] parts = pair.Split('=');
                dict[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
            }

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
            return builder.ToString();
        }
    }
}
