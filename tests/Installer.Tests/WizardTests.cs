/*
 * Runs the wizard window end to end through each page flow. Each test writes a bundle and starts a
 * Wizard with a launch action. It waits for a page type, acts on controls through the window's
 * thread, and then checks several outcomes: the installed-products file, the key store, the bundle
 * log, and the exit code once Cancel or Next closes the window. The flows covered are start and
 * cancel, the licence agreement text and its culture, the refusal of licence keys, a successful
 * install, an install with a missing payload, and an uninstall.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Installer.Resources;
using Installer.UIL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Installer.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartOpensTheLicenseAgreementAndQuitsWithTheExitCode()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.WaitFor<LicenseAgreement>();
                wizard.Click("btnCancel");
                // ExitCode waits up to 20 seconds for the engine to quit; Cancel on the first page
                // gives 0.
                Assert.Equal(0, wizard.ExitCode);
            }
        }

        [Fact]
        public void LicenseAgreementShowsTheAgreementOfTheCultureAndAcceptingEnablesNext()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.WaitFor<LicenseAgreement>();
                // A fixed substring confirms that agreement text was loaded at all.
                Assert.Contains("https://", wizard.On(() => wizard.Find<RichTextBox>("rtbAgreement").Text));
                // Next stays disabled until the acceptance box is checked.
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
                wizard.On(() => wizard.Find<CheckBox>("chbIaccept").Checked = true);
                Assert.True(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
            }

            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The page is built on this thread, so the UI culture set here chooses the agreement
            // text and zoom it shows.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            try
            {
                LicenseAgreement page = new LicenseAgreement(Wizard.NewBusiness(LaunchAction.Install));
                RichTextBox agreement = page.Controls.Find("rtbAgreement", true).OfType<RichTextBox>().Single();
                Assert.Contains("\u8bb8\u53ef", agreement.Text);
                // Compared to 2 decimal places, because ZoomFactor is a float.
                Assert.Equal(0.7f, agreement.ZoomFactor, 2);
            }
            finally
            {
                // Restored in finally so that later tests on this thread keep the original
                // culture, even if an assertion fails.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ProductLicensingRefusesEveryKeyWithTheMessageForItsStatusAndKeepsNextDisabled()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1));
            // A key is listed in the store, yet the grid below starts with no rows.
            File.WriteAllText(Wizard.KeyStore, "ABCD-1234\tSite\n");
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.WaitFor<LicenseAgreement>();
                wizard.On(() => wizard.Find<CheckBox>("chbIaccept").Checked = true);
                wizard.Click("btnNext");
                wizard.WaitFor<ProductLicensing>();
                Assert.Equal(0, wizard.On(() => wizard.Find<DataGridView>("dgvKeys").RowCount));
                // Both required-field labels show as red while their boxes are empty.
                Assert.Equal(Color.Red, wizard.On(() => wizard.Find<Label>("lblLicenseRequired").ForeColor));
                Assert.Equal(Color.Red, wizard.On(() => wizard.Find<Label>("lblSiteMsgRequired").ForeColor));

                wizard.On(() => wizard.Find<TextBox>("txbSiteMsg").Text = "Site");
                wizard.Click("btnAdd");
                Assert.Equal(Color.Red, wizard.On(() => wizard.Find<Label>("lblLicenseRequired").ForeColor));
                // Filling only the site text turns its label DarkGray, while the licence label
                // stays red.
                Assert.Equal(Color.DarkGray, wizard.On(() => wizard.Find<Label>("lblSiteMsgRequired").ForeColor));

                // A well-formed key that is not accepted gets the invalid-key message, and a key
                // with a space and punctuation gets the invalid-input message.
                foreach (var key in new[] { Tuple.Create("ABCD-1234", strings.rsLicenseKeyInvalid), Tuple.Create("ABCD 1234!", strings.rsInvalidInput) })
                {
                    wizard.On(() => { wizard.Find<TextBox>("txbLicense").Text = key.Item1; wizard.Find<TextBox>("txbSiteMsg").Text = "Site"; });
                    Assert.Equal(key.Item2, wizard.ClickForMessage("btnAdd", strings.rsLicenseError));
                    // After each refusal the licence box is cleared.
                    Assert.Equal(string.Empty, wizard.On(() => wizard.Find<TextBox>("txbLicense").Text));
                }
                Assert.Equal(0, wizard.On(() => wizard.Find<DataGridView>("dgvKeys").RowCount));
                // No key was added, so Next remains disabled.
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
            }
        }

        [Fact]
        public void InstallAppliesTheSelectedPackagesAndEndsOnTheFinishPage()
        {
            // C is not selected for install, so it must not appear among the installed products.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1), Wizard.Package("B.msi", 2), Wizard.Package("C.msi", 3, install: 0));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.PassLicensing();
                // All checks pass for this bundle, so Next is already enabled on the checks page.
                Assert.True(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
                wizard.Click("btnNext");
                wizard.WaitFor<Final>();
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
                string installed = File.ReadAllText(Wizard.Installed);
                Assert.Contains(Wizard.Code(1), installed);
                Assert.Contains(Wizard.Code(2), installed);
                Assert.DoesNotContain(Wizard.Code(3), installed);
                // Cancel on the finish page quits with exit code 0.
                wizard.Click("btnCancel");
                Assert.Equal(0, wizard.ExitCode);
            }
        }

        [Fact]
        public void InstallWithAPayloadMissingEndsOnTheErrorPageWithItsDetails()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1), Wizard.Package("B.msi", 2));
            // B's payload is removed after the bundle is written, so applying B fails while A's
            // payload remains.
            File.Delete(Path.Combine(Wizard.Folder, "B.msi"));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.PassLicensing();
                wizard.Click("btnNext");
                wizard.WaitFor<FinishError>();
                string summary = wizard.On(() => wizard.Find<TextBox>("txbSummary").Text);
                Assert.Contains("B.msi", summary);
                // The summary carries the failing package's name and the error code the engine
                // reported.
                Assert.Contains("80070002", summary);
                Assert.Equal(strings.rsErrorReason, wizard.On(() => wizard.Find<TextBox>("txbReason").Text));
                Assert.False(wizard.On(() => wizard.Find<RichTextBox>("rtbMoreinfo").Visible));
                // OnClick is protected, so it is invoked by reflection to act as a click on the
                // More info link, which reveals the details box.
                wizard.On(() => wizard.Find<LinkLabel>("lkbMoreinfo").GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard.Find<LinkLabel>("lkbMoreinfo"), new object[] { EventArgs.Empty }));
                Assert.True(wizard.On(() => wizard.Find<RichTextBox>("rtbMoreinfo").Visible));
                // The details include the bundle log path, obtained by formatting the
                // [WixBundleLog] variable through the engine.
                Assert.Contains(wizard.Format("[WixBundleLog]"), wizard.On(() => wizard.Find<RichTextBox>("rtbMoreinfo").Text));
                Assert.DoesNotContain(Wizard.Code(2), File.ReadAllText(Wizard.Installed));
                wizard.Click("btnNext");
                // Next on the error page quits with the failure code. The code is cast unchecked
                // because, as an unsigned value, it exceeds int.MaxValue.
                Assert.Equal(unchecked((int)0x80070002), wizard.ExitCode);
            }
        }

        [Fact]
        public void UninstallRemovesThePackagesAndTheEmbeddedKeyAndEndsOnTheUninstallPage()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1), Wizard.Package("B.msi", 2));
            // Both packages are recorded as installed per machine, with their default upgrade
            // codes 1001 and 1002.
            File.WriteAllLines(Wizard.Installed, new[] { Wizard.Code(1) + " " + Wizard.Code(1001) + " 1.0.0.0 machine A.msi", Wizard.Code(2) + " " + Wizard.Code(1002) + " 1.0.0.0 machine B.msi" });
            // An uninstall launch goes straight to the Final page, with no licence or check pages.
            using (Wizard wizard = new Wizard(LaunchAction.Uninstall))
            {
                wizard.WaitFor<Final>();
                // Every row of the installed-products file is removed.
                Assert.Equal(string.Empty, File.ReadAllText(Wizard.Installed).Trim());
                // The bundle log records the RemoveEmbeddedLicenseKey step of the uninstall.
                Assert.Contains("RemoveEmbeddedLicenseKey", File.ReadAllText(wizard.Format("[WixBundleLog]")));
                wizard.Click("btnCancel");
                Assert.Equal(0, wizard.ExitCode);
            }
        }
    }
}
