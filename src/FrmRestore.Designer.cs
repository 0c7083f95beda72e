using System.Drawing;
using System.Windows.Forms;

namespace VelmeVik
{
    partial class FrmRestore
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRestore));
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.btnConnect = new Button();
            this.chkWindows = new CheckBox();
            this.label4 = new Label();
            this.lblStatus = new Label();
            this.btnRestore = new Button();
            this.txtPassword = new TextBox();
            this.label5 = new Label();
            this.txtLogonID = new TextBox();
            this.comboBoxInstances = new ComboBox();
            this.saveFileDialog1 = new SaveFileDialog();
            this.timer1 = new Timer(this.components);
            this.groupBox1 = new GroupBox();
            this.buttonSearch = new Button();
            this.labelInstanceName = new Label();
            this.groupBox2 = new GroupBox();
            this.textDBName = new TextBox();
            this.radioEnter = new RadioButton();
            this.label1 = new Label();
            this.comboDatabases = new ComboBox();
            this.radioSelect = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.label2 = new Label();
            this.btnFindFile = new Button();
            this.txtRestoreFile = new TextBox();
            this.groupBox4 = new GroupBox();
            this.label7 = new Label();
            this.button2 = new Button();
            this.textDBLDF = new TextBox();
            this.label3 = new Label();
            this.button1 = new Button();
            this.textDBMDF = new TextBox();
            this.labelVersion = new Label();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(795, 29);
            this.menuStrip1.TabIndex = 24;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Font = new Font("Segoe UI", 12F);
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(46, 25);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(118, 26);
            this.exitToolStripMenuItem.Text = "&Close";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnConnect.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.Location = new Point(146, 161);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(106, 30);
            this.btnConnect.TabIndex = 15;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // chkWindows
            // 
            this.chkWindows.AutoSize = true;
            this.chkWindows.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkWindows.Location = new Point(10, 123);
            this.chkWindows.Name = "chkWindows";
            this.chkWindows.Size = new Size(186, 24);
            this.chkWindows.TabIndex = 14;
            this.chkWindows.Text = "Use Windows Security";
            this.chkWindows.UseVisualStyleBackColor = true;
            this.chkWindows.CheckedChanged += new System.EventHandler(this.chkWindows_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(8, 97);
            this.label4.Name = "label4";
            this.label4.Size = new Size(82, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "LogOn ID:";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Dock = DockStyle.Bottom;
            this.lblStatus.Location = new Point(0, 410);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(70, 13);
            this.lblStatus.TabIndex = 17;
            this.lblStatus.Text = "Please wait...";
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = AnchorStyles.Bottom;
            this.btnRestore.AutoSize = true;
            this.btnRestore.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnRestore.Enabled = false;
            this.btnRestore.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnRestore.Location = new Point(337, 379);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new Size(109, 30);
            this.btnRestore.TabIndex = 19;
            this.btnRestore.Text = "Restore now";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new Point(273, 97);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(106, 26);
            this.txtPassword.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(191, 100);
            this.label5.Name = "label5";
            this.label5.Size = new Size(82, 20);
            this.label5.TabIndex = 11;
            this.label5.Text = "Password:";
            // 
            // txtLogonID
            // 
            this.txtLogonID.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtLogonID.Location = new Point(96, 97);
            this.txtLogonID.Name = "txtLogonID";
            this.txtLogonID.Size = new Size(98, 26);
            this.txtLogonID.TabIndex = 12;
            // 
            // comboBoxInstances
            // 
            this.comboBoxInstances.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxInstances.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxInstances.FormattingEnabled = true;
            this.comboBoxInstances.Location = new Point(10, 39);
            this.comboBoxInstances.Name = "comboBoxInstances";
            this.comboBoxInstances.Size = new Size(289, 28);
            this.comboBoxInstances.TabIndex = 9;
            this.comboBoxInstances.SelectedIndexChanged += new System.EventHandler(this.comboBoxInstances_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelVersion);
            this.groupBox1.Controls.Add(this.buttonSearch);
            this.groupBox1.Controls.Add(this.btnConnect);
            this.groupBox1.Controls.Add(this.chkWindows);
            this.groupBox1.Controls.Add(this.labelInstanceName);
            this.groupBox1.Controls.Add(this.comboBoxInstances);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtLogonID);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new Point(12, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(383, 197);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Step 1";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonSearch.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonSearch.Location = new Point(305, 39);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(72, 30);
            this.buttonSearch.TabIndex = 18;
            this.buttonSearch.Text = "&Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // labelInstanceName
            // 
            this.labelInstanceName.AutoSize = true;
            this.labelInstanceName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelInstanceName.Location = new Point(6, 16);
            this.labelInstanceName.Name = "labelInstanceName";
            this.labelInstanceName.Size = new Size(219, 20);
            this.labelInstanceName.TabIndex = 8;
            this.labelInstanceName.Text = "Select a SQL Server Instance";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.textDBName);
            this.groupBox2.Controls.Add(this.radioEnter);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.comboDatabases);
            this.groupBox2.Controls.Add(this.radioSelect);
            this.groupBox2.Location = new Point(401, 32);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(383, 197);
            this.groupBox2.TabIndex = 27;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Step 2";
            // 
            // textDBName
            // 
            this.textDBName.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textDBName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textDBName.Location = new Point(29, 123);
            this.textDBName.Name = "textDBName";
            this.textDBName.Size = new Size(290, 26);
            this.textDBName.TabIndex = 34;
            this.textDBName.Visible = false;
            this.textDBName.TextChanged += new System.EventHandler(this.textDBName_TextChanged);
            // 
            // radioEnter
            // 
            this.radioEnter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.radioEnter.AutoSize = true;
            this.radioEnter.Font = new Font("Microsoft Sans Serif", 12F);
            this.radioEnter.Location = new Point(10, 93);
            this.radioEnter.Name = "radioEnter";
            this.radioEnter.Size = new Size(324, 24);
            this.radioEnter.TabIndex = 33;
            this.radioEnter.TabStop = true;
            this.radioEnter.Text = "Enter the name of the database to create:";
            this.radioEnter.UseVisualStyleBackColor = true;
            this.radioEnter.CheckedChanged += new System.EventHandler(this.radioEnter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(133, 70);
            this.label1.Name = "label1";
            this.label1.Size = new Size(33, 20);
            this.label1.TabIndex = 32;
            this.label1.Text = "OR";
            // 
            // comboDatabases
            // 
            this.comboDatabases.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.comboDatabases.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDatabases.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboDatabases.FormattingEnabled = true;
            this.comboDatabases.Location = new Point(29, 39);
            this.comboDatabases.Name = "comboDatabases";
            this.comboDatabases.Size = new Size(290, 28);
            this.comboDatabases.TabIndex = 30;
            // 
            // radioSelect
            // 
            this.radioSelect.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.radioSelect.AutoSize = true;
            this.radioSelect.Checked = true;
            this.radioSelect.Font = new Font("Microsoft Sans Serif", 12F);
            this.radioSelect.Location = new Point(10, 16);
            this.radioSelect.Name = "radioSelect";
            this.radioSelect.Size = new Size(245, 24);
            this.radioSelect.TabIndex = 31;
            this.radioSelect.TabStop = true;
            this.radioSelect.Text = "Select a database to overwrite:";
            this.radioSelect.UseVisualStyleBackColor = true;
            this.radioSelect.CheckedChanged += new System.EventHandler(this.radioSelect_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.btnFindFile);
            this.groupBox3.Controls.Add(this.txtRestoreFile);
            this.groupBox3.Location = new Point(12, 235);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(383, 135);
            this.groupBox3.TabIndex = 28;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Step 3";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(341, 20);
            this.label2.TabIndex = 13;
            this.label2.Text = "Select a file containing the SQL Server backup:";
            // 
            // btnFindFile
            // 
            this.btnFindFile.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnFindFile.Location = new Point(325, 39);
            this.btnFindFile.Name = "btnFindFile";
            this.btnFindFile.Size = new Size(37, 26);
            this.btnFindFile.TabIndex = 12;
            this.btnFindFile.Text = "...";
            this.btnFindFile.UseVisualStyleBackColor = true;
            this.btnFindFile.Click += new System.EventHandler(this.btnFindFile_Click_1);
            // 
            // txtRestoreFile
            // 
            this.txtRestoreFile.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtRestoreFile.Location = new Point(6, 39);
            this.txtRestoreFile.Name = "txtRestoreFile";
            this.txtRestoreFile.Size = new Size(313, 26);
            this.txtRestoreFile.TabIndex = 11;
            this.txtRestoreFile.TextChanged += new System.EventHandler(this.txtRestoreFile_TextChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.textDBLDF);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Controls.Add(this.textDBMDF);
            this.groupBox4.Location = new Point(401, 235);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(382, 135);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Step 4";
            this.groupBox4.Visible = false;
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(6, 68);
            this.label7.Name = "label7";
            this.label7.Size = new Size(334, 20);
            this.label7.TabIndex = 19;
            this.label7.Text = "Select the folder/file for the database log. (.ldf)";
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Right;
            this.button2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new Point(325, 91);
            this.button2.MinimumSize = new Size(37, 26);
            this.button2.Name = "button2";
            this.button2.Size = new Size(37, 26);
            this.button2.TabIndex = 18;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textDBLDF
            // 
            this.textDBLDF.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textDBLDF.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textDBLDF.Location = new Point(6, 91);
            this.textDBLDF.Name = "textDBLDF";
            this.textDBLDF.Size = new Size(313, 26);
            this.textDBLDF.TabIndex = 17;
            this.textDBLDF.TextChanged += new System.EventHandler(this.textDBLDF_TextChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(355, 20);
            this.label3.TabIndex = 16;
            this.label3.Text = "Select the folder/file for the database data. (.mdf)";
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Right;
            this.button1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new Point(325, 39);
            this.button1.Name = "button1";
            this.button1.Size = new Size(37, 26);
            this.button1.TabIndex = 15;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textDBMDF
            // 
            this.textDBMDF.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textDBMDF.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textDBMDF.Location = new Point(6, 39);
            this.textDBMDF.Name = "textDBMDF";
            this.textDBMDF.Size = new Size(313, 26);
            this.textDBMDF.TabIndex = 14;
            this.textDBMDF.TextChanged += new System.EventHandler(this.textDBMDF_TextChanged);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.Location = new Point(9, 70);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(252, 16);
            this.labelVersion.TabIndex = 19;
            this.labelVersion.Text = "Version xyz... is the version of SQL Server";
            // 
            // FrmRestore
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(795, 423);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(811, 459);
            this.Name = "FrmRestore";
            this.Text = "Simple SQL Backup 0.66 (Northwind Tooling Co.) - Restore a database";
            this.Load += new System.EventHandler(this.frmRestore_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Button btnConnect;
        private CheckBox chkWindows;
        private Label label4;
        private Label lblStatus;
        private Button btnRestore;
        private TextBox txtPassword;
        private Label label5;
        private TextBox txtLogonID;
        private ComboBox comboBoxInstances;
        private SaveFileDialog saveFileDialog1;
        private Timer timer1;
        private GroupBox groupBox1;
        private Label labelInstanceName;
        private GroupBox groupBox2;
        private RadioButton radioEnter;
        private Label label1;
        private RadioButton radioSelect;
        private ComboBox comboDatabases;
        private TextBox textDBName;
        private GroupBox groupBox3;
        private Label label2;
        private Button btnFindFile;
        private TextBox txtRestoreFile;
        private GroupBox groupBox4;
        private Label label7;
        private Button button2;
        private TextBox textDBLDF;
        private Label label3;
        private Button button1;
        private TextBox textDBMDF;
        private Button buttonSearch;
        private Label labelVersion;
    }
}
