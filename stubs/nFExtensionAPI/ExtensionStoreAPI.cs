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

            string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(temp);
            try
            {
                string archive = Path.Combine(temp, "update.zip");
                using (WebClient client = new WebClient()) client.DownloadFile(downloadUrl, archive);
                string unpacked = Path.Combine(temp, "unpacked");
                ZipFile.ExtractToDirectory(archive, unpacked);

                string source = Path.Combine(unpacked, folderName);
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(Directory.GetCurrentDirectory(), file.Substring(source.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (overwrite || !File.Exists(target)) File.Copy(file, target, true);
                }
            }
            finally
            {
                Directory.Delete(temp, true);
            }
        }
    }
}
