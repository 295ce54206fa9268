namespace MelnoRel.Ribbon
{
    partial class FrmSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettings));
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.btnTema = new System.Windows.Forms.Button();
            this.btnHjelp = new System.Windows.Forms.Button();
            this.btnOm = new System.Windows.Forms.Button();
            this.btnVilkaar = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.labInfoText = new System.Windows.Forms.Label();
            this.chkAutoKorrektur = new System.Windows.Forms.CheckBox();
            this.cmbHotkey = new System.Windows.Forms.ComboBox();
            this.labHotkey = new System.Windows.Forms.Label();
            this.labHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.labPort = new System.Windows.Forms.Label();
            this.cmbMerk = new System.Windows.Forms.ComboBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.labMerk = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labActive = new System.Windows.Forms.Label();
            this.labAvail = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btnFjern = new System.Windows.Forms.Button();
            this.btnTilfoj = new System.Windows.Forms.Button();
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.grpSettings.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSettings
            // 
            this.grpSettings.BackColor = System.Drawing.SystemColors.Desktop;
            this.grpSettings.Controls.Add(this.btnTema);
            this.grpSettings.Controls.Add(this.btnHjelp);
            this.grpSettings.Controls.Add(this.btnOm);
            this.grpSettings.Controls.Add(this.btnVilkaar);
            this.grpSettings.Controls.Add(this.groupBox2);
            this.grpSettings.Controls.Add(this.groupBox1);
            this.grpSettings.ForeColor = System.Drawing.SystemColors.Desktop;
            this.grpSettings.Location = new System.Drawing.Point(12, 12);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(579, 327);
            this.grpSettings.TabIndex = 0;
            this.grpSettings.TabStop = false;
            // 
            // btnTema
            // 
            this.btnTema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTema.AutoSize = true;
            this.btnTema.BackColor = System.Drawing.SystemColors.InfoText;
            this.btnTema.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTema.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnTema.Location = new System.Drawing.Point(6, 292);
            this.btnTema.Name = "btnTema";
            this.btnTema.Size = new System.Drawing.Size(116, 25);
            this.btnTema.TabIndex = 15;
            this.btnTema.Text = "Font / Farge";
            this.btnTema.UseVisualStyleBackColor = false;
            this.btnTema.Click += new System.EventHandler(this.btnTema_Click);
            // 
            // btnHjelp
            // 
            this.btnHjelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHjelp.AutoSize = true;
            this.btnHjelp.BackColor = System.Drawing.SystemColors.InfoText;
            this.btnHjelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHjelp.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnHjelp.Location = new System.Drawing.Point(128, 292);
            this.btnHjelp.Name = "btnHjelp";
            this.btnHjelp.Size = new System.Drawing.Size(108, 25);
            this.btnHjelp.TabIndex = 12;
            this.btnHjelp.UseVisualStyleBackColor = false;
            this.btnHjelp.Click += new System.EventHandler(this.btnHjelp_Click);
            // 
            // btnOm
            // 
            this.btnOm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOm.AutoSize = true;
            this.btnOm.BackColor = System.Drawing.SystemColors.InfoText;
            this.btnOm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOm.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOm.Location = new System.Drawing.Point(466, 292);
            this.btnOm.Name = "btnOm";
            this.btnOm.Size = new System.Drawing.Size(107, 25);
            this.btnOm.TabIndex = 14;
            this.btnOm.Text = "Om";
            this.btnOm.UseVisualStyleBackColor = false;
            this.btnOm.Click += new System.EventHandler(this.btnOm_Click);
            // 
            // btnVilkaar
            // 
            this.btnVilkaar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnVilkaar.AutoSize = true;
            this.btnVilkaar.BackColor = System.Drawing.SystemColors.InfoText;
            this.btnVilkaar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVilkaar.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnVilkaar.Location = new System.Drawing.Point(242, 292);
            this.btnVilkaar.Name = "btnVilkaar";
            this.btnVilkaar.Size = new System.Drawing.Size(217, 25);
            this.btnVilkaar.TabIndex = 13;
            this.btnVilkaar.UseVisualStyleBackColor = false;
            this.btnVilkaar.Click += new System.EventHandler(this.btnVilkaar_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.grpInfo);
            this.groupBox2.Controls.Add(this.chkAutoKorrektur);
            this.groupBox2.Controls.Add(this.cmbHotkey);
            this.groupBox2.Controls.Add(this.labHotkey);
            this.groupBox2.Controls.Add(this.labHost);
            this.groupBox2.Controls.Add(this.txtHost);
            this.groupBox2.Controls.Add(this.labPort);
            this.groupBox2.Controls.Add(this.cmbMerk);
            this.groupBox2.Controls.Add(this.txtPort);
            this.groupBox2.Controls.Add(this.labMerk);
            this.groupBox2.Location = new System.Drawing.Point(6, 204);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(567, 83);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.labInfoText);
            this.grpInfo.Location = new System.Drawing.Point(10, 16);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(540, 58);
            this.grpInfo.TabIndex = 11;
            this.grpInfo.TabStop = false;
            this.grpInfo.Enter += new System.EventHandler(this.grpInfo_Enter);
            // 
            // labInfoText
            // 
            this.labInfoText.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labInfoText.Location = new System.Drawing.Point(6, 16);
            this.labInfoText.Name = "labInfoText";
            this.labInfoText.Size = new System.Drawing.Size(465, 39);
            this.labInfoText.TabIndex = 10;
            // 
            // chkAutoKorrektur
            // 
            this.chkAutoKorrektur.AutoSize = true;
            this.chkAutoKorrektur.Location = new System.Drawing.Point(163, 123);
            this.chkAutoKorrektur.Name = "chkAutoKorrektur";
            this.chkAutoKorrektur.Size = new System.Drawing.Size(90, 17);
            this.chkAutoKorrektur.TabIndex = 12;
            this.chkAutoKorrektur.Text = "Autocorrektur";
            this.chkAutoKorrektur.UseVisualStyleBackColor = true;
            this.chkAutoKorrektur.Visible = false;
            this.chkAutoKorrektur.CheckedChanged += new System.EventHandler(this.chkAutoKorrektur_CheckedChanged);
            // 
            // cmbHotkey
            // 
            this.cmbHotkey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHotkey.Enabled = false;
            this.cmbHotkey.FormattingEnabled = true;
            this.cmbHotkey.Items.AddRange(new object[] {
            "Y",
            "O",
            "U",
            "L",
            "Æ",
            "Ø"});
            this.cmbHotkey.Location = new System.Drawing.Point(90, 156);
            this.cmbHotkey.Name = "cmbHotkey";
            this.cmbHotkey.Size = new System.Drawing.Size(67, 21);
            this.cmbHotkey.TabIndex = 9;
            this.cmbHotkey.Visible = false;
            this.cmbHotkey.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // labHotkey
            // 
            this.labHotkey.AutoSize = true;
            this.labHotkey.Enabled = false;
            this.labHotkey.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labHotkey.Location = new System.Drawing.Point(7, 159);
            this.labHotkey.Name = "labHotkey";
            this.labHotkey.Size = new System.Drawing.Size(55, 13);
            this.labHotkey.TabIndex = 8;
            this.labHotkey.Text = "labHotkey";
            this.labHotkey.Visible = false;
            // 
            // labHost
            // 
            this.labHost.AutoSize = true;
            this.labHost.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labHost.Location = new System.Drawing.Point(376, 127);
            this.labHost.Name = "labHost";
            this.labHost.Size = new System.Drawing.Size(43, 13);
            this.labHost.TabIndex = 0;
            this.labHost.Text = "labHost";
            this.labHost.Visible = false;
            // 
            // txtHost
            // 
            this.txtHost.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.txtHost.Location = new System.Drawing.Point(246, 146);
            this.txtHost.Name = "txtHost";
            this.txtHost.ReadOnly = true;
            this.txtHost.Size = new System.Drawing.Size(60, 20);
            this.txtHost.TabIndex = 1;
            this.txtHost.TabStop = false;
            this.txtHost.Visible = false;
            // 
            // labPort
            // 
            this.labPort.AutoSize = true;
            this.labPort.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labPort.Location = new System.Drawing.Point(379, 153);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(40, 13);
            this.labPort.TabIndex = 2;
            this.labPort.Text = "labPort";
            this.labPort.Visible = false;
            // 
            // cmbMerk
            // 
            this.cmbMerk.FormattingEnabled = true;
            this.cmbMerk.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cmbMerk.Location = new System.Drawing.Point(90, 123);
            this.cmbMerk.Name = "cmbMerk";
            this.cmbMerk.Size = new System.Drawing.Size(67, 21);
            this.cmbMerk.TabIndex = 7;
            this.cmbMerk.Visible = false;
            // 
            // txtPort
            // 
            this.txtPort.BackColor = System.Drawing.SystemColors.ControlDark;
            this.txtPort.Location = new System.Drawing.Point(163, 152);
            this.txtPort.Name = "txtPort";
            this.txtPort.ReadOnly = true;
            this.txtPort.Size = new System.Drawing.Size(67, 20);
            this.txtPort.TabIndex = 3;
            this.txtPort.TabStop = false;
            this.txtPort.Visible = false;
            // 
            // labMerk
            // 
            this.labMerk.AutoSize = true;
            this.labMerk.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labMerk.Location = new System.Drawing.Point(7, 127);
            this.labMerk.Name = "labMerk";
            this.labMerk.Size = new System.Drawing.Size(45, 13);
            this.labMerk.TabIndex = 6;
            this.labMerk.Text = "labMerk";
            this.labMerk.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labActive);
            this.groupBox1.Controls.Add(this.labAvail);
            this.groupBox1.Controls.Add(this.btnDefault);
            this.groupBox1.Controls.Add(this.listBox2);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.btnFjern);
            this.groupBox1.Controls.Add(this.btnTilfoj);
            this.groupBox1.Location = new System.Drawing.Point(6, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(567, 187);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // labActive
            // 
            this.labActive.AutoSize = true;
            this.labActive.Location = new System.Drawing.Point(312, 27);
            this.labActive.Name = "labActive";
            this.labActive.Size = new System.Drawing.Size(0, 13);
            this.labActive.TabIndex = 11;
            // 
            // labAvail
            // 
            this.labAvail.AutoSize = true;
            this.labAvail.Location = new System.Drawing.Point(22, 27);
            this.labAvail.Name = "labAvail";
            this.labAvail.Size = new System.Drawing.Size(0, 13);
            this.labAvail.TabIndex = 10;
            // 
            // btnDefault
            // 
            this.btnDefault.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefault.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnDefault.Location = new System.Drawing.Point(222, 108);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(91, 23);
            this.btnDefault.TabIndex = 9;
            this.btnDefault.UseVisualStyleBackColor = false;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(317, 46);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(241, 121);
            this.listBox2.TabIndex = 7;
            this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(9, 46);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(210, 121);
            this.listBox1.TabIndex = 6;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // btnFjern
            // 
            this.btnFjern.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnFjern.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFjern.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnFjern.Location = new System.Drawing.Point(222, 46);
            this.btnFjern.Name = "btnFjern";
            this.btnFjern.Size = new System.Drawing.Size(91, 23);
            this.btnFjern.TabIndex = 5;
            this.btnFjern.UseVisualStyleBackColor = false;
            this.btnFjern.Click += new System.EventHandler(this.btnFjern_Click);
            // 
            // btnTilfoj
            // 
            this.btnTilfoj.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnTilfoj.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTilfoj.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnTilfoj.Location = new System.Drawing.Point(222, 77);
            this.btnTilfoj.Name = "btnTilfoj";
            this.btnTilfoj.Size = new System.Drawing.Size(91, 23);
            this.btnTilfoj.TabIndex = 4;
            this.btnTilfoj.UseVisualStyleBackColor = false;
            this.btnTilfoj.Click += new System.EventHandler(this.btnTilfoj_Click);
            // 
            // chkDebug
            // 
            this.chkDebug.AutoSize = true;
            this.chkDebug.Location = new System.Drawing.Point(10, 354);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(15, 14);
            this.chkDebug.TabIndex = 11;
            this.chkDebug.UseVisualStyleBackColor = true;
            this.chkDebug.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.AutoSize = true;
            this.btnOk.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOk.Location = new System.Drawing.Point(435, 349);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAnnuler.AutoSize = true;
            this.btnAnnuler.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnAnnuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnnuler.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnAnnuler.Location = new System.Drawing.Point(516, 349);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 2;
            this.btnAnnuler.UseVisualStyleBackColor = false;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(603, 380);
            this.Controls.Add(this.chkDebug);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpSettings);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpInfo.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labMerk;
        private System.Windows.Forms.ComboBox cmbMerk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labHotkey;
        private System.Windows.Forms.ComboBox cmbHotkey;
        private System.Windows.Forms.Button btnFjern;
        private System.Windows.Forms.Button btnTilfoj;
        private System.Windows.Forms.CheckBox chkDebug;
        private System.Windows.Forms.Button btnVilkaar;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.Label labInfoText;
        private System.Windows.Forms.Button btnOm;
        private System.Windows.Forms.Button btnHjelp;
        private System.Windows.Forms.CheckBox chkAutoKorrektur;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label labPort;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label labHost;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Label labActive;
        private System.Windows.Forms.Label labAvail;
        private System.Windows.Forms.Button btnTema;
    }
}
