using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.BLL
{
    public enum ConflictType
    {
        None,
        MutualExclusive,
        DiffersOnlyByRevision,
        CurrentPerUserInstallation,
        PreviousPerMachineInstallation,
        PreviousPerUserInstallation
    }

    /// <summary>
    /// The values of the Prerequisite attribute of a PackageDetails row.
    /// </summary>
    public enum ComponentPrerequistes
    {
        None,
        MicrosoftDotNetFramework451,
        MicrosoftVisualCRedistributable2015,
        Oracle32bitClient,
        Oracle64bitClient
    }

    /// <summary>
    /// A package of the bundle: its WixPackageProperties row joined with its PackageDetails row.
    /// State and Conflict are set by the detect callbacks.
    /// </summary>
    public class Package
    {
        public string Id { get; set; }
        public string ProductName { get; set; }
        public string Version { get; set; }
        public string ProductCode { get; set; }
        public string Architecture { get; set; }
        public string Detail { get; set; }
        public ComponentPrerequistes Prerequisite { get; set; }
        public int Install { get; set; }
        public long InstalledSize { get; set; }
        public PackageState State { get; set; }
        public ConflictType Conflict { get; set; }
    }
}
