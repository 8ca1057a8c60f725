/*
 * Reads a whole file into memory and accepts it only if the magic word is the first or second
 * 32-bit word. When the magic is second, the first word is kept as the access size and removed
 * from Data. Otherwise Data is the file unchanged.
 */
using System;
using System.IO;

namespace FenveLia.PelviNor.FA95Updater.Parser {
	/// <summary>
	/// AIS形式のデータを読み込む
	/// </summary>
	class AisParser : IParser {
		const uint AIS_MAGIC = 0x41504954;
		int size = 0;
		public AisParser(string filename) {
			byte[] rawdata;
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
				rawdata = new byte[fs.Length];
				fs.Read(rawdata, 0, rawdata.Length);
			}

			uint h1, h2;
			// A file shorter than eight bytes makes BitConverter throw here, before the magic
			// check.
			h1 = BitConverter.ToUInt32(rawdata, 0);
			h2 = BitConverter.ToUInt32(rawdata, 4);

			if (h1 == AIS_MAGIC || h2 == AIS_MAGIC) {
				HasAccessSize = h2 == AIS_MAGIC;
				if (HasAccessSize) {
					size = (int)h1;

					// Only the leading size word is dropped, so Data still starts with the magic;
					// for example, a 100-byte file gives a 96-byte body.
					byte[] body = new byte[rawdata.Length - 4];

					Array.Copy(rawdata, 4, body, 0, body.Length);
					Data = body;
				} else {
					Data = rawdata;
				}
			} else {
				// INVALID FILE
				throw new InvalidDataException();
			}
		}


		public byte[] Data { get; private set; }

		public int AccessSize {
			get {
				if (HasAccessSize) {
					return size;
				} else {
					// Files with the magic first carry no size.
					throw new NotSupportedException();
				}
			}
		}

		public bool HasAccessSize { get; private set; }
	}
}
