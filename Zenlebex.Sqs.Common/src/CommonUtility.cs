/*
 * Static helpers shared by the common code: an MD5 hex digest of UTF-8 text, parsers for vector
 * and color strings, conversions between delimited strings, enum arrays and value arrays,
 * line-break stripping, and element-wise array comparison.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class CommonUtility
    {
        public const string PrivateKey = "YOUR_PRIVATE_KEY";

        /// <summary>
        /// Hashes the UTF-8 bytes and strips the dashes BitConverter puts between bytes, giving 32
        /// uppercase hex characters.
        /// </summary>
        public static string GetMD5(string original)
        {
            var md5 = new MD5CryptoServiceProvider();
            byte[] md5data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(original));
            return BitConverter.ToString(md5data).Replace("-", string.Empty);
        }
        
        #region ArrayParsers
        public static Vector3 ParseStringToVector3(string strVec3)
        {
            // Drops the first and last character, then splits on both comma and space with empty
            // entries removed: "(1.5, 2, 3)" becomes 1.5, 2 and 3. float.Parse uses the current
            // culture.
            string[] s = strVec3.Substring(1, strVec3.Length - 2).Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            Vector3 result = new Vector3(float.Parse(s[0]), float.Parse(s[1]), float.Parse(s[2]));
            return result;
        }
        public static Color ParseStringToColor(string strColor)
        {
            // Skips five leading characters and one trailing character, matching the "RGBA(r, g,
            // b, a)" form that Unity's Color.ToString produces, then parses four floats the same
            // way.
            string[] s = strColor.Substring(5, strColor.Length - 6).Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            Color result = new Color(float.Parse(s[0]), float.Parse(s[1]), float.Parse(s[2]), float.Parse(s[3]));
            return result;
        }

        public static T[] StringToArray<T>(string src, string[] separator, StringSplitOptions option = StringSplitOptions.None)
        {
            string[] data = src.Split(separator, option);
            T[] result = new T[data.Length];
            // An empty source still splits into one empty string, so with the default option the
            // result is a one-element array holding default(T) instead of a failed conversion.
            if (src.Length > 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    result[i] = (T)Convert.ChangeType(data[i], typeof(T));
                }
            }
            return result;
        }
        public static T[] StringToArray<T>(string src, string separator, StringSplitOptions option = StringSplitOptions.None)
        {
            return StringToArray<T>(src, new string[] { separator }, option);
        }

        public static string GetArrayString<T>(T[] arr)
        {
            string data = "";
            string sp = "";
            // Builds from the last element backwards and prepends a comma only once something
            // follows: {1, 2, 3} gives "1,2,3", and an empty array gives an empty string.
            for (int i = arr.Length - 1; i >= 0; i--)
            {
                data = arr[i].ToString() + sp + data;
                sp = ",";
            }

            return data;
        }

        public static void EnumArrToTArr<E, T>(E[] eArr, out T[] tArr)
            where E : struct, IConvertible
            where T : struct
        {
            // The where clause cannot require an enum, so E is checked at run time; a null input
            // array yields a null output.
            if (!typeof(E).IsEnum)
            {
                throw new ArgumentException("E must be an enumerated type");
            }

            tArr = null;
            if (eArr == null)
                return;
            tArr = new T[eArr.Length];
            for (int i = 0; i < eArr.Length; i++)
            {
                tArr[i] = (T)Convert.ChangeType(eArr[i], typeof(T));
            }
        }

        public static void TArrToEnumArr<T, E>(T[] tArr, out E[] eArr)
            where T : struct
            where E : struct, IConvertible
        {
            if (!typeof(E).IsEnum)
            {
                throw new ArgumentException("E must be an enumerated type");
            }

            eArr = null;
            if (tArr == null)
                return;
            eArr = new E[tArr.Length];
            for (int i = 0; i < tArr.Length; i++)
            {
                // Enum.ToObject maps each numeric value to E even when no named member has that
                // value.
                eArr[i] = (E)Enum.ToObject(typeof(E), tArr[i]);
            }
        }
        #endregion

        public static string Trim(string src)
        {
            // Removes line breaks anywhere in the string, not only at its ends.
            src = src.Replace("\n", "");
            src = src.Replace("\r", "");
            src = src.Replace("\n\r", "");

            return src;
        }

        public static bool ArrayEqual<T>(T[] arr1, T[] arr2) where T : IComparable
        {
            bool result = true;
            if (arr1.Length == arr2.Length)
            {
                for (int i = 0; i < arr1.Length; i++)
                {
                    // Compares with Equals rather than CompareTo; arrays of different lengths are
                    // unequal, and a null array throws.
                    if (!arr1[i].Equals(arr2[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

    }
}
