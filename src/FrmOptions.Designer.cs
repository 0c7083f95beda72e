namespace VelmeVik
{
    partial class FrmOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOptions));
            this.chkLogging = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonLogFile = new System.Windows.Forms.Button();
            this.txtLogFileName = new System.Windows.Forms.TextBox();
            this.checkBoxDetailed = new System.Windows.Forms.CheckBox();
            this.checkBoxWarnIfNotSimple = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkLogging
            // 
            this.chkLogging.AutoSize = true;
            this.chkLogging.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLogging.Location = new System.Drawing.Point(12, 12);
            this.chkLogging.Name = "chkLogging";
            this.chkLogging.Size = new System.Drawing.Size(139, 24);
            this.chkLogging.TabIndex = 15;
            this.chkLogging.Text = "&Enable Logging";
            this.chkLogging.UseVisualStyleBackColor = true;
            this.chkLogging.CheckedChanged += new System.EventHandler(this.chkLogging_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 20);
            this.label2.TabIndex = 18;
            this.label2.Text = "&Log file name:";
            // 
            // buttonLogFile
            // 
            this.buttonLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLogFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLogFile.Location = new System.Drawing.Point(416, 62);
            this.buttonLogFile.Name = "buttonLogFile";
            this.buttonLogFile.Size = new System.Drawing.Size(37, 26);
            this.buttonLogFile.TabIndex = 17;
            this.buttonLogFile.Text = "...";
            this.buttonLogFile.UseVisualStyleBackColor = true;
            this.buttonLogFile.Click += new System.EventHandler(this.buttonLogFile_Click);
            // 
            // txtLogFileName
            // 
            this.txtLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLogFileName.Location = new System.Drawing.Point(12, 62);
            this.txtLogFileName.Name = "txtLogFileName";
            this.txtLogFileName.Size = new System.Drawing.Size(398, 26);
            this.txtLogFileName.TabIndex = 16;
            // 
            // checkBoxDetailed
            // 
            this.checkBoxDetailed.AutoSize = true;
            this.checkBoxDetailed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDetailed.Location = new System.Drawing.Point(182, 12);
            this.checkBoxDetailed.Name = "checkBoxDetailed";
            this.checkBoxDetailed.Size = new System.Drawing.Size(202, 24);
            this.checkBoxDetailed.TabIndex = 19;
            this.checkBoxDetailed.Text = "Enable &Detailed Logging";
            this.checkBoxDetailed.UseVisualStyleBackColor = true;
            this.checkBoxDetailed.CheckedChanged += new System.EventHandler(this.checkBoxDetailed_CheckedChanged);
            // 
            // checkBoxWarnIfNotSimple
            // 
            this.checkBoxWarnIfNotSimple.AutoSize = true;
            this.checkBoxWarnIfNotSimple.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxWarnIfNotSimple.Location = new System.Drawing.Point(12, 94);
            this.checkBoxWarnIfNotSimple.Name = "checkBoxWarnIfNotSimple";
            this.checkBoxWarnIfNotSimple.Size = new System.Drawing.Size(449, 24);
            this.checkBoxWarnIfNotSimple.TabIndex = 20;
            this.checkBoxWarnIfNotSimple.Text = "Warn me if a database is not configured for simple backups.";
            this.checkBoxWarnIfNotSimple.UseVisualStyleBackColor = true;
            this.checkBoxWarnIfNotSimple.CheckedChanged += new System.EventHandler(this.checkBoxWarnIfNotSimple_CheckedChanged);
            // 
            // FrmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 128);
            this.Controls.Add(this.checkBoxWarnIfNotSimple);
            this.Controls.Add(this.checkBoxDetailed);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonLogFile);
            this.Controls.Add(this.txtLogFileName);
            this.Controls.Add(this.chkLogging);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOptions";
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOptions_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkLogging;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonLogFile;
        private System.Windows.Forms.TextBox txtLogFileName;
        private System.Windows.Forms.CheckBox checkBoxDetailed;
        private System.Windows.Forms.CheckBox checkBoxWarnIfNotSimple;
    }
}
