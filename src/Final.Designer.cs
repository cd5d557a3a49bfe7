namespace Installer.UIL
{
    partial class Final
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
            this.webFinal = new System.Windows.Forms.WebBrowser();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmrAdRotator = new System.Windows.Forms.Timer(this.components);
            this.wbFinish = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webFinal
            // 
            this.webFinal.ContextMenuStrip = this.contextMenuStrip1;
            this.webFinal.Location = new System.Drawing.Point(0, 0);
            this.webFinal.MinimumSize = new System.Drawing.Size(20, 20);
            this.webFinal.Name = "webFinal";
            this.webFinal.ScrollBarsEnabled = false;
            this.webFinal.Size = new System.Drawing.Size(654, 392);
            this.webFinal.TabIndex = 1;
            this.webFinal.Url = new System.Uri("", System.UriKind.Relative);
            this.webFinal.WebBrowserShortcutsEnabled = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // tmrAdRotator
            // 
            this.tmrAdRotator.Interval = 5000;
            // 
            // wbFinish
            // 
            this.wbFinish.Location = new System.Drawing.Point(13, 10);
            this.wbFinish.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbFinish.Name = "wbFinish";
            this.wbFinish.ScrollBarsEnabled = false;
            this.wbFinish.Size = new System.Drawing.Size(620, 284);
            this.wbFinish.TabIndex = 3;
            this.wbFinish.Url = new System.Uri("", System.UriKind.Relative);
            this.wbFinish.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbFinish_DocumentCompleted);
            // 
            // Final
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.wbFinish);
            this.Controls.Add(this.webFinal);
            this.Name = "Final";
            this.Size = new System.Drawing.Size(654, 392);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser webFinal;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Timer tmrAdRotator;
        private System.Windows.Forms.WebBrowser wbFinish;
    }
}
