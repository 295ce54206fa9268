/*
 * Loads SettingsData from a JSON file and precomputes char arrays for five pattern strings. In
 * those arrays the two-character escapes \n, \r and \a become real control characters.
 */
using System;

namespace MelnoRel.Utils
{
    public class Settings
    {
        public MelnoRel.Data.SettingsData settingsData { get; set; }
        public string settingFiles { get; set; }
        public Settings(string configFile)
        {
            settingFiles = configFile;
            // A missing or unreadable file throws here, and a null pattern makes
            // convert_string_to_char_array throw.
            this.settingsData = Newtonsoft.Json.JsonConvert.DeserializeObject<MelnoRel.Data.SettingsData>(System.IO.File.ReadAllText(configFile));
            settingsData.char_end_of_paragraph_pattern = this.convert_string_to_char_array(this.settingsData.end_of_paragraph_pattern);
            settingsData.char_end_of_sentence_pattern = this.convert_string_to_char_array(this.settingsData.end_of_sentence_pattern);
            settingsData.char_special_chars_pattern = this.convert_string_to_char_array(this.settingsData.special_chars_pattern);
            settingsData.char_valid_chars_pattern = this.convert_string_to_char_array(this.settingsData.valid_chars_pattern);
            settingsData.char_split_pattern = this.convert_string_to_char_array(this.settingsData.split_pattern);


        }
        public char[] convert_string_to_char_array(string s)
        {
            // Only these three escapes are turned into control characters. For example, the text
            // ".!?\n" (five chars) becomes the array ['.', '!', '?', newline].
            return s.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\a", "\a").ToCharArray();
        }
    }
}
