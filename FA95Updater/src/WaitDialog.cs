/*
 * Shows a waiting dialog captioned with the assembly title. When visual styles are off, a timer
 * moves the progress bar along a sine wave, because the marquee style does not animate without
 * them.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace FenveLia.PelviNor.FA95Updater {
	public partial class WaitDialog : Form {
		private int step;
		public WaitDialog() {
			InitializeComponent();
		}

		private void timAnime_Tick(object sender, EventArgs e) {
			int w = barAnime.Maximum - barAnime.Minimum;
			// Repeats every 100 ticks. With a range of 0 to 100, step 0 gives 50, step 25 gives
			// 100 and step 75 gives 0.
			int x = (int)(w * (1 + Math.Sin(2 * Math.PI * step / 100)) / 2);
			x += barAnime.Minimum;
			barAnime.Value = x;

			step++;
			if (step == 100) step = 0;
		}

		private void WaitDialog_Load(object sender, EventArgs e) {
			Text = AsmInfo.Title;

			if (!VisualStyleInformation.IsEnabledByUser) {
				timAnime.Enabled = true;
			}
		}

		private void WaitDialog_FormClosed(object sender, FormClosedEventArgs e) {
			step = 0;
		}
	}
}
