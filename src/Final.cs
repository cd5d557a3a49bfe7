/*
 * Shows the last page of the bootstrapper wizard as a local HTML file in an embedded browser, and
 * can delete a license key from system-wide storage. The business-layer constructor turns off the
 * Next button, picks the install or uninstall page and sets the browser URL. Once the page has
 * loaded, the cursor goes back to the default. RemoveEmbeddedLicenseKey relies on the business
 * object that this constructor stores.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Installer.BLL;

namespace Installer.UIL
{
    public partial class Final : UserControl
    {
        /// <summary>
        /// Gives access to paths, installer details, the bootstrapper engine and the main form. It
        /// stays null if only the parameterless constructor runs, so RemoveEmbeddedLicenseKey needs
        /// the other constructor.
        /// </summary>
        private Installer.BLL.Business businessObject;

        public Final()
        {
            InitializeComponent();
        }

        public Final(Installer.BLL.Business BusinessObject) : this()
        {
            this.businessObject = BusinessObject;

            string AssemblyLocation = businessObject.AssemblyLocation;
            
            Uri newURL = null;
            businessObject.mainForm.SetNextEnabled(false);

            wbFinish.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wbFinish_DocumentCompleted);

            // Only LaunchAction.Install gets the install page; every other action gets the
            // FinishUninstall page. The culture part is always EN. An architecture that prints as
            // x64 and a folder C:\Setup\ give C:\Setup\Installer_x64_EN_Finish.html. The folder is
            // joined with no separator, so it must end with one.
            if (businessObject.Command.Action == Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install)
            {
                newURL = new Uri(
                    string.Format("{0}Installer_{1}_{2}_Finish.html", AssemblyLocation, BusinessObject.InstallerDetails.Architecture.ToString(),
                                                                     Business.Cultures.EN.ToString()));
            
                wbFinish.Url = newURL;
            }
            else
            {
                newURL = new Uri(string.Format("{0}Installer_{1}_{2}_FinishUninstall.html", AssemblyLocation, BusinessObject.InstallerDetails.Architecture.ToString(),
                                                                                             Business.Cultures.EN.ToString()));

                wbFinish.Url = newURL;
            }        
        }

        public void RemoveEmbeddedLicenseKey()
        {
            string PRODUCTNAME = string.Empty;
            string PRODUCTVERSION = string.Empty;
            string SERIALNUMBER = string.Empty;
            string PRODUCTIDENTIFIER = string.Empty;

            businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "RemoveEmbeddedLicenseKey");

            // The product is chosen by a case-insensitive prefix of the installer name. If neither
            // prefix matches, all four values stay empty and are still passed to the delete call.
            if (businessObject.InstallerDetails.Name.ToUpper().StartsWith("TOAD FOR DB2"))
            {
                PRODUCTNAME = Installer.Resources.strings.rsTDB2ProductName;
                PRODUCTVERSION = Installer.Resources.strings.rsTDB2ProductVersion;
                SERIALNUMBER = Installer.Resources.strings.rsTDB2LicenseKey;
                PRODUCTIDENTIFIER = Installer.Resources.strings.rsTrialSiteMessage;
            }
            else if (businessObject.InstallerDetails.Name.ToUpper().StartsWith("TOAD FOR SAP"))
            {
                PRODUCTNAME = Installer.Resources.strings.rsTSAPProductName;
                PRODUCTVERSION = Installer.Resources.strings.rsTSAPProductVersion;
                SERIALNUMBER = Installer.Resources.strings.rsTSAPLicenseKey;
                PRODUCTIDENTIFIER = Installer.Resources.strings.rsTrialSiteMessage;
            }

            // Any exception from the deletion is only written to the engine log and goes no
            // further.
            try
            {
                using (Quest.Licensing.QuestKeyFactory keyFactory = new Quest.Licensing.QuestKeyFactory())
                {
                    keyFactory.DeleteLicenseKey(PRODUCTNAME, PRODUCTVERSION, SERIALNUMBER, PRODUCTIDENTIFIER, Quest.Licensing.License.StorageLocation.systemWide);
                }
            }
            catch (Exception DeleteException)
            {
                businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, DeleteException.Message);
            }
        }

        private void wbFinish_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
