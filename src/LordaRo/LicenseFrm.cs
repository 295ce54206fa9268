/*
 * A license dialog that shows the stored key's state and lets the user activate online or by hand,
 * deactivate, start a trial or open the purchase and license links. The constructor reads captions
 * from licensesettings.json and colors and fonts from two color files, sets up a static file
 * logger, then applies the status it was given through checkStatus. On Load, LoadData reads the
 * stored keys into the text boxes, and leaving the key box re-checks the typed key and updates the
 * key icon. Activate stores a working key pair through lv's license object, may fetch server
 * settings into config.json and prompt a restart, then raises QlmActivate. The activationKey and
 * computerKey fields, lv's license object and the static logger are shared by these steps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MelnoRel.Utils;
using QlmLicenseLib;
using Serilog;
using Serilog.Events;
using VelbeVan;

namespace LordaRo
{
	public class LicenseFrm : Form
	{
		/// <summary>
		/// Receives the license object's status at notification time and the text then shown in
		/// lblResult.
		/// </summary>
		public delegate void QlmActivateHandler(ELicenseStatus status, string message);

		public delegate void QlmCloseHandler();

		/// <summary>
		/// Every validate, store, read, release and delete call goes through this helper or its
		/// QlmLicenseObject.
		/// </summary>
		private LicenseUtils lv;

		/// <summary>
		/// Built once in the constructor and shown again on each Try click, so its state carries
		/// over between clicks.
		/// </summary>
		private TrialFrm trialFrm;

		/// <summary>
		/// Assigned in the constructor; setConfigDataStatic, the link handlers and deactivation
		/// write to it.
		/// </summary>
		public static ILogger logger;

		/// <summary>
		/// Copied from the constructor argument and never updated, so a later checkStatus call
		/// re-applies the status the dialog opened with.
		/// </summary>
		private int _nStatus;

		/// <summary>
		/// Filled by reference in LoadData and replaced after a successful Activate; ActivationKey
		/// reads and writes this field without touching the text box.
		/// </summary>
		private string activationKey = string.Empty;

		private string computerKey = string.Empty;

		/// <summary>
		/// Set only during deactivation, from the machine ID text box.
		/// </summary>
		private string computerID = string.Empty;

		/// <summary>
		/// Passed as the version argument of online activation.
		/// </summary>
		private string qlmVersion = "5.0.00";

		/// <summary>
		/// Passed unchanged as the user data argument of online activation.
		/// </summary>
		private string qlmUserData = string.Empty;

		/// <summary>
		/// Holds the captions, tooltip texts and links; the same instance is handed to TrialFrm.
		/// </summary>
		public LicensSettings licensSettings;

		/// <summary>
		/// Wraps config.json: Activate reads userDataChecked from it and setConfigDataStatic saves
		/// the server reply through it.
		/// </summary>
		private ConfigStatic configStatic;

		private IContainer components;

		private Button btnActivate;

		private TextBox txtActivationKey;

		private Label lblResult;

		private RadioButton radManual;

		private RadioButton radOnline;

		private TextBox txtMachineKey;

		private TextBox txtMachineID;

		private Label lblMachineKey;

		private Label lblMachineID;

		private GroupBox groupBox1;

		private Label labLicensekey;

		private PictureBox pictActivationKey;

		private ImageList imgList16;

		private ToolTip toolTip1;

		private PictureBox pictStatus;

		private ImageList imgList32;

		private PictureBox pictLogo;

		private Label lblLogoText;

		private Label labHelp;

		private Button btnTry;

		private Button btnBuy;

		private Button btnDeactivate;

		private Label labStatus;

		private Label labDaysToLicenseExpire;

		private LinkLabel linkLisens;

		private GroupBox groupBox2;

		private Button btnClose;

		/// <summary>
		/// Only nStatus and nDaysLeft are read, and none of the ref arguments is written back.
		/// </summary>
		public LicenseFrm(ref LicenseUtils lv, bool productFoundAndValid, ref string returnMsg, ref int nStatus, ref int nDaysLeft)
		{
			// Must run first, because every control used below is created there.
			InitializeComponent();
			this._nStatus = nStatus;
			this.lv = lv;
			// Settings, log and config paths are all built under this folder in the roaming
			// application data directory.
			string expandEnvironmentVariables = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
			string text = expandEnvironmentVariables + "\\license\\log\\license.log.txt";
			// Settings must load before TrialFrm is built and before any caption below is read
			// from settingsData.
			licensSettings = new LicensSettings(expandEnvironmentVariables + "\\license\\licensesettings.json");
			trialFrm = new TrialFrm(lv, licensSettings, this);
			// The log file rolls daily and keeps 31 files. The size cap is 1073741824 bytes (1024
			// × 1024 × 1024, 1 GiB). With rollOnFileSizeLimit false, Serilog stops writing to a
			// file that reaches the cap until the next daily roll. The logger is static, so each
			// new dialog replaces the one used by every instance.
			logger = new LoggerConfiguration().MinimumLevel.Information().WriteTo.File(text, restrictedToMinimumLevel: LogEventLevel.Verbose, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", formatProvider: null, fileSizeLimitBytes: 1073741824L, levelSwitch: null, buffered: false, shared: false, flushToDiskInterval: null, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: false, retainedFileCountLimit: 31, encoding: null, hooks: null, retainedFileTimeLimit: null).CreateLogger();
			configStatic = new ConfigStatic(expandEnvironmentVariables + "\\config.json");
			// The same folder is expanded again for the two color and font files.
			string expandEnvironmentVariables2 = Environment.ExpandEnvironmentVariables("%APPDATA%\\Jalvobex");
			ColorFont colorFont = new ColorFont(expandEnvironmentVariables2 + "\\colorFont.json", expandEnvironmentVariables2 + "\\colorFontText.json");
			// The JSON values are packed ARGB integers, read by Color.FromArgb(int). Button colors
			// and pane colors are separate pairs.
			Color backColor = Color.FromArgb(colorFont.colorFontData.paneButtonColor);
			Color foreColor = Color.FromArgb(colorFont.colorFontData.paneButtonTextColor);
			Color foreColor2 = Color.FromArgb(colorFont.colorFontData.paneForeColor);
			Color backColor2 = Color.FromArgb(colorFont.colorFontData.paneBackColor);
			base.ForeColor = foreColor2;
			base.BackColor = backColor2;
			base.ForeColor = foreColor2;
			base.ForeColor = foreColor2;
			btnActivate.BackColor = backColor;
			btnActivate.ForeColor = foreColor;
			btnActivate.Text = licensSettings.settingsData.btnActivate;
			// This only ever enables the button. checkStatus at the end sets its final state.
			if (productFoundAndValid)
			{
				btnActivate.Enabled = true;
			}
			btnDeactivate.BackColor = backColor;
			btnDeactivate.ForeColor = foreColor;
			btnDeactivate.Text = licensSettings.settingsData.btnDeactivate;
			if (productFoundAndValid)
			{
				btnDeactivate.Enabled = true;
			}
			labHelp.ForeColor = foreColor2;
			labHelp.BackColor = backColor2;
			labHelp.Text = licensSettings.settingsData.labHelp;
			labDaysToLicenseExpire.ForeColor = foreColor2;
			labDaysToLicenseExpire.BackColor = backColor2;
			labStatus.ForeColor = foreColor2;
			labStatus.BackColor = backColor2;
			// A negative day count selects the key-not-found text and blanks the days label. Zero
			// or more fills the format string, e.g. 12 becomes the {0} in labDaysToLicenseExpire.
			if (nDaysLeft < 0)
			{
				labStatus.Text = licensSettings.settingsData.labStatusKeyNotFound;
				labDaysToLicenseExpire.Text = "";
			}
			else
			{
				labStatus.Text = licensSettings.settingsData.labStatusKeyFound;
				labDaysToLicenseExpire.Text = string.Format(licensSettings.settingsData.labDaysToLicenseExpire, nDaysLeft);
			}
			labLicensekey.ForeColor = foreColor2;
			labLicensekey.BackColor = backColor2;
			labLicensekey.Text = licensSettings.settingsData.labLicensekey;
			lblResult.ForeColor = foreColor2;
			lblMachineKey.ForeColor = foreColor2;
			lblMachineID.ForeColor = foreColor2;
			lblLogoText.ForeColor = foreColor2;
			groupBox1.ForeColor = foreColor2;
			lblResult.BackColor = backColor2;
			lblMachineKey.BackColor = backColor2;
			lblMachineID.BackColor = backColor2;
			lblLogoText.BackColor = backColor2;
			groupBox1.BackColor = backColor2;
			groupBox1.Text = licensSettings.settingsData.lblLisensgroupActiv;
			lblMachineKey.Text = licensSettings.settingsData.lblLisensMachineKey;
			lblMachineID.Text = licensSettings.settingsData.lblLisensMachineID;
			btnClose.ForeColor = foreColor;
			btnTry.ForeColor = foreColor;
			btnBuy.ForeColor = foreColor;
			btnClose.BackColor = backColor;
			btnTry.BackColor = backColor;
			btnBuy.BackColor = backColor;
			btnClose.Text = licensSettings.settingsData.btnLisensClose;
			btnTry.Text = licensSettings.settingsData.btnLisensTry;
			btnBuy.Text = licensSettings.settingsData.btnLisensBuy;
			linkLisens.Text = licensSettings.settingsData.linkLisenslinkLicense;
			radOnline.Text = licensSettings.settingsData.radLisensOnline;
			radManual.Text = licensSettings.settingsData.radLisensOffline;
			groupBox1.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			labDaysToLicenseExpire.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			labHelp.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			labLicensekey.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			labStatus.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			lblLogoText.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			lblMachineID.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			lblMachineKey.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			lblResult.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			txtActivationKey.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			txtMachineID.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			txtMachineKey.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			btnActivate.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
			btnDeactivate.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
			btnBuy.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
			btnClose.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
			btnTry.Font = Util.paneFont(colorFont.colorFontData.paneButtonFont, colorFont.colorFontData.paneButtonSize, colorFont.colorFontData.paneButtonStyle);
			linkLisens.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			radManual.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			radOnline.Font = Util.paneFont(colorFont.colorFontData.paneLabelFont, colorFont.colorFontData.paneLabelSize, colorFont.colorFontData.paneLabelStyle);
			// This runs last because it overrides the Enabled flags set above from
			// productFoundAndValid.
			checkStatus();
		}

		/// <summary>
		/// Maps the status passed to the constructor onto the key icon, tooltip and button states.
		/// Statuses 2 and 4 disable Try. Any status not listed leaves icon and tooltip as they are,
		/// disables Deactivate and returns 8 instead of the stored status.
		/// </summary>
		public int checkStatus()
		{
			// Read once so each case below can take its tooltip text from it.
			LicensSettingsData settingsData = licensSettings.settingsData;
			// Statuses are matched as exact values, not as flags, so a combined value such as 6
			// falls to default.
			switch (_nStatus)
			{
			// Each case picks a 16-pixel icon by its key name in imgList16, sets the tooltip and
			// enables Activate, Deactivate and Buy.
			case 8:
				pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyInvalid);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 256:
				pictActivationKey.Image = imgList16.Images["certificate_error.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyMachineInvalid);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 1024:
				pictActivationKey.Image = imgList16.Images["certificate_warning.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyExceededAllowedInstances);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 128:
				pictActivationKey.Image = imgList16.Images["certificate_broken.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyTampered);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 32:
				pictActivationKey.Image = imgList16.Images["certificate_error.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyVersionInvalid);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 4:
				pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyPermanent);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = false;
				break;
			case 64:
				pictActivationKey.Image = imgList16.Images["certificate_error.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyExpired);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				break;
			case 2:
				pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
				toolTip1.SetToolTip(pictActivationKey, settingsData.eLicenseStatusEKeyPermanent);
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = true;
				btnBuy.Enabled = true;
				btnTry.Enabled = false;
				break;
			// For example, status 0, 16 or 512 lands here; because this returns early, the result
			// is 8 and not the stored status.
			default:
				btnActivate.Enabled = true;
				btnDeactivate.Enabled = false;
				btnBuy.Enabled = true;
				btnTry.Enabled = true;
				return 8;
			}
			return _nStatus;
		}

		/// <summary>
		/// Reads and writes the backing field only; the text box stays as it is.
		/// </summary>
		public string ActivationKey
		{
			get
			{
				return activationKey;
			}
			set
			{
				activationKey = value;
			}
		}

		public string ComputerKey
		{
			get
			{
				return computerKey;
			}
			set
			{
				computerKey = value;
			}
		}

		/// <summary>
		/// Read live from the label, so it shows whatever Activate, ValidateLicenseKey or
		/// deactivation last put there, including the empty text ValidateLicenseKey leaves.
		/// </summary>
		public string LicenseMessage => lblResult.Text;

		/// <summary>
		/// Raised only through OnQlmClose.
		/// </summary>
		public event QlmCloseHandler QlmClose;

		public event QlmActivateHandler QlmActivate;

		private void btnActivate_Click(object sender, EventArgs e)
		{
			// Activate notifies QlmActivate listeners itself, so this handler adds nothing after
			// it.
			Activate(sender, e);
		}

		/// <summary>
		/// LoadData reads the stored license keys, so it is kept out of the designer.
		/// </summary>
		private void QlmWebBasicActivationControl_Load(object sender, EventArgs e)
		{
			if (!base.DesignMode)
			{
				LoadData(sender, e);
			}
		}

		/// <summary>
		/// This fires on both check and uncheck of radManual. In the two-button group radOnline
		/// holds the opposite state, so the machine fields are editable only in manual mode.
		/// </summary>
		private void radManual_CheckedChanged(object sender, EventArgs e)
		{
			SetActivationMode(radOnline.Checked);
		}

		private void txtActivationKey_TextChanged(object sender, EventArgs e)
		{
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Manual mode validates the typed key against the typed machine key and ID. Online mode
		/// sends the key to the license server and takes the computer key from the reply. Either
		/// success stores both keys. A restart prompt appears only when server settings were saved.
		/// Failures and exceptions show their reason in lblResult. Listeners are notified in every
		/// case, including failure.
		/// </summary>
		public void Activate(object sender, EventArgs e)
		{
			try
			{
				// Manual mode is checked first; any other state, including neither button checked,
				// takes the online path.
				if (radManual.Checked)
				{
					string success = string.Empty;
					bool validTimeLimit = false;
					int remainingDays = -1;
					int remainingCredits = -1;
					// Copied to a local because ValidateLicense takes it by reference; the text
					// box is not refreshed from it.
					string text = txtMachineID.Text;
					// The days, credits and time-limit outputs are not read afterwards. The
					// success string carries the reason that is shown on failure.
					if (lv.ValidateLicense(txtActivationKey.Text, txtMachineKey.Text, ref text, ELicenseBinding.UserDefined, ref validTimeLimit, ref success, ref remainingDays, ref remainingCredits))
					{
						lblResult.Text = licensSettings.settingsData.licenseActivateSuccess;
						pictStatus.Image = imgList32.Images["certificate_ok.ico"];
						pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
						activationKey = txtActivationKey.Text;
						computerKey = txtMachineKey.Text;
						// Keys are stored before the server settings are fetched, so a failed
						// fetch does not undo the activation.
						lv.QlmLicenseObject.StoreKeys(activationKey, computerKey);
						toolTip1.SetToolTip(pictActivationKey, licensSettings.settingsData.licenseActivateSuccess);
						if (setConfigDataStatic(activationKey))
						{
							RestartFrm form = new RestartFrm(licensSettings.settingsData.txtLicenseRestartHead, licensSettings.settingsData.txtLicenseRestartOk, licensSettings.settingsData.txtLicenseRestartText);
							form.StartPosition = FormStartPosition.CenterParent;
							// The restart dialog is modal; its result is ignored and it is closed
							// once it returns.
							DialogResult dialogResult = form.ShowDialog(this);
							form.Close();
						}
					}
					else
					{
						// The reason goes in parentheses after the failure text; for example,
						// failure text "Failed " and reason "bad key" give "Failed (bad key)".
						lblResult.Text = licensSettings.settingsData.licenseActivateFail + "(" + success + ")";
						pictStatus.Image = imgList32.Images["certificate_broken.ico"];
						toolTip1.SetToolTip(pictActivationKey, licensSettings.settingsData.licenseActivateFail);
					}
				}
				else
				{
					// Online activation uses the machine ID computed through lv, not the machine
					// ID text box.
					string machineID = LicenseUtilsStatic.GetMachineID(lv);
					string responseData = string.Empty;
					// ActivateLicense writes the server reply into responseData by reference, and
					// ParseResults decodes it next.
					lv.QlmLicenseObject.ActivateLicense(string.Empty, txtActivationKey.Text, machineID, Environment.MachineName, qlmVersion, qlmUserData, ref responseData);
					ILicenseInfo LicenseInfo = new LicenseInfo();
					string errorReason = string.Empty;
					// On success ParseResults fills LicenseInfo; on failure it puts the reason
					// into errorReason.
					if (lv.QlmLicenseObject.ParseResults(responseData, ref LicenseInfo, ref errorReason))
					{
						lblResult.Text = licensSettings.settingsData.licenseActivateSuccess;
						// The computer key issued by the server replaces whatever was in the
						// machine key box.
						txtMachineKey.Text = LicenseInfo.ComputerKey;
						pictStatus.Image = imgList32.Images["certificate_ok.ico"];
						pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
						// The typed key is written into LicenseInfo so the stored pair uses
						// exactly what the user entered.
						LicenseInfo.ActivationKey = txtActivationKey.Text;
						activationKey = LicenseInfo.ActivationKey;
						computerKey = LicenseInfo.ComputerKey;
						lv.QlmLicenseObject.StoreKeys(activationKey, computerKey);
						toolTip1.SetToolTip(pictActivationKey, licensSettings.settingsData.licenseActivateSuccess);
						// Online activation skips the settings fetch once userDataChecked is set.
						// Manual activation always fetches.
						if (!configStatic.configDataStatic.userDataChecked && setConfigDataStatic(activationKey))
						{
							RestartFrm form2 = new RestartFrm(licensSettings.settingsData.txtLicenseRestartHead, licensSettings.settingsData.txtLicenseRestartOk, licensSettings.settingsData.txtLicenseRestartText);
							form2.StartPosition = FormStartPosition.CenterParent;
							DialogResult dialogResult2 = form2.ShowDialog(this);
							form2.Close();
						}
					}
					else
					{
						lblResult.Text = licensSettings.settingsData.licenseActivateFail + "(" + errorReason + ")";
						pictStatus.Image = imgList32.Images["certificate_broken.ico"];
						toolTip1.SetToolTip(pictActivationKey, licensSettings.settingsData.licenseActivateFail);
					}
				}
			}
			catch (Exception ex)
			{
				// The exception path changes no icon, so pictStatus keeps its previous image.
				lblResult.Text = licensSettings.settingsData.licenseActivateFail + "(" + ex.Message + ")";
				toolTip1.SetToolTip(pictActivationKey, licensSettings.settingsData.licenseActivateFail);
			}
			// This sits outside the try, so listeners are called after success, failure and caught
			// exceptions alike.
			OnQlmActivate(sender, e);
		}

		/// <summary>
		/// Fetches the customer data for the key and saves it as config.json. It saves only when
		/// the reply contains both "host" and "port" past its first character. It returns false on
		/// a null reply or any exception, and the caller then shows no restart prompt.
		/// </summary>
		private bool setConfigDataStatic(string licenseKey)
		{
			try
			{
				string Message = string.Empty;
				// The service URL is logged before the call, so it appears in the log even if
				// GetUserData throws.
				logger.Information("Url: " + lv.QlmLicenseObject.DefaultWebServiceUrl);
				string userData = lv.QlmLicenseObject.GetUserData(lv.QlmLicenseObject.DefaultWebServiceUrl, licenseKey, ref Message);
				// IndexOf returns -1 when the text is missing and 0 for a match at the start, and
				// both fail. For example, {"host":1,"port":2} has "host" at index 2 and "port" at
				// index 12, so it passes.
				if (userData != null && userData.IndexOf("host") > 0 && userData.IndexOf("port") > 0)
				{
					logger.Information("Userdata config.json, resp: " + Message + "\nJson: " + userData);
					// The raw reply string is what gets saved; it is not parsed here.
					configStatic.saveConfig(userData);
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				logger.Error("Userdata config.json empty?:" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Checks the key against this machine's ID and sets the icon from the status flags. The
		/// error flags are tested first, so they win over any valid flag also present. Flag 4
		/// counts as usable unless 64 is also set. Flags 2 and 512 are usable. The result label and
		/// large icon are always cleared.
		/// </summary>
		public bool ValidateLicenseKey(string licenseKey)
		{
			// This updates the license object's internal state, which GetStatus reads on the next
			// line.
			lv.QlmLicenseObject.ValidateLicenseEx(licenseKey, LicenseUtilsStatic.GetMachineID(lv));
			bool allowUse = false;
			int status = (int)lv.QlmLicenseObject.GetStatus();
			// The library's message for this key and status replaces any earlier tooltip,
			// including those set by checkStatus.
			string errorMessage = lv.QlmLicenseObject.GetErrorMessage(licenseKey, status);
			toolTip1.SetToolTip(pictActivationKey, errorMessage);
			// A status of 0 matches here, because 0 & 8 = 0 equals the status itself in IsTrue, so
			// an empty status shows the error icon and returns false.
			if (IsTrue(status, 8) || IsTrue(status, 16) || IsTrue(status, 32) || IsTrue(status, 256) || IsTrue(status, 128))
			{
				pictActivationKey.Image = imgList16.Images["certificate_error.png"];
				allowUse = false;
			}
			else if (IsTrue(status, 4))
			{
				// For example, status 68 (4 + 64) shows the broken icon and is refused, while
				// status 4 alone shows the warning icon and is allowed.
				if (IsTrue(status, 64))
				{
					pictActivationKey.Image = imgList16.Images["certificate_broken.png"];
					allowUse = false;
				}
				else
				{
					pictActivationKey.Image = imgList16.Images["certificate_warning.png"];
					allowUse = true;
				}
			}
			else if (IsTrue(status, 2))
			{
				pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
				allowUse = true;
			}
			else if (IsTrue(status, 512))
			{
				// Reached only when no earlier flag matched; a status matching none of the flags
				// leaves the icon unchanged and returns false.
				pictActivationKey.Image = imgList16.Images["certificate_refresh.png"];
				allowUse = true;
			}
			// Clears the outcome of any earlier Activate, so a stale success or failure message
			// does not stay beside a newly edited key.
			pictStatus.Image = null;
			lblResult.Text = string.Empty;
			return allowUse;
		}

		/// <summary>
		/// ReadKeys fills the activationKey and computerKey fields by reference. Empty stored
		/// values leave the text boxes unchanged. The machine ID is always shown. Online mode is
		/// forced, matching radOnline's designer default.
		/// </summary>
		public void LoadData(object sender, EventArgs e)
		{
			bool validTimeLimit = false;
			int remainingDays = -1;
			int remainingCredits = -1;
			QlmLicense qlmLicenseObject = lv.QlmLicenseObject;
			// An empty stored value leaves the field as an empty string, so the Length checks
			// below do not meet a null from this path.
			qlmLicenseObject.ReadKeys(ref activationKey, ref computerKey);
			if (activationKey.Length > 0)
			{
				txtActivationKey.Text = activationKey;
			}
			if (computerKey.Length > 0)
			{
				bool success = false;
				string success2 = string.Empty;
				string text = LicenseUtilsStatic.GetMachineID(lv);
				// Validation runs against this machine's ID and stores its result in
				// validTimeLimit; the stored computer key is shown whatever it returns.
				validTimeLimit = lv.ValidateLicense(activationKey, computerKey, ref text, ELicenseBinding.UserDefined, ref success, ref success2, ref remainingDays, ref remainingCredits);
				txtMachineKey.Text = computerKey;
			}
			// Always the computed ID, replacing any hand-typed value left from an earlier manual
			// attempt.
			txtMachineID.Text = LicenseUtilsStatic.GetMachineID(lv);
			SetActivationMode(online: true);
		}

		/// <summary>
		/// Called with true for online mode, which locks both machine fields; false unlocks them
		/// for typing.
		/// </summary>
		public void SetActivationMode(bool online)
		{
			// Machine ID and key are only typed by hand for offline activation.
			txtMachineID.Enabled = !online;
			txtMachineKey.Enabled = !online;
		}

		public void OnQlmClose(object sender, EventArgs e)
		{
			// Without subscribers the event is null, so the check stops a NullReferenceException.
			if (this.QlmClose != null)
			{
				this.QlmClose();
			}
		}

		/// <summary>
		/// Listeners get the library's current status, not the value from checkStatus, plus the
		/// message shown in lblResult.
		/// </summary>
		public void OnQlmActivate(object sender, EventArgs e)
		{
			if (this.QlmActivate != null)
			{
				// GetStatus is read at the time of the call, so it reflects the last validation or
				// activation the library performed.
				this.QlmActivate(lv.QlmLicenseObject.GetStatus(), lblResult.Text);
			}
		}

		/// <summary>
		/// True when the bits of either value are all contained in the other. For example, status 6
		/// and flag 2 give 6 &amp; 2 = 2, which equals the flag, so the result is true.
		/// </summary>
		private bool IsTrue(int nVal1, int nVal2)
		{
			// For example, status 5 and flag 2 give 5 & 2 = 0, which equals neither value, so the
			// result is false. Status 0 with any flag gives 0, which equals the status, so the
			// result is true.
			if ((nVal1 & nVal2) == nVal1 || (nVal1 & nVal2) == nVal2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Opens the configured purchase link with the shell. A failure is logged at Information
		/// level and not shown to the user.
		/// </summary>
		private void btnBuy_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(licensSettings.settingsData.linkBuy);
			}
			catch (Exception ex)
			{
				logger.Information("Error in byu link:" + ex.Message);
			}
		}

		/// <summary>
		/// Cancel or any result other than OK just closes the trial form. On OK the trial keys are
		/// copied into the fields and this dialog closes in finally, even if the copy throws.
		/// </summary>
		private void btnTry_Click(object sender, EventArgs e)
		{
			// The trial form is modal and centered on this dialog.
			trialFrm.StartPosition = FormStartPosition.CenterParent;
			DialogResult dialogResult = trialFrm.ShowDialog(this);
			if (dialogResult == DialogResult.Cancel)
			{
				trialFrm.Close();
			}
			else
			{
				if (dialogResult != DialogResult.OK)
				{
					trialFrm.Close();
					return;
				}
				try
				{
					txtActivationKey.Text = trialFrm.licenseInfo.ActivationKey;
					txtMachineID.Text = trialFrm.licenseInfo.ComputerID;
					txtMachineKey.Text = trialFrm.licenseInfo.ComputerKey;
					// This re-applies the status from the constructor, because _nStatus is not
					// changed by the trial.
					checkStatus();
				}
				catch
				{
				}
				finally
				{
					// The dialog closes after any OK from the trial form, even when copying the
					// fields throws.
					Close();
				}
			}
		}

		/// <summary>
		/// After a yes, the key is released on the server for the ID in the machine field. Then all
		/// local keys are deleted, whatever the release returned; both replies are only logged.
		/// </summary>
		private void btnDeactivate_Click(object sender, EventArgs e)
		{
			LicensSettingsData settingsData = licensSettings.settingsData;
			// The typed activation key fills the {0} placeholder of the confirmation text.
			string text = string.Format(settingsData.txtMgsBoxDeactivatetext, txtActivationKey.Text);
			if (ShowYesNoFrm(settingsData, settingsData.txtMgsBoxDeactivateHead, settingsData.txtMgsBoxDeactivateCancel, settingsData.txtMgsBoxDeactivateOk, text))
			{
				// Taken from the text box, so a value typed in manual mode is the one released.
				computerID = txtMachineID.Text;
				string text2 = lv.ReleaseLicenseKey(computerID);
				logger.Information("ReleaseLicenseKey: " + text2);
				// This runs even when the release fails.
				text2 = lv.DeleteAllKeys();
				logger.Information("DeleteAllKeys: " + text2);
				// Only the key box is cleared; the machine key box and the activationKey field
				// keep their values.
				txtActivationKey.Text = string.Empty;
				lblResult.Text = licensSettings.settingsData.txtLicenseWasDeactivated;
				pictStatus.Image = imgList32.Images["certificate_information.ico"];
				pictActivationKey.Image = imgList16.Images["certificate_information.png"];
			}
		}

		/// <summary>
		/// Any result other than Cancel counts as yes.
		/// </summary>
		public bool ShowYesNoFrm(LicensSettingsData s, string txtMgsBoxHead, string txtMgsBoxCancel, string txtMgsBoxOk, string text)
		{
			// The settings object is passed so the yes/no form can use the same captions.
			YesNoFrm form = new YesNoFrm(s, txtMgsBoxHead, txtMgsBoxCancel, txtMgsBoxOk, text);
			form.StartPosition = FormStartPosition.CenterParent;
			if (form.ShowDialog(this) == DialogResult.Cancel)
			{
				form.Close();
				return false;
			}
			form.Close();
			return true;
		}

		private void labHelp_Click(object sender, EventArgs e)
		{
		}

		private void linkLisens_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Opened through the shell like the purchase link; a failure is only logged.
				System.Diagnostics.Process.Start(licensSettings.settingsData.linkLicense);
			}
			catch (Exception ex)
			{
				logger.Information("Error in license link:" + ex.Message);
			}
		}

		private void toolTip1_Popup(object sender, PopupEventArgs e)
		{
		}

		/// <summary>
		/// Runs when focus leaves the key box, so the icon follows each edited key before Activate
		/// is pressed.
		/// </summary>
		private void txtActivationKey_Validated(object sender, EventArgs e)
		{
			// The returned allow-use flag is not used here; only the icon, tooltip and cleared
			// result change.
			ValidateLicenseKey(txtActivationKey.Text);
		}

		/// <summary>
		/// Designer-built layout. radOnline starts checked, and the Load, Validated, CheckedChanged
		/// and click handlers are wired here. The icon key names that the status code looks up must
		/// match the SetKeyName entries of imgList16 and imgList32.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseFrm));
			this.btnActivate = new System.Windows.Forms.Button();
			this.txtActivationKey = new System.Windows.Forms.TextBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.radOnline = new System.Windows.Forms.RadioButton();
			this.radManual = new System.Windows.Forms.RadioButton();
			this.txtMachineID = new System.Windows.Forms.TextBox();
			this.txtMachineKey = new System.Windows.Forms.TextBox();
			this.lblMachineID = new System.Windows.Forms.Label();
			this.lblMachineKey = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labLicensekey = new System.Windows.Forms.Label();
			this.pictActivationKey = new System.Windows.Forms.PictureBox();
			this.imgList16 = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pictStatus = new System.Windows.Forms.PictureBox();
			this.pictLogo = new System.Windows.Forms.PictureBox();
			this.lblLogoText = new System.Windows.Forms.Label();
			this.imgList32 = new System.Windows.Forms.ImageList(this.components);
			this.labHelp = new System.Windows.Forms.Label();
			this.btnTry = new System.Windows.Forms.Button();
			this.btnBuy = new System.Windows.Forms.Button();
			this.btnDeactivate = new System.Windows.Forms.Button();
			this.labStatus = new System.Windows.Forms.Label();
			this.labDaysToLicenseExpire = new System.Windows.Forms.Label();
			this.linkLisens = new System.Windows.Forms.LinkLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictActivationKey)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
			this.groupBox2.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.btnActivate, "btnActivate");
			this.btnActivate.BackColor = System.Drawing.Color.Black;
			this.btnActivate.ForeColor = System.Drawing.SystemColors.Control;
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.UseVisualStyleBackColor = false;
			this.btnActivate.Click += new System.EventHandler(btnActivate_Click);
			resources.ApplyResources(this.txtActivationKey, "txtActivationKey");
			this.txtActivationKey.Name = "txtActivationKey";
			this.txtActivationKey.TextChanged += new System.EventHandler(txtActivationKey_TextChanged);
			this.txtActivationKey.Validated += new System.EventHandler(txtActivationKey_Validated);
			resources.ApplyResources(this.lblResult, "lblResult");
			this.lblResult.Name = "lblResult";
			resources.ApplyResources(this.radOnline, "radOnline");
			this.radOnline.Checked = true;
			this.radOnline.Name = "radOnline";
			this.radOnline.TabStop = true;
			this.radOnline.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.radManual, "radManual");
			this.radManual.Name = "radManual";
			this.radManual.UseVisualStyleBackColor = true;
			this.radManual.CheckedChanged += new System.EventHandler(radManual_CheckedChanged);
			resources.ApplyResources(this.txtMachineID, "txtMachineID");
			this.txtMachineID.Name = "txtMachineID";
			resources.ApplyResources(this.txtMachineKey, "txtMachineKey");
			this.txtMachineKey.Name = "txtMachineKey";
			resources.ApplyResources(this.lblMachineID, "lblMachineID");
			this.lblMachineID.Name = "lblMachineID";
			resources.ApplyResources(this.lblMachineKey, "lblMachineKey");
			this.lblMachineKey.Name = "lblMachineKey";
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.lblMachineID);
			this.groupBox1.Controls.Add(this.txtMachineID);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			resources.ApplyResources(this.labLicensekey, "labLicensekey");
			this.labLicensekey.Name = "labLicensekey";
			resources.ApplyResources(this.pictActivationKey, "pictActivationKey");
			this.pictActivationKey.Name = "pictActivationKey";
			this.pictActivationKey.TabStop = false;
			this.imgList16.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgList16.ImageStream");
			this.imgList16.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList16.Images.SetKeyName(0, "certificate.png");
			this.imgList16.Images.SetKeyName(1, "certificate_add.png");
			this.imgList16.Images.SetKeyName(2, "certificate_broken.png");
			this.imgList16.Images.SetKeyName(3, "certificate_delete.png");
			this.imgList16.Images.SetKeyName(4, "certificate_error.png");
			this.imgList16.Images.SetKeyName(5, "certificate_information.png");
			this.imgList16.Images.SetKeyName(6, "certificate_new.png");
			this.imgList16.Images.SetKeyName(7, "certificate_ok.png");
			this.imgList16.Images.SetKeyName(8, "certificate_preferences.png");
			this.imgList16.Images.SetKeyName(9, "certificate_refresh.png");
			this.imgList16.Images.SetKeyName(10, "certificate_view.png");
			this.imgList16.Images.SetKeyName(11, "certificate_warning.png");
			this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(toolTip1_Popup);
			resources.ApplyResources(this.pictStatus, "pictStatus");
			this.pictStatus.Name = "pictStatus";
			this.pictStatus.TabStop = false;
			resources.ApplyResources(this.pictLogo, "pictLogo");
			this.pictLogo.Image = VelbeVan.Properties.Resources.id_card;
			this.pictLogo.Name = "pictLogo";
			this.pictLogo.TabStop = false;
			resources.ApplyResources(this.lblLogoText, "lblLogoText");
			this.lblLogoText.ForeColor = System.Drawing.Color.Black;
			this.lblLogoText.Name = "lblLogoText";
			this.imgList32.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgList32.ImageStream");
			this.imgList32.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList32.Images.SetKeyName(0, "certificate.ico");
			this.imgList32.Images.SetKeyName(1, "certificate_add.ico");
			this.imgList32.Images.SetKeyName(2, "certificate_broken.ico");
			this.imgList32.Images.SetKeyName(3, "certificate_delete.ico");
			this.imgList32.Images.SetKeyName(4, "certificate_error.ico");
			this.imgList32.Images.SetKeyName(5, "certificate_information.ico");
			this.imgList32.Images.SetKeyName(6, "certificate_new.ico");
			this.imgList32.Images.SetKeyName(7, "certificate_ok.ico");
			this.imgList32.Images.SetKeyName(8, "certificate_preferences.ico");
			this.imgList32.Images.SetKeyName(9, "certificate_refresh.ico");
			this.imgList32.Images.SetKeyName(10, "certificate_view.ico");
			this.imgList32.Images.SetKeyName(11, "certificate_warning.ico");
			resources.ApplyResources(this.labHelp, "labHelp");
			this.labHelp.Name = "labHelp";
			this.labHelp.Click += new System.EventHandler(labHelp_Click);
			resources.ApplyResources(this.btnTry, "btnTry");
			this.btnTry.BackColor = System.Drawing.Color.Black;
			this.btnTry.ForeColor = System.Drawing.SystemColors.Control;
			this.btnTry.Name = "btnTry";
			this.btnTry.UseVisualStyleBackColor = false;
			this.btnTry.Click += new System.EventHandler(btnTry_Click);
			resources.ApplyResources(this.btnBuy, "btnBuy");
			this.btnBuy.BackColor = System.Drawing.Color.Black;
			this.btnBuy.ForeColor = System.Drawing.SystemColors.ButtonFace;
			this.btnBuy.Name = "btnBuy";
			this.btnBuy.UseVisualStyleBackColor = false;
			this.btnBuy.Click += new System.EventHandler(btnBuy_Click);
			resources.ApplyResources(this.btnDeactivate, "btnDeactivate");
			this.btnDeactivate.BackColor = System.Drawing.Color.Black;
			this.btnDeactivate.ForeColor = System.Drawing.SystemColors.Control;
			this.btnDeactivate.Name = "btnDeactivate";
			this.btnDeactivate.UseVisualStyleBackColor = false;
			this.btnDeactivate.Click += new System.EventHandler(btnDeactivate_Click);
			resources.ApplyResources(this.labStatus, "labStatus");
			this.labStatus.Name = "labStatus";
			resources.ApplyResources(this.labDaysToLicenseExpire, "labDaysToLicenseExpire");
			this.labDaysToLicenseExpire.Name = "labDaysToLicenseExpire";
			resources.ApplyResources(this.linkLisens, "linkLisens");
			this.linkLisens.Name = "linkLisens";
			this.linkLisens.TabStop = true;
			this.linkLisens.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLisens_LinkClicked);
			this.groupBox2.Controls.Add(this.lblResult);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.BackColor = System.Drawing.Color.Black;
			this.btnClose.ForeColor = System.Drawing.SystemColors.Control;
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(btnClose_Click);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(153, 187, 168);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.radManual);
			base.Controls.Add(this.lblMachineKey);
			base.Controls.Add(this.txtMachineKey);
			base.Controls.Add(this.radOnline);
			base.Controls.Add(this.linkLisens);
			base.Controls.Add(this.labDaysToLicenseExpire);
			base.Controls.Add(this.labStatus);
			base.Controls.Add(this.btnDeactivate);
			base.Controls.Add(this.btnBuy);
			base.Controls.Add(this.btnTry);
			base.Controls.Add(this.pictStatus);
			base.Controls.Add(this.pictActivationKey);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.btnClose);
			base.Controls.Add(this.btnActivate);
			base.Controls.Add(this.txtActivationKey);
			base.Controls.Add(this.labHelp);
			base.Controls.Add(this.labLicensekey);
			base.Name = "LicenseFrm";
			base.Load += new System.EventHandler(QlmWebBasicActivationControl_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictActivationKey)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
			this.groupBox2.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
