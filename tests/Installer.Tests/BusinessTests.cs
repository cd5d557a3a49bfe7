/*
 * Tests the Business object and its Disk and DatabaseClient helpers directly, without showing the
 * window. Each test first calls Wizard.WriteBundle, which writes the bundle data beside the
 * assembly and clears the installed-products list, the key store and HKLM\SOFTWARE. It then builds
 * a Business over a fresh engine application. That order matters because what Business reports
 * comes from the file written just before. The assertions cover what is read from the data, the
 * state and conflict that detection assigns, registry-based component checks, and disk-space
 * arithmetic.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Burn;
using Installer.BLL;
using Installer.UIL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Xunit;

namespace Installer.Tests
{
    public class BusinessTests
    {
        [Fact]
        public void BusinessReadsTheBundleDataBesideTheApplication()
        {
            // One x86 package that is not selected for install and needs the 32-bit Oracle client;
            // its size is left at the default 1048576 bytes.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1, version: "2.1.0.0", prerequisite: "Oracle32bitClient", install: 0, architecture: "x86"));
            Business business = Wizard.NewBusiness(LaunchAction.Install);

            Assert.Equal(Wizard.Folder + Path.DirectorySeparatorChar, business.AssemblyLocation);
            Assert.Equal("Test Suite", business.InstallerDetails.Name);
            // The bundle's InstallerDetails row declares X64, so Architecture reports that rather
            // than the package's x86.
            Assert.Equal("X64", business.InstallerDetails.Architecture);
            Assert.Equal("Test Product", business.InstallerKeyData.ProductName);
            // SuiteFlavor 'Commercial;Trial' is split on the semicolon into two entries.
            Assert.Equal(new[] { "Commercial", "Trial" }, business.GetSuiteFlavor());
            Package package = business.Packages.Single();
            // Both sides are object arrays, so types must match as well as values: Install
            // compares as int 0, InstalledSize as long, and Prerequisite as the enum parsed from
            // the attribute text.
            Assert.Equal(new object[] { "A.msi", "2.1.0.0", Wizard.Code(1), "x86", "", ComponentPrerequistes.Oracle32bitClient, 0, 1048576L },
                new object[] { package.ProductName, package.Version, package.ProductCode, package.Architecture, package.Detail, package.Prerequisite, package.Install, package.InstalledSize });
        }

        [Fact]
        public void DetectSetsEachPackagesStateAndConflict()
        {
            // Upgrade codes default to 1000 plus the product number, so only Exclusive shares an
            // upgrade code (1) with another product.
            Wizard.WriteBundle(
                Wizard.Package("Present.msi", 1),
                Wizard.Package("Exclusive.msi", 2, upgrade: 1),
                Wizard.Package("Revision.msi", 3, version: "1.0.0.5"),
                Wizard.Package("PerUser.msi", 4),
                Wizard.Package("OlderPerMachine.msi", 5, version: "2.0.0.0"),
                Wizard.Package("OlderPerUser.msi", 6, version: "2.0.0.0"),
                Wizard.Package("Newer.msi", 7));
            File.WriteAllLines(Wizard.Installed, new[]
            {
                Wizard.Code(1) + " " + Wizard.Code(1) + " 1.0.0.0 machine Present.msi",
                Wizard.Code(13) + " " + Wizard.Code(1003) + " 1.0.0.2 machine Revision.msi",
                Wizard.Code(14) + " " + Wizard.Code(1004) + " 1.0.0.0 user PerUser.msi",
                Wizard.Code(15) + " " + Wizard.Code(1005) + " 1.5.0.0 machine OlderPerMachine.msi",
                Wizard.Code(16) + " " + Wizard.Code(1006) + " 1.5.0.0 user OlderPerUser.msi",
                Wizard.Code(17) + " " + Wizard.Code(1007) + " 3.0.0.0 machine Newer.msi"
            });
            BurnEngine engine = new BurnEngine(Wizard.Folder);
            BootstrapperApplication application = (BootstrapperApplication)engine.CreateApplication(LaunchAction.Install);
            // Business is created before Detect runs so the engine's detect callbacks reach it; it
            // is given a MainForm just as NewBusiness does.
            Business business = new Business(application);
            business.mainForm = new MainForm(business);
            ManualResetEvent detected = new ManualResetEvent(false);
            application.DetectComplete += (sender, e) => detected.Set();

            engine.Detect(IntPtr.Zero);

            // Detection completes through the DetectComplete event; the 20-second wait turns a
            // hang into a failure.
            Assert.True(detected.WaitOne(20000));
            // Only Present.msi has its own product code installed. The others match installed rows
            // only by upgrade code, so they stay Absent.
            Assert.Equal(new[] { PackageState.Present, PackageState.Absent, PackageState.Absent, PackageState.Absent, PackageState.Absent, PackageState.Absent, PackageState.Absent },
                business.Packages.Select(p => p.State).ToArray());
            Assert.Equal(new[] { ConflictType.None, ConflictType.MutualExclusive, ConflictType.DiffersOnlyByRevision, ConflictType.CurrentPerUserInstallation,
                ConflictType.PreviousPerMachineInstallation, ConflictType.PreviousPerUserInstallation, ConflictType.None },
                business.Packages.Select(p => p.Conflict).ToArray());
        }

        [Fact]
        public void ComponentChecksReadTheRegistry()
        {
            // WriteBundle has emptied HKLM\SOFTWARE, so each check below starts out false.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1));
            Business business = Wizard.NewBusiness(LaunchAction.Install);
            DatabaseClient client = new DatabaseClient(business, PrerequisiteChecks.DBClient.Oracle.ToString());
            Assert.False(business.CheckDotNetFramework451Component());
            Assert.False(business.CheckVSRedist2015Component("x86"));
            Assert.False(client.Get32bitOracleClient());

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                // 378674 fails and 378675 passes, so the Release value must be at least 378675.
                key.SetValue("Release", 378674);
                Assert.False(business.CheckDotNetFramework451Component());
                key.SetValue("Release", 378675);
                Assert.True(business.CheckDotNetFramework451Component());
            }
            // Only the x64 runtime key is written, so the check follows the architecture argument
            // and x86 stays false.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x64"))
            {
                key.SetValue("Installed", 1);
            }
            Assert.True(business.CheckVSRedist2015Component("x64"));
            Assert.False(business.CheckVSRedist2015Component("x86"));

            // An ORACLE subkey without ORACLE_HOME does not count as a client.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ORACLE\KEY_Empty").Dispose();
            Assert.False(client.Get64bitOracleClient());
            // One subkey with ORACLE_HOME makes both the 32-bit and the 64-bit check pass in this
            // registry.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ORACLE\KEY_Client"))
            {
                key.SetValue("ORACLE_HOME", "/opt/oracle");
            }
            Assert.True(client.Get32bitOracleClient());
            Assert.True(client.Get64bitOracleClient());
        }

        [Fact]
        public void DiskGivesFreeSpaceOfTheFoldersDriveAndTheSpaceTheSelectedAbsentPackagesNeed()
        {
            // Sizes are 300, 200 and 100 MB (n << 20 bytes); C is not selected for install.
            Wizard.WriteBundle(Wizard.Package("A.msi", 1, size: 300L << 20), Wizard.Package("B.msi", 2, size: 200L << 20), Wizard.Package("C.msi", 3, size: 100L << 20, install: 0));
            Business business = Wizard.NewBusiness(LaunchAction.Install);
            business.Packages[1].State = PackageState.Present;

            // B is marked Present and C is unselected, so only A's 300 MB is counted.
            Assert.Equal(300, new Disk(business).CalculateRequiredSpaceforSelectedPackagesInMByte());
            Assert.Equal("300", new Disk(business).CalculateRequiredSpaceforSelectedPackages());
            // Free space can change between the two reads, so a margin of 64 MB either way is
            // allowed.
            Assert.InRange(new Disk(Path.GetTempPath()).GetTotalFreeSpaceInMByte(), new DriveInfo(Path.GetTempPath()).TotalFreeSpace / (1 << 20) - 64, new DriveInfo(Path.GetTempPath()).TotalFreeSpace / (1 << 20) + 64);
            // An empty folder still yields at least 1 MB rather than failing.
            Assert.InRange(new Disk(string.Empty).GetTotalFreeSpaceInMByte(), 1, long.MaxValue);
        }
    }
}
