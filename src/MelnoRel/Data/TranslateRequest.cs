/*
 * Carries one translation's inputs and outputs as plain properties: apitype, target language,
 * host, port, source text, the raw JSON response and resp_eop.
 */
namespace MelnoRel.Data
{
    # region OutlookClasses
    /*
     * TranslateRequest klasse som inneholder oversettelsesdata.
     */
    public class TranslateRequest
    {
        public Apitype apitype { get; set; }
        public string spraakmaal { get; set; }
        public string host { get; set; }
        /// <summary>
        /// The port is kept as text, so nothing here checks that it is numeric.
        /// </summary>
        public string port { get; set; }
        public string text { get; set; }
        public string respJson { get; set; }
        public string resp_eop { get; set; }
    }
    #endregion
}
