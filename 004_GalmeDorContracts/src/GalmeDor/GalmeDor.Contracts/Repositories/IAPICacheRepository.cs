/*
 * Local file cache that deletes, writes and reads a named file and reports a file's size as a
 * decimal.
 */
namespace GalmeDor.Contracts.Repositories
{
    public interface IAPICacheRepository
    {
        bool DeleteLocalFile(string fileName);
        string writeToFile(string fileName, string jsoncontents);
        string readFile(string fileName);
        decimal GetFileSizeMb(string localPath);
    }
}
