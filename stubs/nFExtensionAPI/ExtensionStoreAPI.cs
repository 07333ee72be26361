// Stand-in for the extension store's client library nFExtensionAPI, which no registry serves.
// Only what jsManager calls. The store server itself is never asked. The environment variable
// NFEXTENSIONAPI_MIRROR, when set, takes the place of the download address's scheme and host.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace nFExtensionAPI
{
    public class ExtensionStoreAPI
    {
        public ExtensionStoreAPI(string apiKey, string serverUrl)
        {
        }

        // Downloads the archive, unpacks it and copies the files of its folder folderName into
        // the working folder. Any failure throws to the caller.
        public void CheckForUpdate(string downloadUrl, string folderName, bool overwrite)
        {
            string mirror = Environment.GetEnvironmentVariable("NFEXTENSIONAPI_MIRROR");
            if (!string.IsNullOrEmpty(mirror)) downloadUrl = mirror.TrimEnd('/') + new Uri(downloadUrl).PathAndQuery;

            using (WebClient client = new WebClient())
            using (ZipArchive archive = new ZipArchive(new MemoryStream(client.DownloadData(downloadUrl))))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.Name != "" && entry.FullName == folderName + "/" + entry.Name)
                        entry.ExtractToFile(Path.Combine(Directory.GetCurrentDirectory(), entry.Name), overwrite);
                }
            }
        }
    }
}
