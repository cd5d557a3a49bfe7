namespace Installer.UIL
{
    partial class ProductLicensing
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductLicensing));
            System.Windows.Forms.DataGridViewCellStyle licenseCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle siteMessageCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle versionCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle expirationCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvKeys = new System.Windows.Forms.DataGridView();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clLicense = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clSiteMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clExpiration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblLicenseFormat = new System.Windows.Forms.Label();
            this.txbLicense = new System.Windows.Forms.TextBox();
            this.lblLicense = new System.Windows.Forms.Label();
            this.lblSiteMsg = new System.Windows.Forms.Label();
            this.txbSiteMsg = new System.Windows.Forms.TextBox();
            this.pnlMiddle = new System.Windows.Forms.Panel();
            this.lblLicenseRequired = new System.Windows.Forms.Label();
            this.lblSiteMsgRequired = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeys)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvKeys
            // 
            this.dgvKeys.AllowUserToAddRows = false;
            this.dgvKeys.AllowUserToDeleteRows = false;
            this.dgvKeys.AllowUserToResizeColumns = false;
            this.dgvKeys.AllowUserToResizeRows = false;
            this.dgvKeys.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvKeys.BackgroundColor = System.Drawing.Color.White;
            this.dgvKeys.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvKeys.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvKeys.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.White;
            headerCellStyle.Font = new System.Drawing.Font("Open Sans", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            headerCellStyle.SelectionBackColor = System.Drawing.Color.White;
            headerCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvKeys.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvKeys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Type,
            this.clLicense,
            this.clSiteMessage,
            this.Version,
            this.clExpiration});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.White;
            defaultCellStyle.Font = new System.Drawing.Font("Open Sans", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))));
            defaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvKeys.DefaultCellStyle = defaultCellStyle;
            this.dgvKeys.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvKeys.EnableHeadersVisualStyles = false;
            this.dgvKeys.GridColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.dgvKeys, "dgvKeys");
            this.dgvKeys.MultiSelect = false;
            this.dgvKeys.Name = "dgvKeys";
            this.dgvKeys.RowHeadersVisible = false;
            this.dgvKeys.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvKeys.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dgvKeys.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))));
            this.dgvKeys.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dgvKeys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvKeys.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKeys_CellEndEdit);
            this.dgvKeys.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKeys_CellEnter);
            this.dgvKeys.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvKeys_CellPainting);
            this.dgvKeys.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvKeys_EditingControlShowing);
            this.dgvKeys.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKeys_RowValidated);
            this.dgvKeys.SelectionChanged += new System.EventHandler(this.dgvKeys_SelectionChanged);
            this.dgvKeys.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvKeys_KeyPress);
            this.dgvKeys.Leave += new System.EventHandler(this.dgvKeys_Leave);
            // 
            // Type
            // 
            this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Type.FillWeight = 80F;
            resources.ApplyResources(this.Type, "Type");
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clLicense
            // 
            this.clLicense.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clLicense.DataPropertyName = "LicenseKey";
            licenseCellStyle.BackColor = System.Drawing.Color.White;
            licenseCellStyle.Font = new System.Drawing.Font("Open Sans Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clLicense.DefaultCellStyle = licenseCellStyle;
            this.clLicense.FillWeight = 215F;
            resources.ApplyResources(this.clLicense, "clLicense");
            this.clLicense.Name = "clLicense";
            this.clLicense.ReadOnly = true;
            this.clLicense.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clSiteMessage
            // 
            this.clSiteMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clSiteMessage.DataPropertyName = "SiteMessage";
            siteMessageCellStyle.BackColor = System.Drawing.Color.White;
            siteMessageCellStyle.Font = new System.Drawing.Font("Open Sans Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            siteMessageCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.clSiteMessage.DefaultCellStyle = siteMessageCellStyle;
            this.clSiteMessage.FillWeight = 165F;
            resources.ApplyResources(this.clSiteMessage, "clSiteMessage");
            this.clSiteMessage.Name = "clSiteMessage";
            this.clSiteMessage.ReadOnly = true;
            this.clSiteMessage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Version
            // 
            this.Version.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            versionCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Version.DefaultCellStyle = versionCellStyle;
            this.Version.FillWeight = 60F;
            resources.ApplyResources(this.Version, "Version");
            this.Version.Name = "Version";
            this.Version.ReadOnly = true;
            this.Version.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clExpiration
            // 
            this.clExpiration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clExpiration.DataPropertyName = "Expiration";
            expirationCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            expirationCellStyle.BackColor = System.Drawing.Color.White;
            expirationCellStyle.Font = new System.Drawing.Font("Open Sans Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            expirationCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            expirationCellStyle.SelectionBackColor = System.Drawing.Color.White;
            expirationCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            expirationCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.clExpiration.DefaultCellStyle = expirationCellStyle;
            resources.ApplyResources(this.clExpiration, "clExpiration");
            this.clExpiration.Name = "clExpiration";
            this.clExpiration.ReadOnly = true;
            this.clExpiration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.White;
            this.btnAdd.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ForeColor = System.Drawing.Color.Black;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblLicenseFormat
            // 
            resources.ApplyResources(this.lblLicenseFormat, "lblLicenseFormat");
            this.lblLicenseFormat.Name = "lblLicenseFormat";
            // 
            // txbLicense
            // 
            resources.ApplyResources(this.txbLicense, "txbLicense");
            this.txbLicense.Name = "txbLicense";
            // 
            // lblLicense
            // 
            resources.ApplyResources(this.lblLicense, "lblLicense");
            this.lblLicense.Name = "lblLicense";
            // 
            // lblSiteMsg
            // 
            resources.ApplyResources(this.lblSiteMsg, "lblSiteMsg");
            this.lblSiteMsg.Name = "lblSiteMsg";
            // 
            // txbSiteMsg
            // 
            resources.ApplyResources(this.txbSiteMsg, "txbSiteMsg");
            this.txbSiteMsg.Name = "txbSiteMsg";
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.pnlMiddle, "pnlMiddle");
            this.pnlMiddle.Name = "pnlMiddle";
            // 
            // lblLicenseRequired
            // 
            resources.ApplyResources(this.lblLicenseRequired, "lblLicenseRequired");
            this.lblLicenseRequired.BackColor = System.Drawing.Color.White;
            this.lblLicenseRequired.ForeColor = System.Drawing.Color.DarkGray;
            this.lblLicenseRequired.Name = "lblLicenseRequired";
            // 
            // lblSiteMsgRequired
            // 
            resources.ApplyResources(this.lblSiteMsgRequired, "lblSiteMsgRequired");
            this.lblSiteMsgRequired.BackColor = System.Drawing.Color.White;
            this.lblSiteMsgRequired.ForeColor = System.Drawing.Color.DarkGray;
            this.lblSiteMsgRequired.Name = "lblSiteMsgRequired";
            // 
            // ProductLicensing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblSiteMsgRequired);
            this.Controls.Add(this.lblLicenseRequired);
            this.Controls.Add(this.pnlMiddle);
            this.Controls.Add(this.lblSiteMsg);
            this.Controls.Add(this.txbSiteMsg);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.txbLicense);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblLicenseFormat);
            this.Controls.Add(this.dgvKeys);
            this.Name = "ProductLicensing";
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeys)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvKeys;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblLicenseFormat;
        private System.Windows.Forms.TextBox txbLicense;
        private System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.Label lblSiteMsg;
        private System.Windows.Forms.TextBox txbSiteMsg;
        private System.Windows.Forms.Panel pnlMiddle;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn clLicense;
        private System.Windows.Forms.DataGridViewTextBoxColumn clSiteMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn clExpiration;
        private System.Windows.Forms.Label lblLicenseRequired;
        private System.Windows.Forms.Label lblSiteMsgRequired;
    }
}
