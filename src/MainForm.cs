using System;
using System.Drawing;
using System.Windows.Forms;
using Installer.BLL;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.UIL
{
    public partial class MainForm : ShadowedForm
    {
        private Business businessObject;
        private UserControl currentPage;

        /// <summary>
        /// The apply status, 0 until something was applied. The BA quits Burn with it.
        /// </summary>
        public int ExitCode { get; private set; }

        public MainForm()
        {
            InitializeComponent();
        }

        public MainForm(Business BusinessObject) : this()
        {
            businessObject = BusinessObject;
            this.Text = businessObject.InstallerDetails.Name;
        }

        /// <summary>
        /// Install starts on the license agreement; every other launch action is applied at once.
        /// </summary>
        public void DetectComplete()
        {
            // Mono answers InvokeRequired for a form as false on every thread; its panels answer
            // it right.
            if (pnlPage.InvokeRequired)
            {
                pnlPage.Invoke(new MethodInvoker(DetectComplete));
                return;
            }

            if (businessObject.Command.Action == LaunchAction.Install)
            {
                ShowPage(new LicenseAgreement(businessObject));
            }
            else
            {
                businessObject.Engine.Plan(businessObject.Command.Action);
            }
        }

        /// <summary>
        /// A status that is not a failure ends on Final, a failure on FinishError. Removing the
        /// product leaves no embedded trial key behind.
        /// </summary>
        public void ApplyComplete(int status)
        {
            if (pnlPage.InvokeRequired)
            {
                pnlPage.Invoke(new MethodInvoker(delegate() { ApplyComplete(status); }));
                return;
            }

            ExitCode = status;
            this.Cursor = Cursors.Default;
            if (status >= 0)
            {
                Final finalPage = new Final(businessObject);
                ShowPage(finalPage);
                if (businessObject.Command.Action != LaunchAction.Install)
                {
                    finalPage.RemoveEmbeddedLicenseKey();
                }
            }
            else
            {
                ShowPage(new FinishError(businessObject));
            }
        }

        private void ShowPage(UserControl page)
        {
            pnlPage.Controls.Clear();
            pnlPage.Controls.Add(page);
            currentPage = page;
            UpdateBottomPanel();
        }

        public void SetNextEnabled(bool enabled)
        {
            btnNext.Enabled = enabled;
        }

        public void SetNextText(string text)
        {
            btnNext.Text = text;
        }

        public void SetErrorImage(Image image)
        {
            pbStatus.Image = image;
        }

        /// <summary>
        /// Sets Next for the page shown. The licensing page lets the user on only once a key is
        /// listed or saved. The last pages set Next themselves.
        /// </summary>
        public void UpdateBottomPanel()
        {
            if (currentPage is LicenseAgreement)
            {
                SetNextEnabled(((LicenseAgreement)currentPage).Agreed);
            }
            else if (currentPage is ProductLicensing)
            {
                SetNextEnabled(businessObject.KeyList.Count > 0 || ((ProductLicensing)currentPage).LicenseSaved);
            }
            else if (currentPage is PrerequisiteChecks)
            {
                SetNextEnabled(((PrerequisiteChecks)currentPage).AllPrerequisitePassed);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (currentPage is LicenseAgreement)
            {
                ProductLicensing productLicensing = new ProductLicensing(businessObject);
                ShowPage(productLicensing);
                productLicensing.Setup();
            }
            else if (currentPage is ProductLicensing)
            {
                // Burn's InstallFolder names where the products go; empty means the system drive.
                ShowPage(new PrerequisiteChecks(businessObject, businessObject.Engine.FormatString("[InstallFolder]")));
            }
            else if (currentPage is PrerequisiteChecks)
            {
                SetNextEnabled(false);
                this.Cursor = Cursors.WaitCursor;
                businessObject.Engine.Plan(LaunchAction.Install);
            }
            else
            {
                // Next on FinishError ends the wizard.
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
