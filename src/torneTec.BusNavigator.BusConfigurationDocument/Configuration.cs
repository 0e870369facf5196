namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// The file a bus configuration is loaded from.
    /// </summary>
    public class Configuration(string sourcePath, string sourceFileName)
    {
        /// <summary>
        /// The folder of the file.
        /// </summary>
        public string SourcePath { get; set; } = sourcePath;

        public string SourceFileName { get; set; } = sourceFileName;

        public static Configuration FromFile(string path)
        {
            string fullPath = Path.GetFullPath(path);
            return new Configuration(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath));
        }
    }
}
