namespace frontDisplay
{
    partial class frmWriteProgr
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
            this.barWritten = new System.Windows.Forms.ProgressBar();
            this.barVerified = new System.Windows.Forms.ProgressBar();
            this.writtenLab = new System.Windows.Forms.Label();
            this.verifiedLab = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // barWritten
            // 
            this.barWritten.Location = new System.Drawing.Point(12, 12);
            this.barWritten.Name = "barWritten";
            this.barWritten.Size = new System.Drawing.Size(260, 23);
            this.barWritten.TabIndex = 0;
            // 
            // barVerified
            // 
            this.barVerified.Location = new System.Drawing.Point(12, 81);
            this.barVerified.Name = "barVerified";
            this.barVerified.Size = new System.Drawing.Size(260, 23);
            this.barVerified.TabIndex = 1;
            // 
            // writtenLab
            // 
            this.writtenLab.AutoSize = true;
            this.writtenLab.Location = new System.Drawing.Point(121, 38);
            this.writtenLab.Name = "writtenLab";
            this.writtenLab.Size = new System.Drawing.Size(41, 13);
            this.writtenLab.TabIndex = 2;
            this.writtenLab.Tag = "#L9";
            this.writtenLab.Text = "Written";
            // 
            // verifiedLab
            // 
            this.verifiedLab.AutoSize = true;
            this.verifiedLab.Location = new System.Drawing.Point(120, 107);
            this.verifiedLab.Name = "verifiedLab";
            this.verifiedLab.Size = new System.Drawing.Size(42, 13);
            this.verifiedLab.TabIndex = 3;
            this.verifiedLab.Tag = "#L10";
            this.verifiedLab.Text = "Verified";
            // 
            // frmWriteProgr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 132);
            this.Controls.Add(this.verifiedLab);
            this.Controls.Add(this.writtenLab);
            this.Controls.Add(this.barVerified);
            this.Controls.Add(this.barWritten);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWriteProgr";
            this.Tag = "#F6";
            this.Text = "Write progress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar barWritten;
        private System.Windows.Forms.ProgressBar barVerified;
        private System.Windows.Forms.Label writtenLab;
        private System.Windows.Forms.Label verifiedLab;
    }
}
