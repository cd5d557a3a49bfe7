/*
 * Shows the installed license keys in a read-only grid and lets the user add one by typing a
 * license number and site message into two text boxes. The constructor needs the business object:
 * it loads the valid licenses, may install a built-in trial key for two products when none exist
 * yet, and adds one grid row per key. ValidateLicenseEntry is reached from the Add button, from a
 * cell's end-edit and from Setup. It checks the key through the business object, compares trial
 * versus commercial against the suite flavor, then saves the key and adds a row, or reports the
 * failure and may point the user to a legacy-key upgrade. The uistate field and NewRowIndex gate
 * the grid's in-place editing handlers, which act only while the state is elAdding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Installer.BLL;
using Quest.Licensing;

namespace Installer.UIL
{
    public partial class ProductLicensing : UserControl, IQuestInstallerPage
    {
        /// <summary>
        /// Editing mode of the grid. Only elAdding changes behavior: CellEnter, CellPainting,
        /// EndTransaction and AbortTransaction all do nothing in any other state.
        /// </summary>
        private enum UILicenseState
        {
            elNone,
            elAdding,
            elModifying
        }

        /// <summary>
        /// Starts as elNone and is reset to elNone after a key is saved or a pending row is
        /// removed.
        /// </summary>
        private UILicenseState uistate = UILicenseState.elNone;
        /// <summary>
        /// Row index that the editing and painting handlers treat as the pending new row. It stays
        /// 0 when no keys were loaded.
        /// </summary>
        private int NewRowIndex = 0;
        /// <summary>
        /// Set after a cell edit ends so that the next SelectionChanged moves the selection to the
        /// first row once.
        /// </summary>
        private bool keepnewrowfocused = false;
        /// <summary>
        /// Source of the key list, key checking, saving and the main form. It is set only by the
        /// public constructor, so the parameterless constructor leaves it null and any handler that
        /// uses it would fail.
        /// </summary>
        private Business businessObject;

        /// <summary>
        /// False after construction; after a successful validation it holds the result of
        /// SaveLicense.
        /// </summary>
        public bool LicenseSaved { get; private set; }
        /// <summary>
        /// Set to true as soon as both text boxes hold non-blank text, whether or not the key then
        /// validates.
        /// </summary>
        public bool LicenseRequired { get; private set; }

        /// <summary>
        /// Chains to the parameterless constructor first, so every control exists before the grid
        /// is filled below.
        /// </summary>
        public ProductLicensing(Business BusinessObject)
            : this()
        {
            businessObject = BusinessObject;

            // Set the initial focus to the format label.
            this.ActiveControl = lblLicenseFormat;

            businessObject.mainForm.Cursor = Cursors.WaitCursor;
            // Loads the key list that the product checks and the grid loop below read.
            businessObject.GetValidLicenses();

            // The install name is upper-cased before the substring test, so the match ignores
            // case. The embedded trial key is tried only when no key is present yet.
            if (businessObject.InstallerDetails.Name.ToUpper().Contains("TOAD FOR DB2"))
            {
                if (businessObject.KeyList.Count == 0)
                {
                    SetupEmbeddedLicense(Resources.strings.rsTDB2ProductName, Resources.strings.rsTDB2LicenseKey, Resources.strings.rsTrialSiteMessage, Resources.strings.rsTDB2ProductVersion);
                }
            }
            else if (businessObject.InstallerDetails.Name.ToUpper().Contains("TOAD FOR SAP"))
            {
                if (businessObject.KeyList.Count == 0)
                {
                    SetupEmbeddedLicense(Resources.strings.rsTSAPProductName, Resources.strings.rsTSAPLicenseKey, Resources.strings.rsTrialSiteMessage, Resources.strings.rsTSAPProductVersion);
                }
            }

            btnAdd.Text = Resources.strings.rsAdd;

            #region Populate DataGridView
            // Clears the grid before the rows are added, so each row matches one entry of the key
            // list.
            dgvKeys.Rows.Clear();

            if (businessObject.KeyList.Count > 0)
            {
                int rownum;
                foreach (QuestKeyData keydata in businessObject.KeyList)
                {
                    // Column order matches the designer's columns: type, license, site message,
                    // version, expiration. Rows.Add returns the new row's index, which is used to
                    // attach the key data as the row's Tag.
                    rownum = dgvKeys.Rows.Add(
                                             keydata.KeyType.ToString(),
                                             keydata.LicenseNumber,
                                             keydata.SiteMessage,
                                             keydata.LicenseVersion,
                                             ExpirationDateToString(keydata.Expiration));
                    dgvKeys.Rows[rownum].Tag = keydata;
                }

                //NewRowIndex needs to be the current number of rows + 1.
                NewRowIndex = businessObject.KeyList.Count + 1;
            }
            #endregion

            // Restores the cursor set to waiting above, once loading and grid filling are done.
            businessObject.mainForm.Cursor = Cursors.Default;
            LicenseSaved = false;
        }

        /// <summary>
        /// Masks the first 37 characters with asterisks and keeps the rest. A 40-character key
        /// becomes 37 asterisks followed by its last 3 characters; a key shorter than 37 is
        /// returned unchanged.
        /// </summary>
        private string obfuscatekey(string keytext)
        {
            int keylength = 0;
            string result = keytext;

            keylength = keytext.Length;
            if (keylength >= 37)
            {
                result = keytext.Substring(37);
                result = result.Insert(0, new string('*', 37));
            }
            return result;
        }

        public ProductLicensing()
        {
            InitializeComponent();
        }

        public string ProductKey
        {
            // Always returns an empty string; the same holds for SiteMessage below.
            get { return string.Empty; }
        }

        public string SiteMessage
        {
            get { return string.Empty; }
        }

        public void SetStatus()
        {

        }

        #region Control Events
        /// <summary>
        /// Opens the link's data string through the shell. If Windows cannot start it, the
        /// resulting Win32Exception is shown as a message box instead of being thrown.
        /// </summary>
        private void llblLicenseAssistance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(e.Link.LinkData as string);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show(Resources.strings.rsAppCannotbeActivated, Resources.strings.rsInstallerTitle, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Runs the one-time move to the first row requested by dgvKeys_CellEndEdit, and only when
        /// the grid has at least one row.
        /// </summary>
        private void dgvKeys_SelectionChanged(object sender, EventArgs e)
        {
            if (keepnewrowfocused)
            {
                keepnewrowfocused = false;
                if (dgvKeys.RowCount > 0)
                    dgvKeys.Rows[0].Selected = true;
            }
            RefreshPropertiesGrid();
        }

        private void RefreshPropertiesGrid()
        {

        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddNewLicenseKey();
        }

        /// <summary>
        /// Only a successful validation, meaning the key was checked, saved and added, turns the
        /// main form's button text to Next and refreshes its bottom panel.
        /// </summary>
        private void AddNewLicenseKey()
        {
            if (ValidateLicenseEntry())
            {
                businessObject.mainForm.SetNextText(Resources.strings.rsNext);
                businessObject.mainForm.UpdateBottomPanel();
            }
        }

        //Looking for the old legacy key formats
        private bool IsLegacyKey(string key)
        {
            // For a product name not listed below, the length stays 0 and the pattern stays empty.
            // A non-empty key can then never match, so the method returns false.
            int intLicenseLength = 0;
            string strPattern = string.Empty;
            string productName = string.Empty;

            if (businessObject.InstallerKeyData.ProductName != null)
            {
                productName = businessObject.InstallerKeyData.ProductName.ToUpperInvariant();
            }

            // Oracle and the navigator product expect 25 characters in the form
            // 1-23456-78901-23456-78901 (one digit, then four groups of five digits). The server
            // product expects 31 characters: an upper-case letter followed by upper-case letters
            // or digits, anchored to the whole key.
            switch (productName)
            {
                case "TOAD FOR ORACLE":
                    intLicenseLength = 25;
                    strPattern = @"\d-\d\d\d\d\d-\d\d\d\d\d-\d\d\d\d\d-\d\d\d\d\d";
                    break;

                case "TOAD FOR SQL SERVER":
                    intLicenseLength = 31;
                    strPattern = @"^[A-Z][A-Z0-9]*$";
                    break;

                case "SQL NAVIGATOR":
                    intLicenseLength = 25;
                    strPattern = @"\d-\d\d\d\d\d-\d\d\d\d\d-\d\d\d\d\d-\d\d\d\d\d";
                    break;
            }
            var regex = new System.Text.RegularExpressions.Regex(strPattern, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
            var match = regex.Match(key);

            // Counts every match, because the key counts as legacy only if the pattern occurs
            // exactly once and the length is exact.
            int numMatches = 0;
            while (match.Success)
            {
                ++numMatches;
                match = match.NextMatch();
            }

            if ((key.Length == intLicenseLength) && (1 == numMatches))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Gives the cell's in-place text box a single-line border while it is being edited.
        /// </summary>
        private void dgvKeys_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Set the Border style of the DataGridView when in cell editing mode

            if (e.Control is TextBox)
            {
                (e.Control as TextBox).BorderStyle = BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Validates the text boxes, not the edited cell, and then asks SelectionChanged to move
        /// the selection to the first row.
        /// </summary>
        private void dgvKeys_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (ValidateLicenseEntry())
            {
                businessObject.mainForm.SetNextText(Resources.strings.rsNext);
                businessObject.mainForm.UpdateBottomPanel();
            }

            keepnewrowfocused = true;
        }

        private bool ValidateLicenseEntry()
        {
            // Both inputs are trimmed, so whitespace-only text counts as empty and marks the field
            // as required.
            string license = txbLicense.Text.Trim();
            string sitemsg = txbSiteMsg.Text.Trim();


            // Only validate the keys if both License Number and Site Message fields are specified.
            if (license.Length > 0 && sitemsg.Length > 0)
            {
                LicenseRequired = true;

                using (QuestKeyFactory keyfactory = new QuestKeyFactory())
                {
                    QuestKeyData keydata;

                    // CheckLicense fills keydata for both outcomes. On failure its Status chooses
                    // the message shown below.
                    if (businessObject.CheckLicense(keyfactory, license, sitemsg, out keydata))
                    {
                        // A key that passes the check but has the wrong trial or commercial flavor
                        // has already shown its error in KeySuiteFlavorsMatch, and this method
                        // then returns false at the end.
                        if (KeySuiteFlavorsMatch(keydata.Trial))
                        {
                            uistate = UILicenseState.elNone;

                            // Add to grid
                            businessObject.mainForm.Cursor = Cursors.WaitCursor;
                            // The key is saved before the row is added. The row is added without a
                            // Tag, unlike the rows the constructor adds.
                            LicenseSaved = businessObject.SaveLicense(keyfactory, license, sitemsg);

                            dgvKeys.Rows.Add(
                                                keydata.KeyType.ToString(),
                                                keydata.LicenseNumber,
                                                keydata.SiteMessage,
                                                keydata.LicenseVersion.ToString(),
                                                ExpirationDateToString(keydata.Expiration));

                            // Clear popup box elements.
                            txbLicense.Text = String.Empty;
                            txbSiteMsg.Text = String.Empty;

                            // Refresh the properties grid
                            RefreshPropertiesGrid();

                            btnAdd.Visible = true;

                            // Invalidate the grid to force repaint
                            dgvKeys.Invalidate(true);
                            businessObject.mainForm.Cursor = Cursors.Default;

                            // This is the only path that returns true.
                            return true;

                        }
                    }

                    #region Invalid or Legacy Key
                    else
                    {
                        // Validation failed.  Show the error.
                        switch (keydata.Status)
                        {
                            // Each known status maps to its own message, and unknown statuses fall
                            // back to the invalid-key message. ShowValidationError also clears
                            // both text boxes.
                            case LicenseStatus.TooManyTrialKeys:
                                // Too Many Trials - Inform user trial key is limited to one per license installer
                                ShowValidationError(true, Resources.strings.rsTooManyTrialkeys);
                                break;

                            case LicenseStatus.Expired:
                                // License Key expired
                                ShowValidationError(true, Resources.strings.rsLicenseExpired);
                                break;

                            case LicenseStatus.Invalid:
                                // License Key is invalid
                                ShowValidationError(true, Resources.strings.rsLicenseKeyInvalid);
                                break;

                            case LicenseStatus.InvalidInput:
                                // Licence key field invalid input
                                ShowValidationError(true, Resources.strings.rsInvalidInput);
                                break;

                            case LicenseStatus.InvalidDate:
                                // Invalid install date
                                ShowValidationError(true, Resources.strings.rsInvalidInstallDate);
                                break;

                            default:
                                ShowValidationError(true, Resources.strings.rsLicenseKeyInvalid);
                                break;

                        }

                        // The legacy check runs on the trimmed license text after the error has
                        // been shown. A match adds the upgrade message and the support page.
                        if (IsLegacyKey(license))
                        {
                            ShowLegacyUpgradeWindow(true);
                            return false;
                        }

                        // If it's not a legacy key then allow the user to enter a different license or site message
                    }

                    #endregion

                }
            }
            // Mark the empty fields as required
            else
            {
                // With one field filled, only the empty field's required marker turns red and the
                // other is reset to gray. With both empty, both turn red.
                if (license.Length == 0 && sitemsg.Length != 0)
                {
                    // License Number is empty and Site Message is not
                    lblLicenseRequired.ForeColor = Color.Red;
                    lblSiteMsgRequired.ForeColor = Color.DarkGray;
                }
                else if (sitemsg.Length == 0 && license.Length != 0)
                {
                    // Site Message is empty and License Number is not
                    lblLicenseRequired.ForeColor = Color.DarkGray;
                    lblSiteMsgRequired.ForeColor = Color.Red;
                }
                else if(sitemsg.Length == 0 && license.Length == 0)
                {
                    // Site Message and License Number are both empty
                    lblLicenseRequired.ForeColor = Color.Red;
                    lblSiteMsgRequired.ForeColor = Color.Red;
                }
            }

            return false;
        }

        //Determine if the suite flavor is trial or commercial and match the license key version
        private bool KeySuiteFlavorsMatch(bool trialkey)
        {
            // With two or more flavors, any key is accepted. The mismatch checks apply only when
            // there is at most one flavor, and an empty list passes as well.
            List<string> suiteFlavor = businessObject.GetSuiteFlavor();

            if (suiteFlavor.Count <= 1)
            {
                //if the installer is in commercial mode and a trial license is entered
                if (suiteFlavor.Contains(Business.SuiteFlavor.Commercial.ToString()) & trialkey)
                {
                    ShowValidationError(true, Resources.strings.rsTrialKeyMismatch);
                    return false;
                }

                //if the installer is in trial mode and a commercial license is entered
                if (suiteFlavor.Contains(Business.SuiteFlavor.Trial.ToString()) & (!trialkey))
                {
                    ShowValidationError(true, Resources.strings.rsCommercialKeyMismatch);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// While adding, entering the license or site message cell of the pending row starts
        /// editing at once without selecting the cell's text.
        /// </summary>
        private void dgvKeys_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (uistate == UILicenseState.elAdding)
            {
                if ((e.RowIndex == NewRowIndex) && ((e.ColumnIndex == dgvKeys.Columns["clLicense"].Index) || (e.ColumnIndex == dgvKeys.Columns["clSiteMessage"].Index)))
                {
                    dgvKeys.BeginEdit(false);
                }
            }
        }

        /// <summary>
        /// While adding, the license and site message cells of the pending row are drawn as input
        /// boxes: a white fill and a gray border inset by one pixel, then only the cell's content
        /// on top.
        /// </summary>
        private void dgvKeys_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (uistate == UILicenseState.elAdding)
            {
                // Highlight the background of the cell if active and paint box around it.

                if ((e.RowIndex == NewRowIndex) && ((e.ColumnIndex == dgvKeys.Columns["clSiteMessage"].Index) || (e.ColumnIndex == dgvKeys.Columns["clLicense"].Index)))
                {
                    //  Make a rectangle large enough to contain text box.		
                    Rectangle rect = new Rectangle(
                        e.CellBounds.Left + 1, e.CellBounds.Top + 1,
                        e.CellBounds.Width - 2, e.CellBounds.Height - 2);

                    Rectangle border = new Rectangle(
                        e.CellBounds.Left + 1, e.CellBounds.Top + 1,
                        e.CellBounds.Width - 2, e.CellBounds.Height - 2);

                    // Create brushes
                    SolidBrush b = new SolidBrush(Color.White);
                    // Pen for the border.
                    Pen p = new Pen(Color.FromArgb(102, 102, 102));

                    // Fill cell background
                    e.Graphics.FillRectangle(b, rect);

                    // Draw border.
                    e.Graphics.DrawRectangle(p, border);

                    e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
                    // Handled stops the grid from painting the cell again over the custom
                    // background.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// When no keys exist, this runs validation on the current text boxes. With both empty,
        /// both required markers turn red and nothing is saved.
        /// </summary>
        public void Setup()
        {
            if (businessObject.KeyList.Count == 0)
            {
                // No license keys currently available so allow the user to enter one
                AddNewLicenseKey();
            }
        }

        /// <summary>
        /// Checks and saves a key taken from resources, writing progress to the bootstrapper log.
        /// Any exception is logged and not thrown again, so construction continues without the key.
        /// </summary>
        private void SetupEmbeddedLicense(string ProductName, string Key, string siteMessage, string ProductVersion)
        {
            QuestKeyData keydata = null;
            businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "SetupEmbeddedLicense");
            businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, string.Format("the Product Name: {0}; the site message : {1}", ProductName, siteMessage));
            try
            {
                using (QuestKeyFactory keyfactory = new QuestKeyFactory())
                {
                    // The key is saved only if the check succeeds, and success is logged only if
                    // the save returns true.
                    if (businessObject.CheckLicense(keyfactory, Key, siteMessage, out keydata))
                    {
                        bool result = businessObject.SaveLicense(keyfactory, Key, siteMessage);

                        if (result)
                        {
                            businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, string.Format("the License key for {0}/{1} was saved: {2}.", ProductName, siteMessage, result.ToString()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                businessObject.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, string.Format("Catched save license exception: {0}", ex.Message));
            }
        }

        /// <summary>
        /// While adding, a failed validation removes the pending row, but only when keys already
        /// exist. A successful one moves the main form's button to Next.
        /// </summary>
        private void EndTransaction()
        {
            if (uistate == UILicenseState.elAdding)
            {
                if (!ValidateLicenseEntry())
                {
                    // Cancel the transaction if there are any data errors
                    if (businessObject.KeyList.Count > 0)
                    {
                        dgvKeys.EndEdit();
                        dgvKeys.Rows.RemoveAt(NewRowIndex);
                        uistate = UILicenseState.elNone;
                    }
                }
                else
                {
                    businessObject.mainForm.SetNextText(Resources.strings.rsNext);
                    businessObject.mainForm.UpdateBottomPanel();
                }
            }
        }

        /// <summary>
        /// Commits any pending cell edit when focus leaves the grid, so typed text is not lost.
        /// </summary>
        private void dgvKeys_Leave(object sender, EventArgs e)
        {
            dgvKeys.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Escape cancels a pending new row.
        /// </summary>
        private void dgvKeys_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                AbortTransaction();
            }
        }

        /// <summary>
        /// Removes the pending row only while adding and only when more than one row exists, so the
        /// last row is never removed.
        /// </summary>
        private void AbortTransaction()
        {
            if (uistate == UILicenseState.elAdding)
            {
                if (dgvKeys.RowCount > 1)
                {
                    dgvKeys.EndEdit();
                    dgvKeys.Rows.RemoveAt(NewRowIndex);
                    uistate = UILicenseState.elNone;
                }
            }
        }

        /// <summary>
        /// When called from another thread, the call is repeated on the UI thread through Invoke.
        /// Nothing is shown if show is false or the message is empty.
        /// </summary>
        public void ShowValidationError(bool show, string message)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker mi = delegate()
                {
                    ShowValidationError(show, message);
                };
                this.Invoke(mi);
            }
            else
            {

                if (show && (message.Length > 0))
                {   // Show the error message
                    MessageBox.Show(message, Resources.strings.rsLicenseError, MessageBoxButtons.OK);

                    // Clear popup box elements, so the error is not displayed every time the next button is pressed
                    txbLicense.Text = String.Empty;
                    // The required markers go back to gray along with the cleared text.
                    txbSiteMsg.Text = String.Empty;
                    lblLicenseRequired.ForeColor = Color.DarkGray;
                    lblSiteMsgRequired.ForeColor = Color.DarkGray;
                }
            }
        }

        //Display the license upgrade window
        public void ShowLegacyUpgradeWindow(bool show)
        {
            // Stays empty for a product not listed below, in which case the message box shows no
            // body text.
            string legacyWindow = string.Empty;
            // Calls from other threads are passed to the UI thread, the same way as in
            // ShowValidationError.
            if (this.InvokeRequired)
            {
                MethodInvoker mi = delegate()
                {
                    ShowLegacyUpgradeWindow(show);
                };
                this.Invoke(mi);
            }
            else
            {
                if (businessObject.InstallerKeyData.ProductName != null)
                {
                    switch (businessObject.InstallerKeyData.ProductName.ToUpperInvariant())
                    {
                        case "TOAD FOR ORACLE":
                            legacyWindow = Resources.strings.rsUpgradeOracleLegacyKey;
                            break;

                        case "TOAD FOR SQL SERVER":
                            legacyWindow = Resources.strings.rsUpgradeSQLServerLegacyKey;
                            break;

                        case "SQL NAVIGATOR":
                            legacyWindow = Resources.strings.rsUpgradeSQLNavigatorLegacyKey;
                            break;
                    }
                }


                MessageBox.Show(legacyWindow, Resources.strings.rsLicenseUpgrade, MessageBoxButtons.OK);

                // Clear popup box elements, so the error is not displayed every time the next button is pressed	
                txbLicense.Text = String.Empty;
                txbSiteMsg.Text = String.Empty;

                // Opens the licensing support page in the default browser, ignoring any failure to
                // start it.
                try
                {
                    Process.Start(System.Uri.EscapeUriString("https://support.vendor.example/contact-us/licensing"));
                }
                catch { }
            }
        }

        /// <summary>
        /// The default DateTime value, 1 January of year 1 at midnight, means no expiration and is
        /// shown as "-". Any other date uses the current culture's short date format.
        /// </summary>
        private string ExpirationDateToString(DateTime timestamp)
        {
            // An undefined expiration date is shown as "-".
            if (timestamp == new DateTime(1, 1, 1))
                return "-";
            else
                return timestamp.ToShortDateString();
        }

        /// <summary>
        /// Ends and commits any open edit each time a row finishes validation, so no cell stays in
        /// edit mode after the user moves to another row.
        /// </summary>
        private void dgvKeys_RowValidated(object sender, DataGridViewCellEventArgs e)
        {      
            dgvKeys.EndEdit();
            dgvKeys.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        
        #endregion

    }
}
