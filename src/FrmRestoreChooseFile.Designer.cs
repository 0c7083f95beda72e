using System.Drawing;
using System.Windows.Forms;

namespace VelmeVik
{
    partial class FrmRestoreChooseFile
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
            this.label1 = new Label();
            this.labelFile = new Label();
            this.listBackups = new ListView();
            this.column0 = new ColumnHeader();
            this.column1 = new ColumnHeader();
            this.column2 = new ColumnHeader();
            this.column3 = new ColumnHeader();
            this.column4 = new ColumnHeader();
            this.column5 = new ColumnHeader();
            this.column6 = new ColumnHeader();
            this.column7 = new ColumnHeader();
            this.column8 = new ColumnHeader();
            this.column9 = new ColumnHeader();
            this.column10 = new ColumnHeader();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(382, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "This file holds more than one backup. Select the one to restore:";
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new Point(9, 34);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new Size(0, 13);
            this.labelFile.TabIndex = 1;
            // 
            // listBackups
            // 
            this.listBackups.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listBackups.Columns.AddRange(new ColumnHeader[] { this.column0, this.column1, this.column2, this.column3, this.column4, this.column5, this.column6, this.column7, this.column8, this.column9, this.column10 });
            this.listBackups.FullRowSelect = true;
            this.listBackups.HideSelection = false;
            this.listBackups.Location = new Point(12, 55);
            this.listBackups.MultiSelect = false;
            this.listBackups.Name = "listBackups";
            this.listBackups.Size = new Size(771, 181);
            this.listBackups.TabIndex = 2;
            this.listBackups.UseCompatibleStateImageBehavior = false;
            this.listBackups.View = View.Details;
            this.listBackups.SelectedIndexChanged += new System.EventHandler(this.listBackups_SelectedIndexChanged);
            this.column0.Text = "Position";
            this.column0.Width = 60;
            this.column1.Text = "Backup Name";
            this.column1.Width = 150;
            this.column2.Text = "Description";
            this.column2.Width = 150;
            this.column3.Text = "Type";
            this.column3.Width = 45;
            this.column4.Text = "Database";
            this.column4.Width = 100;
            this.column5.Text = "Version";
            this.column5.Width = 60;
            this.column6.Text = "Server";
            this.column6.Width = 120;
            this.column7.Text = "User";
            this.column7.Width = 80;
            this.column8.Text = "Expires";
            this.column8.Width = 120;
            this.column9.Text = "Compressed";
            this.column9.Width = 80;
            this.column10.Text = "Device";
            this.column10.Width = 55;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(595, 245);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(91, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(692, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(91, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmRestoreChooseFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(795, 287);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listBackups);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.label1);
            this.Name = "FrmRestoreChooseFile";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select a backup";
            this.Load += new System.EventHandler(this.FrmRestoreChooseFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label labelFile;
        private ListView listBackups;
        private ColumnHeader column0;
        private ColumnHeader column1;
        private ColumnHeader column2;
        private ColumnHeader column3;
        private ColumnHeader column4;
        private ColumnHeader column5;
        private ColumnHeader column6;
        private ColumnHeader column7;
        private ColumnHeader column8;
        private ColumnHeader column9;
        private ColumnHeader column10;
        private Button btnOK;
        private Button btnCancel;
    }
}
