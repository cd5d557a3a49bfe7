using System.Windows.Forms;
using Installer.BLL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(Installer.UIL.InstallerApplication))]

namespace Installer.UIL
{
    /// <summary>
    /// The start Burn calls: Run is the wizard's UI thread, and its end quits Burn.
    /// </summary>
    public class InstallerApplication : BootstrapperApplication
    {
        protected override void Run()
        {
            Business businessObject = new Business(this);
            businessObject.mainForm = new MainForm(businessObject);

            // Detect starts once the window has its handle, so the callbacks can Invoke onto it.
            businessObject.mainForm.Load += (sender, e) =>
            {
                businessObject.windowHandle = businessObject.mainForm.Handle;
                Engine.Detect();
            };
            Application.Run(businessObject.mainForm);

            Engine.Quit(businessObject.mainForm.ExitCode);
        }
    }
}
