namespace videoGenerator.utility
{
    using entity;
    using System;
    using System.Collections.Generic;

    public class MaskParser
    {
        /// <summary>
        /// Each line becomes one fragment. A line that does not parse fails the whole playlist, so
        /// that no fragment is lost unnoticed.
        /// </summary>
        public static M3u8 ParseMaskFormatStringToM3u8(string maskFormatString)
        {
            List<Fragment> fragments = new List<Fragment>();
            M3u8 m3u = new M3u8();
            try
            {
                string[] strArray = maskFormatString.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string str = "";
                for (int i = 0; i < strArray.Length; i++)
                {
                    str = strArray[i];
                    Fragment item = new Fragment();
                    // Fields are URL, duration, range, then an optional key URI and base64 initial
                    // vector. Empty fields are dropped, so positions shift if one is blank.
                    string[] strArray2 = str.Split(new char[] { '\x1644' }, StringSplitOptions.RemoveEmptyEntries);
                    item.URL = strArray2[0];
                    item.Time = Convert.ToDouble(strArray2[1]);
                    item.Range = strArray2[2];
                    // The key and IV are read only when both are present; otherwise they stay
                    // unset.
                    if (strArray2.Length >= 5)
                    {
                        item.KeyURI = strArray2[3];
                        item.IV = Convert.FromBase64String(strArray2[4]);
                    }
                    // Index equals the fragment's position in the list, starting at 0.
                    item.Index = fragments.Count;
                    // A random 32-character hex name keeps file names unique even when URLs
                    // repeat.
                    string str2 = Guid.NewGuid().ToString("N");
                    item.Name = str2;
                    fragments.Add(item);
                }
            }
            catch
            {
                throw;
            }
            m3u.Fragments = fragments;
            return m3u;
        }

        /// <summary>
        /// Turns hex pairs into a 16-byte buffer, e.g. "0aff" gives 0x0A, 0xFF and then fourteen
        /// zero bytes. An odd trailing character is ignored.
        /// </summary>
        private static byte[] ShardParse(string a)
        {
            byte[] buffer = new byte[0x10];
            for (int i = 0; i < (a.Length / 2); i++)
            {
                buffer[i] = Convert.ToByte(a.Substring(i * 2, 2), 0x10);
            }
            return buffer;
        }
    }
}
