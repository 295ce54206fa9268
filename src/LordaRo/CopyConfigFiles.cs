using System;
using System.IO;

namespace LordaRo
{
    /// <summary>
    /// Copies the settings, texts and terms shipped beside the add-in into the user's folder
    /// %APPDATA%\Jalvobex, over any older copies.
    /// </summary>
    public static class CopyConfigFiles
    {
        private static readonly string[] files =
            { "settings.json", "colorFontText.json", "vilkaar.txt", "license\\licensesettings.json" };

        public static void copyAllConfigFiles()
        {
            string from = Path.GetDirectoryName(typeof(CopyConfigFiles).Assembly.Location);
            string to = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(to + "\\" + file));
                File.Copy(from + "\\" + file, to + "\\" + file, true);
            }
        }
    }
}
