// Stand-in for the licence library (QlmLicenseLib) and the licence server behind it, with only
// the members the add-in calls. It ALWAYS REFUSES: every activation, trial key, release, user-data
// or licence-info request gets the server's refusal, no key ever validates (IsValid is false, the
// status is eKeyInvalid), and ParseResults reads a refusal as false with its reason. Keys the
// caller stores are kept in a file in the user's folder (%APPDATA%).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QlmLicenseLib
{
    public enum ELicenseBinding { UserDefined = 0, lbComputerName = 1 }

    public enum ELicenseStatus
    {
        eKeyUnknown = 0,
        eKeyPermanent = 2,
        eKeyDemo = 4,
        eKeyInvalid = 8,
        eKeyProductInvalid = 16,
        eKeyVersionInvalid = 32,
        eKeyExpired = 64,
        eKeyTampered = 128,
        eKeyMachineInvalid = 256,
        eKeyNeedsActivation = 512,
        eKeyExceededAllowedInstances = 1024
    }

    public interface ILicenseInfo
    {
        string ActivationKey { get; set; }
        string ComputerKey { get; set; }
        string ComputerID { get; set; }
    }

    public class LicenseInfo : ILicenseInfo
    {
        public string ActivationKey { get; set; }
        public string ComputerKey { get; set; }
        public string ComputerID { get; set; }
    }

    public class QlmLicense
    {
        private const string Refusal = "The licence server refused the request: this product cannot be licensed here.";

        private ELicenseStatus status = ELicenseStatus.eKeyInvalid;

        public string DefaultWebServiceUrl { get; set; } = string.Empty;

        private static string KeyFile => Path.Combine(Environment.GetEnvironmentVariable("APPDATA")
            ?? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QlmLicenseLib", "keys.txt");

        /// <summary>The server's answer to every request: an error, never a licence.</summary>
        private static string Refuse() => new XElement("QuickLicenseManager",
            new XElement("error", Refusal), new XElement("errorCode", "403")).ToString();

        public void ActivateLicense(string webServiceUrl, string activationKey, string computerID, string computerName,
            string version, string userData, ref string response) => response = Refuse();

        public void CreateTrialKey(string webServiceUrl, string email, string name, string company, string userData,
            ref string response) => response = Refuse();

        public string ReleaseLicense(string webServiceUrl, string activationKey, string computerID) => Refuse();

        public string GetUserData(string webServiceUrl, string activationKey, ref string message)
        {
            message = Refusal;
            return string.Empty;
        }

        public void GetLicenseInfo(string webServiceUrl, string activationKey, bool activationLog, out string attributes, out string info)
        {
            attributes = string.Empty;
            info = Refuse();
        }

        public void GetActivationLog(string webServiceUrl, string activationKey, ref string xml, ref string error)
        {
            xml = string.Empty;
            error = Refusal;
        }

        /// <summary>
        /// Reads a server answer: false with the error's text for a refusal, else true with the
        /// keys it holds.
        /// </summary>
        public bool ParseResults(string response, ref ILicenseInfo info, ref string error)
        {
            XElement root;
            try
            {
                root = XElement.Parse(response);
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
            var refusal = root.DescendantsAndSelf("error").FirstOrDefault();
            if (refusal != null)
            {
                error = refusal.Value;
                return false;
            }
            info.ActivationKey = (string)root.Element("ActivationKey");
            info.ComputerKey = (string)root.Element("ComputerKey");
            info.ComputerID = (string)root.Element("ComputerID");
            return true;
        }

        /// <summary>No key validates: the status is left at eKeyInvalid.</summary>
        public string ValidateLicenseEx(string licenseKey, string computerID)
        {
            status = ELicenseStatus.eKeyInvalid;
            return GetErrorMessage(licenseKey, (int)status);
        }

        public ELicenseStatus GetStatus() => status;

        public bool IsValid() => false;

        public string GetErrorMessage(string licenseKey, int licenseStatus)
            => string.IsNullOrEmpty(licenseKey) ? "No licence key was given." : $"The licence key {licenseKey} is not valid (status {licenseStatus}).";

        public string GetComputerID(ELicenseBinding binding)
            => binding == ELicenseBinding.lbComputerName ? Environment.MachineName : string.Empty;

        public void StoreKeys(string activationKey, string computerKey)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(KeyFile));
            File.WriteAllLines(KeyFile, new[] { activationKey ?? "", computerKey ?? "" });
        }

        public void ReadKeys(ref string activationKey, ref string computerKey)
        {
            var lines = File.Exists(KeyFile) ? File.ReadAllLines(KeyFile) : new string[0];
            activationKey = lines.Length > 0 ? lines[0] : string.Empty;
            computerKey = lines.Length > 1 ? lines[1] : string.Empty;
        }

        public void DeleteKeys()
        {
            if (File.Exists(KeyFile))
                File.Delete(KeyFile);
        }
    }
}
