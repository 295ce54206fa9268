/*
 * Holds one named set of connection, language and flag values that ConfigStatic uses as its
 * defaults, copying them into the saved config data.
 */
namespace MelnoRel.Utils
{
    public class ActiveConfig
    {
        public string name { get; set; }

        public string host { get; set; }
        public string port { get; set; }
        public string currentspraakmaal { get; set; }
        public string[] spraakmaals { get; set; }
        public string[] spraakmaalsavail { get; set; }
        public bool licensekey { get; set; }
        public bool apikey { get; set; }

        public int timeout { get; set; }

        public bool godkjenn { get; set; }

        public bool userDataChecked { get; set; }

        /// <summary>
        /// This is a suffix rather than a full version; ConfigStatic appends it to its own version
        /// string.
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// Copies every argument as given, with no checks. The arrays are kept by reference, so
        /// later changes to a passed array show up here too.
        /// </summary>
        public ActiveConfig(string name, string host, string port, string currentspraakmaal, string[] spraakmaals, string[] spraakmaalsavail, bool licensekey, bool apikey, int timeout, bool godkjenn, bool userDataChecked, string version)
        {
            this.name = name;
            this.host = host;
            this.port = port;
            this.currentspraakmaal = currentspraakmaal;
            this.spraakmaals = spraakmaals;
            this.spraakmaalsavail = spraakmaalsavail;
            this.licensekey = licensekey;
            this.apikey = apikey;
            this.timeout = timeout;
            this.godkjenn = godkjenn;
            this.userDataChecked = userDataChecked;
            this.version = version;
        }
    }
}
