/*
 * Shows the installer's failure page. It has a summary, the effect and a remedy, all taken from an
 * Error object built on the business object. A hidden box holds more details, a support link and
 * the bundle log path. The business-layer constructor shows the fields, sets the error image and
 * turns on Next before it fills in the text, so the business object must be set first.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Installer.Properties;
using Installer.BLL;

namespace Installer.UIL
{
    public partial class FinishError : UserControl
    {
        private Business businessObject;
        public FinishError()
        {
            InitializeComponent();
        }
        public FinishError(Business BusinessObj)
            : this()
        {
            businessObject = BusinessObj;

            this.ActiveControl = lblSummary;
            PrepareErrorUI();

            CatchAllEventErrors();
        }
        private void PrepareErrorUI()
        {
            lblSummary.Visible = true;
            txbSummary.Visible = true;
            lblReason.Visible = true;
            txbReason.Visible = true;
            lblSolution.Visible = true;
            txbSolution.Visible = true;
            businessObject.mainForm.SetErrorImage(Properties.Resources.status_error_50x50);
            lkbMoreinfo.Visible = true;

            businessObject.mainForm.SetNextEnabled(true);
        }
       
        private void CatchAllEventErrors()
        {
            Error InstallerError  = new Error(businessObject);
            InstallerError.CatchAllEventErrorsOnFinal();

            // The three text boxes are added to, not replaced. The details box is overwritten
            // first and then extended with the support and log lines.
            txbSummary.Text += InstallerError.ErrorSummary;
            txbReason.Text += InstallerError.ErrorReason;
            txbSolution.Text += InstallerError.ErrorSolution;
            rtbMoreinfo.Text = InstallerError.MoreInformation;

            rtbMoreinfo.Text += "\n" +  Resources.strings.rsErrorContactSupport;
            rtbMoreinfo.Text += "\nhttps://support.vendor.example/\n";

            rtbMoreinfo.Text += "\n" + Resources.strings.rsErrorInstallationLog;
            rtbMoreinfo.Text += "\n\"file://" + GetBundleLogName() + "\"\n\n";            
        }

        private string GetBundleLogName()
        {
            // The engine expands the WixBundleLog variable into the path of the current bundle
            // log.
            return businessObject.Engine.FormatString("[WixBundleLog]");
        }

        private void rtbMoreinfo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                // Link text from the details box goes straight to Process.Start, and any failure
                // to open it is ignored.
                Process.Start(e.LinkText);
            }
            catch
            { 
            }
        }
        private void rtbSolution_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                Process.Start("IExplore.exe", e.LinkText);                
            }
            catch
            { 
            }
        }

        /// <summary>
        /// The details box starts hidden. Clicking the link shows it and makes it editable.
        /// </summary>
        private void lkbMoreinfo_Click(object sender, EventArgs e)
        {
            rtbMoreinfo.Visible = true;
            rtbMoreinfo.ReadOnly = false;
        }
    }
}
