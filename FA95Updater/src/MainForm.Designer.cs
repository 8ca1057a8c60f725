namespace FenveLia.PelviNor.FA95Updater
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.stsInfo = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblProg = new System.Windows.Forms.ToolStripStatusLabel();
            this.prgProg = new System.Windows.Forms.ToolStripProgressBar();
            this.lblBlank = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAddress = new System.Windows.Forms.Label();
            this.grpUnit = new System.Windows.Forms.GroupBox();
            this.tblUnit = new System.Windows.Forms.TableLayoutPanel();
            this.rbMu = new System.Windows.Forms.RadioButton();
            this.grpF95Target = new System.Windows.Forms.GroupBox();
            this.tblF9500Target = new System.Windows.Forms.TableLayoutPanel();
            this.rbMuFPGA = new System.Windows.Forms.RadioButton();
            this.rbMuSoft = new System.Windows.Forms.RadioButton();
            this.lblCaution = new System.Windows.Forms.Label();
            this.rbRu = new System.Windows.Forms.RadioButton();
            this.rbSlotA = new System.Windows.Forms.RadioButton();
            this.rbSlotB = new System.Windows.Forms.RadioButton();
            this.chkRestart = new System.Windows.Forms.CheckBox();
            this.grpOption = new System.Windows.Forms.GroupBox();
            this.tblOptionSlot = new System.Windows.Forms.TableLayoutPanel();
            this.cbOptType = new System.Windows.Forms.ComboBox();
            this.rbOptFPGA = new System.Windows.Forms.RadioButton();
            this.rbOptSoft = new System.Windows.Forms.RadioButton();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrows = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.txtAddress = new FenveLia.IncProp.Common.Controls.IpTextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.stsInfo.SuspendLayout();
            this.grpUnit.SuspendLayout();
            this.tblUnit.SuspendLayout();
            this.grpF95Target.SuspendLayout();
            this.tblF9500Target.SuspendLayout();
            this.grpOption.SuspendLayout();
            this.tblOptionSlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // stsInfo
            // 
            this.stsInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.lblProg,
            this.prgProg,
            this.lblBlank});
            resources.ApplyResources(this.stsInfo, "stsInfo");
            this.stsInfo.Name = "stsInfo";
            this.stsInfo.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.stsInfo.SizingGrip = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lblStatus.Name = "lblStatus";
            // 
            // lblProg
            // 
            this.lblProg.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblProg.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.lblProg.Name = "lblProg";
            resources.ApplyResources(this.lblProg, "lblProg");
            // 
            // prgProg
            // 
            this.prgProg.Name = "prgProg";
            resources.ApplyResources(this.prgProg, "prgProg");
            this.prgProg.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblBlank
            // 
            this.lblBlank.Name = "lblBlank";
            resources.ApplyResources(this.lblBlank, "lblBlank");
            this.lblBlank.Spring = true;
            // 
            // lblAddress
            // 
            resources.ApplyResources(this.lblAddress, "lblAddress");
            this.lblAddress.Name = "lblAddress";
            // 
            // grpUnit
            // 
            resources.ApplyResources(this.grpUnit, "grpUnit");
            this.grpUnit.Controls.Add(this.tblUnit);
            this.grpUnit.Name = "grpUnit";
            this.grpUnit.TabStop = false;
            // 
            // tblUnit
            // 
            resources.ApplyResources(this.tblUnit, "tblUnit");
            this.tblUnit.Controls.Add(this.rbMu, 0, 0);
            this.tblUnit.Controls.Add(this.grpF95Target, 0, 1);
            this.tblUnit.Controls.Add(this.rbRu, 0, 2);
            this.tblUnit.Controls.Add(this.rbSlotA, 0, 3);
            this.tblUnit.Controls.Add(this.rbSlotB, 0, 4);
            this.tblUnit.Controls.Add(this.chkRestart, 0, 6);
            this.tblUnit.Controls.Add(this.grpOption, 0, 5);
            this.tblUnit.Name = "tblUnit";
            // 
            // rbMu
            // 
            resources.ApplyResources(this.rbMu, "rbMu");
            this.rbMu.Name = "rbMu";
            this.rbMu.TabStop = true;
            this.rbMu.UseVisualStyleBackColor = true;
            // 
            // grpF95Target
            // 
            this.grpF95Target.Controls.Add(this.tblF9500Target);
            resources.ApplyResources(this.grpF95Target, "grpF95Target");
            this.grpF95Target.Name = "grpF95Target";
            this.grpF95Target.TabStop = false;
            // 
            // tblF9500Target
            // 
            resources.ApplyResources(this.tblF9500Target, "tblF9500Target");
            this.tblF9500Target.Controls.Add(this.rbMuFPGA, 1, 0);
            this.tblF9500Target.Controls.Add(this.rbMuSoft, 0, 0);
            this.tblF9500Target.Controls.Add(this.lblCaution, 0, 1);
            this.tblF9500Target.Name = "tblF9500Target";
            // 
            // rbMuFPGA
            // 
            resources.ApplyResources(this.rbMuFPGA, "rbMuFPGA");
            this.rbMuFPGA.Name = "rbMuFPGA";
            this.rbMuFPGA.UseVisualStyleBackColor = true;
            this.rbMuFPGA.CheckedChanged += new System.EventHandler(this.rbMuTarget_CheckedChanged);
            // 
            // rbMuSoft
            // 
            resources.ApplyResources(this.rbMuSoft, "rbMuSoft");
            this.rbMuSoft.Name = "rbMuSoft";
            this.rbMuSoft.UseVisualStyleBackColor = true;
            this.rbMuSoft.CheckedChanged += new System.EventHandler(this.rbMuTarget_CheckedChanged);
            // 
            // lblCaution
            // 
            this.tblF9500Target.SetColumnSpan(this.lblCaution, 2);
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lblCaution, "lblCaution");
            this.lblCaution.Name = "lblCaution";
            // 
            // rbRu
            // 
            resources.ApplyResources(this.rbRu, "rbRu");
            this.rbRu.Name = "rbRu";
            this.rbRu.TabStop = true;
            this.rbRu.UseVisualStyleBackColor = true;
            // 
            // rbSlotA
            // 
            resources.ApplyResources(this.rbSlotA, "rbSlotA");
            this.rbSlotA.Name = "rbSlotA";
            this.rbSlotA.TabStop = true;
            this.rbSlotA.UseVisualStyleBackColor = true;
            // 
            // rbSlotB
            // 
            resources.ApplyResources(this.rbSlotB, "rbSlotB");
            this.rbSlotB.Name = "rbSlotB";
            this.rbSlotB.TabStop = true;
            this.rbSlotB.UseVisualStyleBackColor = true;
            // 
            // chkRestart
            // 
            resources.ApplyResources(this.chkRestart, "chkRestart");
            this.chkRestart.Name = "chkRestart";
            this.chkRestart.UseVisualStyleBackColor = true;
            // 
            // grpOption
            // 
            resources.ApplyResources(this.grpOption, "grpOption");
            this.grpOption.Controls.Add(this.tblOptionSlot);
            this.grpOption.Name = "grpOption";
            this.grpOption.TabStop = false;
            // 
            // tblOptionSlot
            // 
            resources.ApplyResources(this.tblOptionSlot, "tblOptionSlot");
            this.tblOptionSlot.Controls.Add(this.cbOptType, 0, 0);
            this.tblOptionSlot.Controls.Add(this.rbOptFPGA, 1, 1);
            this.tblOptionSlot.Controls.Add(this.rbOptSoft, 0, 1);
            this.tblOptionSlot.Name = "tblOptionSlot";
            // 
            // cbOptType
            // 
            this.tblOptionSlot.SetColumnSpan(this.cbOptType, 2);
            this.cbOptType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOptType.FormattingEnabled = true;
            resources.ApplyResources(this.cbOptType, "cbOptType");
            this.cbOptType.Name = "cbOptType";
            this.cbOptType.SelectedIndexChanged += new System.EventHandler(this.cbOptType_SelectedIndexChanged);
            // 
            // rbOptFPGA
            // 
            resources.ApplyResources(this.rbOptFPGA, "rbOptFPGA");
            this.rbOptFPGA.Name = "rbOptFPGA";
            this.rbOptFPGA.TabStop = true;
            this.rbOptFPGA.UseVisualStyleBackColor = true;
            this.rbOptFPGA.CheckedChanged += new System.EventHandler(this.rbFPGA_CheckedChanged);
            // 
            // rbOptSoft
            // 
            resources.ApplyResources(this.rbOptSoft, "rbOptSoft");
            this.rbOptSoft.Name = "rbOptSoft";
            this.rbOptSoft.TabStop = true;
            this.rbOptSoft.UseVisualStyleBackColor = true;
            this.rbOptSoft.CheckedChanged += new System.EventHandler(this.rbSoftDSP_CheckedChanged);
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            // 
            // txtFile
            // 
            resources.ApplyResources(this.txtFile, "txtFile");
            this.txtFile.Name = "txtFile";
            // 
            // btnBrows
            // 
            resources.ApplyResources(this.btnBrows, "btnBrows");
            this.btnBrows.Name = "btnBrows";
            this.btnBrows.UseVisualStyleBackColor = true;
            this.btnBrows.Click += new System.EventHandler(this.btnBrows_Click);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnRestart
            // 
            resources.ApplyResources(this.btnRestart, "btnRestart");
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // dlgOpen
            // 
            this.dlgOpen.DefaultExt = "ais";
            // 
            // txtAddress
            // 
            this.txtAddress.IpAddress = ((System.Net.IPAddress)(resources.GetObject("txtAddress.IpAddress")));
            resources.ApplyResources(this.txtAddress, "txtAddress");
            this.txtAddress.Name = "txtAddress";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnBrows);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.grpUnit);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.stsInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.stsInfo.ResumeLayout(false);
            this.stsInfo.PerformLayout();
            this.grpUnit.ResumeLayout(false);
            this.grpUnit.PerformLayout();
            this.tblUnit.ResumeLayout(false);
            this.tblUnit.PerformLayout();
            this.grpF95Target.ResumeLayout(false);
            this.tblF9500Target.ResumeLayout(false);
            this.tblF9500Target.PerformLayout();
            this.grpOption.ResumeLayout(false);
            this.grpOption.PerformLayout();
            this.tblOptionSlot.ResumeLayout(false);
            this.tblOptionSlot.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip stsInfo;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.Label lblAddress;
        private FenveLia.IncProp.Common.Controls.IpTextBox txtAddress;
        private System.Windows.Forms.GroupBox grpUnit;
        private System.Windows.Forms.RadioButton rbMuFPGA;
        private System.Windows.Forms.RadioButton rbMuSoft;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnBrows;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.ToolStripStatusLabel lblProg;
        private System.Windows.Forms.ToolStripProgressBar prgProg;
        private System.Windows.Forms.ToolStripStatusLabel lblBlank;
        private System.Windows.Forms.CheckBox chkRestart;
        private System.Windows.Forms.TableLayoutPanel tblF9500Target;
        private System.Windows.Forms.Label lblCaution;
        private System.Windows.Forms.RadioButton rbRu;
        private System.Windows.Forms.RadioButton rbMu;
        private System.Windows.Forms.GroupBox grpF95Target;
        private System.Windows.Forms.TableLayoutPanel tblUnit;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.RadioButton rbSlotA;
        private System.Windows.Forms.RadioButton rbSlotB;
        private System.Windows.Forms.GroupBox grpOption;
        private System.Windows.Forms.RadioButton rbOptSoft;
        private System.Windows.Forms.RadioButton rbOptFPGA;
        private System.Windows.Forms.ComboBox cbOptType;
        private System.Windows.Forms.TableLayoutPanel tblOptionSlot;
    }
}
