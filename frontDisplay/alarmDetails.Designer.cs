namespace frontDisplay
{
    partial class alarmDetails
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
            this.mainLab = new System.Windows.Forms.Label();
            this.lstAlm = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainLab
            // 
            this.mainLab.AutoSize = true;
            this.mainLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainLab.ForeColor = System.Drawing.Color.Red;
            this.mainLab.Location = new System.Drawing.Point(12, 9);
            this.mainLab.Name = "mainLab";
            this.mainLab.Size = new System.Drawing.Size(121, 20);
            this.mainLab.TabIndex = 0;
            this.mainLab.Tag = "#L8";
            this.mainLab.Text = "Active alarms:";
            // 
            // lstAlm
            // 
            this.lstAlm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstAlm.FormattingEnabled = true;
            this.lstAlm.ItemHeight = 16;
            this.lstAlm.Location = new System.Drawing.Point(16, 51);
            this.lstAlm.Name = "lstAlm";
            this.lstAlm.Size = new System.Drawing.Size(196, 84);
            this.lstAlm.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(73, 152);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Tag = "#B10";
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // alarmDetails
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 187);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lstAlm);
            this.Controls.Add(this.mainLab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "alarmDetails";
            this.Tag = "#F5";
            this.Text = "Alarm details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mainLab;
        private System.Windows.Forms.ListBox lstAlm;
        private System.Windows.Forms.Button btnOk;
    }
}
