/*
 * Shows the license agreement from a rich-text file next to the installer, and ties the Next
 * button to the acceptance check box. The constructor loads the file chosen by the installer
 * culture and gives the check box focus. Each change to the box turns Next on or off on the main
 * form, and Agreed reads or sets that same state.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel;
using Installer.BLL;

namespace Installer.UIL
{
    public partial class LicenseAgreement : UserControl
    {
        private Business businessObj;
        public LicenseAgreement()
        {
            InitializeComponent();
        }

        public LicenseAgreement(Business BusinessObject) : this()
        {
            businessObj = BusinessObject;
            businessObj.InstallerDetails.PropertyChanged += new PropertyChangedEventHandler(InstallerDetails_PropertyChanged);

            string AssemblyLocation = businessObj.AssemblyLocation;

            this.ActiveControl = this.chbIaccept;

            // Only the EN and ZH cultures load a file; any other culture leaves the agreement box
            // empty. The file name is added directly to AssemblyLocation, and the ZH text is shown
            // at 70 percent zoom.
            switch (businessObj.InstallerSettings.Culture)
            {
                case Business.Cultures.EN:
                    this.rtbAgreement.LoadFile(string.Format("{0}US_STA.rtf", AssemblyLocation));
                    break;
                case Business.Cultures.ZH:
                    this.rtbAgreement.LoadFile(string.Format("{0}China_STA.rtf", AssemblyLocation));
                    this.rtbAgreement.ZoomFactor = 0.7f;
                    break;
            }
        }

        private void InstallerDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public bool Agreed
        {
            get { return this.chbIaccept.Checked; }
            // Setting Agreed to a new value changes the check box, which raises CheckedChanged and
            // so updates Next too.
            set { this.chbIaccept.Checked = value; }
        }

        private void llblHowTo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (businessObj.InstallerDetails.Name.ToUpper().StartsWith("TOAD FOR DB2"))
                {
                    System.Diagnostics.Process.Start("https://support.vendor.example/toad-for-db2/kb/185655");
                }
                else
                {
                    System.Diagnostics.Process.Start("https://support.vendor.example/toad-for-oracle");
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show(Installer.Resources.strings.rsAppCannotbeActivated
                , Installer.Resources.strings.rsInstallerTitle, MessageBoxButtons.OK);
            }

        }
        private void rtbAgreement_LinkClicked(object sender, LinkClickedEventArgs e)
        {            
            try
            {
                // Links in the agreement text go to Process.Start, and any error is ignored.
                System.Diagnostics.Process.Start(e.LinkText);
            }
            catch 
            {
            }
        }

        private void chbIaccept_CheckedChanged(object sender, EventArgs e)
        {
            businessObj.mainForm.SetNextEnabled(chbIaccept.Checked);
        }
    }
}
