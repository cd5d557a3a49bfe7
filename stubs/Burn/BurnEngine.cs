// Stand-in for the WiX v3 Burn engine, a native Windows host that can't run here. It plays Burn's
// part for the BA: it keeps variables, logs to the file WixBundleLog names, and raises the detect,
// plan and apply callbacks on a thread of its own over the packages of the bundle folder's
// BootstrapperApplicationData.xml. The machine's installed products are a plain text file named by
// the environment variable INSTALLED_PRODUCTS, a line per product:
//   product code, upgrade code, version, machine or user, package file name
// Installing a package adds its line there, removing it takes the line away.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public class BurnEngine : IBootstrapperEngine
    {
        private const int E_MOREDATA = unchecked((int)0x800700EA);
        private const int E_FILENOTFOUND = unchecked((int)0x80070002);
        private static readonly XNamespace DataNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        private readonly string bundleFolder;
        private readonly XElement data;
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>();
        private readonly Dictionary<string, RequestState> requests = new Dictionary<string, RequestState>();
        private readonly ManualResetEvent quit = new ManualResetEvent(false);
        private IBootstrapperApplication application;
        private int exitCode;

        public BurnEngine(string bundleFolder)
        {
            this.bundleFolder = bundleFolder;
            data = XDocument.Load(Path.Combine(bundleFolder, "BootstrapperApplicationData.xml")).Root;
            variables["WixBundleName"] = (string)data.Element(DataNamespace + "WixBundleProperties").Attribute("DisplayName");
            variables["WixBundleLog"] = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMddHHmmssfff}.log", variables["WixBundleName"].Replace(' ', '_'), DateTime.Now));
        }

        private IEnumerable<XElement> Packages
        {
            get { return data.Elements(DataNamespace + "WixPackageProperties"); }
        }

        private static string InstalledProductsFile
        {
            get { return Environment.GetEnvironmentVariable("INSTALLED_PRODUCTS"); }
        }

        /// <summary>
        /// Creates the BA that the running program's .config names, through BootstrapperCore's
        /// factory, as Burn does. Command keeps its launch action in a private field.
        /// </summary>
        public IBootstrapperApplication CreateApplication(LaunchAction action)
        {
            object boxedCommand = new Command();
            typeof(Command).GetField("action", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boxedCommand, action);
            Command command = (Command)boxedCommand;
            application = new BootstrapperApplicationFactory().Create(this, ref command);
            return application;
        }

        public int WaitForQuit()
        {
            quit.WaitOne();
            return exitCode;
        }

        public void Detect(IntPtr hwndParent)
        {
            // The Result each callback returns is ignored in this stub, so a BA that answers
            // Cancel does not stop detection, planning or apply as it would in Burn.
            RaiseOnOwnThread(delegate
            {
                List<string[]> installed = ReadInstalledProducts();
                application.OnDetectBegin(false, Packages.Count());
                foreach (XElement package in Packages)
                {
                    string id = (string)package.Attribute("Package");
                    string productCode = (string)package.Attribute("ProductCode");
                    application.OnDetectPackageBegin(id);
                    foreach (string[] product in installed.Where(p => p[1] == (string)package.Attribute("UpgradeCode") && p[0] != productCode))
                    {
                        // The related operation is always None in this stub, whereas Burn reports
                        // the upgrade or downgrade relation it found.
                        application.OnDetectRelatedMsiPackage(id, product[0], product[3] == "machine", Engine.VersionToLong(new Version(product[2])), RelatedOperation.None);
                    }
                    application.OnDetectPackageComplete(id, 0, installed.Any(p => p[0] == productCode) ? PackageState.Present : PackageState.Absent);
                }
                application.OnDetectComplete(0);
            });
        }

        /// <summary>
        /// Install requests every package present and uninstall absent; the BA may change each.
        /// </summary>
        public void Plan(LaunchAction action)
        {
            RaiseOnOwnThread(delegate
            {
                application.OnPlanBegin(Packages.Count());
                foreach (XElement package in Packages)
                {
                    string id = (string)package.Attribute("Package");
                    // Actions other than Install and Uninstall request None in this stub, so
                    // nothing runs for them; Burn requests states of their own, such as repair for
                    // a present package.
                    RequestState state = action == LaunchAction.Install ? RequestState.Present : action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.None;
                    application.OnPlanPackageBegin(id, ref state);
                    requests[id] = state;
                    ActionState execute = state == RequestState.Present ? ActionState.Install : state == RequestState.Absent ? ActionState.Uninstall : ActionState.None;
                    // The package state passed is always Unknown and a Present request always
                    // executes Install in this stub; Burn passes the detected state and plans no
                    // execution for a package already present.
                    application.OnPlanPackageComplete(id, 0, PackageState.Unknown, state, execute, ActionState.None);
                }
                application.OnPlanComplete(0);
            });
        }

        /// <summary>
        /// Executes the planned packages in order and stops at the first that fails.
        /// </summary>
        public void Apply(IntPtr hwndParent)
        {
            RaiseOnOwnThread(delegate
            {
                List<XElement> executing = Packages.Where(p => requests[(string)p.Attribute("Package")] == RequestState.Present || requests[(string)p.Attribute("Package")] == RequestState.Absent).ToList();
                int status = 0;
                // No cache or progress callbacks are raised between these in this stub, unlike
                // Burn.
                application.OnApplyBegin();
                application.OnExecuteBegin(executing.Count);
                foreach (XElement package in executing)
                {
                    string id = (string)package.Attribute("Package");
                    application.OnExecutePackageBegin(id, true);
                    status = requests[id] == RequestState.Present ? InstallPackage(package) : UninstallPackage(package);
                    application.OnExecutePackageComplete(id, status, ApplyRestart.None, 0);
                    if (status < 0)
                    {
                        break;
                    }
                }
                application.OnExecuteComplete(status);
                application.OnApplyComplete(status, ApplyRestart.None);
            });
        }

        private int InstallPackage(XElement package)
        {
            string id = (string)package.Attribute("Package");
            string payload = (string)data.Elements(DataNamespace + "WixPayloadProperties").First(p => (string)p.Attribute("Package") == id).Attribute("Name");
            if (!File.Exists(Path.Combine(bundleFolder, payload)))
            {
                string message = string.Format("The system cannot find the file {0}.", payload);
                Log(LogLevel.Error, string.Format("Failed to install {0}: {1}", id, message));
                application.OnError(ErrorType.WindowsInstaller, id, E_FILENOTFOUND, message, 0, 0, new string[0], 0);
                return E_FILENOTFOUND;
            }
            string perMachine = (string)data.Element(DataNamespace + "WixBundleProperties").Attribute("PerMachine") == "yes" ? "machine" : "user";
            RecordProduct(package, string.Join(" ", package.Attribute("ProductCode").Value, package.Attribute("UpgradeCode").Value, package.Attribute("Version").Value, perMachine, payload));
            Log(LogLevel.Standard, "Installed " + id);
            return 0;
        }

        private int UninstallPackage(XElement package)
        {
            RecordProduct(package, null);
            Log(LogLevel.Standard, "Removed " + package.Attribute("Package").Value);
            return 0;
        }

        /// <summary>
        /// Takes the package's product out of the installed-products file, and lists it anew when a
        /// line is given.
        /// </summary>
        private static void RecordProduct(XElement package, string line)
        {
            if (InstalledProductsFile == null)
            {
                return;
            }
            List<string> lines = File.Exists(InstalledProductsFile) ? File.ReadAllLines(InstalledProductsFile).ToList() : new List<string>();
            lines.RemoveAll(l => l.StartsWith((string)package.Attribute("ProductCode") + " "));
            if (line != null)
            {
                lines.Add(line);
            }
            File.WriteAllLines(InstalledProductsFile, lines);
        }

        private static List<string[]> ReadInstalledProducts()
        {
            if (InstalledProductsFile == null || !File.Exists(InstalledProductsFile))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(InstalledProductsFile).Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).Where(fields => fields.Length >= 5).ToList();
        }

        private static void RaiseOnOwnThread(ThreadStart callbacks)
        {
            new Thread(callbacks) { IsBackground = true }.Start();
        }

        public void Log(LogLevel level, string wzMessage)
        {
            lock (variables)
            {
                File.AppendAllText(variables["WixBundleLog"], string.Format("[{0:HH:mm:ss}] {1}: {2}{3}", DateTime.Now, level, wzMessage, Environment.NewLine));
            }
        }

        /// <summary>
        /// [Name] becomes the variable's value, empty when there is none. A buffer too short for the
        /// text and its terminating zero gets E_MOREDATA and the length needed.
        /// </summary>
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            // Only WixBundleName and WixBundleLog are set in this stub, so every other name,
            // InstallFolder among them, formats as empty; Burn also knows its built-in variables
            // and those the bundle defines.
            string formatted = Regex.Replace(wzIn, @"\[(\w+)\]", match => variables.ContainsKey(match.Groups[1].Value) ? variables[match.Groups[1].Value] : string.Empty);
            int capacity = pcchOut;
            pcchOut = formatted.Length;
            if (formatted.Length >= capacity)
            {
                return E_MOREDATA;
            }
            wzOut.Clear().Append(formatted);
            return 0;
        }

        public void GetPackageCount(out int pcPackages)
        {
            pcPackages = Packages.Count();
        }

        public void Quit(int dwExitCode)
        {
            exitCode = dwExitCode;
            quit.Set();
        }

        #region Not called by the BA
        /// <summary>
        /// Each member in this region throws NotImplementedException in this stub, whereas Burn
        /// carries it out.
        /// </summary>
        public void CloseSplashScreen() { throw new NotImplementedException(); }
        public int Elevate(IntPtr hwndParent) { throw new NotImplementedException(); }
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public void EvaluateCondition(string wzCondition, out bool pf) { throw new NotImplementedException(); }
        public int GetVariableNumeric(string wzVariable, out long pllValue) { throw new NotImplementedException(); }
        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue) { throw new NotImplementedException(); }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { throw new NotImplementedException(); }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { throw new NotImplementedException(); }
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { throw new NotImplementedException(); }
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { throw new NotImplementedException(); }
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { throw new NotImplementedException(); }
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { throw new NotImplementedException(); }
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { throw new NotImplementedException(); }
        public void SetVariableNumeric(string wzVariable, long llValue) { throw new NotImplementedException(); }
        public void SetVariableString(string wzVariable, IntPtr wzValue) { throw new NotImplementedException(); }
        public void SetVariableVersion(string wzVariable, long qwValue) { throw new NotImplementedException(); }
        #endregion
    }
}
