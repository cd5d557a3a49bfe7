namespace Installer.UIL
{
    partial class LicenseAgreement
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseAgreement));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblagreement = new System.Windows.Forms.Label();
            this.chbIaccept = new System.Windows.Forms.CheckBox();
            this.rtbAgreement = new System.Windows.Forms.RichTextBox();
            this.installerDetailsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installerDetailsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblagreement);
            this.panel1.Controls.Add(this.chbIaccept);
            this.panel1.Controls.Add(this.rtbAgreement);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblagreement
            // 
            resources.ApplyResources(this.lblagreement, "lblagreement");
            this.lblagreement.ForeColor = System.Drawing.Color.Black;
            this.lblagreement.Name = "lblagreement";
            // 
            // chbIaccept
            // 
            resources.ApplyResources(this.chbIaccept, "chbIaccept");
            this.chbIaccept.Name = "chbIaccept";
            this.chbIaccept.UseVisualStyleBackColor = true;
            this.chbIaccept.CheckedChanged += new System.EventHandler(this.chbIaccept_CheckedChanged);
            // 
            // rtbAgreement
            // 
            this.rtbAgreement.BackColor = System.Drawing.Color.White;
            this.rtbAgreement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbAgreement.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.rtbAgreement, "rtbAgreement");
            this.rtbAgreement.Name = "rtbAgreement";
            this.rtbAgreement.ReadOnly = true;
            this.rtbAgreement.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbAgreement_LinkClicked);
            // 
            // installerDetailsBindingSource
            // 
            this.installerDetailsBindingSource.DataSource = typeof(Installer.BLL.InstallerDetails);
            // 
            // LicenseAgreement
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.installerDetailsBindingSource, "Agreement", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "LicenseAgreement";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installerDetailsBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingSource installerDetailsBindingSource;
        private System.Windows.Forms.RichTextBox rtbAgreement;
        private System.Windows.Forms.Label lblagreement;
        private System.Windows.Forms.CheckBox chbIaccept;
    }
}
