/*
 * Checks the window's start state, how the chosen target enables its controls, the Browse dialog,
 * and that settings and log lines are written when the form closes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenveLia.PelviNor.FA95Updater.Properties;
using log4net.Config;
using Xunit;

namespace FenveLia.PelviNor.FA95Updater.Tests {
	public class WindowTests {
		[Fact]
		public void StartShowsOptionsVersionAndSavedChoices() {
			// The settings are saved before the form is created, so it starts with them.
			// LastTarget 1 is expected to check rbRu, and LastOption 1 to select the second
			// option.
			Settings.Default.LastAddress = "127.0.0.1";
			Settings.Default.LastTarget = 1;
			Settings.Default.LastOption = 1;
			Settings.Default.Save();
			using (var d = new Driver()) {
				Assert.Equal("FA95 Updater", d.Form.Text);
				Assert.Equal("Version : 1.0.0", d.Get<Label>("lblVersion").Text);
				Assert.Equal("127.0.0.1", d.Get<TextBox>("txtAddress").Text);
				// The names are sorted before comparing, so the test holds whatever order the form
				// adds them in.
				Assert.Equal(new[] { "FA-95AIO", "FA-95D-D/DE-E" }, d.Get<ComboBox>("cbOptType").Items.Cast<string>().OrderBy(s => s));
				Assert.Equal(1, d.Get<ComboBox>("cbOptType").SelectedIndex);
				Assert.True(d.Get<RadioButton>("rbRu").Checked);
				Assert.Equal(Resources.Ready, d.Get<ToolStripStatusLabel>("lblStatus").Text);
			}
		}

		[Fact]
		public void ChoosingTheTargetEnablesItsControls() {
			using (var d = new Driver()) {
				d.Check("rbRu");
				// The RU target disables both groups yet leaves Update enabled.
				Assert.False(d.Get<GroupBox>("grpF95Target").Enabled);
				Assert.False(d.Get<GroupBox>("grpOption").Enabled);
				Assert.True(d.Get<Button>("btnUpdate").Enabled);

				d.Check("rbMu");
				Assert.True(d.Get<GroupBox>("grpF95Target").Enabled);
				Assert.True(d.Get<Button>("btnUpdate").Enabled);

				// On an option slot, Update stays disabled for each of the two options until
				// rbOptFPGA is checked.
				d.Check("rbSlotA");
				Assert.True(d.Get<GroupBox>("grpOption").Enabled);
				Assert.False(d.Get<GroupBox>("grpF95Target").Enabled);
				Assert.False(d.Get<Button>("btnUpdate").Enabled);
				foreach (int option in new[] { 0, 1 }) {
					d.Get<ComboBox>("cbOptType").SelectedIndex = option;
					Assert.False(d.Get<Button>("btnUpdate").Enabled);
					Assert.True(d.Get<RadioButton>("rbOptFPGA").Visible);
					d.Check("rbOptFPGA");
					Assert.True(d.Get<Button>("btnUpdate").Enabled);
				}
			}
		}

		[Fact]
		public void BrowseUsesTheChosenFilterAndFillsTheFileBox() {
			using (var d = new Driver()) {
				d.Check("rbMu");
				d.Check("rbMuFPGA");
				OpenFileDialog dialog = d.Get<OpenFileDialog>("dlgOpen");
				// FileName is set beforehand, so answering OK leaves that path in the dialog and
				// the form copies it.
				dialog.FileName = Driver.Pof("FA9500_browse.pof", true, Driver.Image(1));
				d.Answer(() => d.Click("btnBrows"), DialogResult.OK);
				// AllFilesFilter is appended directly after the POF entry, with no separator
				// added.
				Assert.Equal("Programmer Object File(*.pof)|*.pof" + Resources.AllFilesFilter, dialog.Filter);
				Assert.Equal(dialog.FileName, d.Get<TextBox>("txtFile").Text);
			}
		}

		[Fact]
		public void SettingsAreSavedOnCloseAndTheLogHasStartAndStop() {
			string log = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "FA95Updater.log");
			// Loads the updater assembly's own config, so log4net writes FA95Updater.log beside
			// that assembly, where the test reads it.
			XmlConfigurator.Configure(new FileInfo(typeof(MainForm).Assembly.Location + ".config"));
			using (var d = new Driver()) {
				d.Check("rbSlotB");
				d.Get<ComboBox>("cbOptType").SelectedIndex = 0;
			}
			// Leaving the using block closes the form; Reload then reads what was saved, and
			// option 0 is expected.
			Settings.Default.Reload();
			Assert.Equal(0, Settings.Default.LastOption);
			// Shutting log4net down closes its appenders, so the log is complete before it is
			// read.
			log4net.LogManager.Shutdown();
			string text = File.ReadAllText(log);
			Assert.Contains("Logging Start", text);
			Assert.Contains("Logging Stop", text);
		}
	}
}
