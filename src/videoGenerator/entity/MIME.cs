/*
 * Maps content types to file extensions in three static tables for video, image and other types,
 * all filled once by the static constructor, and keeps block lists of extensions and content
 * types. IsVideo and isImage test whether a type is in a single table. GetMime searches the video,
 * image and other tables in that order and returns the first extension it finds, or an empty
 * string. GetUrlExtension takes the extension from a URL's path, and isStream checks a separate
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace videoGenerator.entity
{
    public class Mime
    {

        public static Dictionary<string, string> videoMap = new Dictionary<string, string>();
        public static Dictionary<string, string> ImageMap = new Dictionary<string, string>();
        public static Dictionary<string, string> OtherMap = new Dictionary<string, string>();


        public static List<string> EXTENSION_BLACK_LIST;
        public static List<string> MIME_BLACK_LIST;




        /// <summary>
        /// Runs once, before Mime is first used. Dictionary.Add throws on a duplicate key, so a
        /// content type can appear only once in each map, although one extension may sit under two
        /// keys, as .rmvb does.
        /// </summary>
        static  Mime()
        {



            #region  业务视频支持类型
            videoMap.Add("video/vnd.rn-realvideo", ".rmvb");
            videoMap.Add("video/mpeg", ".mpeg");
            videoMap.Add("video/mp4", ".mp4");
            videoMap.Add("video/x-ms-wmv", ".wmv");
            videoMap.Add("video/x-msvideo", ".avi");
            videoMap.Add("video/x-ogg", ".ogv");
            videoMap.Add("video/webm", ".webm");
            videoMap.Add("video/x-flv", ".flv");

            videoMap.Add("application/x-rm", ".rm");
            videoMap.Add("application/x-rmvb", ".rmvb");
            videoMap.Add("application/x-rtsp", ".rtsp");
            videoMap.Add("application/x-rtp", ".rtp");
            #endregion

            #region 业务其他支持类型
            ImageMap.Add("image/gif", ".gif");
            ImageMap.Add("image/jpeg", ".jpeg");

            ImageMap.Add("image/bmp", ".bmp");
            ImageMap.Add("image/png", ".png");
            ImageMap.Add("image/tiff", ".tiff");
            ImageMap.Add("image/x-icon", ".ico");
            #endregion

            #region 其他类型
            OtherMap.Add("application/zip", ".zip");
            OtherMap.Add("application/xml", ".xml");
            OtherMap.Add("application/pdf", ".pdf");
            OtherMap.Add("application/x-jar", ".jar");
            OtherMap.Add("text/html", ".html");
            #endregion


            // Entries keep the lower-case, leading-dot form that GetUrlExtension returns.
            EXTENSION_BLACK_LIST = new List<string>();
            EXTENSION_BLACK_LIST.Add(".class");
            EXTENSION_BLACK_LIST.Add(".asp");
            EXTENSION_BLACK_LIST.Add(".php");
            EXTENSION_BLACK_LIST.Add(".aspx");
            EXTENSION_BLACK_LIST.Add(".jsp");
            EXTENSION_BLACK_LIST.Add(".py");
            EXTENSION_BLACK_LIST.Add(".exe");
            EXTENSION_BLACK_LIST.Add(".ppk");
            EXTENSION_BLACK_LIST.Add(".htm");
            EXTENSION_BLACK_LIST.Add(".swf");
            EXTENSION_BLACK_LIST.Add(".js");
            EXTENSION_BLACK_LIST.Add(".html");


            // Some entries carry a charset parameter, so an exact match treats "text/html" and
            // "text/html;charset=UTF-8" as different values.
            MIME_BLACK_LIST = new List<string>();
            MIME_BLACK_LIST.Add("application/exe");
            MIME_BLACK_LIST.Add("application/exe;charset=UTF-8");
            MIME_BLACK_LIST.Add("text/html;charset=UTF-8");
            MIME_BLACK_LIST.Add("application/x-javascript");
            MIME_BLACK_LIST.Add("application/x-msdownload");
            MIME_BLACK_LIST.Add("text/webviewhtml");
            MIME_BLACK_LIST.Add("text/scriptlet");
            MIME_BLACK_LIST.Add("text/scriptlet");
            MIME_BLACK_LIST.Add("text/x-asm");
            MIME_BLACK_LIST.Add("text/x-asm");
            MIME_BLACK_LIST.Add("text/x-asm");
            MIME_BLACK_LIST.Add("text/x-asm");
            MIME_BLACK_LIST.Add("text/x-asm");

        }

        public static bool IsVideo(string contentType)
        {
            
            // The key must match exactly, with case counted: "video/mp4" is found, but "Video/MP4"
            // and "video/mp4; codecs=avc1" are not. A null contentType makes ContainsKey throw.
            return videoMap.ContainsKey(contentType);
        }
        public static bool isImage(string contentType)
        {
            return ImageMap.ContainsKey(contentType);
        }

        public static bool isStream(string contentType)
        {
            // The list is built again on every call and matched exactly against contentType.
            List<string> mimeWhiteList =null;
            if(mimeWhiteList == null)
            {
                mimeWhiteList = new List<string>();
                mimeWhiteList.Add("application/x-msdownload");
                mimeWhiteList.Add("application/x-javascript");
                mimeWhiteList.Add("application/exe");
                mimeWhiteList.Add("application/png");
                mimeWhiteList.Add("text/html");

            }

            return mimeWhiteList.Contains(contentType);

        }

        public static string GetUrlExtension(String url)
        {
            String extension = "";


            extension = System.IO.Path.GetExtension(new Uri(url).AbsolutePath);
            
            

            return extension;



        }

        public static string GetMime(string contentType)
        {
            string ext = "";
            // If the type is in none of the tables, ext stays empty. The catch absorbs the
            // exception that a null contentType raises, so null also returns an empty string.
            try { 
            if (videoMap.ContainsKey(contentType))
            {
                ext = videoMap[contentType];
            }
            else if (ImageMap.ContainsKey(contentType))
            {
                ext = ImageMap[contentType];
            }
            else if (OtherMap.ContainsKey(contentType))
            {
                {
                    ext = OtherMap[contentType];
                }
            }
            }
            catch
            {

            }

            return ext;

        }


    }



}
