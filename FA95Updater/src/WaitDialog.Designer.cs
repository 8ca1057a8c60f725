namespace FenveLia.PelviNor.FA95Updater {
	partial class WaitDialog {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitDialog));
			this.barAnime = new System.Windows.Forms.ProgressBar();
			this.timAnime = new System.Windows.Forms.Timer(this.components);
			this.lblMsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// barAnime
			// 
			resources.ApplyResources(this.barAnime, "barAnime");
			this.barAnime.Name = "barAnime";
			this.barAnime.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// timAnime
			// 
			this.timAnime.Interval = 50;
			this.timAnime.Tick += new System.EventHandler(this.timAnime_Tick);
			// 
			// lblMsg
			// 
			resources.ApplyResources(this.lblMsg, "lblMsg");
			this.lblMsg.Name = "lblMsg";
			// 
			// WaitDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.barAnime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WaitDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.WaitDialog_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WaitDialog_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ProgressBar barAnime;
		private System.Windows.Forms.Timer timAnime;
		private System.Windows.Forms.Label lblMsg;
	}
}
