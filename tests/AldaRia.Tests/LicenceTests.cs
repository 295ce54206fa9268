/*
 * Drives the terms and licence windows through ribbon buttons, on sessions started with terms
 * unaccepted or without a licence, finding dialogs by type and title and clicking buttons by name
 * or text. Activation, trial and deactivation all meet a licence server that refuses, so the tests
 * check that the refusal reaches the user and that isActivated stays false. A theory builds the
 * licence window directly to map status codes to enabled buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LordaRo;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using VelbeVan;
using Xunit;

namespace AldaRia.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void Terms_TheFirstActionAsksAndAcceptingIsKept()
        {
            using (var s = new Session(accepted: false))
            {
                s.Click("btnVisSkjulRedigering");
                var terms = Ui.Dialog<About>("Vilkår");
                Assert.Contains("Vilkår for bruk", Ui.Shown(terms));
                Ui.Click(terms, "OK");
                Ui.Until(() => s.Globals.vilkaarOk, "the terms to be accepted");
                // The action itself is not done: it has to be started again.
                Assert.True(Ui.Get(() => s.Globals.activeCustomTaskPane.Visible));
                // Acceptance is also written to disk: a fresh ConfigStatic read from the session
                // folder sees godkjenn set.
                Assert.True(new ConfigStatic(Path.Combine(s.Jalvobex, "config.json")).configDataStatic.godkjenn);
            }
        }

        [Fact]
        public void Terms_DecliningLeavesThemUnaccepted()
        {
            using (var s = new Session(accepted: false))
            {
                s.Click("btnInnstillingar");
                Ui.Click(Ui.Dialog<About>("Vilkår"), "Avbryt");
                Ui.Until(() => !Ui.OpenForms().OfType<About>().Any(), "the terms to close", onUi: false);
                Assert.False(s.Globals.vilkaarOk);
                Assert.False(new ConfigStatic(Path.Combine(s.Jalvobex, "config.json")).configDataStatic.godkjenn);
                // No settings dialog opens, so declining the terms also stops the action that
                // asked for them.
                Assert.Empty(Ui.OpenForms().OfType<FrmSettings>());
            }
        }

        [Fact]
        public void LicenceWindow_StopsTheActionAndActivationMeetsTheRefusal()
        {
            using (var s = new Session(licensed: false))
            {
                s.Click("btnVisSkjulRedigering");
                var window = Ui.Dialog<LicenseFrm>();
                Assert.Contains("Det finst ingen lisens på denne maskina.", Ui.Shown(window));
                // With no licence there is nothing to deactivate, so that button starts disabled.
                Assert.False(Ui.On(window, () => Ui.Find<Button>(window, "btnDeactivate").Enabled));
                Ui.Until(() => Ui.Text(window, "txtMachineID") == Environment.MachineName, "the machine ID", onUi: false);

                Ui.On(window, () => Ui.Find<TextBox>(window, "txtActivationKey").Text = "ABCD-1234");
                Ui.Click(window, "btnActivate");
                // The default online activation fails, and the server's refusal text is shown in
                // lblResult.
                Ui.Until(() => Ui.Text(window, "lblResult").StartsWith("Aktiveringa feila"), "the online activation", onUi: false);
                Assert.Contains("The licence server refused the request", Ui.Text(window, "lblResult"));

                Ui.On(window, () =>
                {
                    // Choosing manual activation enables the machine key box; the manual path then
                    // rejects that key with its own message.
                    Ui.Find<RadioButton>(window, "radManual").Checked = true;
                    Ui.Find<TextBox>(window, "txtMachineKey").Text = "EFGH-5678";
                });
                Assert.True(Ui.On(window, () => Ui.Find<TextBox>(window, "txtMachineKey").Enabled));
                Ui.Click(window, "btnActivate");
                Ui.Until(() => Ui.Text(window, "lblResult").Contains("EFGH-5678 is not valid"), "the manual activation", onUi: false);

                Ui.Click(window, "btnClose");
                Ui.Until(() => !Ui.OpenForms().OfType<LicenseFrm>().Any(), "the licence window to close", onUi: false);
                // Closing without activation leaves the session unlicensed, and the pane is still
                // visible, so the hide action that opened the window never ran.
                Assert.False(s.Globals.isActivated);
                Assert.True(Ui.Get(() => s.Globals.activeCustomTaskPane.Visible));
            }
        }

        [Fact]
        public void TrialForm_ChecksEmailAndNameThenShowsTheRefusal()
        {
            using (var s = new Session(licensed: false))
            {
                s.Click("btnOmsetDokument");
                var window = Ui.Dialog<LicenseFrm>();
                Ui.Click(window, "btnTry");
                var trial = Ui.Dialog<TrialFrm>("Prøvelisens");
                var ok = Ui.Find<Button>(trial, "btnOk");
                // Setting Text from code raises no Validated event, so this helper calls the
                // protected OnValidated on the name box through reflection to make the form
                // recheck both fields.
                void Type(string email, string name) => Ui.On(trial, () =>
                {
                    Ui.Find<TextBox>(trial, "txtEmail").Text = email;
                    Ui.Find<TextBox>(trial, "txtName").Text = name;
                    typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Ui.Find<TextBox>(trial, "txtName"), new object[] { EventArgs.Empty });
                });

                Assert.False(Ui.On(trial, () => ok.Enabled));
                // The email is checked before the name: a bad address with a good name shows the
                // email error, a good address with a one-letter name shows the name error, and two
                // letters clear the label and enable OK.
                Type("ola.nordmann", "Ola");
                Assert.Equal("E-postadressa er ikkje gyldig.", Ui.Text(trial, "labError"));
                Assert.False(Ui.On(trial, () => ok.Enabled));
                Type("ola@nordmann.no", "O");
                Assert.Equal("Namnet må ha minst to teikn.", Ui.Text(trial, "labError"));
                Assert.False(Ui.On(trial, () => ok.Enabled));
                Type("ola@nordmann.no", "Ol");
                Assert.Equal("", Ui.Text(trial, "labError"));
                Assert.True(Ui.On(trial, () => ok.Enabled));

                Ui.Click(trial, "btnOk");
                var error = Ui.Dialog<YesNoFrm>("Feil");
                Assert.Contains("The licence server refused the request", Ui.Shown(error));
                // The error dialog offers a single Nei button, and answering it closes the licence
                // window as well.
                Assert.Equal(new[] { "Nei" }, Ui.On(error, () => Ui.All(error).OfType<Button>().Select(b => b.Text).ToArray()));
                Ui.Click(error, "Nei");
                Ui.Until(() => !Ui.OpenForms().OfType<LicenseFrm>().Any(), "the licence window to close", onUi: false);
                Assert.False(s.Globals.isActivated);
            }
        }

        [Fact]
        public void Deactivate_AsksThenDeletesTheStoredKeys()
        {
            using (var s = new Session(licensed: false))
            {
                var g = s.Globals;
                Ui.Run(() =>
                {
                    g.lv.QlmLicenseObject.StoreKeys("ABCD-1234", "EFGH-5678");
                    // Stored keys that the server won't confirm make CheckAtStartup return false
                    // with status 8, which the theory below maps to both Deactivate and Try
                    // enabled.
                    g.isActivated = g.lv.CheckAtStartup(out g.needsActivation, out g.returnMsg, out g.nStatus, out g.nDaysLeft, "DEFAULT");
                });
                Assert.False(g.isActivated);
                Assert.Equal(8, g.nStatus);

                s.Click("btnVisSkjulRedigering");
                var window = Ui.Dialog<LicenseFrm>();
                // The window fills the activation box from the stored keys, and the confirmation
                // quotes that key before anything is deleted.
                Ui.Until(() => Ui.Text(window, "txtActivationKey") == "ABCD-1234", "the stored key", onUi: false);
                Ui.Click(window, "btnDeactivate");
                var ask = Ui.Dialog<YesNoFrm>("Deaktiver lisensen");
                Assert.Contains("Vil du deaktivere lisensen ABCD-1234", Ui.Shown(ask));
                Ui.Click(ask, "Ja");
                Ui.Until(() => Ui.Text(window, "lblResult").StartsWith("Lisensen er deaktivert"), "the keys to be deleted", onUi: false);
                string key = null, computerKey = null;
                g.lv.QlmLicenseObject.ReadKeys(ref key, ref computerKey);
                Assert.Equal("", key);
                Assert.Equal("", Ui.Text(window, "txtActivationKey"));
            }
        }

        /// <summary>
        /// Statuses 2 and 4 enable only Deactivate, 8 and 64 enable both, and -1 enables only Try.
        /// For these inputs checkStatus returns a non-negative status unchanged and turns a
        /// negative one into 8, so -1 gives 8 and 64 gives 64.
        /// </summary>
        [Theory]
        [InlineData(2, true, false)]
        [InlineData(4, true, false)]
        [InlineData(8, true, true)]
        [InlineData(64, true, true)]
        [InlineData(-1, false, true)]
        public void CheckStatus_SetsTheButtonsForTheStatus(int status, bool deactivate, bool tryLicence)
        {
            using (var s = new Session(licensed: false))
            {
                var window = Ui.Get(() =>
                {
                    var lv = new LicenseUtils();
                    string message = "";
                    int days = -1;
                    return new LicenseFrm(ref lv, true, ref message, ref status, ref days);
                });
                // Controls.Find searches nested containers too, and Single fails the test unless
                // exactly one control has that name.
                bool Enabled(string button) => Ui.Get(() => window.Controls.Find(button, true).Single().Enabled);
                Assert.Equal(deactivate, Enabled("btnDeactivate"));
                Assert.Equal(tryLicence, Enabled("btnTry"));
                Assert.Equal(status < 0 ? 8 : status, Ui.Get(() => window.checkStatus()));
                // The key ABCD-1234 is rejected whatever the status.
                Assert.False(Ui.Get(() => window.ValidateLicenseKey("ABCD-1234")));
                Ui.Run(window.Dispose);
            }
        }
    }
}
