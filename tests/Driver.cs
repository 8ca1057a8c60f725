using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenveLia.PelviNor.FA95Updater.Tests {
	/// <summary>
	/// Drives a MainForm as a user would: shown and loaded, controls set, buttons clicked, the
	/// dialogs it opens read and answered.
	/// </summary>
	class Driver : IDisposable {
		public readonly MainForm Form = new MainForm();
		public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FA95Tests")).FullName;

		public Driver() {
			Form.Show();
			Application.DoEvents();
		}

		public T Get<T>(string field) {
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public void Check(string name) {
			Control control = Get<Control>(name);
			control.GetType().GetProperty("Checked").SetValue(control, true);
		}

		/// <summary>
		/// Does the click, answers the first dialog that then opens, on whichever thread it runs (OK
		/// by its accept button where it has one), and gives its message box text or its caption.
		/// </summary>
		public string Answer(Action click, DialogResult answer) {
			string text = null;
			Thread answerer = new Thread(() => {
				Form dialog = null;
				for (int i = 0; i < 3000 && dialog == null; i++) {
					Thread.Sleep(20);
					try {
						dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm) && !(f is WaitDialog));
					} catch (InvalidOperationException) {
						// the list changed while it was read
					}
				}
				FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				text = message != null ? (string)message.GetValue(dialog) : dialog.Text;
				dialog.Invoke((MethodInvoker)(() => {
					if (answer == DialogResult.OK && dialog.AcceptButton != null) {
						dialog.AcceptButton.PerformClick();
					} else {
						dialog.DialogResult = answer;
					}
				}));
			});
			answerer.Start();
			click();
			Pump(() => !answerer.IsAlive);
			return text;
		}

		public void Click(string button) {
			Get<Button>(button).PerformClick();
		}

		/// <summary>
		/// Runs the form's messages until the condition holds, for 60 seconds at most.
		/// </summary>
		public void Pump(Func<bool> until) {
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!until()) {
				Assert.True(DateTime.Now < end, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public void Dispose() {
			Form.Close();
			Form.Dispose();
		}

		public static string Ais(string name, int? accessSize, int length) {
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			if (accessSize.HasValue) w.Write(accessSize.Value);
			w.Write(0x41504954);
			for (int i = 0; i < length; i++) w.Write((byte)i);
			return Write(name, ms.ToArray());
		}

		/// <summary>
		/// A POF: header, a file-info chunk (its length counts words), the option chunk if asked,
		/// the data chunk with the image's 64 KiB blocks after it, the end chunk.
		/// </summary>
		public static string Pof(string name, bool optionBits, byte[] image, uint magic = 0x00464F50) {
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(magic);
			w.Write(0);
			w.Write(optionBits ? 4 : 3);
			Chunk(w, 0, 2, 0, 4);
			if (optionBits) Chunk(w, 26, 2, 0, 2);
			Chunk(w, 17, 3, image.Length / 0x10000, 3);
			w.Write(image);
			Chunk(w, 8, 0, 0, 0);
			return Write(name, ms.ToArray());
		}

		static void Chunk(BinaryWriter w, short type, short length, int blocks, int bodyBytes) {
			w.Write(type);
			w.Write(length);
			w.Write((short)blocks);
			w.Write(new byte[bodyBytes]);
		}

		public static byte[] Image(int blocks) {
			byte[] image = new byte[blocks * 0x10000];
			for (int i = 0; i < image.Length; i++) image[i] = (byte)(i * 7 + i / 0x10000);
			return image;
		}

		static string Write(string name, byte[] data) {
			string path = Path.Combine(Dir, name);
			File.WriteAllBytes(path, data);
			return path;
		}
	}
}
