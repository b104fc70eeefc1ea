/*
 * Wraps single framework and project calls in static helpers on Form1 that take loosely typed
 * object arguments, cast each one to the expected type and make one call. A wrong runtime type
 * therefore fails with InvalidCastException, and a null target fails on the member access. The
 * helpers cover starting background work and getting back to the UI thread, text formatting,
 * reading an HTTP response body, parsing JSON, decrypting Base64 data with a symmetric cipher,
 * file and image input and output, accessors on tasks, items, entities and records, and queries on
 * grids, tabs, dialogs and key events. Two nested classes each hold the owning form and one value,
 * so a parameterless instance method can update controls, and both belong on the UI thread.
 */
namespace videoGenerator {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using Jobs;
    using Stubs;
    using Api;
    using Segments;
    using Media;
    using Transcoding;
    using videoGenerator.entity;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    
    
    public partial class Form1 : System.Windows.Forms.Form {
        
        /// <summary>
        /// Adds the handler to DoWork, so it must be attached before StartBackgroundWork. The
        /// handler runs on a thread-pool thread, so any control it touches has to be reached
        /// through InvokeOnControl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AttachDoWork(object e, object o) {
            ((System.ComponentModel.BackgroundWorker)(e)).DoWork += ((System.ComponentModel.DoWorkEventHandler)(o));
        }
        
        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException while the worker is still busy, so a
        /// second start has to wait until the previous run has finished.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartBackgroundWork(object e) {
            ((System.ComponentModel.BackgroundWorker)(e)).RunWorkerAsync();
        }
        
        /// <summary>
        /// Passes the path object on to the media helper unchanged, and any checks on it happen
        /// there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteDirectoryTree(object e) {
            Media.MediaHelpers.DeleteDirectoryTree(e);
        }
        
        /// <summary>
        /// True when the caller is on a thread other than the one that created the control's
        /// handle, and then the control must be reached through InvokeOnControl. It is false before
        /// the handle exists. The result is the same as RequiresInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool NeedsInvoke(object e) {
            return ((System.Windows.Forms.Control)(e)).InvokeRequired;
        }
        
        /// <summary>
        /// Control.Invoke blocks the calling thread until the delegate has run on the UI thread,
        /// then returns the delegate's result, or null for a void delegate. Because it blocks,
        /// calling it from a worker while the UI thread waits on that worker deadlocks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeOnControl(object e, object o) {
            return ((System.Windows.Forms.Control)(e)).Invoke(((System.Delegate)(o)));
        }
        
        /// <summary>
        /// The argument is typed object, so the single-argument AppendFormat overload is chosen. An
        /// object[] passed in fills only {0}, as its type name, and a format that uses {1} throws
        /// FormatException. Returns the same builder, so calls can be chained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendFormatted(object e, object o, object @as) {
            return ((System.Text.StringBuilder)(e)).AppendFormat(((string)(o)), @as);
        }
        
        /// <summary>
        /// Two-argument form: the format may use {0} and {1}, and a higher index throws
        /// FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendFormattedPair(object e, object o, object @as, object by) {
            return ((System.Text.StringBuilder)(e)).AppendFormat(((string)(o)), @as, by);
        }
        
        /// <summary>
        /// Follows the same overload rule as AppendFormatted: o fills only {0}, even if it is an
        /// array. Use FormatTextArray to spread an object[] over several placeholders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatText(object e, object o) {
            return string.Format(((string)(e)), o);
        }
        
        /// <summary>
        /// Casting to object[] selects the params overload, so element i fills placeholder {i}. For
        /// example, a format with {0} and {1} and a two-element array fills both, while an array
        /// that is too short throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatTextArray(object e, object o) {
            return string.Format(((string)(e)), ((object[])(o)));
        }
        
        /// <summary>
        /// Reads the Response member of the project's HttpContext. OpenResponseStream only accepts
        /// a WebResponse, so the value must be one to be read that way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHttpResponse(object e) {
            return ((HttpContext)(e)).Response;
        }
        
        /// <summary>
        /// The returned stream holds the response open until it is closed or disposed, so it needs
        /// CloseStream or DisposeStream after the body has been read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenResponseStream(object e) {
            return ((System.Net.WebResponse)(e)).GetResponseStream();
        }
        
        /// <summary>
        /// Returns the shared UTF-8 encoding for DecodeUtf8Bytes. When decoding, invalid byte
        /// sequences become the replacement character rather than raising an error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding() {
            return System.Text.Encoding.UTF8;
        }
        
        /// <summary>
        /// Returns everything from the reader's current position to the end as one string, which is
        /// the form ParseJson takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadAllText(object e) {
            return ((System.IO.TextReader)(e)).ReadToEnd();
        }
        
        /// <summary>
        /// Without a target type, DeserializeObject returns a JObject for a JSON object, a JArray
        /// for an array and a JValue for a scalar. The result has to match the cast in
        /// GetJsonProperty, GetJsonItemAt or CountJsonItems. Malformed text throws
        /// JsonReaderException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ParseJson(object e) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(((string)(e)));
        }
        
        /// <summary>
        /// The JObject indexer returns null rather than throwing when the key is absent, and the
        /// key match is case-sensitive. The cast throws if the parsed value was an array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetJsonProperty(object e, object o) {
            return ((Newtonsoft.Json.Linq.JObject)(e))[((string)(o))];
        }
        
        /// <summary>
        /// Throws FormatException when the text is not valid Base64, for example when its length
        /// without whitespace is not a multiple of four.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DecodeBase64(object e) {
            return System.Convert.FromBase64String(((string)(e)));
        }
        
        /// <summary>
        /// Padding, mode, key and IV must all be set before CreateCipherDecryptor, because the
        /// transform is built from the settings current at that moment. A padding that differs from
        /// the one used to encrypt makes DecryptFinalBlock throw CryptographicException or leaves
        /// pad bytes in the output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCipherPadding(object e, System.Security.Cryptography.PaddingMode o) {
            ((System.Security.Cryptography.SymmetricAlgorithm)(e)).Padding = o;
        }
        
        /// <summary>
        /// The mode must match the one used to encrypt. In CBC mode a wrong IV garbles only the
        /// first decrypted block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCipherMode(object e, System.Security.Cryptography.CipherMode o) {
            ((System.Security.Cryptography.SymmetricAlgorithm)(e)).Mode = o;
        }
        
        /// <summary>
        /// Forwards the hex text to the media helper unchanged. The result must be a byte[] for
        /// SetCipherIv or SetCipherKey to accept it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object HexToBytes(object e) {
            return Media.MediaHelpers.HexToBytes(e);
        }
        
        /// <summary>
        /// The IV length must equal the cipher's block size in bytes, for example 16 bytes for a
        /// 128-bit block, or the setter throws CryptographicException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCipherIv(object e, object o) {
            ((System.Security.Cryptography.SymmetricAlgorithm)(e)).IV = ((byte[])(o));
        }
        
        /// <summary>
        /// The key length must be one of the algorithm's legal key sizes, or the setter throws
        /// CryptographicException. For 128, 192 and 256-bit keys that means 16, 24 or 32 bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCipherKey(object e, object o) {
            ((System.Security.Cryptography.SymmetricAlgorithm)(e)).Key = ((byte[])(o));
        }
        
        /// <summary>
        /// The decryptor captures the key, IV, mode and padding set so far, and later changes to
        /// the algorithm do not affect it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateCipherDecryptor(object e) {
            return ((System.Security.Cryptography.SymmetricAlgorithm)(e)).CreateDecryptor();
        }
        
        /// <summary>
        /// Decrypts count bytes starting at the offset in one call and strips the padding. To
        /// decrypt a whole array, pass offset 0 and the array length, for example 0 and 32 for two
        /// 16-byte blocks. With block padding, a count that is not a multiple of the block size
        /// throws CryptographicException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DecryptFinalBlock(object e, object o, int @as, int by) {
            return ((System.Security.Cryptography.ICryptoTransform)(e)).TransformFinalBlock(((byte[])(o)), @as, by);
        }
        
        /// <summary>
        /// Uses whichever encoding is passed, not only UTF-8, so pair it with GetUtf8Encoding for
        /// UTF-8 text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DecodeUtf8Bytes(object e, object o) {
            return ((System.Text.Encoding)(e)).GetString(((byte[])(o)));
        }
        
        /// <summary>
        /// Passes the context to HttpHelper.Clear, which decides what is cleared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearHttpContext(object e) {
            HttpHelper.Clear(((HttpContext)(e)));
        }
        
        /// <summary>
        /// Creates the file or overwrites an existing one, writing UTF-8 without a byte order mark.
        /// The directory must already exist, or DirectoryNotFoundException is thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveTextFile(object e, object o) {
            System.IO.File.WriteAllText(((string)(e)), ((string)(o)));
        }
        
        /// <summary>
        /// Fills {0} and {1}, for example "{0}_{1}" with "clip" and 2 gives "clip_2".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatText3(object e, object o, object @as) {
            return string.Format(((string)(e)), o, @as);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetItemIndex(object e) {
            return ((Segments.VideoItem)(e)).Index;
        }
        
        /// <summary>
        /// Hands the argument string to the runner's Run method and returns when Run returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunEncoder(object e, object o) {
            ((Transcoding.FfmpegRunner)(e)).Run(((string)(o)));
        }
        
        /// <summary>
        /// Fills {0}, {1} and {2}, for example "{0}-{1}.{2}" with "clip", 3 and "mp4" gives
        /// "clip-3.mp4".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatText4(object e, object o, object @as, object by) {
            return string.Format(((string)(e)), o, @as, by);
        }
        
        /// <summary>
        /// Returns the greater of the two ints, so Larger(0, -5) is 0, which clamps a value at a
        /// lower bound.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int Larger(int e, int o) {
            return System.Math.Max(e, o);
        }
        
        /// <summary>
        /// Returns false rather than throwing for a null, empty or invalid path or a missing
        /// permission, so false does not prove the file is absent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExists(object e) {
            return System.IO.File.Exists(((string)(e)));
        }
        
        /// <summary>
        /// With the flag false, an existing destination makes File.Copy throw IOException. With the
        /// flag true, the destination is overwritten.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyFile(object e, object o, bool @as) {
            System.IO.File.Copy(((string)(e)), ((string)(o)), @as);
        }
        
        /// <summary>
        /// Drops the directory and only the last extension, so "out/clip.part.mp4" gives
        /// "clip.part".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBaseName(object e) {
            return System.IO.Path.GetFileNameWithoutExtension(((string)(e)));
        }
        
        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string instead of throwing, unlike ParseInt32.
        /// Non-numeric text throws FormatException, and values outside the int range throw
        /// OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ParseInt(object e) {
            return System.Convert.ToInt32(((string)(e)));
        }
        
        /// <summary>
        /// The extension includes the leading dot, for example ".mp4" from "clip.mp4". A path
        /// without a dot yields an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileExtension(object e) {
            return System.IO.Path.GetExtension(((string)(e)));
        }
        
        /// <summary>
        /// The object overload treats null as empty and calls ToString on other values, so "part"
        /// and 7 give "part7".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object e, object o) {
            return string.Concat(e, o);
        }
        
        /// <summary>
        /// Both arguments must be strings or null, and a null one counts as empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object o) {
            return string.Concat(((string)(e)), ((string)(o)));
        }
        
        /// <summary>
        /// Stores the string as the entity's URL, which GetEntityUrl reads back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEntityUrl(object e, object o) {
            ((videoGenerator.entity.Entity)(e)).URL = ((string)(o));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ProcessVideo(object e) {
            Media.MediaHelpers.ProcessVideo(e);
        }
        
        /// <summary>
        /// Stores the string as the entity's name, which GetEntityName reads back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEntityName(object e, object o) {
            ((videoGenerator.entity.Entity)(e)).Name = ((string)(o));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTaskTargetPath(object e) {
            return ((Jobs.VideoTask)(e)).GetTargetPath();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTaskSourcePath(object e) {
            return ((Jobs.VideoTask)(e)).GetSourcePath();
        }
        
        /// <summary>
        /// Returns the media helper's result for the argument as a plain bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TryDownload(object e) {
            return Media.MediaHelpers.TryDownload(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityUrl(object e) {
            return ((videoGenerator.entity.Entity)(e)).URL;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityName(object e) {
            return ((videoGenerator.entity.Entity)(e)).Name;
        }
        
        /// <summary>
        /// Returns the task's duration as a TimeSpan. RoundToInt can turn its TotalSeconds into
        /// whole seconds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.TimeSpan GetMediaDuration(object e) {
            return ((Jobs.VideoTask)(e)).GetDuration();
        }
        
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer and sends exact halves to the even
        /// neighbour, so 2.5 gives 2 and 3.5 gives 4. NaN and values beyond the int range throw
        /// OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int RoundToInt(double e) {
            return System.Convert.ToInt32(e);
        }
        
        /// <summary>
        /// Reads the radio button's Checked state at the moment of the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsChecked(object e) {
            return ((System.Windows.Forms.RadioButton)(e)).Checked;
        }
        
        /// <summary>
        /// Releases the GDI+ image. For an image from LoadImageFile, this also releases the lock on
        /// its file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeImage(object e) {
            ((System.Drawing.Image)(e)).Dispose();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Segments.DownloadTask GetItemDownloadTask(object e) {
            return ((Segments.VideoItem)(e)).GetDownloadTask();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetItemUrl(object e) {
            return ((Segments.VideoItem)(e)).Url;
        }
        
        /// <summary>
        /// Image.FromFile keeps the file locked until the image is disposed. Overwriting or
        /// deleting that path first needs DisposeImage, and a file that is not a valid image throws
        /// OutOfMemoryException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadImageFile(object e) {
            return System.Drawing.Image.FromFile(((string)(e)));
        }
        
        /// <summary>
        /// Saving to the path the image was loaded from by LoadImageFile fails while that file is
        /// still locked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveImageFile(object e, object o) {
            ((System.Drawing.Image)(e)).Save(((string)(o)));
        }
        
        /// <summary>
        /// GDI+ may read from the stream for as long as the image lives, so the stream must stay
        /// open until DisposeImage. Closing it first can make later drawing or saving fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadImageStream(object e) {
            return System.Drawing.Image.FromStream(((System.IO.Stream)(e)));
        }
        
        /// <summary>
        /// For a Stream, Close and Dispose release the same resources, so calling either one is
        /// enough.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseStream(object e) {
            ((System.IO.Stream)(e)).Close();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeStream(object e) {
            ((System.IO.Stream)(e)).Dispose();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRecordFragments(object e) {
            return ((Api.ApiResponse)(e)).GetFragments();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRecordCommand(object e) {
            return ((Api.ApiResponse)(e)).GetCommand();
        }
        
        /// <summary>
        /// Releases the Graphics from CreateGraphics. It should be disposed before the image it
        /// draws on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeGraphics(object e) {
            ((System.Drawing.Graphics)(e)).Dispose();
        }
        
        /// <summary>
        /// Graphics.FromImage throws for images with an indexed pixel format. Every Graphics
        /// created here needs DisposeGraphics.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateGraphics(object e) {
            return System.Drawing.Graphics.FromImage(((System.Drawing.Image)(e)));
        }
        
        /// <summary>
        /// Zero-based, and an index outside 0 to Count minus one throws
        /// ArgumentOutOfRangeException, so check CountJsonItems first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetJsonItemAt(object e, int o) {
            return ((Newtonsoft.Json.Linq.JArray)(e))[o];
        }
        
        /// <summary>
        /// float.Parse uses the current culture, so "1.5" throws FormatException where the decimal
        /// separator is a comma. A null string throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float ParseFloat(object e) {
            return float.Parse(((string)(e)));
        }
        
        /// <summary>
        /// Draws a straight line between the two points in the pen's colour and width, in the
        /// Graphics' pixel coordinates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawLineSegment(object e, object o, System.Drawing.Point @as, System.Drawing.Point by) {
            ((System.Drawing.Graphics)(e)).DrawLine(((System.Drawing.Pen)(o)), @as, by);
        }
        
        /// <summary>
        /// Counts direct children only: elements for a JArray, properties for a JObject. Nested
        /// values are not counted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CountJsonItems(object e) {
            return ((Newtonsoft.Json.Linq.JContainer)(e)).Count;
        }
        
        /// <summary>
        /// StartPosition takes effect only when it is set before the form is shown, so call this
        /// before ShowFormDialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object e, System.Windows.Forms.FormStartPosition o) {
            ((System.Windows.Forms.Form)(e)).StartPosition = o;
        }
        
        /// <summary>
        /// ShowDialog blocks until the form closes and returns how it was closed. A form shown this
        /// way is not disposed when it closes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowFormDialog(object e) {
            return ((System.Windows.Forms.Form)(e)).ShowDialog();
        }
        
        /// <summary>
        /// Moves the control to the top of its parent's z-order, so it draws over its siblings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BringControlToFront(object e) {
            ((System.Windows.Forms.Control)(e)).BringToFront();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetItemThumbnail(object e) {
            return ((Segments.VideoItem)(e)).GetThumbnail();
        }
        
        /// <summary>
        /// Pens hold GDI+ handles, so each one used with DrawLineSegment should be released here
        /// after drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposePen(object e) {
            ((System.Drawing.Pen)(e)).Dispose();
        }
        
        /// <summary>
        /// int.Parse throws ArgumentNullException for null, unlike ParseInt, which returns 0. The
        /// text must be an integer in the current culture, such as "42" or "-7".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ParseInt32(object e) {
            return int.Parse(((string)(e)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRecordId(object e, int o) {
            ((Api.ApiResponse)(e)).Id = o;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRecordTimeOffset(object e, int o) {
            ((Api.ApiResponse)(e)).SetTimeOffset(o);
        }
        
        /// <summary>
        /// The argument must be a JArray, such as one read through GetJsonProperty. A JObject
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRecordFragments(object e, object o) {
            ((Api.ApiResponse)(e)).SetFragments(((Newtonsoft.Json.Linq.JArray)(o)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRecordCommand(object e, object o) {
            ((Api.ApiResponse)(e)).SetCommand(((string)(o)));
        }
        
        /// <summary>
        /// Advances the non-generic enumerator. GetCurrentItem is valid only after this has
        /// returned true, and false means the sequence is exhausted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object e) {
            return ((System.Collections.IEnumerator)(e)).MoveNext();
        }
        
        /// <summary>
        /// Gives the same result as NeedsInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RequiresInvoke(object e) {
            return ((System.Windows.Forms.Control)(e)).InvokeRequired;
        }
        
        /// <summary>
        /// Behaves the same as InvokeOnControl, including blocking until the delegate has run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeDelegate(object e, object o) {
            return ((System.Windows.Forms.Control)(e)).Invoke(((System.Delegate)(o)));
        }
        
        /// <summary>
        /// Appends at the end without adding a line break and must run on the UI thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AppendTextBox(object e, object o) {
            ((System.Windows.Forms.TextBoxBase)(e)).AppendText(((string)(o)));
        }
        
        /// <summary>
        /// Decimal multiplication throws OverflowException instead of wrapping when the result is
        /// out of range. For example, 2.5m times 10m is 25.0m.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal MultiplyDecimal(decimal e, decimal o) {
            return e * o;
        }
        
        /// <summary>
        /// Exact decimal addition, for example 25.0m plus 0.5m is 25.5m.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal AddDecimal(decimal e, decimal o) {
            return e + o;
        }

        /// <summary>
        /// Rounds halves to the even neighbour, so 25.5m gives 26 and 24.5m gives 24. Values
        /// outside the int range throw OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int RoundDecimalToInt(decimal e) {
            return System.Convert.ToInt32(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetItemBitmap(object e, object o) {
            ((Segments.VideoItem)(e)).SetThumbnail(((System.Drawing.Bitmap)(o)));
        }
        
        /// <summary>
        /// Counts every row in the collection, including the new-row placeholder when the grid
        /// allows adding rows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CountRows(object e) {
            return ((System.Windows.Forms.DataGridViewRowCollection)(e)).Count;
        }
        
        /// <summary>
        /// Empty when no row is selected. It can be walked with GetItemEnumerator, MoveNextItem and
        /// GetCurrentItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedRows(object e) {
            return ((System.Windows.Forms.DataGridView)(e)).SelectedRows;
        }
        
        /// <summary>
        /// The selected-row collection of a DataGridView derives from BaseCollection, so the result
        /// of GetSelectedRows fits this cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetItemEnumerator(object e) {
            return ((System.Windows.Forms.BaseCollection)(e)).GetEnumerator();
        }
        
        /// <summary>
        /// Current is typed object, so each item must be cast. Reading it before MoveNextItem, or
        /// after MoveNextItem returned false, may throw InvalidOperationException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentItem(object e) {
            return ((System.Collections.IEnumerator)(e)).Current;
        }

        /// <summary>
        /// SelectTab throws ArgumentOutOfRangeException when the index is negative or not less than
        /// the number of tab pages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectTabPage(object e, int o) {
            ((System.Windows.Forms.TabControl)(e)).SelectTab(o);
        }
        
        /// <summary>
        /// Returns -1 when no tab is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetSelectedTabIndex(object e) {
            return ((System.Windows.Forms.TabControl)(e)).SelectedIndex;
        }
        
        /// <summary>
        /// Blocks until the dialog closes. Only read GetSelectedFileName when this returned
        /// DialogResult.OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowCommonDialog(object e) {
            return ((System.Windows.Forms.CommonDialog)(e)).ShowDialog();
        }
        
        /// <summary>
        /// Returns the full path of the selected file, or of the first one when several are
        /// selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedFileName(object e) {
            return ((System.Windows.Forms.FileDialog)(e)).FileName;
        }
        
        /// <summary>
        /// Returns -1 when nothing is selected, so check it before using it as an index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetSelectedListIndex(object e) {
            return ((System.Windows.Forms.ListControl)(e)).SelectedIndex;
        }
        
        /// <summary>
        /// CurrentRow is null when the grid has no current cell, for example when it is empty, so
        /// check the result before passing it to GetBandIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentRow(object e) {
            return ((System.Windows.Forms.DataGridView)(e)).CurrentRow;
        }
        
        /// <summary>
        /// Zero-based position of the row or column, or -1 when the band is not in a grid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetBandIndex(object e) {
            return ((System.Windows.Forms.DataGridViewBand)(e)).Index;
        }
        
        /// <summary>
        /// Disabling a container also disables every child control it holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEnabledState(object e, bool o) {
            ((System.Windows.Forms.Control)(e)).Enabled = o;
        }
        
        /// <summary>
        /// A ToolStripItem is not a Control, so it needs its own Enabled setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolItemEnabled(object e, bool o) {
            ((System.Windows.Forms.ToolStripItem)(e)).Enabled = o;
        }
        
        /// <summary>
        /// True while Ctrl is held, whatever else is pressed. Combine it with GetPressedKey, for
        /// example Keys.V, to detect Ctrl+V.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlKeyDown(object e) {
            return ((System.Windows.Forms.KeyEventArgs)(e)).Control;
        }
        
        /// <summary>
        /// KeyCode leaves out the modifier flags, so Ctrl+V reports Keys.V.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.Keys GetPressedKey(object e) {
            return ((System.Windows.Forms.KeyEventArgs)(e)).KeyCode;
        }
        
        /// <summary>
        /// Selects the whole contents, so the next typing or paste replaces all of it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectAllText(object e) {
            ((System.Windows.Forms.TextBoxBase)(e)).SelectAll();
        }
        
        /// <summary>
        /// Process.Start opens the path with its associated program. It can return null when no new
        /// process is started, so check the result before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenProcess(object e) {
            return System.Diagnostics.Process.Start(((string)(e)));
        }
        
        private sealed partial class PreviewContext {
            
            /// <summary>
            /// The form whose log text box WriteStatus appends to. Assign it before WriteStatus, or
            /// a NullReferenceException follows.
            /// </summary>
            public videoGenerator.Form1 Owner;
            
            /// <summary>
            /// Text placed directly in front of the resource text in each log entry.
            /// </summary>
            public string Prefix;
            
            /// <summary>
            /// Only calls EnsureAppReady, so Owner and Prefix stay null until they are assigned.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PreviewContext() {
                Form1.PreviewContext.EnsureAppReady();
            }
            
            /// <summary>
            /// Takes no arguments and reads Owner and Prefix from the instance, so it fits a
            /// parameterless delegate handed to InvokeOnControl.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteStatus() {
                // This writes to logTextBox, so it must run on the UI thread, for example through
                // InvokeOnControl. No separator is added between Prefix and the resource text.
                Form1.PreviewContext.AppendLine(this.Owner.logTextBox, Form1.PreviewContext.ConcatStrings(this.Prefix, Form1.PreviewContext.GetResourceText(1816)));
            }
            
            /// <summary>
            /// Called from the constructor before any field is set, and it forwards to
            /// Stubs.Bootstrapper.WarmUp.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureAppReady() {
                Stubs.Bootstrapper.WarmUp();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ReturnTrue() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ReturnFalse() {
                return false;
            }
            
            /// <summary>
            /// Returns the string found for the given number. WriteStatus casts the result, so it
            /// must be a string or null.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetResourceText(int e) {
                return m.ResourceStrings.atf(e);
            }
            
            /// <summary>
            /// A null argument counts as empty, so a missing Prefix leaves just the resource text.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object e, object o) {
                return string.Concat(((string)(e)), ((string)(o)));
            }
            
            /// <summary>
            /// Adds no line break, so successive entries run together unless the text carries its
            /// own.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AppendLine(object e, object o) {
                ((System.Windows.Forms.TextBoxBase)(e)).AppendText(((string)(o)));
            }
        }
        
        private sealed partial class ToggleState {
            
            /// <summary>
            /// The form whose controls are switched. Assign it before UpdateControlStates, or a
            /// NullReferenceException follows.
            /// </summary>
            public videoGenerator.Form1 Owner;
            
            /// <summary>
            /// True enables and false disables every control and tool item that UpdateControlStates
            /// touches.
            /// </summary>
            public bool EnableState;
            
            /// <summary>
            /// Only calls EnsureRuntimeReady, so Owner stays null and EnableState stays false until
            /// assigned.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ToggleState() {
                Form1.ToggleState.EnsureRuntimeReady();
            }
            
            /// <summary>
            /// Applies EnableState to eleven controls and four tool-strip items in one pass, so one
            /// call locks or unlocks them together. A later call with the opposite value restores
            /// them, and it must run on the UI thread.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void UpdateControlStates() {
                Form1.ToggleState.SetControlEnabled(this.Owner.outputBrowseButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.generateButton, this.EnableState);
                // The tool-strip buttons are ToolStripItems, not Controls, so they go through the
                // separate setter.
                Form1.ToggleState.SetToolItemEnabled(this.Owner.browseToolButton, this.EnableState);
                Form1.ToggleState.SetToolItemEnabled(this.Owner.pasteToolButton, this.EnableState);
                Form1.ToggleState.SetToolItemEnabled(this.Owner.generateToolButton, this.EnableState);
                Form1.ToggleState.SetToolItemEnabled(this.Owner.clearToolButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.firstRadio, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.jsonModeRadio, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.drawModeRadio, this.EnableState);
                // Disabling the tab control also disables every control on its pages, not only the
                // tab headers.
                Form1.ToggleState.SetControlEnabled(this.Owner.mainTabControl, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.addFrameButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.copyClipsButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.removeFramesButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.clearFramesButton, this.EnableState);
                Form1.ToggleState.SetControlEnabled(this.Owner.audioFormatComboBox, this.EnableState);
            }
            
            /// <summary>
            /// Called from the constructor before Owner or EnableState are set, and it forwards to
            /// Stubs.Bootstrapper.WarmUp.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntimeReady() {
                Stubs.Bootstrapper.WarmUp();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse() {
                return false;
            }
            
            /// <summary>
            /// Setter for Control instances, including the radio buttons, the combo box and the tab
            /// control.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetControlEnabled(object e, bool o) {
                ((System.Windows.Forms.Control)(e)).Enabled = o;
            }
            
            /// <summary>
            /// Setter for tool-strip items, which Control.Enabled cannot reach.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetToolItemEnabled(object e, bool o) {
                ((System.Windows.Forms.ToolStripItem)(e)).Enabled = o;
            }
        }
    }
}
