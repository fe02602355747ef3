/*
 * Keeps app settings as JSON in a file under the local application data folder. The file is read
 * once into the static Current when the class is first used, and is written back only by Save.
 */
using System;
using System.IO;
using System.Text.Json;

namespace FensaRa.CommonLib.Configuration
{
    public class ApplicationConfig
    {
        private static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FensaRa.ApplicationConfig.json");

        public static ApplicationConfig Current { get; } = File.Exists(FilePath) ? JsonSerializer.Deserialize<ApplicationConfig>(File.ReadAllText(FilePath)) : new ApplicationConfig();

        public DateTime? LivetileLastUpdate { get; set; }

        public void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
        }
    }
}
