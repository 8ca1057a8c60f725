using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using FenveLia.PelviNor.FA95Updater.Stubs;
using Xunit;

namespace FenveLia.PelviNor.FA95Updater.Tests {
	/// <summary>
	/// Each job from the window to the unit stand-in on 127.0.0.1, checking what it received.
	/// </summary>
	public class UpdateTests : IDisposable {
		readonly StringWriter unitOutput = new StringWriter();
		readonly TcpListener[] unit;
		readonly Driver d = new Driver();

		public UpdateTests() {
			Console.SetOut(TextWriter.Synchronized(unitOutput));
			// Files from earlier tests are deleted, so every received image, and the check that
			// none arrived, come from this test alone.
			foreach (string bin in Directory.GetFiles(Driver.Dir, "*.bin")) File.Delete(bin);
			unit = FA95Unit.Start(Driver.Dir);
			d.Get<TextBox>("txtAddress").Text = "127.0.0.1";
		}

		public void Dispose() {
			d.Dispose();
			foreach (TcpListener listener in unit) listener.Stop();
		}

		/// <summary>
		/// Sets the file, clicks Update and answers the first dialog. With Yes, a second dialog is
		/// answered OK and its text is added after a '|'. It then waits until Update is enabled
		/// again, which ends the job.
		/// </summary>
		string Update(string file, DialogResult answer = DialogResult.OK) {
			d.Get<TextBox>("txtFile").Text = file;
			string message = d.Answer(() => d.Click("btnUpdate"), answer);
			if (answer == DialogResult.Yes) {
				message += "|" + d.Answer(() => { }, DialogResult.OK);
			}
			d.Pump(() => d.Get<Button>("btnUpdate").Enabled);
			return message;
		}

		static byte[] Received(int port) {
			return File.ReadAllBytes(Path.Combine(Driver.Dir, port + ".bin"));
		}

		[Fact]
		public void FA9500SoftwareSendsTheAis() {
			d.Check("rbMu");
			d.Check("rbMuSoft");
			// 40000 body bytes after the magic word; port 60000 must receive the file unchanged.
			string ais = Driver.Ais("FA9500_soft.ais", null, 40000);
			Assert.Equal(Message.UpdateComplete, Update(ais));
			Assert.Equal(File.ReadAllBytes(ais), Received(60000));
		}

		[Fact]
		public void FA9500FpgaSendsThePofImageFromItsOffset() {
			d.Check("rbMu");
			d.Check("rbMuFPGA");
			// 513 blocks are 0x2010000 bytes, so the unit receives everything after 0x2000000,
			// which is the last 0x10000 bytes.
			byte[] image = Driver.Image(513);
			Assert.Equal(Message.UpdateComplete, Update(Driver.Pof("FA9500_fpga.pof", true, image)));
			Assert.Equal(image.Skip(0x2000000), Received(60001));
		}

		[Fact]
		public void FA95RUSendsTheAisWithoutItsSizeWord() {
			d.Check("rbRu");
			string ais = Driver.Ais("FA95RU_ru.ais", 1, 100);
			Assert.Equal(Message.UpdateComplete, Update(ais));
			// Skipping 4 bytes drops the size word 1, leaving the magic and the 100 body bytes.
			Assert.Equal(File.ReadAllBytes(ais).Skip(4), Received(60010));
		}

		[Fact]
		public void OptionSlotSendsTheHeaderAndThePofImage() {
			d.Check("rbSlotB");
			ComboBox options = d.Get<ComboBox>("cbOptType");
			options.SelectedIndex = options.Items.IndexOf("FA-95AIO");
			d.Check("rbOptFPGA");
			byte[] image = Driver.Image(1);
			Assert.Equal(Message.UpdateComplete, Update(Driver.Pof("FA95AIO_slot.pof", false, image)));
			// Slot B goes to port 60003: a 16-byte header for slot 1 with an Algo target, then the
			// one-block image.
			Assert.Equal(SubFxn.CreateHeader(1, 1095323424, TargetType.Algo).Concat(image), Received(60003));
		}

