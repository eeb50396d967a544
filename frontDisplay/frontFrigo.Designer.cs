namespace frontDisplay
{
    partial class frontFrigo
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
            this.components = new System.ComponentModel.Container();
            this.labSer = new System.Windows.Forms.Label();
            this.labTemp = new System.Windows.Forms.Label();
            this.labIP = new System.Windows.Forms.Label();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.front = new System.Windows.Forms.Panel();
            this.mnuFront = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.idLab = new System.Windows.Forms.Label();
            this.labId = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.labErr = new System.Windows.Forms.Label();
            this.updLab = new System.Windows.Forms.Label();
            this.labUpd = new System.Windows.Forms.Label();
            this.btnDetails = new System.Windows.Forms.Button();
            this.labAlm = new System.Windows.Forms.Label();
            this.tempLab = new System.Windows.Forms.Label();
            this.modLab = new System.Windows.Forms.Label();
            this.serLab = new System.Windows.Forms.Label();
            this.labMODEL = new System.Windows.Forms.Label();
            this.front.SuspendLayout();
            this.mnuFront.SuspendLayout();
            this.SuspendLayout();
            // 
            // labSer
            // 
            this.labSer.AutoSize = true;
            this.labSer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labSer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSer.Location = new System.Drawing.Point(67, 1);
            this.labSer.Name = "labSer";
            this.labSer.Size = new System.Drawing.Size(56, 18);
            this.labSer.TabIndex = 0;
            this.labSer.Text = "labSer";
            this.labSer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labTemp
            // 
            this.labTemp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTemp.Location = new System.Drawing.Point(158, 89);
            this.labTemp.Name = "labTemp";
            this.labTemp.Size = new System.Drawing.Size(125, 35);
            this.labTemp.TabIndex = 1;
            this.labTemp.Text = "labTemp";
            this.labTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labIP
            // 
            this.labIP.AutoSize = true;
            this.labIP.Location = new System.Drawing.Point(3, 154);
            this.labIP.Name = "labIP";
            this.labIP.Size = new System.Drawing.Size(31, 13);
            this.labIP.TabIndex = 2;
            this.labIP.Text = "labIP";
            // 
            // pollTimer
            // 
            this.pollTimer.Tick += new System.EventHandler(this.pollTimer_Tick);
            // 
            // front
            // 
            this.front.BackColor = System.Drawing.SystemColors.Control;
            this.front.ContextMenuStrip = this.mnuFront;
            this.front.Controls.Add(this.idLab);
            this.front.Controls.Add(this.labId);
            this.front.Controls.Add(this.btnClose);
            this.front.Controls.Add(this.btnLoad);
            this.front.Controls.Add(this.labErr);
            this.front.Controls.Add(this.updLab);
            this.front.Controls.Add(this.labUpd);
            this.front.Controls.Add(this.btnDetails);
            this.front.Controls.Add(this.labAlm);
            this.front.Controls.Add(this.tempLab);
            this.front.Controls.Add(this.modLab);
            this.front.Controls.Add(this.serLab);
            this.front.Controls.Add(this.labMODEL);
            this.front.Controls.Add(this.labSer);
            this.front.Controls.Add(this.labTemp);
            this.front.Controls.Add(this.labIP);
            this.front.Location = new System.Drawing.Point(3, 3);
            this.front.Name = "front";
            this.front.Size = new System.Drawing.Size(290, 175);
            this.front.TabIndex = 5;
            // 
            // mnuFront
            // 
            this.mnuFront.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.mnuFront.Name = "mnuFront";
            this.mnuFront.Size = new System.Drawing.Size(114, 92);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.loadToolStripMenuItem.Text = "Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // idLab
            // 
            this.idLab.AutoSize = true;
            this.idLab.Location = new System.Drawing.Point(3, 47);
            this.idLab.Name = "idLab";
            this.idLab.Size = new System.Drawing.Size(21, 13);
            this.idLab.TabIndex = 16;
            this.idLab.Tag = "#L18";
            this.idLab.Text = "ID:";
            // 
            // labId
            // 
            this.labId.AutoSize = true;
            this.labId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labId.Location = new System.Drawing.Point(66, 45);
            this.labId.Name = "labId";
            this.labId.Size = new System.Drawing.Size(45, 18);
            this.labId.TabIndex = 15;
            this.labId.Text = "labId";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Red;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(262, 3);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(25, 21);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(210, 149);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 22);
            this.btnLoad.TabIndex = 13;
            this.btnLoad.Tag = "#B11";
            this.btnLoad.Text = "Load...";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // labErr
            // 
            this.labErr.AutoSize = true;
            this.labErr.Location = new System.Drawing.Point(222, 133);
            this.labErr.Name = "labErr";
            this.labErr.Size = new System.Drawing.Size(46, 13);
            this.labErr.TabIndex = 12;
            this.labErr.Tag = "#L15";
            this.labErr.Text = "Errors: 0";
            // 
            // updLab
            // 
            this.updLab.AutoSize = true;
            this.updLab.Location = new System.Drawing.Point(7, 134);
            this.updLab.Name = "updLab";
            this.updLab.Size = new System.Drawing.Size(66, 13);
            this.updLab.TabIndex = 11;
            this.updLab.Tag = "#L14";
            this.updLab.Text = "Last update:";
            // 
            // labUpd
            // 
            this.labUpd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labUpd.AutoSize = true;
            this.labUpd.Location = new System.Drawing.Point(132, 133);
            this.labUpd.Name = "labUpd";
            this.labUpd.Size = new System.Drawing.Size(41, 13);
            this.labUpd.TabIndex = 10;
            this.labUpd.Text = "labUpd";
            this.labUpd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnDetails
            // 
            this.btnDetails.AutoSize = true;
            this.btnDetails.Location = new System.Drawing.Point(6, 99);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(49, 23);
            this.btnDetails.TabIndex = 9;
            this.btnDetails.Tag = "#B12";
            this.btnDetails.Text = "Details";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // labAlm
            // 
            this.labAlm.AutoSize = true;
            this.labAlm.BackColor = System.Drawing.Color.Red;
            this.labAlm.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labAlm.ForeColor = System.Drawing.Color.Thistle;
            this.labAlm.Location = new System.Drawing.Point(63, 99);
            this.labAlm.Name = "labAlm";
            this.labAlm.Size = new System.Drawing.Size(57, 20);
            this.labAlm.TabIndex = 8;
            this.labAlm.Text = "labAlm";
            // 
            // tempLab
            // 
            this.tempLab.AutoSize = true;
            this.tempLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tempLab.Location = new System.Drawing.Point(159, 73);
            this.tempLab.Name = "tempLab";
            this.tempLab.Size = new System.Drawing.Size(89, 16);
            this.tempLab.TabIndex = 7;
            this.tempLab.Tag = "#L13";
            this.tempLab.Text = "Temperature:";
            // 
            // modLab
            // 
            this.modLab.AutoSize = true;
            this.modLab.Location = new System.Drawing.Point(3, 25);
            this.modLab.Name = "modLab";
            this.modLab.Size = new System.Drawing.Size(48, 13);
            this.modLab.TabIndex = 6;
            this.modLab.Tag = "#L12";
            this.modLab.Text = "MODEL:";
            // 
            // serLab
            // 
            this.serLab.AutoSize = true;
            this.serLab.Location = new System.Drawing.Point(3, 3);
            this.serLab.Name = "serLab";
            this.serLab.Size = new System.Drawing.Size(36, 13);
            this.serLab.TabIndex = 5;
            this.serLab.Tag = "#L11";
            this.serLab.Text = "Serial:";
            // 
            // labMODEL
            // 
            this.labMODEL.AutoSize = true;
            this.labMODEL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labMODEL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labMODEL.Location = new System.Drawing.Point(66, 23);
            this.labMODEL.Name = "labMODEL";
            this.labMODEL.Size = new System.Drawing.Size(84, 18);
            this.labMODEL.TabIndex = 4;
            this.labMODEL.Text = "labMODEL";
            // 
            // frontFrigo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.OrangeRed;
            this.Controls.Add(this.front);
            this.Name = "frontFrigo";
            this.Size = new System.Drawing.Size(296, 181);
            this.front.ResumeLayout(false);
            this.front.PerformLayout();
            this.mnuFront.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labSer;
        private System.Windows.Forms.Label labTemp;
        private System.Windows.Forms.Label labIP;
        private System.Windows.Forms.Timer pollTimer;
        private System.Windows.Forms.Panel front;
        private System.Windows.Forms.Label labMODEL;
        private System.Windows.Forms.Label tempLab;
        private System.Windows.Forms.Label modLab;
        private System.Windows.Forms.Label serLab;
        private System.Windows.Forms.Label labAlm;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Label labUpd;
        private System.Windows.Forms.Label updLab;
        private System.Windows.Forms.ContextMenuStrip mnuFront;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.Label labErr;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label idLab;
        private System.Windows.Forms.Label labId;
    }
}
