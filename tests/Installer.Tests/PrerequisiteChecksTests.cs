/*
 * Drives the prerequisite-checks page through the real window. Each test writes a bundle, starts a
 * Wizard, passes the licence pages, and then inspects several controls: the two-level check tree
 * tvPrerequiste (groups with leaves under them), leaf colours, the result text box, and the Next,
 * Ignore all and Check again buttons. Every control access goes through wizard.On because controls
 * refuse calls from other threads. The last test builds the page directly on a Business, with no
 * window, to call CheckInstalledPackage.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Installer.Resources;
using Installer.UIL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Xunit;

namespace Installer.Tests
{
    public class PrerequisiteChecksTests
    {
        private static TreeNode Leaf(Wizard wizard, string text)
        {
            // Searches only the children of top-level nodes. Single throws unless exactly one
            // leaf's text contains the fragment, so each fragment must be unique among leaves.
            return wizard.On(() => wizard.Find<TreeView>("tvPrerequiste").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text.Contains(text)));
        }

        /// <summary>
        /// Clicks the leaf, and returns the explanation the page shows.
        /// </summary>
        private static string ClickLeaf(Wizard wizard, string text)
        {
            TreeNode leaf = Leaf(wizard, text);
            TreeView tree = wizard.Find<TreeView>("tvPrerequiste");
            // OnNodeMouseClick is protected, so it is invoked by reflection to raise
            // NodeMouseClick as a left click would. The page's handler writes that leaf's
            // explanation into txbCheckResults.
            wizard.On(() => typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(leaf, MouseButtons.Left, 1, 0, 0) }));
            return wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text);
        }

        [Fact]
        public void AMissingOracleClientIsAWarningThatIgnoreAllLetsTheUserPass()
        {
            // HKLM\SOFTWARE is empty after WriteBundle, so the 64-bit Oracle client check fails.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1, prerequisite: "Oracle64bitClient"));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.PassLicensing();
                Assert.Equal(strings.rsPrerequisitesFailedOnWarning, wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text));
                // Leaf text is the check's name followed by its status suffix, and ForeColor is
                // compared by exact RGB values.
                Assert.Equal(Color.FromArgb(255, 214, 0), Leaf(wizard, "Oracle 64-bit Client" + strings.rsPrerequisiteFailedWithWarning).ForeColor);
                // The default package size of 1048576 bytes is shown as 1 MB.
                Assert.Equal(Color.FromArgb(76, 175, 80), Leaf(wizard, "Required space: 1 MB" + strings.rsPrerequisitePassed).ForeColor);
                Assert.Equal(string.Format(strings.rsNoOracleClientExists, "64-bit"), ClickLeaf(wizard, "Oracle 64-bit Client"));
                // Next stays disabled while an unresolved warning stands; Ignore all is what
                // enables it.
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));

                wizard.Click("btnIgnoreall");
                Assert.True(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
            }
        }

        [Fact]
        public void ErrorsCannotBeIgnoredAndEachFailedLeafExplainsItself()
        {
            // Half of long.MaxValue bytes exceeds any drive, which forces a disk error. Both
            // packages share upgrade code 7, and A32 is not selected.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1, upgrade: 7, prerequisite: "MicrosoftDotNetFramework451", size: long.MaxValue / 2),
                Wizard.Package("A32.msi", 2, upgrade: 7, install: 0, architecture: "x86"));
            // Only A32 is installed, so A.msi conflicts with it through the shared upgrade code.
            System.IO.File.WriteAllText(Wizard.Installed, Wizard.Code(2) + " " + Wizard.Code(7) + " 1.0.0.0 machine A32.msi\n");
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.PassLicensing();
                Assert.Equal(strings.rsPrerequisitesFailedOnError, wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text));
                // With an error present, Ignore all is disabled as well as Next.
                Assert.False(wizard.On(() => wizard.Find<Button>("btnIgnoreall").Enabled));
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
                // The conflict leaf is named from package name, architecture and version joined by
                // underscores.
                Assert.Equal(Color.FromArgb(211, 47, 47), Leaf(wizard, "A.msi_x64_1.0.0.0" + strings.rsPrerequisiteFailedWithError).ForeColor);
                Assert.Equal(string.Format(strings.rsConflictMutualExclusive, "32-bit", "32-bit"), ClickLeaf(wizard, "A.msi_x64"));
                Assert.Equal(strings.rsConflictMissingDotNet45PlusPrerequisite, ClickLeaf(wizard, "Microsoft .NET Framework 4.5.1"));
                Assert.Equal(strings.rsInsufficientDiskSpace, ClickLeaf(wizard, "Required space"));
            }
        }

        [Fact]
        public void CheckAgainRerunsTheChecksAndEnablesNextOnceTheyPass()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1, prerequisite: "MicrosoftVisualCRedistributable2015"));
            using (Wizard wizard = new Wizard(LaunchAction.Install))
            {
                wizard.PassLicensing();
                Assert.Equal(strings.rsVCredistPrerequisite, ClickLeaf(wizard, "Microsoft Visual C++ 2015 Redistributable"));
                Assert.False(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));

                // The package defaults to x64, so writing the x64 runtime key is enough for the
                // check to pass.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x64"))
                {
                    key.SetValue("Installed", 1);
                }
                wizard.Click("btncheckagain");
                // The re-check runs asynchronously: right after the click the text still reads as
                // in progress.
                Assert.Equal(strings.rsCheckingInProgress, wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text));
                // Polls for up to 150 × 100 ms, about 15 seconds, until the text changes.
                for (int i = 0; i < 150 && wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text) == strings.rsCheckingInProgress; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(strings.rsPrerequisitesPassed, wizard.On(() => wizard.Find<TextBox>("txbCheckResults").Text));
                Assert.NotNull(Leaf(wizard, "Microsoft Visual C++ 2015 Redistributable" + strings.rsPrerequisitePassed));
                Assert.True(wizard.On(() => wizard.Find<Button>("btnNext").Enabled));
            }
        }

        [Fact]
        public void CheckInstalledPackageFindsAPackageOfTheBundleThatWindowsInstallerLists()
        {
            Wizard.WriteBundle(Wizard.Package("A.msi", 1));
            PrerequisiteChecks page = new PrerequisiteChecks(Wizard.NewBusiness(LaunchAction.Install));
            // The installed-products file was deleted by WriteBundle, so nothing matches.
            Assert.False(page.CheckInstalledPackage());

            System.IO.File.WriteAllText(Wizard.Installed, Wizard.Code(9) + " " + Wizard.Code(1001) + " 1.0.0.0 machine A.msi\n");
            // A row named A.msi but carrying product code 9 does not match: the lookup is by
            // product code, not by name.
            Assert.False(page.CheckInstalledPackage());

            // Adding a row with product code 1 matches, even though it is per-user and has a
            // different upgrade code.
            System.IO.File.WriteAllText(Wizard.Installed, Wizard.Code(9) + " " + Wizard.Code(1001) + " 1.0.0.0 machine A.msi\n" + Wizard.Code(1) + " " + Wizard.Code(1001) + " 1.0.0.0 user A.msi\n");
            Assert.True(page.CheckInstalledPackage());
        }
    }
}