		[Fact]
		public void RestartAfterUpdateRestartsOnTheSameConnection() {
			d.Check("rbMu");
			d.Check("rbMuSoft");
			d.Check("chkRestart");
			// Yes answers the restart question, and the completion message follows after the '|'.
			Assert.Equal(Message.RestartConfirm + "|" + Message.RestartComplete, Update(Driver.Ais("FA9500_restart.ais", null, 100), DialogResult.Yes));
			Assert.Contains("60000: REB", unitOutput.ToString());
		}

		[Fact]
		public void RestartButtonRestartsOnTheChosenDataPort() {
			d.Check("rbMu");
			d.Check("rbMuFPGA");
			d.Get<TextBox>("txtAddress").Text = "abc";
			// The expected text is the message IPAddress.Parse throws for "abc", so the form shows
			// that exception's message.
			Assert.Equal(Record.Exception(() => IPAddress.Parse("abc")).Message, d.Answer(() => d.Click("btnRestart"), DialogResult.OK));
			d.Pump(() => d.Get<Button>("btnUpdate").Enabled);
			d.Get<TextBox>("txtAddress").Text = "127.0.0.1";
			d.Click("btnRestart");
			// Right after the click the restart is still running, and Update stays disabled until
			// it ends.
			Assert.False(d.Get<Button>("btnUpdate").Enabled);
			d.Pump(() => d.Get<Button>("btnUpdate").Enabled);
			Assert.Contains("60001: REB", unitOutput.ToString());
		}

		[Fact]
		public void RefusalsSendNothingAndAnUnreachableUnitShowsTheSocketError() {
			d.Check("rbMu");
			d.Check("rbMuSoft");
			string missing = Path.Combine(Driver.Dir, "FA9500_missing.ais");
			// A missing file shows FileNotExist, then a newline and the path.
			Assert.Equal(Error.FileNotExist + "\n" + missing, Update(missing));
			// A name without the "FA9500_" prefix is refused, and the prefix is shown in quotes.
			Assert.Equal(string.Format(Error.PrefixError, "\"FA9500_\""), Update(Driver.Ais("soft.ais", null, 8)));
			// The remaining refusals are a software AIS with a size word, an FPGA POF without
			// option bits, and an RU AIS with no size word or with size 2.
			Assert.Equal(Error.InvalidFileFormat, Update(Driver.Ais("FA9500_sized.ais", 1, 8)));
			d.Check("rbMuFPGA");
			Assert.Equal(Error.InvalidFileFormat, Update(Driver.Pof("FA9500_plain.pof", false, Driver.Image(1))));
			d.Check("rbRu");
			Assert.Equal(Error.InvalidFileFormat, Update(Driver.Ais("FA95RU_plain.ais", null, 8)));
			Assert.Equal(Error.InvalidFileFormat, Update(Driver.Ais("FA95RU_size2.ais", 2, 8)));
			// None of the refusals reached the unit: no image was saved and no UPD was printed.
			Assert.Empty(Directory.GetFiles(Driver.Dir, "*.bin"));
			Assert.DoesNotContain("UPD", unitOutput.ToString());

			// With every listener stopped the connection is refused, and Update comes back
			// enabled.
			foreach (TcpListener listener in unit) listener.Stop();
			string error = Update(Driver.Ais("FA95RU_good.ais", 1, 8));
			Assert.Contains("refused", error, StringComparison.OrdinalIgnoreCase);
			Assert.True(d.Get<Button>("btnUpdate").Enabled);

			// a unit that answers UPD, then hangs up before it answers a data chunk
			TcpListener hangUp = new TcpListener(IPAddress.Loopback, 60010);
			hangUp.Start();
			hangUp.BeginAcceptSocket(ar => {
				using (Socket s = hangUp.EndAcceptSocket(ar)) {
					byte[] buffer = new byte[0x10000];
					s.Receive(buffer);
					s.Send(Encoding.ASCII.GetBytes("OK\r\n"));
					s.Shutdown(SocketShutdown.Send);
					while (s.Receive(buffer) > 0) { }
				}
			}, null);
			Assert.Equal(new SocketException((int)SocketError.TimedOut).Message, Update(Driver.Ais("FA95RU_hangup.ais", 1, 8)));
			hangUp.Stop();

			d.Get<TextBox>("txtAddress").Text = "abc";
			Assert.Equal(Record.Exception(() => IPAddress.Parse("abc")).Message, Update(Driver.Ais("FA95RU_good.ais", 1, 8)));
		}
	}
}
