// Stand-in for the FA95 unit, a device that is not to be had here. It listens on 127.0.0.1 on the
// unit's update ports, takes UPD, TXD, POL and REB as the updater sends them, writes each image it
// receives to <output folder>/<port>.bin and prints a line for each command.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FenveLia.PelviNor.FA95Updater.Stubs {
	public static class FA95Unit {
		static readonly int[] PORTS = { 60000, 60001, 60002, 60003, 60010 };

		static void Main(string[] args) {
			string dir = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
			Directory.CreateDirectory(dir);
			Start(dir);
			Console.WriteLine("FA95 unit stand-in on 127.0.0.1:{0}, images to {1}", string.Join(",", PORTS), dir);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Listens on every port, one connection at a time each, on background threads, until the
		/// listeners it gives are stopped.
		/// </summary>
		public static TcpListener[] Start(string dir) {
			TcpListener[] listeners = new TcpListener[PORTS.Length];
			for (int i = 0; i < PORTS.Length; i++) {
				int port = PORTS[i];
				TcpListener listener = listeners[i] = new TcpListener(IPAddress.Loopback, port);
				// A port left in TIME_WAIT by a restart can be listened on again at once.
				listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				listener.Start();
				new Thread(() => Serve(listener, port, dir)) { IsBackground = true }.Start();
			}
			return listeners;
		}

		static void Serve(TcpListener listener, int port, string dir) {
			while (true) {
				TcpClient accepted;
				try {
					accepted = listener.AcceptTcpClient();
				} catch (Exception e) when (e is SocketException || e is ObjectDisposedException) {
					return; // stopped
				}
				using (TcpClient client = accepted) {
					try {
						Session(client.GetStream(), port, Path.Combine(dir, port + ".bin"));
					} catch (IOException) {
						// the updater closed the connection
					}
				}
			}
		}

		static void Session(NetworkStream stream, int port, string path) {
			byte[] image = new byte[0];
			int received = 0;
			Thread writer = null;
			string command;
			while ((command = ReadCommand(stream)) != null) {
				string[] words = command.Split(' ');
				switch (words[0]) {
					case "UPD":
						image = new byte[int.Parse(words[1])];
						received = 0;
						Console.WriteLine("{0}: UPD {1} bytes to come", port, image.Length);
						Reply(stream, "OK");
						break;
					case "TXD":
						int size = int.Parse(words[1]);
						for (int n = 0; n < size; ) {
							int r = stream.Read(image, received + n, size - n);
							if (r == 0) throw new IOException();
							n += r;
						}
						received += size;
						Console.WriteLine("{0}: TXD {1} bytes, {2} of {3}", port, size, received, image.Length);
						if (received == image.Length) {
							byte[] done = image;
							writer = new Thread(() => Write(port, path, done));
							writer.Start();
						}
						Reply(stream, "OK");
						break;
					case "POL":
						string state = writer != null && writer.IsAlive ? "Execute" : "Stanby";
						Console.WriteLine("{0}: POL {1}", port, state);
						Reply(stream, state);
						break;
					case "REB":
						Console.WriteLine("{0}: REB, restarting", port);
						Reply(stream, "OK");
						return;
					default:
						Console.WriteLine("{0}: unknown command {1}", port, command);
						return;
				}
			}
		}

		static void Write(int port, string path, byte[] image) {
			if (port == 60002 || port == 60003) {
				// The 16-byte header: magic, target text, checksum, slot, reserved; the checksum
				// is the sum of the other seven 16-bit words.
				short sum = 0;
				for (int i = 0; i < 16; i += 2) {
					if (i != 8) sum += BitConverter.ToInt16(image, i);
				}
				Console.WriteLine("{0}: header magic 0x{1:X8}, target \"{2}\", slot {3}, checksum {4}", port,
					BitConverter.ToInt32(image, 0), Encoding.ASCII.GetString(image, 4, 4), BitConverter.ToInt16(image, 10),
					sum == BitConverter.ToInt16(image, 8) ? "holds" : "wrong");
			}
			File.WriteAllBytes(path, image);
			Console.WriteLine("{0}: {1} bytes written to {2}", port, image.Length, path);
		}

		/// <summary>
		/// Reads up to the next ':' and gives the command without the line ends before it, or null
		/// at the end of the stream.
		/// </summary>
		static string ReadCommand(NetworkStream stream) {
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) != ':') {
				if (b < 0) return null;
				sb.Append((char)b);
			}
			return sb.ToString().Trim();
		}

		static void Reply(NetworkStream stream, string line) {
			byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
