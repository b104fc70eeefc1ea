namespace VideoEncoder
{
    /// <summary>
    /// 视频编码信息
    /// </summary>
    public class EncodedVideo
    {
        /// <summary>
        /// 编码后的视频储存地址
        /// </summary>
        public string EncodedVideoPath { get; set; }
        /// <summary>
        /// 截屏路径
        /// </summary>
        public string ThumbnailPath { get; set; }
        /// <summary>
        /// 编码日志
        /// </summary>
        public string EncodingLog { get; set; }
        /// <summary>
        /// 是否编码成功
        /// </summary>
        public bool Success { get; set; }
    }
}
