namespace Segments
{
    /// <summary>
    /// Where a clip's picture comes from: None is a local file, Download a URL fetched over HTTP.
    /// </summary>
    enum DownloadTask
    {
        None = 0,
        Download = 1
    }
}
