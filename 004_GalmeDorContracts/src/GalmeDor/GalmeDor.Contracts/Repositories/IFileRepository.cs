/*
 * Async file work: downloads a URL to a local folder and name, or downloads an image, deletes a
 * file, gets its size, downloads the maintenance, server message and onboarding payloads as
 * strings, and loads a file's contents.
 */
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IFileRepository
    {
        Task<string> DownloadFileAsync(string url, string localFolder, string fileName);
        Task<bool> DeleteFileAsync(string fileName);
        Task<string> DownloadImageAsync(string url);
        Task<decimal> GetFileSizeMb(string localPath);
        Task<string> DownloadMaintenanceConfig();
        Task<string> DownloadServerMessageConfig();
        Task<string> DownloadOnboardingContent();
        Task<string> LoadFileContents(string path);
    }
}
