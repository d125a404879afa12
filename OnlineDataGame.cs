using System;

/// <summary>
/// What the online data says of a build: its version, where to download it, and whether the
/// versions before it still work.
/// </summary>
[Serializable]
public class OnlineDataGame
{
    public Version curVerNum;

    /// <summary>
    /// Versions below this one are no longer supported.
    /// </summary>
    public Version minVerNum;

    public bool maintenanceMode;
    public string URL;
    public DownloadMeta downloadMeta;

    [Serializable]
    public class DownloadMeta
    {
        public long size;

        /// <summary>
        /// The download's size in bytes.
        /// </summary>
        public long GetSize()
        {
            return size;
        }
    }
}
