/*
 * Downloads files over HTTP into local folders, then reads, measures and deletes them. Every
 * download goes through DownloadFileAsync, which applies ApiRepository.Redirect and overwrites any
 * file already at the target path. The image and remote-config helpers therefore only choose the
 * URL, folder and file name. The config copies get fixed file names, so later callers can read the
 * last downloaded copy back with LoadFileContents.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories
{
    // Files in the app data folder: downloads (images for offline use) and the remote JSON documents, kept as local copies.
    public class FileRepository : IFileRepository
    {
        /// <summary>
        /// Base address of the remote JSON documents; RecipeService also builds its carousel
        /// address from it.
        /// </summary>
        public const string ConfigUrl = "https://config.foodhub.example";

        /// <summary>
        /// A separate client from ApiRepository's: nothing here adds an Authorization header to
        /// downloads.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        // The app's data folder (LocalApplicationData/GalmeDor), created if missing.
        public static string AppDataFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmeDor");
                // The property is evaluated on every access; CreateDirectory does nothing when the
                // folder already exists.
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public async Task<string> DownloadFileAsync(string url, string localFolder, string fileName)
        {
            using (var response = await Client.SendAsync(ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, url))))
            {
                // A non-success status throws before the disk is touched, so any copy from an
                // earlier download stays in place.
                response.EnsureSuccessStatusCode();

                Directory.CreateDirectory(localFolder);
                var path = Path.Combine(localFolder, fileName);
                // The whole body is read into memory and replaces the file in one write.
                File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync());
                return path;
            }
        }

        public Task<bool> DeleteFileAsync(string fileName)
        {
            // The name is resolved against AppDataFolder itself, not the images subfolder. A
            // missing file gives false rather than an exception.
            var path = Path.Combine(AppDataFolder, fileName);
            if (!File.Exists(path))
            {
                return Task.FromResult(false);
            }

            File.Delete(path);
            return Task.FromResult(true);
        }

        public async Task<string> DownloadImageAsync(string url)
        {
            var uri = new Uri(url);
            // new Uri throws for a relative URL. The file name is the host plus the path with
            // slashes turned into underscores: host h with path /a/b.jpg gives "h_a_b.jpg". The
            // query string is not part of the name.
            return await DownloadFileAsync(url, Path.Combine(AppDataFolder, "images"), uri.Host + uri.AbsolutePath.Replace('/', '_'));
        }

        public Task<decimal> GetFileSizeMb(string localPath)
        {
            // Decimal division keeps fractions, e.g. 1,572,864 bytes gives 1.5. FileInfo.Length
            // throws when the file does not exist.
            return Task.FromResult((decimal)new FileInfo(localPath).Length / (1024 * 1024));
        }

        public async Task<string> DownloadMaintenanceConfig()
        {
            // Each config download below is saved under its own fixed name in the app data folder,
            // overwriting the previous copy.
            return await DownloadFileAsync(ConfigUrl + "/maintenance.json", AppDataFolder, "maintenance-config-cache");
        }

        public async Task<string> DownloadServerMessageConfig()
        {
            return await DownloadFileAsync(ConfigUrl + "/servermessage.json", AppDataFolder, "server-message-config-cache");
        }

        public async Task<string> DownloadOnboardingContent()
        {
            return await DownloadFileAsync(ConfigUrl + "/onboarding.json", AppDataFolder, "onboarding-config");
        }

        // The file's text, or null when there is no such file.
        public Task<string> LoadFileContents(string path)
        {
            return Task.FromResult(File.Exists(path) ? File.ReadAllText(path) : null);
        }
    }
}
