/*
 * Configures log4net from the application config, then runs the main window on the STA thread
 * until it closes.
 */
using System;
using System.Windows.Forms;

[assembly: log4net.Config.XmlConfigurator()]

namespace FenveLia.PelviNor.FA95Updater {
	static class Program {
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
