/*
 * Reads the bundle's BootstrapperApplicationData.xml into installer details, key data, the suite
 * flavour list and one Package for each package row, then subscribes to Burn's detect, plan,
 * error, execute and apply events. The detect callbacks record each package's state and conflicts.
 * DetectComplete and ApplyComplete are passed on to mainForm. Planning an install requests only
 * packages whose Install flag is 1, and a successful plan starts Apply with windowHandle. The
 * caller must set mainForm and windowHandle before Detect, because the handlers use both. Failures
 * pile up in InstallerErrors, and the licence and registry checks are called by the pages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Xml.Linq;
using Installer.UIL;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Quest.Licensing;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;

namespace Installer.BLL
{
    /// <summary>
    /// What the pages know of the bundle and the checks they run. The bundle is read from the
    /// BootstrapperApplicationData.xml that Burn writes beside the BA. Burn raises its callbacks on
    /// its own thread; the window Invokes onto its own.
    /// </summary>
    public class Business
    {
        /// <summary>
        /// Chosen in the constructor: a UI culture whose two-letter name is "zh" gives ZH, and any
        /// other gives EN.
        /// </summary>
        public enum Cultures
        {
            EN,
            ZH
        }

        public enum SuiteFlavor
        {
            Commercial,
            Trial
        }

        /// <summary>
        /// Every element of the data file is in this namespace, so a lookup by bare name finds
        /// nothing.
        /// </summary>
        private static readonly XNamespace DataNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";
        /// <summary>
        /// Filled from the semicolon-separated SuiteFlavor attribute in the constructor.
        /// </summary>
        private List<string> suiteFlavor;

        /// <summary>
        /// Both the DetectComplete and ApplyComplete handlers dereference this field, so it must be
        /// set before Detect starts.
        /// </summary>
        public MainForm mainForm;

        /// <summary>
        /// The window's handle, read on the window's thread, for Apply on Burn's.
        /// </summary>
        public IntPtr windowHandle;

        public Engine Engine { get; private set; }
        public Command Command { get; private set; }

        /// <summary>
        /// The BA's folder, ending with a separator, so that file names can be joined to it.
        /// </summary>
        public string AssemblyLocation { get; private set; }
        public InstallerDetails InstallerDetails { get; private set; }
        public InstallerSettings InstallerSettings { get; private set; }
        public QuestKeyData InstallerKeyData { get; private set; }
        public List<Package> Packages { get; private set; }
        public List<QuestKeyData> KeyList { get; private set; }

        /// <summary>
        /// The failures Burn reported during apply, in order. Error reads them for FinishError.
        /// </summary>
        public List<ErrorEventArgs> InstallerErrors { get; private set; }

        public IEnumerable<ProductInstallation> AllInstallations
        {
            get { return ProductInstallation.AllProducts; }
        }

        public Business(BootstrapperApplication bootstrapper)
        {
            Engine = bootstrapper.Engine;
            Command = bootstrapper.Command;
            // GetDirectoryName drops the trailing separator, so one is added back: a BA in
            // C:\Setup\BA gives C:\Setup\BA\.
            AssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;
            InstallerSettings = new InstallerSettings();
            InstallerSettings.Culture = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? Cultures.ZH : Cultures.EN;
            KeyList = new List<QuestKeyData>();
            InstallerErrors = new List<ErrorEventArgs>();

            // A missing or malformed data file makes Load throw, and construction fails.
            XElement data = XDocument.Load(AssemblyLocation + "BootstrapperApplicationData.xml").Root;
            XElement installer = data.Element(DataNamespace + "InstallerDetails");
            InstallerDetails = new InstallerDetails();
            // The WixBundleProperties and InstallerDetails elements are required, since Attribute
            // is called on what Element returns. A missing attribute only yields null through the
            // string cast.
            InstallerDetails.Name = (string)data.Element(DataNamespace + "WixBundleProperties").Attribute("DisplayName");
            InstallerDetails.Architecture = (string)installer.Attribute("Architecture");
            InstallerKeyData = new QuestKeyData { ProductName = (string)installer.Attribute("ProductName") };
            // "Commercial;Trial" gives [Commercial, Trial], ";;Trial" gives [Trial], and a missing
            // attribute gives an empty list.
            suiteFlavor = ((string)installer.Attribute("SuiteFlavor") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // A package without a PackageDetails row is not selected for install.
            Packages = new List<Package>();
            // One Package for each WixPackageProperties row, in file order. The PackageDetails row
            // with the same Package id supplies the extra fields: Install defaults to 0,
            // Prerequisite to None, and InstalledSize to 0. Enum.Parse throws for a Prerequisite
            // that doesn't exactly name a ComponentPrerequistes member.
            foreach (XElement row in data.Elements(DataNamespace + "WixPackageProperties"))
            {
                string id = (string)row.Attribute("Package");
                XElement details = data.Elements(DataNamespace + "PackageDetails").FirstOrDefault(d => (string)d.Attribute("Package") == id);
                Packages.Add(new Package
                {
                    Id = id,
                    ProductName = (string)row.Attribute("DisplayName"),
                    Version = (string)row.Attribute("Version"),
                    ProductCode = (string)row.Attribute("ProductCode"),
                    InstalledSize = (long?)row.Attribute("InstalledSize") ?? 0,
                    Architecture = (string)details?.Attribute("Architecture") ?? string.Empty,
                    Detail = (string)details?.Attribute("Detail") ?? string.Empty,
                    Prerequisite = (ComponentPrerequistes)Enum.Parse(typeof(ComponentPrerequistes), (string)details?.Attribute("Prerequisite") ?? "None"),
                    Install = (int?)details?.Attribute("Install") ?? 0
                });
            }

            bootstrapper.DetectPackageComplete += Bootstrapper_DetectPackageComplete;
            bootstrapper.DetectRelatedMsiPackage += Bootstrapper_DetectRelatedMsiPackage;
            bootstrapper.DetectComplete += (sender, e) => mainForm.DetectComplete();
            bootstrapper.PlanPackageBegin += Bootstrapper_PlanPackageBegin;
            bootstrapper.PlanComplete += Bootstrapper_PlanComplete;
            // Every error Burn raises is kept, along with the execute failures added in
            // Bootstrapper_ExecutePackageComplete.
            bootstrapper.Error += (sender, e) => InstallerErrors.Add(e);
            bootstrapper.ExecutePackageComplete += Bootstrapper_ExecutePackageComplete;
            bootstrapper.ApplyComplete += (sender, e) => mainForm.ApplyComplete(e.Status);
        }

        #region Burn callbacks
        /// <summary>
        /// Package ids that are not in Packages are ignored.
        /// </summary>
        private void Bootstrapper_DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            Package package = Packages.FirstOrDefault(p => p.Id == e.PackageId);
            if (package != null)
            {
                package.State = e.State;
            }
        }

        /// <summary>
        /// Burn reports an installed product that shares a package's upgrade code. It conflicts as
        /// another package of this bundle, by revision only, as the same version per user, or as an
        /// older version; a newer one is no conflict.
        /// </summary>
        private void Bootstrapper_DetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            Package package = Packages.FirstOrDefault(p => p.Id == e.PackageId);
            if (package == null)
            {
                return;
            }
            // The package's Version string must parse as a Version, or the callback throws.
            Version version = Engine.NormalizeVersion(new Version(package.Version));

            if (Packages.Any(p => p != package && p.ProductCode == e.ProductCode))
            {
                package.Conflict = ConflictType.MutualExclusive;
            }
            else if (new Version(e.Version.Major, e.Version.Minor, e.Version.Build) == new Version(version.Major, version.Minor, version.Build) && e.Version != version)
            {
                package.Conflict = ConflictType.DiffersOnlyByRevision;
            }
            else if (!e.PerMachine && e.Version == version)
            {
                package.Conflict = ConflictType.CurrentPerUserInstallation;
            }
            else if (e.Version < version)
            {
                package.Conflict = e.PerMachine ? ConflictType.PreviousPerMachineInstallation : ConflictType.PreviousPerUserInstallation;
            }
        }

        /// <summary>
        /// An install sets up the selected packages only. Other actions keep Burn's request.
        /// </summary>
        private void Bootstrapper_PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            // For any other action, Burn's requested state is left untouched.
            if (Command.Action == LaunchAction.Install)
            {
                Package package = Packages.FirstOrDefault(p => p.Id == e.PackageId);
                // Install 1 gives Present. Install 0, or an id that isn't in Packages, gives None,
                // so that package is skipped.
                e.State = package != null && package.Install == 1 ? RequestState.Present : RequestState.None;
            }
        }

        private void Bootstrapper_PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // A negative status is a failing HRESULT, and Apply is then not started.
            if (e.Status >= 0)
            {
                // The handle was read on the window's thread before Detect, because this handler
                // runs on Burn's thread.
                Engine.Apply(windowHandle);
            }
        }

        private void Bootstrapper_ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            if (e.Status < 0)
            {
                // Execute failures are stored as Apply errors carrying the package id and status
                // with an empty message, so Error lists them with Burn's own errors.
                InstallerErrors.Add(new ErrorEventArgs(ErrorType.Apply, e.PackageId, e.Status, string.Empty, 0, new string[0], 0));
            }
        }
        #endregion

        public List<string> GetSuiteFlavor()
        {
            // Returns the list itself, not a copy.
            return suiteFlavor;
        }

        #region Licenses
        /// <summary>
        /// Fills KeyList with the stored keys that validate.
        /// </summary>
        public void GetValidLicenses()
        {
            // Cleared first, so calling this again doesn't list a key twice.
            KeyList.Clear();
            using (QuestKeyFactory keyFactory = new QuestKeyFactory())
            {
                foreach (QuestKeyData storedKey in keyFactory.GetLicenseKeys(License.StorageLocation.systemWide))
                {
                    QuestKeyData keyData;
                    // Each stored key is validated again, and the key data from validation is what
                    // gets listed.
                    if (CheckLicense(keyFactory, storedKey.LicenseNumber, storedKey.SiteMessage, out keyData))
                    {
                        KeyList.Add(keyData);
                    }
                }
            }
        }

        public bool CheckLicense(QuestKeyFactory keyFactory, string key, string siteMessage, out QuestKeyData keyData)
        {
            // keyData is set whatever the outcome, so a caller can read Status to explain a
            // rejection.
            keyData = keyFactory.ValidateLicenseKey(key, siteMessage);
            return keyData.Status == LicenseStatus.Valid;
        }

        /// <summary>
        /// KeyList is read again, so a saved embedded key is listed in the grid.
        /// </summary>
        public bool SaveLicense(QuestKeyFactory keyFactory, string key, string siteMessage)
        {
            // The list is refreshed even when the save fails, and the save's result is still
            // returned.
            bool saved = keyFactory.SaveLicenseKey(key, siteMessage, License.StorageLocation.systemWide);
            GetValidLicenses();
            return saved;
        }
        #endregion

        #region System checks
        public bool IsAdmin()
        {
            // Under UAC an unelevated process answers false, even for a member of Administrators.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Release 378675 is .NET Framework 4.5.1.
        /// </summary>
        public bool CheckDotNetFramework451Component()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                // A missing key or a missing Release value both give false. Any higher release,
                // for example 379893, passes.
                return key != null && Convert.ToInt32(key.GetValue("Release", 0)) >= 378675;
            }
        }

        /// <summary>
        /// The runtimes of both architectures are registered in the 32-bit view.
        /// </summary>
        public bool CheckVSRedist2015Component(string architecture)
        {
            // The architecture is appended as a subkey name, so "x64" opens ...\Runtimes\x64.
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\" + architecture))
            {
                // Only an Installed value of exactly 1 counts, and a missing key or value gives
                // false.
                return key != null && Convert.ToInt32(key.GetValue("Installed", 0)) == 1;
            }
        }
        #endregion

        public void LogEvent(string message)
        {
            // Writes to Burn's log at the standard level.
            Engine.Log(LogLevel.Standard, message);
        }
    }
}
