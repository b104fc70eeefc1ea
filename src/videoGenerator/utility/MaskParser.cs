/*
 * Turns a text list of media fragments, one per line, into an M3u8. Each fragment carries a URL, a
 * duration, a byte range, and optionally a key URI and IV.
 */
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
                string[] lines = maskFormatString.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string line = "";
                for (int i = 0; i < lines.Length; i++)
                {
                    line = lines[i];
                    Fragment item = new Fragment();
                    // Empty fields are removed, so an empty field shifts the later ones left. A
                    // line with fewer than three fields throws IndexOutOfRangeException. The
                    // duration is parsed using the current culture's number format.
                    string[] fields = line.Split(new char[] { '\x1644' }, StringSplitOptions.RemoveEmptyEntries);
                    item.URL = fields[0];
                    item.Time = Convert.ToDouble(fields[1]);
                    item.Range = fields[2];
                    // The key URI and IV are read only when a line has at least five fields, and
                    // the IV must be valid Base64.
                    if (fields.Length >= 5)
                    {
                        item.KeyURI = fields[3];
                        item.IV = Convert.FromBase64String(fields[4]);
                    }
                    // Index is the fragment's position in the list. Name is a new GUID written as
                    // 32 hex digits without hyphens.
                    item.Index = fragments.Count;
                    item.Name = Guid.NewGuid().ToString("N");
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
        /// Reads two hex digits per byte into a fixed 16-byte buffer. A shorter string leaves the
        /// remaining bytes zero, and an odd trailing digit is ignored.
        /// </summary>
        private static byte[] ParseHexKey(string hex)
        {
            byte[] buffer = new byte[0x10];
            for (int i = 0; i < (hex.Length / 2); i++)
            {
                buffer[i] = Convert.ToByte(hex.Substring(i * 2, 2), 0x10);
            }
            return buffer;
        }
    }
}
