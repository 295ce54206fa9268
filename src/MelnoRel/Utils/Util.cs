/*
 * Holds add-in helpers that work off the shared ThisAddInGlobals: a throttled no-connection
 * dialog, a ping check, a delayed license message on a timer, a font builder, a license user-data
 * lookup and string encryption. The static members need no instance. The instance members use the
 * globals passed to the constructor. The dialog methods all reuse the shared mbox.
 */
using Serilog;
using VelbeVan;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace MelnoRel.Utils
{
    public class Util
    {   
        MelnoRel.ThisAddInGlobals thisAddInGlobals;
        public Util (MelnoRel.ThisAddInGlobals thisAddInGlobals)
        {
            this.thisAddInGlobals = thisAddInGlobals;
        }

        /// <summary>
        /// Shows the no-connection dialog only when more than two minutes have passed since it was
        /// last shown, and returns true only in that case. The timestamp is set after the modal
        /// dialog closes, so the two-minute window starts then. Callers abort only on true.
        /// </summary>
        public static bool showNoResponseFromApy(ThisAddInGlobals thisAddInGlobals)
        {
            if ((DateTime.Now - thisAddInGlobals.noResponseFromApyShown).TotalMinutes > 2)
            {
                string aHost = thisAddInGlobals.configStatic.configDataStatic.host + ":" + thisAddInGlobals.configStatic.configDataStatic.port;
                string btxt = string.Format(thisAddInGlobals.settings.settingsData.txtIngenForbindelseText, aHost);
                thisAddInGlobals.mbox.setTexts(thisAddInGlobals.settings.settingsData.txtIngenForbindelseGrpText, btxt, thisAddInGlobals.settings.settingsData.txtIngenForbindelseHead,false,null);
                thisAddInGlobals.mbox.StartPosition = FormStartPosition.CenterParent;
                thisAddInGlobals.mbox.ShowDialog();
                thisAddInGlobals.mbox.Visible = false;
                thisAddInGlobals.noResponseFromApyShown = DateTime.Now;
                return true;
            }
            return false;
        }
        public static Font paneFont(string font, string size, string style)
        {
            FontFamily fam = new FontFamily(font);
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            // The size is parsed with the invariant culture, so "12.5" works whatever the locale,
            // and 0.25 is added: "12" gives 12.25 points. A non-numeric size throws.
            float sizeX = float.Parse(size, CultureInfo.InvariantCulture.NumberFormat) + 0.25F;

            // Only these three exact strings map to Bold, Italic and Strikeout. Any other value,
            // including null, gives Regular.
            switch (style)
            {
                case "Utheva":
                    fontStyle = System.Drawing.FontStyle.Bold;
                    break;
                case "Kursiv":
                    fontStyle = System.Drawing.FontStyle.Italic;
                    break;
                case "Gjennomstreka":
                    fontStyle = System.Drawing.FontStyle.Strikeout;
                    break;
                default:
                    fontStyle = System.Drawing.FontStyle.Regular;
                    break;
            }
            return new Font(fam, sizeX, fontStyle, GraphicsUnit.Point, 0);
        }
        public string GetLicenceUserData(LicenseUtils lv)
        {
            var key = string.Empty;
            Console.WriteLine(@"User Data: " + key);
            // Returns the license object's GetUserData result for its default web service URL and
            // activation key; key is passed by ref.
            return lv.QlmLicenseObject.GetUserData(lv.QlmLicenseObject.DefaultWebServiceUrl, lv.ActivationKey, ref key);
        }


        public static string EncryptString(string key, string plainText)
        {
            byte[] iv = new byte[16];
            byte[] encrypted;

            using (Aes aesAlg = Aes.Create())
            {
                // The UTF-8 bytes of key become the AES key, so they must be 16, 24 or 32 bytes
                // long, or setting Key throws.
                aesAlg.Key = Encoding.UTF8.GetBytes(key);
                aesAlg.IV = iv;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        //Write all data to the stream.
                        swEncrypt.Write(plainText);
                    }
                    // Read only after the CryptoStream is disposed, because disposing writes the
                    // final padded block into msEncrypt.
                    encrypted = msEncrypt.ToArray();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return Convert.ToBase64String(encrypted);

        }
        public static string DecryptString(string key, string cipherText)
        {
            byte[] iv = new byte[16];
            // Expects the Base64 text made by EncryptString, decrypted with the same key and IV.
            byte[] buffer = Convert.FromBase64String(cipherText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(key);
                aesAlg.IV = iv;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    using (StreamReader sr = new StreamReader(cs))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }

        public bool CheckForInternetConnection()
        {
            string aHost = thisAddInGlobals.configStatic.configDataStatic.host;
            int pos0 = aHost.IndexOf("//");
            string hostForPing;
            if (pos0 > 0)
            {
                hostForPing = aHost.Substring(pos0 + 2);
            }
            else
            {
                hostForPing = aHost;
            }

            try
            {
                using (System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping())
                {
                    byte[] buffer = new byte[32];
                    int timeout = 1000;
                    PingOptions pingOptions = new PingOptions();
                    PingReply reply = myPing.Send(hostForPing, timeout, buffer, pingOptions);
                    return (reply.Status == IPStatus.Success);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public void ShowWordCloseMessageOnTimer()
        {
            // One-shot timer: with AutoReset false it fires once after 2000 ms. No
            // SynchronizingObject is set, so the handler runs on a thread-pool thread.
            System.Timers.Timer timer = new System.Timers.Timer(2000);
            timer.Elapsed += (s, e) => OnTimerEvent();
            timer.AutoReset = false;
            timer.Start();
        }
        private void OnTimerEvent()
        {
            // Fills the shared mbox with the license texts from settings and shows it modally.
            thisAddInGlobals.mbox.setTexts(thisAddInGlobals.settings.settingsData.txtOmsetAltGrpText, thisAddInGlobals.settings.settingsData.txtTrailLicenseMessage, thisAddInGlobals.settings.settingsData.txtTrailLicenseAltHead,false,null);
            thisAddInGlobals.mbox.ShowDialog();
        }
    }
}
