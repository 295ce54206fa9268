/*
 * Wraps license checks, deactivation and lookups around a VelbeVan.LicenseUtils instance and the
 * QlmLicenseLib license object it exposes. DeactivateLicense reads the stored keys, checks
 * activation and asks GetLicenseInformation for the license model, then releases and deletes local
 * keys along separate subscription and trial paths. GetLicenseInformation takes the model from the
 * license attributes when at most one license is counted; otherwise it falls back to
 * GetLicenseInfoFromActivationLog, which matches on the machine name. Results reach callers as
 * returned strings or out values, and progress is written to the console.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace LordaRo
{
    public static class LicenseUtilsStatic
    {
        /// <summary>
        /// Shows the license form modally, centred on its parent, then takes the result from the
        /// license object's validity rather than from the dialog result. Closing the form in any
        /// way therefore yields whatever validity state lv holds afterwards.
        /// </summary>
        public static bool DisplayCustomForm(VelbeVan.LicenseUtils lv, bool needsActivationk, ref string returnMsg, ref int nStatus, ref int nDaysLeft)
        {
            LicenseFrm LicenseForm = new LicenseFrm(ref lv, needsActivationk, ref returnMsg, ref nStatus, ref nDaysLeft);
            LicenseForm.StartPosition = FormStartPosition.CenterParent;
            LicenseForm.ShowDialog();
            return (lv.QlmLicenseObject.IsValid());
        }

        /// <summary>
        /// Deletes keys through a fresh LicenseUtils and returns a fixed Nynorsk deactivation
        /// message whatever DeleteAllKeys reports. That report only reaches the console.
        /// </summary>
        public static string DeleteAllLocalKeys()
        {
            string ret = "ok.";
            string returnStr;
            VelbeVan.LicenseUtils lv = new VelbeVan.LicenseUtils();

            ret = lv.DeleteAllKeys();
            Console.WriteLine("DeleteAllKeys: " + ret);

            returnStr = "Lisensen er no deaktivert på denne maskina. Du kan installere produktet på ei anna maskin med same lisensnøkkel.";

            return returnStr;
        }
        /// <summary>
        /// Returns 'ok' when there is nothing to do or the subscription is not activated. It
        /// returns the fixed message after a clean subscription release, the server's error text
        /// with its code after a failed one, and 'IsEvaluation' for a trial. Any model other than
        /// these two returns 'ok'.
        /// </summary>
        public static string DeactivateLicense(bool deleteTrialKey)
        {
            string returnStr = "ok";
            VelbeVan.LicenseUtils lv = new VelbeVan.LicenseUtils();
            bool activationStatusKnown = true;
            string returnMsg = string.Empty;
            int nStatus = -1;
            int nDaysLeft = -1;
            string activationKey = string.Empty;
            string computerKey = string.Empty;
            string atctivationKey = string.Empty;
            string computerID = string.Empty;
            string returnxml = string.Empty;
            QlmLicenseLib.QlmLicense license = lv.QlmLicenseObject;

            // Fills both keys by reference. With no activation key read, the method returns 'ok'
            // before any release or delete call.
            license.ReadKeys(ref activationKey, ref computerKey);
            if (string.IsNullOrEmpty(activationKey))
            {
                return returnStr;
            }
            // The activation result decides only the subscription path; the trial path releases
            // and deletes keys whatever it says.
            bool activated = lv.CheckAtStartup(out activationStatusKnown, out returnMsg,
                                      out nStatus, out nDaysLeft, string.Empty);

            Console.WriteLine("IsEvaluation: " + lv.IsEvaluation);
            Console.WriteLine("activationKey: " + activationKey + ", computerKey: " + computerKey);

            string LicenseModel = string.Empty;

            // Throws when the license info cannot be parsed, and nothing here catches that
            // exception, so it leaves DeactivateLicense.
            GetLicenseInformation(lv, Environment.MachineName, out LicenseModel);
            Console.WriteLine("LicenseModel: " + LicenseModel);
            if (LicenseModel == "subscription")
            {
                Console.WriteLine("Activated: " + activated);
                if (activated)
                {
                    string strComputerID = Environment.MachineName;
                    // The machine name serves as the computer ID for the release, the same value
                    // GetLicenseInfoFromActivationLog compares against.
                    returnxml = lv.ReleaseLicenseKey(strComputerID);
                    System.Xml.Linq.XDocument document = System.Xml.Linq.XDocument.Parse(returnxml);
                    System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> errors = document.Descendants("error");
                    // Error elements count as a failed release only when a computer key was read.
                    // With an empty computer key, the local keys are deleted anyway.
                    if (!string.IsNullOrEmpty(computerKey) && errors.Count() > 0)
                    {
                        returnStr = getElement(document, "error") + "\nError: " + getElement(document, "errorCode");
                        Console.WriteLine("Error: " + returnStr);
                        // For error code 203 the local keys are still deleted, but the returned
                        // string stays the error text.
                        if (getElement(document, "errorCode") == "203")
                        {
                            returnxml = lv.DeleteAllKeys();
                        }
                    }
                    else
                    {
                        returnxml = lv.DeleteAllKeys();
                        Console.WriteLine("DeleteAllKeys: " + returnxml);
                        returnStr = "Lisensen er no deaktivert på denne maskina. Du kan installere produktet på ei anna maskin med same lisensnøkkel.";
                    }
                }

            }
            else if (LicenseModel == "trial")
            {
                returnStr = "IsEvaluation";
                if (deleteTrialKey)
                {
                    Console.WriteLine("deleteTrialKey");
                    string strComputerID = Environment.MachineName;
                    // The release result is only logged. Keys are deleted next regardless, and the
                    // return value stays 'IsEvaluation'.
                    returnxml = lv.ReleaseLicenseKey(strComputerID);
                    Console.WriteLine("ReleaseLicenseKey: " + returnxml);
                    returnxml = lv.DeleteAllKeys();
                    Console.WriteLine("DeleteKeys: " + returnxml);
                }
            }
            return returnStr;
        }
        /// <summary>
        /// The output stays empty when the attributes are empty or have no table or rows, or when
        /// the log has no matching computer. A failed parse of Info throws with the parser's error
        /// text instead.
        /// </summary>
        private static void GetLicenseInformation(VelbeVan.LicenseUtils lv, string computerID, out string licenseModel)
        {
            licenseModel = string.Empty;
            string attributes = string.Empty, Info = default;
            lv.QlmLicenseObject.GetLicenseInfo(string.Empty, lv.ActivationKey, false, out attributes, out Info);

            QlmLicenseLib.ILicenseInfo licenseInfo = new QlmLicenseLib.LicenseInfo();
            string sError = string.Empty;
            if (lv.QlmLicenseObject.ParseResults(Info, ref licenseInfo, ref sError))
            {
                System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
                System.Xml.XmlReader xmlFile;
                xmlFile = new System.Xml.XmlTextReader(attributes, System.Xml.XmlNodeType.Document, null) { DtdProcessing = System.Xml.DtdProcessing.Ignore };
                if (!string.IsNullOrEmpty(attributes))
                {
                    ds.ReadXml(xmlFile); ;
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {

                            var rows = ds.Tables[0].Rows;
                            if (rows != null && rows.Count > 0)
                            {
                                var rw = rows[0];
                                // NumLicenses picks the source of the model. A value of 1 (or 0)
                                // takes LicenseModel from this attribute row, while a value of 5
                                // sends the lookup to the activation log for this computer.
                                int num = (int)rw["NumLicenses"];
                                if (num <= 1)
                                {
                                    licenseModel = rw["LicenseModel"].ToString();

                                    return;
                                }
                                else
                                {
                                    GetLicenseInfoFromActivationLog(lv, computerID, out licenseModel);
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                throw new System.Exception(sError);
            }
        }
        /// <summary>
        /// Returns an empty model when the log XML is empty or has no row whose ComputerID equals
        /// computerID. The comparison is case-sensitive, so 'PC1' does not match 'pc1', and the
        /// first matching row wins.
        /// </summary>
        private static void GetLicenseInfoFromActivationLog(VelbeVan.LicenseUtils lv, string computerID, out string licenseModel)
        {
            string XMLOutput = string.Empty;
            licenseModel = string.Empty;

            string error = default;
            lv.QlmLicenseObject.GetActivationLog(string.Empty, lv.ActivationKey, ref XMLOutput, ref error);

            if (!string.IsNullOrEmpty(XMLOutput))
            {
                System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
                System.Xml.XmlReader xmlFile;
                xmlFile = new System.Xml.XmlTextReader(XMLOutput, System.Xml.XmlNodeType.Document, null) { DtdProcessing = System.Xml.DtdProcessing.Ignore };
                if (!string.IsNullOrEmpty(XMLOutput))
                {
                    ds.ReadXml(xmlFile);
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {

                            var rows = ds.Tables[0].Rows;
                            if (rows != null)
                            {

                                foreach (System.Data.DataRow rw in rows)
                                {
                                    string computerid = (string)rw["ComputerID"];
                                    if (string.Compare(computerID, computerid) == 0)
                                    {
                                        licenseModel = rw["LicenseModel"].ToString();

                                        return;
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    throw new System.Exception("Failed to get the activation log");
                }
            }
        }
        /// <summary>
        /// Looks only at direct children of the wrapper element named in the query and returns the
        /// first one with the given name.
        /// </summary>
        private static String getElement(System.Xml.Linq.XDocument xmlDocument, String elementName)
        {
            var element = xmlDocument.Descendants("QuickLicenseManager").Elements().Where(x => x.Name == elementName).FirstOrDefault();

            return element.Value;
        }

        /// <summary>
        /// Returns an empty string, not null, when the element has no such attribute.
        /// </summary>
        private static String attributeValue(System.Xml.Linq.XElement item, String attributeName)
        {
            var att = item.Attribute(attributeName);
            if (att == null)
            {
                return string.Empty;
            }
            return att.Value;
        }
        /// <summary>
        /// Asks the license object for a computer ID using computer-name binding.
        /// </summary>
        public static string GetMachineID(VelbeVan.LicenseUtils lv)
        {
            return lv.QlmLicenseObject.GetComputerID(QlmLicenseLib.ELicenseBinding.lbComputerName);
        }
        /// <summary>
        /// Queries user data from the license object's default web service URL for the current
        /// activation key. Only the return value goes back; the ref response is dropped.
        /// </summary>
        public static string NDGetUserData(VelbeVan.LicenseUtils lv)
        {
            string response = String.Empty;

            Console.WriteLine("User Data: " + response);
            string userData = lv.QlmLicenseObject.GetUserData(lv.QlmLicenseObject.DefaultWebServiceUrl, lv.ActivationKey, ref response);
            return userData;
        }

    }
}
