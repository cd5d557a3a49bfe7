using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Burn;
using Installer.BLL;
using Installer.UIL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Installer.Tests
{
    /// <summary>
    /// A bundle written beside the BA, and the wizard started on it in the Burn stand-in's engine as
    /// Burn starts it. The registry, the installed products and the key store are the test's own.
    /// </summary>
    public sealed class Wizard : IDisposable
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Business).Assembly.Location);
        public static readonly string Installed = Path.Combine(Path.GetTempPath(), "installer-tests", "installed.txt");
        public static readonly string KeyStore = Path.Combine(Path.GetTempPath(), "installer-tests", "keys.txt");

        public readonly BurnEngine Engine;
        private readonly Task<int> quit;
        private MainForm form;

        static Wizard()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Installed));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetDirectoryName(Installed), "registry"));
            Environment.SetEnvironmentVariable("INSTALLED_PRODUCTS", Installed);
            Environment.SetEnvironmentVariable("LICENSE_KEY_STORE", KeyStore);
            // Controls refuse a thread other than their own, as under a debugger on Windows.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public static string Code(int number)
        {
            return "{00000000-0000-0000-0000-" + number.ToString("D12") + "}";
        }

        /// <summary>
        /// The rows of one package; its upgrade code is its own unless another is named.
        /// </summary>
        public static string Package(string id, int code, string version = "1.0.0.0", int upgrade = 0, string prerequisite = "None", int install = 1, long size = 1048576, string architecture = "x64")
        {
            return string.Format("<WixPackageProperties Package='{0}' DisplayName='{0}' Version='{1}' ProductCode='{2}' UpgradeCode='{3}' InstalledSize='{4}' />" +
                "<WixPayloadProperties Package='{0}' Name='{0}' /><PackageDetails Package='{0}' Architecture='{5}' Prerequisite='{6}' Detail='' Install='{7}' />",
                id, version, Code(code), Code(upgrade == 0 ? 1000 + code : upgrade), size, architecture, prerequisite, install);
        }

        /// <summary>
        /// Writes the bundle with a payload for each package, on a machine with nothing installed.
        /// </summary>
        public static void WriteBundle(params string[] packages)
        {
            File.Delete(Installed);
            File.Delete(KeyStore);
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
            File.WriteAllText(Path.Combine(Folder, "BootstrapperApplicationData.xml"),
                "<BootstrapperApplicationData xmlns='http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData'>" +
                "<WixBundleProperties DisplayName='Test Suite' PerMachine='yes' />" +
                "<InstallerDetails ProductName='Test Product' Architecture='X64' SuiteFlavor='Commercial;Trial' />" +
                string.Concat(packages) + "</BootstrapperApplicationData>");
            foreach (Match payload in Regex.Matches(string.Concat(packages), "Name='([^']+)'"))
            {
                File.WriteAllText(Path.Combine(Folder, payload.Groups[1].Value), string.Empty);
            }
        }

        public static Business NewBusiness(LaunchAction action)
        {
            Business business = new Business((BootstrapperApplication)new BurnEngine(Folder).CreateApplication(action));
            business.mainForm = new MainForm(business);
            return business;
        }

        public Wizard(LaunchAction action)
        {
            Engine = new BurnEngine(Folder);
            Engine.CreateApplication(action).OnStartup();
            quit = Task.Run(() => Engine.WaitForQuit());
        }

        public int ExitCode
        {
            get { return quit.Wait(20000) ? quit.Result : throw new TimeoutException("Quit"); }
        }

        public string Format(string text)
        {
            StringBuilder formatted = new StringBuilder(1024);
            int length = formatted.Capacity;
            Engine.FormatString(text, formatted, ref length);
            return formatted.ToString();
        }

        /// <summary>
        /// Waits for the window to show a page of type T.
        /// </summary>
        public T WaitFor<T>() where T : UserControl
        {
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
            {
                if (form == null && (form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Controls["pnlPage"].IsHandleCreated)) != null)
                {
                    // Mono posts await continuations to one control, made on the first UI thread of
                    // the process; the window's thread gets its own, as in a process of its own.
                    On(() => { Control control = new Control(); control.CreateControl(); typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, control); });
                }
                T page = form == null ? null : On(() => form.Controls["pnlPage"].Controls.OfType<T>().FirstOrDefault());
                if (page != null)
                {
                    return page;
                }
            }
            throw new TimeoutException(typeof(T).Name);
        }

        /// <summary>
        /// Runs on the window's thread, as the user's input does.
        /// </summary>
        public T On<T>(Func<T> action)
        {
            return (T)form.Controls["pnlPage"].Invoke(action);
        }

        public void On(Action action)
        {
            form.Controls["pnlPage"].Invoke(action);
        }

        public T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public void Click(string name)
        {
            On(() => Find<Button>(name).PerformClick());
        }

        /// <summary>
        /// Clicks the button, waits for the message box with this caption, closes it and returns
        /// its text once the click is handled.
        /// </summary>
        public string ClickForMessage(string name, string caption)
        {
            IAsyncResult click = form.Controls["pnlPage"].BeginInvoke(new MethodInvoker(Find<Button>(name).PerformClick));
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                if (box != null)
                {
                    On(() => box.Close());
                    form.Controls["pnlPage"].EndInvoke(click);
                    return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                }
            }
            throw new TimeoutException(caption);
        }

        /// <summary>
        /// Tests of what lies behind the licence check begin there: Next is taken on the licensing
        /// page as it is once a key is listed.
        /// </summary>
        public PrerequisiteChecks PassLicensing()
        {
            WaitFor<LicenseAgreement>();
            On(() => Find<CheckBox>("chbIaccept").Checked = true);
            Click("btnNext");
            WaitFor<ProductLicensing>();
            On(() => typeof(MainForm).GetMethod("btnNext_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
            return WaitFor<PrerequisiteChecks>();
        }

        public void Dispose()
        {
            foreach (MainForm open in Application.OpenForms.OfType<MainForm>().ToList())
            {
                open.Controls["pnlPage"].Invoke(new MethodInvoker(open.Close));
            }
            quit.Wait(20000);
        }
    }
}
