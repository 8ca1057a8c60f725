/*
 * Reads one chunk from a stream: a six-byte header of three 16-bit fields (type, length,
 * sub-length), then the body.
 */
using System.IO;

namespace FenveLia.PelviNor.FA95Updater.Parser {
	class PofChunk {
		public const int ID_FILEINFO = 0;
		public const int ID_BUILDER = 1;
		public const int ID_FORMAT = 2;
		public const int ID_TITLE = 3;
		public const int ID_DATA = 17;
		public const int ID_UNKNOWN1 = 30;
		public const int ID_OPTION = 26;
		public const int ID_END = 8;

		public PofChunk(Stream stream) {
			byte[] hdr = new byte[6];
			stream.Read(hdr, 0, hdr.Length);

			Type = System.BitConverter.ToInt16(hdr, 0);
			int length = System.BitConverter.ToInt16(hdr, 2);
			SubLength = System.BitConverter.ToInt16(hdr, 4);

			byte[] body;
			// For type 0 (ID_FILEINFO), the length counts 16-bit units, so length 5 reads 10
			// bytes. For every other type, the length counts bytes.
			if (Type == 0) {
				body = new byte[length * 2];
			} else {
				body = new byte[length];
			}
			stream.Read(body, 0, body.Length);
			Data = body;
		}

		public byte[] Data { get; private set; }

		public int Type { get; private set; }

		public int SubLength { get; private set; }
	}
}
