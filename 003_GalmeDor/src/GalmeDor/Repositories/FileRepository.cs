using System;
using System.IO;

namespace GalmeDor.Repositories
{
    public class FileRepository
    {
        // The app's data folder (LocalApplicationData/GalmeDor), created if missing.
        public static string AppDataFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmeDor");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
