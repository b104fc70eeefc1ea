/*
 * Unit tests for the helpers behind the window: the mask-text parser, the ffmpeg runner's progress
 * callback, time formatting, XML round trips of SerializableDictionary, MIME lookup, and Entity
 * extension and equality rules. Most tests build small inputs inline and check the results
 * directly. The ffmpeg test creates real media files in a temporary folder and deletes the folder
 * at the end. Write and Read are shared helpers that serialize and parse dictionaries through an
 * in-memory root element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Jobs;
using Segments;
using Transcoding;
using videoGenerator.entity;
using videoGenerator.utility;
using Xunit;

namespace cvideo.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// Separator placed between the fields on each line of mask text.
        /// </summary>
        private const string Field = "\u1644";

        [Fact]
        public void MaskParserReadsEachLineIntoAFragment()
        {
            // IV bytes 1 through 16 are base64-encoded into the line so the decoded array can be
            // compared byte for byte.
            byte[] iv = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            // The first line has three fields (URL, duration, byte range); the second adds a key
            // URI and the IV, so these are optional trailing fields.
            string text = "http://h/a.ts" + Field + "4.5" + Field + "bytes=0-99" + Environment.NewLine
                + "http://h/b.ts" + Field + "3" + Field + "bytes=100-199" + Field + "http://h/key" + Field + Convert.ToBase64String(iv);

            List<Fragment> fragments = MaskParser.ParseMaskFormatStringToM3u8(text).Fragments;

            Assert.Equal(2, fragments.Count);
            Assert.Equal("http://h/a.ts", fragments[0].URL);
            Assert.Equal(4.5, fragments[0].Time);
            Assert.Equal("bytes=0-99", fragments[0].Range);
            // Without the fourth field no key URI is set.
            Assert.Null(fragments[0].KeyURI);
            Assert.Equal("bytes=100-199", fragments[1].Range);
            Assert.Equal("http://h/key", fragments[1].KeyURI);
            Assert.Equal(iv, fragments[1].IV);
            // Fragments are indexed from zero in line order. Each gets a 32-character lowercase
            // hex name, and the names differ between lines.
            Assert.Equal(new[] { 0, 1 }, fragments.Select(f => f.Index));
            Assert.All(fragments, f => Assert.Matches("^[0-9a-f]{32}$", f.Name));
            Assert.NotEqual(fragments[0].Name, fragments[1].Name);
        }

        [Fact]
        public void MaskParserFailsOnALineWithAMissingField()
        {
            // The middle line lacks the range field, so the whole parse must fail with
            // IndexOutOfRangeException rather than skip that line, even though the lines around it
            // are valid.
            string text = "http://h/a.ts" + Field + "4" + Field + "bytes=0-9" + Environment.NewLine
                + "http://h/b.ts" + Field + "4" + Environment.NewLine
                + "http://h/c.ts" + Field + "4" + Field + "bytes=10-19";

            Assert.Throws<IndexOutOfRangeException>(() => MaskParser.ParseMaskFormatStringToM3u8(text));
        }

        [Fact]
        public void FfmpegRunnerReportsProgressAndEndsAtAHundred()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cvideo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string input = Path.Combine(folder, "in.mp4");
                // A first runner with no tasks and a null callback creates a 10-second 320x240, 25
                // fps clip from ffmpeg's lavfi testsrc input, giving the measured run a source of
                // known length.
                new FfmpegRunner(new VideoTask[0], null).Run("-y -f lavfi -i testsrc=duration=10:size=320x240:rate=25 \"" + input + "\"");
                List<double> percentages = new List<double>();
                FfmpegRunner runner = new FfmpegRunner(new[] { new VideoTask() }, (task, state, progress) =>
                {
                    // The list is locked in case the callback is invoked from a thread other than
                    // the test's.
                    lock (percentages)
                    {
                        // Progress arrives as text ending in '%', which is trimmed off before
                        // parsing.
                        percentages.Add(double.Parse(progress.TrimEnd('%')));
                    }
                });

                // Only 5 of the 10 source seconds are transcoded, because of -t 5.
                runner.Run("-y -i \"" + input + "\" -t 5 \"" + Path.Combine(folder, "out.mp4") + "\"");

                // At least one intermediate value lies above 0 and at most 50, and the last
                // reported value is exactly 100.
                Assert.Contains(percentages, p => p > 0 && p <= 50);
                Assert.Equal(100, percentages.Last());
            }
            finally
            {
                // Deletion runs in finally so the folder is removed even when ffmpeg or an
                // assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ShowTimeFormatsTheStartSecondAsHoursMinutesAndSeconds()
        {
            // 3725 seconds is 1 hour, 2 minutes (120 s) and 5 seconds, each shown as two digits.
            Assert.Equal("01:02:05", new VideoItem { Index = 3725 }.ShowTime);
        }

        /// <summary>
        /// Writes every given dictionary inside one root element, so passing the same dictionary
        /// twice puts duplicate keys into a single document.
        /// </summary>
        private static string Write(params SerializableDictionary<string, int>[] parts)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml))
            {
                writer.WriteStartElement("root");
                foreach (SerializableDictionary<string, int> part in parts)
                {
                    part.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        private static SerializableDictionary<string, int> Read(string xml)
        {
            SerializableDictionary<string, int> read = new SerializableDictionary<string, int>();
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                // MoveToContent places the reader on the root element before ReadXml consumes it.
                reader.MoveToContent();
                read.ReadXml(reader);
            }
            return read;
        }

        [Fact]
        public void SerializableDictionaryReadsBackWhatItWrote()
        {
            SerializableDictionary<string, int> written = new SerializableDictionary<string, int>();
            written.Add("a", 1);
            written.Add("b", 2);

            Assert.Equal(written, Read(Write(written)));
            // An empty root element yields an empty dictionary.
            Assert.Empty(Read("<root/>"));
            // The doubled document repeats both keys, which makes reading throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Read(Write(written, written)));
        }

        [Fact]
        public void MimeLooksUpVideoImageAndOtherTypes()
        {
            Assert.Equal(".mp4", Mime.GetMime("video/mp4"));
            Assert.Equal(".png", Mime.GetMime("image/png"));
            Assert.Equal(".pdf", Mime.GetMime("application/pdf"));
            // Unlisted types and null both give an empty string instead of throwing.
            Assert.Equal("", Mime.GetMime("text/plain"));
            Assert.Equal("", Mime.GetMime(null));
        }

        [Fact]
        public void EntityExtensionComesFromTheContentTypeThenTheUrlThenM3u8()
        {
            // The content type takes precedence over the URL's .mp4.
            Assert.Equal(".png", new Entity { ContentType = "image/png", URL = "http://h/a.mp4" }.GetExtension());
            // Without a content type the extension comes from the URL path, with the query string
            // left out.
            Assert.Equal(".mp4", new Entity { URL = "http://h/v/a.mp4?x=1" }.GetExtension());
            // A URL with no extension falls back to ".m3u8".
            Assert.Equal(".m3u8", new Entity { URL = "http://h/live" }.GetExtension());
        }

        [Fact]
        public void EntitiesAreEqualByUrlAndForOtherMethodsThanGetByData()
        {
            // With GET on the left, differing Data still matches. POST matches only when Data
            // agrees. With no Method on the left, equal URL and Data do not match, and different
            // URLs do not match either.
            Assert.True(new Entity { URL = "u", Method = "GET", Data = "1" }.Equals(new Entity { URL = "u", Data = "2" }));
            Assert.False(new Entity { URL = "u", Method = "POST", Data = "1" }.Equals(new Entity { URL = "u", Data = "2" }));
            Assert.True(new Entity { URL = "u", Method = "POST", Data = "1" }.Equals(new Entity { URL = "u", Data = "1" }));
            Assert.False(new Entity { URL = "u", Data = "1" }.Equals(new Entity { URL = "u", Data = "1" }));
            Assert.False(new Entity { URL = "u", Method = "GET" }.Equals(new Entity { URL = "v" }));
        }
    }
}
