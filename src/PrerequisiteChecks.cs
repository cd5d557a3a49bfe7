/*
 * Runs installer prerequisite checks over the bundle's packages and the machine, shows each result
 * in a two-level tree grouped by category, and sums up the outcome in a status line with an icon.
 * GetPrerequisites builds category/result pairs whose text ends in a pass, warning or error suffix
 * from the resource strings. AddPrerequisitesNodes turns those pairs into tree nodes,
 * UpdateAllNodesStatus colors the nodes by matching the suffixes, and UpdatePrerequisitesPanel
 * runs the checks again to choose the summary and which buttons are enabled. The tree must be
 * filled before it is colored, and the click handler and the coloring find results by substring,
 * so node texts must keep the exact form GetPrerequisites writes. AllPrerequisitePassed is the
 * shared result: each panel update resets it to true and clears it on any failure, and Ignore All
 * sets it back to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Installer.BLL;
using Installer.Properties;
using Installer.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.UIL
{
    public class PrerequisiteChecks : UserControl
    {
        #region class & enum


        /// <summary>
        /// These labels serve twice: as the tree's category node keys and texts, and as prefixes
        /// that the click handler later searches for with Contains, so renaming one changes both
        /// what is shown and what is matched.
        /// </summary>
        private static string PackageDependency = "Mutual exclusive package";
        private static string ComponentDependency = "The Third party component dependency";
        private static string SystemDiskSpace = "System disk space";
        private static string RequestedExecutionLevel = "Requested execution level";
        private static string RequiredAdminPermisson = "Require Built-in Administrator";
        private static string DotNetFramework451 = "Microsoft .NET Framework 4.5.1";
        private static string VCRedist2015 = "Microsoft Visual C++ 2015 Redistributable";
        private static string Oracle32bitClient = "Oracle 32-bit Client";
        private static string Oracle64bitClient = "Oracle 64-bit Client";
        /// <summary>
        /// Picks which client a DatabaseClient is built for in CheckCompatiableDatabaseClient; its
        /// ToString name is what gets passed to the DatabaseClient constructor.
        /// </summary>
        public enum DBClient
        {
            Oracle,
            DB2
        };
        #endregion

        #region Properties

        /// <summary>
        /// Source of packages, installer details, logging, the engine and the main form; every
        /// check reads from it, so it must be set before any check runs.
        /// </summary>
        private Business businessObj;

        private List<KeyValuePair<string, string>> _prerequisites;

        private bool prerequisite = true;
        public int IEVersion { get; set; }
        /// <summary>
        /// Folder whose disk is measured for free space in CheckPackagesRequiredSpace; it is null
        /// unless the directory constructor is given one.
        /// </summary>
        public string RootFolder { get; set; }

        /// <summary>
        /// Shared pass flag: UpdatePrerequisitesPanel resets it to true and clears it on any failed
        /// check, and btnIgnoreAll_Click forces it back to true.
        /// </summary>
        public bool AllPrerequisitePassed
        {
            get { return prerequisite; }
            private set { prerequisite = value; }
        }

        /// <summary>
        /// Holds the component type of the last failing package from
        /// CheckPackageComponentDependency, used both for logging and to choose between a warning
        /// and an error summary.
        /// </summary>
        private ComponentPrerequistes ComponentType = ComponentPrerequistes.None;

        /// <summary>
        /// Each read runs every check again through GetPrerequisites and returns a new list, so
        /// reading it has the cost of a full check pass.
        /// </summary>
        public List<KeyValuePair<string, string>> AllPrerequisites
        {
            get { return  GetPrerequisites(); }
            set { _prerequisites = value; }
        }
        #endregion

        #region Constructor
        public PrerequisiteChecks()
        {
            InitializeComponent();
        }

        public PrerequisiteChecks(Business businessObject)
            : this()
        {
            businessObj = businessObject;
            ActiveControl = lblPrerequisiteChecks;
        }
        /// <summary>
        /// Builds the full view at once: it clears the design-time nodes, fills the tree from the
        /// checks, expands it (which fires AfterExpand), colors the results and then sets the
        /// summary panel, in the same order Check Again uses.
        /// </summary>
        public PrerequisiteChecks(Business BuinessObj, string directory = null)
            : this()
        {
            businessObj = BuinessObj;
            AllPrerequisitePassed = true;
            ActiveControl = lblPrerequisiteChecks;
            RootFolder = directory;

            tvPrerequiste.Nodes.Clear();
            AllPrerequisites.Clear();
            AddPrerequisitesNodes();
            tvPrerequiste.ExpandAll();
            UpdateAllNodesStatus();
            UpdatePrerequisitesPanel();
        }

       

        #endregion

        #region methods

        /// <summary>
        /// Groups the pairs into one root node per category key and one child per result text. For
        /// example, two pairs keyed "System disk space" produce a single root with two children.
        /// Pairs with an empty value are skipped, so no empty child appears.
        /// </summary>
        private void AddPrerequisitesNodes()
        {
            if (AllPrerequisites != null)
            {
                foreach (KeyValuePair<string, string> pair in AllPrerequisites)
                {
                    tvPrerequiste.BeginUpdate();
                    if (pair.Value != string.Empty)
                    {
                        // The root node's Name is the category key, so Find and the Nodes[key]
                        // indexer below locate the same node that Add creates.
                        TreeNode[] nodes = tvPrerequiste.Nodes.Find(pair.Key, false);
                        if (nodes.Length == 0)
                        {
                            tvPrerequiste.Nodes.Add(pair.Key, pair.Key);
                        }

                        tvPrerequiste.Nodes[pair.Key].Nodes.Add(pair.Value);
                    }
                    tvPrerequiste.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Gathers every row shown in the tree in a fixed order: package conflicts, component
        /// dependencies, disk space, then execution level. Each row is a category label paired with
        /// a text that ends in one of the status suffixes, and the coloring and click handling
        /// depend on those suffixes.
        /// </summary>
        private List<KeyValuePair<string, string>> GetPrerequisites()
        {

            List<KeyValuePair<string, string>> prerequisiteList = new List<KeyValuePair<string, string>>();

            string packageDependency = string.Empty;
            foreach (Package pkg in businessObj.Packages)
            {
                // Only packages that are selected for install and not already present are listed,
                // and the NetFx45Redist package is left out.
                if (pkg.Id != "NetFx45Redist" && pkg.State != PackageState.Present && pkg.Install == 1)
                {
                    // Five conflict kinds mark a package row as an error here, while
                    // CheckIncompatiblePackage treats only MutualExclusive as a conflict.
                    if (pkg.Conflict == ConflictType.CurrentPerUserInstallation ||
                        pkg.Conflict == ConflictType.DiffersOnlyByRevision || pkg.Conflict == ConflictType.MutualExclusive ||
                        pkg.Conflict == ConflictType.PreviousPerMachineInstallation || pkg.Conflict == ConflictType.PreviousPerUserInstallation)
                    {
                        // Row text has the form ProductName_Architecture_Version followed by the
                        // status suffix.
                        packageDependency =
                            pkg.ProductName + "_" + pkg.Architecture + "_" + pkg.Version + Installer.Resources.strings.rsPrerequisiteFailedWithError;
                    }
                    else
                    {
                        packageDependency =
                            pkg.ProductName + "_" + pkg.Architecture + "_" + pkg.Version + Installer.Resources.strings.rsPrerequisitePassed;
                    }

                    if (pkg.Detail != string.Empty)
                    {
                        // Inserts the detail four characters past where the architecture text
                        // starts. With a three-character architecture, for example "App_x64_2.0"
                        // plus a suffix with detail "D", the architecture is found at 4, the
                        // insert goes at 8, and the result is "App_x64_D_2.0" plus the suffix.
                        packageDependency = packageDependency.Insert(packageDependency.IndexOf(pkg.Architecture)+4, pkg.Detail + "_");
                    }
                    prerequisiteList.Add(new KeyValuePair<string, string>(PackageDependency, packageDependency));
                }
            }

            string componentDependency = string.Empty;
            foreach (Package pkg in businessObj.Packages)
            {
                // Reset on each package, so a package whose Prerequisite matches none of the cases
                // below adds an empty value, and AddPrerequisitesNodes then skips it.
                componentDependency = string.Empty;
                if (pkg.State != PackageState.Present && pkg.Install == 1 && pkg.Id != "NetFx45Redist")
                {
                    if (pkg.Prerequisite != ComponentPrerequistes.None)
                    {
                        switch (pkg.Prerequisite)
                        {
                            case ComponentPrerequistes.MicrosoftDotNetFramework451:
                                if (!businessObj.CheckDotNetFramework451Component())
                                {
                                    componentDependency = DotNetFramework451 + Installer.Resources.strings.rsPrerequisiteFailedWithError;
                                }
                                else componentDependency = DotNetFramework451 + Installer.Resources.strings.rsPrerequisitePassed;
                                break;

                            case ComponentPrerequistes.MicrosoftVisualCRedistributable2015:
                                if (!businessObj.CheckVSRedist2015Component(pkg.Architecture))
                                {
                                    componentDependency = VCRedist2015 + Installer.Resources.strings.rsPrerequisiteFailedWithError;
                                }
                                else componentDependency = VCRedist2015 + Installer.Resources.strings.rsPrerequisitePassed;
                                break;
                            // Both database client cases call the same check, whose answer depends
                            // on the installer's architecture and not on which case is taken; a
                            // failure here is only a warning.
                            case ComponentPrerequistes.Oracle32bitClient:
                                if (!CheckCompatiableDatabaseClient(PrerequisiteChecks.DBClient.Oracle))
                                {
                                    componentDependency = Oracle32bitClient + Installer.Resources.strings.rsPrerequisiteFailedWithWarning;
                                }
                                else
                                    componentDependency = Oracle32bitClient + Installer.Resources.strings.rsPrerequisitePassed;
                                break;
                            case ComponentPrerequistes.Oracle64bitClient:
                                if (CheckCompatiableDatabaseClient(PrerequisiteChecks.DBClient.Oracle))
                                {
                                    componentDependency = Oracle64bitClient + Installer.Resources.strings.rsPrerequisitePassed;
                                }
                                else
                                    componentDependency = Oracle64bitClient + Installer.Resources.strings.rsPrerequisiteFailedWithWarning;
                                break;
                        }

                        prerequisiteList.Add(new KeyValuePair<string, string>(ComponentDependency, componentDependency));
                    }
                }
            }

            Disk diskObj = new Installer.BLL.Disk(businessObj);
            // This size string is only for display; the pass or fail decision comes from
            // CheckPackagesRequiredSpace, which measures in megabytes separately.
            string totalRequiredSize = diskObj.CalculateRequiredSpaceforSelectedPackages();

            // An empty size is shown as "0" so the format string still has a number to fill in.
            if (totalRequiredSize == string.Empty) totalRequiredSize = "0";
            if (CheckPackagesRequiredSpace())
            {
                prerequisiteList.Add(new KeyValuePair<string, string>(SystemDiskSpace, (string.Format(Installer.Resources.strings.rsPackageRequiredSpace,
                    totalRequiredSize, Installer.Resources.strings.rsPrerequisitePassed))));
            }
            else
            {
                prerequisiteList.Add(new KeyValuePair<string, string>(SystemDiskSpace, (string.Format(Installer.Resources.strings.rsPackageRequiredSpace,
                    totalRequiredSize, Installer.Resources.strings.rsPrerequisiteFailedWithError))));
            }

            // A missing administrator level is reported as a warning, not an error, which later
            // lets Ignore All be enabled.
            if (!CheckIsAdmin())
            {
                prerequisiteList.Add(new KeyValuePair<string, string>(RequestedExecutionLevel, RequiredAdminPermisson + Installer.Resources.strings.rsPrerequisiteFailedWithWarning));
            }
            else
            {
                prerequisiteList.Add(new KeyValuePair<string, string>(RequestedExecutionLevel, RequiredAdminPermisson + Installer.Resources.strings.rsPrerequisitePassed));
            }
            return prerequisiteList;

        }

        private void tvRerequisites_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Every child of the expanded node is given a new regular-style font built from the
            // tree's own font.
            Font boldFont = new Font(tvPrerequiste.Font, FontStyle.Regular);
            if (e.Node.Nodes != null)
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    childNode.NodeFont = boldFont;
                    // Setting Text to itself after the font change has the tree lay the label out
                    // again using the new font.
                    childNode.Text = childNode.Text;
                }
            }
        }
        /// <summary>
        /// Any exception from the panel update is swallowed here, so the caller's catch block never
        /// sees it.
        /// </summary>
        public async Task UpdatePrerequisitesDetails()
        {
            try
            {
                // The panel's controls belong to the UI thread, so the update is handed back to it.
                await Task.Run(() => Invoke(new MethodInvoker(UpdatePrerequisitesPanel)));
            }
            catch { }
        }

        /// <summary>
        /// Runs the checks in turn, and each failure clears AllPrerequisitePassed and overwrites
        /// the status text. The final block then decides the summary by precedence: a package
        /// conflict or too little disk space gives an error, then a component failure (a warning
        /// only for the two database client types), and otherwise a warning, which can only come
        /// from the admin check.
        /// </summary>
        private void UpdatePrerequisitesPanel()
        {
            businessObj.LogEvent("UpdatePrerequisitesPanel");
            // Reset before checking, so a result left by Ignore All or an earlier run never
            // carries over.
            AllPrerequisitePassed = true;

            if (CheckIncompatiblePackage())
            {
                txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnError;
                AllPrerequisitePassed = false;
            }

            // If the component check throws, the exception is logged and the flag keeps whatever
            // the earlier checks set, so the failure does not by itself block the install.
            try
            {
                if (!CheckPackageComponentDependency(out ComponentType))
                {
                    txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnWarning;
                    AllPrerequisitePassed = false;
                }
            }
            catch (Exception ex)
            {
                businessObj.Engine.Log(LogLevel.Standard, string.Format("Exception: {0}", ex.Message));
            }
            finally
            {
                businessObj.Engine.Log(LogLevel.Standard,
                    string.Format("CheckPackageComponentDependency=[{0}], allprerequisitepassed: [{1}]", ComponentType, AllPrerequisitePassed.ToString()));
            }

            if (!CheckPackagesRequiredSpace())
            {
                txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnError;
                AllPrerequisitePassed = false;
            }

            if (!CheckIsAdmin())
            {
                txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnWarning;
                AllPrerequisitePassed = false;
            }

            businessObj.Engine.Log(LogLevel.Standard,
                    string.Format("allprerequisitepassed: [{0}]", AllPrerequisitePassed.ToString()));
            // On a full pass there is nothing to ignore, so Ignore All is disabled and only Check
            // Again stays available.
            if (AllPrerequisitePassed == true)
            {
                txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesPassed;
                pbCheckresult.Image = Installer.Properties.Resources.check_ok;
                btnIgnoreall.Enabled = false;
                btncheckagain.Enabled = true;
            }
            else
            {
                btncheckagain.Enabled = true;
                pbCheckresult.Visible = true;
                // The checks run again here to pick the most severe cause. Errors disable Ignore
                // All, while warnings enable it.
                if (CheckIncompatiblePackage() || !CheckPackagesRequiredSpace())
                {
                    txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnError;
                    pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                    btnIgnoreall.Enabled = false;
                }
                else if (!CheckPackageComponentDependency(out ComponentType))
                {
                    if (ComponentType == ComponentPrerequistes.Oracle32bitClient || ComponentType == ComponentPrerequistes.Oracle64bitClient)
                    {
                        txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnWarning;
                        pbCheckresult.Image = Installer.Properties.Resources.warning;
                        btnIgnoreall.Enabled = true;
                    }
                    else
                    {
                        txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnError;
                        pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                        btnIgnoreall.Enabled = false;
                    }
                }
                else
                {
                    txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnWarning;
                    pbCheckresult.Image = Installer.Properties.Resources.warning;
                    btnIgnoreall.Enabled = true;
                }
            }
        }
        public bool CheckIsAdmin()
        {
            return businessObj.IsAdmin();
        }

        /// <summary>
        /// Builds a DatabaseClient for the requested kind and returns its 32-bit result when the
        /// installer architecture text is X86 (case-insensitive), and its 64-bit result otherwise.
        /// For a DB2 request the same Get32bitOracleClient and Get64bitOracleClient calls decide
        /// the answer. A value outside the enum leaves DBClientInfo null and returns false.
        /// </summary>
        public bool CheckCompatiableDatabaseClient(PrerequisiteChecks.DBClient dbclient)
        {
            DatabaseClient DBClientInfo = null;

            switch (dbclient)
            {
                case PrerequisiteChecks.DBClient.Oracle:
                    DBClientInfo = new DatabaseClient(businessObj, PrerequisiteChecks.DBClient.Oracle.ToString());
                    break;

                case PrerequisiteChecks.DBClient.DB2:
                    DBClientInfo = new DatabaseClient(businessObj, PrerequisiteChecks.DBClient.DB2.ToString());
                    break;
            }
            if (DBClientInfo != null)
            {
                businessObj.Engine.Log(LogLevel.Standard, string.Format("[PreCheckOracleClient] 32-bit Oracle Client:[{0}];64-bit Client: [{1}]",
                    DBClientInfo.Get32bitOracleClient().ToString(), DBClientInfo.Get64bitOracleClient().ToString()));

                if (businessObj.InstallerDetails.Architecture.ToString().ToUpperInvariant() == "X86")
                {
                    return DBClientInfo.Get32bitOracleClient();
                }
                else
                    return DBClientInfo.Get64bitOracleClient();
            }
            return false;
        }



        /// <summary>
        /// Compares free megabytes on the RootFolder disk with the megabytes the selected packages
        /// need. The comparison is strict, so 500 free against 500 required returns false.
        /// </summary>
        public bool CheckPackagesRequiredSpace()
        {
            long installedRequiredSpaceInMByte = 0;
            long systemRemainSpaceInMByte = 0;

            Installer.BLL.Disk diskSpace = new Installer.BLL.Disk(RootFolder);

            systemRemainSpaceInMByte = diskSpace.GetTotalFreeSpaceInMByte();

            diskSpace = new Installer.BLL.Disk(businessObj);
            installedRequiredSpaceInMByte = diskSpace.CalculateRequiredSpaceforSelectedPackagesInMByte();
            businessObj.Engine.Log(LogLevel.Standard, string.Format("TotalFreeSpace=[{0}], totoalRequired=[{1}]",
                systemRemainSpaceInMByte.ToString(), installedRequiredSpaceInMByte.ToString()));
           return systemRemainSpaceInMByte > installedRequiredSpaceInMByte;
        }

        /// <summary>
        /// True means a selected package has a MutualExclusive conflict, which is the reverse of
        /// the other checks, where true means passed.
        /// </summary>
        public bool CheckIncompatiblePackage()
        {
            foreach (Package pkg in businessObj.Packages)
            {
                if (pkg.Conflict == ConflictType.MutualExclusive && pkg.Install == 1)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Colors each result child by its status suffix: red for error, yellow for warning, and
        /// green otherwise. The error suffix is tested first. SelectedNode ends on the last failing
        /// node in tree order, so a later failure replaces an earlier selection.
        /// </summary>
        private void UpdateAllNodesStatus()
        {

            foreach (TreeNode parentTreeNode in tvPrerequiste.Nodes)
            {
                foreach (TreeNode node in parentTreeNode.Nodes)
                {
                    if (node.Text.Contains(Installer.Resources.strings.rsPrerequisiteFailedWithError))
                    {
                        node.ForeColor = Color.FromArgb(211, 47, 47);
                        tvPrerequiste.SelectedNode = node;
                    }
                    else if (node.Text.Contains(Installer.Resources.strings.rsPrerequisiteFailedWithWarning))
                    {
                        node.ForeColor = Color.FromArgb(255, 214, 0);
                        tvPrerequiste.SelectedNode = node;
                    }
                    else
                        node.ForeColor = Color.FromArgb(76, 175, 80);
                }
            }
        }
        /// <summary>
        /// Checks every package's declared component prerequisite, but only for packages with
        /// Install == 1. Unlike GetPrerequisites, it does not skip packages already present or the
        /// NetFx45Redist package. All packages are checked, so the out value holds the last failure
        /// found, and it stays None when all pass.
        /// </summary>
        public bool CheckPackageComponentDependency(out ComponentPrerequistes ComponentType)
        {
            ComponentType = ComponentPrerequistes.None;

            bool success = true;
            foreach (Package pkg in businessObj.Packages)
            {
                switch (pkg.Prerequisite)
                {
                    case ComponentPrerequistes.MicrosoftDotNetFramework451:
                        if (pkg.Install == 1 && !businessObj.CheckDotNetFramework451Component())
                        {
                            ComponentType = ComponentPrerequistes.MicrosoftDotNetFramework451;
                            success = false;
                        }
                        break;
                    case ComponentPrerequistes.MicrosoftVisualCRedistributable2015:
                        if (pkg.Install == 1 && !businessObj.CheckVSRedist2015Component(pkg.Architecture))
                        {
                            ComponentType = ComponentPrerequistes.MicrosoftVisualCRedistributable2015;
                            success = false;
                        }
                        break;
                    case ComponentPrerequistes.Oracle32bitClient:
                        if (pkg.Install == 1 && !CheckCompatiableDatabaseClient(PrerequisiteChecks.DBClient.Oracle))
                        {
                            ComponentType = ComponentPrerequistes.Oracle32bitClient;
                            success = false;
                        }
                        break;
                    case ComponentPrerequistes.Oracle64bitClient:
                        if (pkg.Install == 1 && !CheckCompatiableDatabaseClient(PrerequisiteChecks.DBClient.Oracle))
                        {
                            ComponentType = ComponentPrerequistes.Oracle64bitClient;
                            success = false;
                        }
                        break;
                    default:
                        break;
                }
            }

            return success;
        }
        /// <summary>
        /// Returns true on the first Windows Installer product whose product code and advertised
        /// package name match a package's ProductCode and Id. If reading one installation throws,
        /// that installation is skipped and the search moves on to the next.
        /// </summary>
        public bool CheckInstalledPackage()
        {
            string packageId = string.Empty;
            string productCode = string.Empty;

            if (businessObj.AllInstallations != null)
            {
                foreach (Microsoft.Deployment.WindowsInstaller.ProductInstallation productInstallation in businessObj.AllInstallations)
                {
                    if (productInstallation != null)
                    {
                        try
                        {
                            packageId = productInstallation.AdvertisedPackageName.ToString();
                            productCode = productInstallation.ProductCode.ToString();
                            foreach (Package pkg in businessObj.Packages)
                            {
                                if (pkg.ProductCode == productCode && packageId == pkg.Id)
                                {
                                    return true;
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Shows a detailed message for a clicked failing leaf. The branches are tried in order and
        /// the first match wins; any other click clears the message and hides the icon. Matching
        /// relies on the exact label-plus-suffix texts built in GetPrerequisites.
        /// </summary>
        private void tvRerequisites_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The defaults suit an x86 installer; on X64 they swap, so clientMessage names the
            // installer's own bitness and compatibleClient names the other one.
            string clientMessage = "32-bit";
            string compatibleClient = "64-bit";

            if (businessObj.InstallerDetails.Architecture.ToString().ToUpperInvariant() == "X64")
            {
                clientMessage = "64-bit";
                compatibleClient = "32-bit";
            }
            if (sender is TreeView)
            {
                // GetNodeCount(false) == 0 limits these branches to leaves, so clicks on category
                // roots fall through to the final else.
                if (e.Node.GetNodeCount(false) == 0 && e.Node.Parent.Text.Trim().Equals(SystemDiskSpace) && e.Node.Text.Contains(Installer.Resources.strings.rsPrerequisiteFailedWithError))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                    txbCheckResults.Text = Installer.Resources.strings.rsInsufficientDiskSpace;
                }
                else if (e.Node.GetNodeCount(false) == 0 && e.Node.Text.Contains(RequiredAdminPermisson + Installer.Resources.strings.rsPrerequisiteFailedWithWarning))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.warning;
                    txbCheckResults.Text = Installer.Resources.strings.rsSystemSecurityFailure;
                }
                else if (e.Node.GetNodeCount(false) == 0 && (e.Node.Text.Contains(Oracle32bitClient + Installer.Resources.strings.rsPrerequisiteFailedWithWarning)|| e.Node.Text.Contains(Oracle64bitClient + Installer.Resources.strings.rsPrerequisiteFailedWithWarning)))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.warning;
                    txbCheckResults.Text = string.Format(Installer.Resources.strings.rsNoOracleClientExists, clientMessage);
                }
                else if (e.Node.GetNodeCount(false) == 0 && e.Node.Parent.Text.Trim().Equals(PackageDependency) && e.Node.Text.Contains(Installer.Resources.strings.rsPrerequisiteFailedWithError))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                    // The same compatibleClient value fills both placeholders of the conflict
                    // message.
                    txbCheckResults.Text = string.Format(Installer.Resources.strings.rsConflictMutualExclusive, compatibleClient, compatibleClient);
                }
                else if (e.Node.GetNodeCount(false) == 0 && e.Node.Parent.Text.Trim().Equals(ComponentDependency) && e.Node.Text.Contains(DotNetFramework451 + Installer.Resources.strings.rsPrerequisiteFailedWithError))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                    txbCheckResults.Text = Installer.Resources.strings.rsConflictMissingDotNet45PlusPrerequisite;
                }
                else if (e.Node.GetNodeCount(false) == 0 && e.Node.Parent.Text.Trim().Equals(ComponentDependency) && e.Node.Text.Contains(VCRedist2015 + Installer.Resources.strings.rsPrerequisiteFailedWithError))
                {
                    pbCheckresult.Visible = true;
                    pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                    txbCheckResults.Text = Installer.Resources.strings.rsVCredistPrerequisite;
                }
                else
                {
                    txbCheckResults.Text = string.Empty;
                    pbCheckresult.Visible = false;
                }
            }
        }

        /// <summary>
        /// Disables the buttons and shows the loading state, waits four seconds, then rebuilds and
        /// recolors the tree and refreshes the summary and the main form's bottom panel. Nodes must
        /// be added before UpdateAllNodesStatus colors them. Check Again is enabled again by
        /// UpdatePrerequisitesPanel or by the catch block below.
        /// </summary>
        private async void btnCheckagain_Click(object sender, EventArgs e)
        {
            ActiveControl = lblPrerequisiteChecks;

            DoChecking();

            try
            {
                // The await frees the UI thread during the wait, so the loading image and text set
                // by DoChecking stay on screen.
                await Task.Delay(4000);
                
                AddPrerequisitesNodes();
                tvPrerequiste.ExpandAll();
                await UpdatePrerequisitesDetails();
                UpdateAllNodesStatus();
                businessObj.mainForm.UpdateBottomPanel();

                tvPrerequiste.Refresh();
            }
            catch (Exception ex)
            {
                // A step that throws ends the check as failed, and Check Again is offered again.
                businessObj.Engine.Log(LogLevel.Standard, string.Format("Exception: {0}", ex.Message));
                txbCheckResults.Text = Installer.Resources.strings.rsPrerequisitesFailedOnError;
                pbCheckresult.Image = Installer.Properties.Resources.check_fail;
                btncheckagain.Enabled = true;
            }

        }
        /// <summary>
        /// Puts the view into the checking state: the tree is emptied and both buttons are
        /// disabled, so neither can be clicked again during the delay.
        /// </summary>
        private void DoChecking()
        {
            tvPrerequiste.Nodes.Clear();
            AllPrerequisites.Clear();
            btncheckagain.Enabled = false;
            btnIgnoreall.Enabled = false;
            pbCheckresult.Visible = true;
            pbCheckresult.Image = Installer.Properties.Resources.loading_tdt;
            txbCheckResults.Text = Installer.Resources.strings.rsCheckingInProgress;
        }
        private void ShowStatusPictureBox(bool show)
        {
            pbCheckresult.Visible = show;
        }

        /// <summary>
        /// Accepts the current warnings: the flag is forced to true and Next is enabled on the main
        /// form until the next panel update resets the flag.
        /// </summary>
        private void btnIgnoreAll_Click(object sender, EventArgs e)
        {
            ActiveControl = lblPrerequisiteChecks;
            if (sender is Button)
            {
                AllPrerequisitePassed = true;
                businessObj.mainForm.SetNextEnabled(true);
            }
        }
        private void tvPrerequiste_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = false;
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer container for components; Dispose releases it when the control is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblPrerequisiteChecks;
        private System.Windows.Forms.TreeView tvPrerequiste;
        private System.Windows.Forms.PictureBox pbCheckresult;
        private System.Windows.Forms.Button btncheckagain;
        private System.Windows.Forms.Button btnIgnoreall;
        private System.Windows.Forms.TextBox txbCheckResults;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and a tree filled with fixed design-time nodes. The directory
        /// constructor and Check Again clear these nodes, but the other two constructors keep them.
        /// It also wires the click, expand and button handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Toad for SQL Server 32-bit");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Node2");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Node2");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Node3");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Package dependency", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Microsoft Redist 2015");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Node4");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Node5");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Node6");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Component dependency", new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("64-bit IBM DB2 client");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Compatible database client", new System.Windows.Forms.TreeNode[] {
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Required space:");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("System disk space", new System.Windows.Forms.TreeNode[] {
            treeNode15});
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Administrator permisson");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("System execution level", new System.Windows.Forms.TreeNode[] {
            treeNode17});
            this.lblPrerequisiteChecks = new System.Windows.Forms.Label();
            this.tvPrerequiste = new System.Windows.Forms.TreeView();
            this.pbCheckresult = new System.Windows.Forms.PictureBox();
            this.btncheckagain = new System.Windows.Forms.Button();
            this.btnIgnoreall = new System.Windows.Forms.Button();
            this.txbCheckResults = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbCheckresult)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPrerequisiteChecks
            // 
            this.lblPrerequisiteChecks.AutoSize = true;
            this.lblPrerequisiteChecks.Font = new System.Drawing.Font("Open Sans", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrerequisiteChecks.Location = new System.Drawing.Point(8, 6);
            this.lblPrerequisiteChecks.Name = "lblPrerequisiteChecks";
            this.lblPrerequisiteChecks.Size = new System.Drawing.Size(206, 28);
            this.lblPrerequisiteChecks.TabIndex = 0;
            this.lblPrerequisiteChecks.Text = "Prerequisite Checks";
            // 
            // tvPrerequiste
            // 
            this.tvPrerequiste.Font = new System.Drawing.Font("Open Sans", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvPrerequiste.ForeColor = System.Drawing.Color.Black;
            this.tvPrerequiste.Indent = 20;
            this.tvPrerequiste.Location = new System.Drawing.Point(13, 44);
            this.tvPrerequiste.Name = "tvPrerequiste";
            treeNode1.BackColor = System.Drawing.Color.White;
            treeNode1.Name = "Node0";
            treeNode1.Text = "Toad for SQL Server 32-bit";
            treeNode2.Name = "Node0";
            treeNode2.Text = "Node0";
            treeNode3.Name = "Node1";
            treeNode3.Text = "Node1";
            treeNode4.Name = "Node2";
            treeNode4.Text = "Node2";
            treeNode5.Name = "Node2";
            treeNode5.Text = "Node2";
            treeNode6.Name = "Node3";
            treeNode6.Text = "Node3";
            treeNode7.Name = "1";
            treeNode7.Text = "Package dependency";
            treeNode8.Name = "Node1";
            treeNode8.Text = "Microsoft Redist 2015";
            treeNode9.Name = "Node4";
            treeNode9.Text = "Node4";
            treeNode10.Name = "Node5";
            treeNode10.Text = "Node5";
            treeNode11.Name = "Node6";
            treeNode11.Text = "Node6";
            treeNode12.Name = "2";
            treeNode12.Text = "Component dependency";
            treeNode13.Name = "Node1";
            treeNode13.Text = "64-bit IBM DB2 client";
            treeNode14.Name = "5";
            treeNode14.Text = "Compatible database client";
            treeNode15.Name = "Requiredspace";
            treeNode15.Text = "Required space:";
            treeNode16.Name = "3";
            treeNode16.Text = "System disk space";
            treeNode17.Name = "Administrator";
            treeNode17.Text = "Administrator permisson";
            treeNode18.Name = "4";
            treeNode18.Text = "System execution level";
            this.tvPrerequiste.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode12,
            treeNode14,
            treeNode16,
            treeNode18});
            this.tvPrerequiste.Size = new System.Drawing.Size(621, 256);
            this.tvPrerequiste.TabIndex = 4;
            this.tvPrerequiste.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvRerequisites_NodeMouseClick);
            this.tvPrerequiste.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvRerequisites_AfterExpand);
            // 
            // pbCheckresult
            // 
            this.pbCheckresult.Image = Installer.Properties.Resources.check_ok;
            this.pbCheckresult.Location = new System.Drawing.Point(14, 307);
            this.pbCheckresult.Name = "pbCheckresult";
            this.pbCheckresult.Size = new System.Drawing.Size(18, 18);
            this.pbCheckresult.TabIndex = 5;
            this.pbCheckresult.TabStop = false;
            // 
            // btncheckagain
            // 
            this.btncheckagain.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.btncheckagain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btncheckagain.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btncheckagain.ForeColor = System.Drawing.Color.Black;
            this.btncheckagain.Location = new System.Drawing.Point(444, 8);
            this.btncheckagain.Name = "btncheckagain";
            this.btncheckagain.Size = new System.Drawing.Size(92, 30);
            this.btncheckagain.TabIndex = 9;
            this.btncheckagain.Text = "Check Again";
            this.btncheckagain.UseVisualStyleBackColor = true;
            this.btncheckagain.Click += new System.EventHandler(this.btnCheckagain_Click);
            // 
            // btnIgnoreall
            // 
            this.btnIgnoreall.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.btnIgnoreall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIgnoreall.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIgnoreall.ForeColor = System.Drawing.Color.Black;
            this.btnIgnoreall.Location = new System.Drawing.Point(542, 8);
            this.btnIgnoreall.Name = "btnIgnoreall";
            this.btnIgnoreall.Size = new System.Drawing.Size(92, 30);
            this.btnIgnoreall.TabIndex = 10;
            this.btnIgnoreall.Text = "Ignore All";
            this.btnIgnoreall.UseVisualStyleBackColor = true;
            this.btnIgnoreall.Click += new System.EventHandler(this.btnIgnoreAll_Click);
            // 
            // txbCheckResults
            // 
            this.txbCheckResults.BackColor = System.Drawing.Color.White;
            this.txbCheckResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbCheckResults.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbCheckResults.Location = new System.Drawing.Point(38, 306);
            this.txbCheckResults.Multiline = true;
            this.txbCheckResults.Name = "txbCheckResults";
            this.txbCheckResults.ReadOnly = true;
            this.txbCheckResults.Size = new System.Drawing.Size(596, 72);
            this.txbCheckResults.TabIndex = 11;
            this.txbCheckResults.Text = "All prerequisite checks are passed successfully.";
            // 
            // PrerequisiteChecks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txbCheckResults);
            this.Controls.Add(this.btnIgnoreall);
            this.Controls.Add(this.btncheckagain);
            this.Controls.Add(this.pbCheckresult);
            this.Controls.Add(this.tvPrerequiste);
            this.Controls.Add(this.lblPrerequisiteChecks);
            this.Name = "PrerequisiteChecks";
            this.Size = new System.Drawing.Size(654, 390);
            ((System.ComponentModel.ISupportInitialize)(this.pbCheckresult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
