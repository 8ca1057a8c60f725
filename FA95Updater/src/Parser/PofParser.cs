using System;
using System.IO;

namespace FenveLia.PelviNor.FA95Updater.Parser {
	/// <summary>
	/// POF形式のデータを読み込む
	/// </summary>
	class PofParser : IParser {
		const uint POF_MAGIC = 0x00464F50; // "POF\0"
		byte[] image = new byte[0];

		/// <summary>
		/// The 12-byte header (magic, a word, the packet count) is followed by chunks up to
		/// ID_END; the data chunk's SubLength counts the 64 KiB blocks of image after it.
		/// </summary>
		public PofParser(string filename) {
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
				byte[] hdr = new byte[12];
				fs.Read(hdr, 0, hdr.Length);
				if (BitConverter.ToUInt32(hdr, 0) != POF_MAGIC) {
					// INVALID FILE
					throw new InvalidDataException();
				}

				while (fs.Position < fs.Length) {
					PofChunk chunk = new PofChunk(fs);
					if (chunk.Type == PofChunk.ID_END) {
						break;
					} else if (chunk.Type == PofChunk.ID_OPTION) {
						HasOptionBits = true;
					} else if (chunk.Type == PofChunk.ID_DATA) {
						image = new byte[chunk.SubLength * 0x10000];
						fs.Read(image, 0, image.Length);
					}
				}
			}
		}

		public bool HasOptionBits { get; private set; }

		/// <summary>
		/// Where Data begins in the image.
		/// </summary>
		public int Offset { get; set; }

		public byte[] Data {
			get {
				byte[] data = new byte[image.Length - Offset];
				Array.Copy(image, Offset, data, 0, data.Length);
				return data;
			}
		}
	}
}
