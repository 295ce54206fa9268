using System.Text.RegularExpressions;
using QlmLicenseLib;

namespace VelbeVan
{
    /// <summary>
    /// The add-in's licence state on top of the licence library: the keys stored on this machine,
    /// their validation, the licence window, trial keys, release and deletion of the keys.
    /// </summary>
    public class LicenseUtils
    {
        private string activationKey = string.Empty;
        private string computerKey = string.Empty;

        /// <summary>The outcome of the last check, handed to the licence window.</summary>
        private string returnMsg = string.Empty;
        private int nStatus = -1;
        private int nDaysLeft = -1;

        public QlmLicense QlmLicenseObject { get; } = new QlmLicense();

        public string ActivationKey => activationKey;

        public bool IsEvaluation { get; private set; }

        /// <summary>
        /// Validates the keys stored on this machine. Without a key, status and days left stay -1
        /// (unknown) and the product needs activation.
        /// </summary>
        public bool CheckAtStartup(out bool needsActivation, out string returnMsg, out int nStatus, out int nDaysLeft, string configName)
        {
            QlmLicenseObject.ReadKeys(ref activationKey, ref computerKey);
            needsActivation = true;
            this.returnMsg = returnMsg = string.Empty;
            this.nStatus = nStatus = -1;
            this.nDaysLeft = nDaysLeft = -1;
            if (string.IsNullOrEmpty(activationKey))
                return false;

            string computerID = QlmLicenseObject.GetComputerID(ELicenseBinding.lbComputerName);
            int remainingCredits = -1;
            bool valid = ValidateLicense(activationKey, computerKey, ref computerID, ELicenseBinding.lbComputerName,
                ref needsActivation, ref returnMsg, ref nDaysLeft, ref remainingCredits);
            this.returnMsg = returnMsg;
            this.nStatus = nStatus = (int)QlmLicenseObject.GetStatus();
            this.nDaysLeft = nDaysLeft;
            return valid;
        }

        /// <summary>
        /// Shows the licence window with the outcome of the last check and gives whether the
        /// licence is valid once it is closed.
        /// </summary>
        public bool DisplayCustomForm(bool isActivated, out string returnMsg, out int nStatus, out int nDaysLeft)
        {
            returnMsg = this.returnMsg;
            nStatus = this.nStatus;
            nDaysLeft = this.nDaysLeft;
            return LordaRo.LicenseUtilsStatic.DisplayCustomForm(this, isActivated, ref returnMsg, ref nStatus, ref nDaysLeft);
        }

        /// <summary>
        /// Validates the computer key, or the activation key while there is none, for this
        /// computer ID. returnMsg gets the library's message for the status.
        /// </summary>
        public bool ValidateLicense(string activationKey, string computerKey, ref string computerID, ELicenseBinding binding,
            ref bool needsActivation, ref string returnMsg, ref int daysLeft, ref int remainingCredits)
        {
            var key = string.IsNullOrEmpty(computerKey) ? activationKey : computerKey;
            QlmLicenseObject.ValidateLicenseEx(key, computerID);
            var status = QlmLicenseObject.GetStatus();
            returnMsg = QlmLicenseObject.GetErrorMessage(key, (int)status);
            IsEvaluation = (status & ELicenseStatus.eKeyDemo) != 0;
            needsActivation = !QlmLicenseObject.IsValid();
            return !needsActivation;
        }

        /// <summary>Asks the licence server to release this computer's activation; gives its answer.</summary>
        public string ReleaseLicenseKey(string computerID)
        {
            return QlmLicenseObject.ReleaseLicense(QlmLicenseObject.DefaultWebServiceUrl, activationKey, computerID);
        }

        public string DeleteAllKeys()
        {
            QlmLicenseObject.DeleteKeys();
            activationKey = computerKey = string.Empty;
            return "Keys deleted.";
        }

        /// <summary>
        /// Asks the licence server for a trial key. Gives null, with the server's reason in
        /// logMelding, when none is given.
        /// </summary>
        public ILicenseInfo CreateTrailKey(string email, string name, string company, string userData, ref string logMelding)
        {
            string response = string.Empty;
            QlmLicenseObject.CreateTrialKey(QlmLicenseObject.DefaultWebServiceUrl, email, name, company, userData, ref response);
            ILicenseInfo licenseInfo = new LicenseInfo();
            if (!QlmLicenseObject.ParseResults(response, ref licenseInfo, ref logMelding))
                return null;
            QlmLicenseObject.StoreKeys(licenseInfo.ActivationKey, licenseInfo.ComputerKey);
            return licenseInfo;
        }

        /// <summary>One @ with a name before it and a domain with a dot after it, and no spaces.</summary>
        public bool IsEmailValid(string email)
        {
            return Regex.IsMatch(email ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
