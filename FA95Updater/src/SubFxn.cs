/*
 * Byte helpers for the upload path. MemChr finds the first match of an ASCII character within a
 * byte range. CreateHeader builds the header block that is sent with a slot and target.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FenveLia.PelviNor.FA95Updater {
	static class SubFxn {
		/// <summary>
		/// With this layout the structure is 16 bytes: eight 16-bit words.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		struct SendHeader {
			public int magic;
			public int target;
			public Int16 sum;
			public Int16 slot;
			public UInt32 reserved;
		}

		public static int MemChr(byte[] raw, int startIndex, char charctor) {
			// Searches from startIndex to the end of the array.
			return MemChr(raw, startIndex, charctor, raw.Length - startIndex);
		}

		public static int MemChr(byte[] raw, int startIndex, char charctor, int count) {
			// startIndex may equal raw.Length only when count is 0, and then the method returns
			// -1.
			if (raw.Length < startIndex || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex");
			}
			if (raw.Length < startIndex + count || count < 0) {
				throw new ArgumentOutOfRangeException("count");
			}

			// The character is encoded as ASCII, so a non-ASCII character becomes '?' and searches
			// for that byte.
			byte b = Encoding.ASCII.GetBytes(charctor.ToString())[0];

			for (int i = startIndex; i < startIndex + count; i++) {
				if (raw[i] == b) { return i; }
			}
			return -1;
		}

		public static byte[] CreateHeader(int slot, int magic, TargetType target) {
			IntPtr ptr = IntPtr.Zero;
			SendHeader header = new SendHeader();
			Int16 sum = 0;
			byte[] rtn = null;
			header.magic = magic;
			switch (target) {
				case TargetType.Algo:
					header.target = 0x504F4620; // " FOP"
					break;
				default:
					header.target = 0x20202020; // four spaces
					break;
			}
			header.sum = 0;
			header.slot = (Int16)slot;
			header.reserved = 0xFFFFFFFF;

			try {
				// The structure is marshalled to get its exact byte layout. Because sum is still 0
				// at this point, the total covers only the other seven 16-bit words.
				Int16[] vals = new Int16[Marshal.SizeOf(typeof(SendHeader)) / 2];
				ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SendHeader)));
				Marshal.StructureToPtr(header, ptr, false);
				Marshal.Copy(ptr, vals, 0, vals.Length);
				sum = 0;
				foreach (var item in vals) {
					sum += item;
				}
			}
			finally {
				Marshal.FreeHGlobal(ptr);
			}

			header.sum = sum;

			// The structure is marshalled again after the sum is stored, so the returned bytes
			// include the checksum.
			try {
				rtn = new byte[Marshal.SizeOf(typeof(SendHeader))];
				ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SendHeader)));
				Marshal.StructureToPtr(header, ptr, false);
				Marshal.Copy(ptr, rtn, 0, rtn.Length);
			}
			finally {
				Marshal.FreeHGlobal(ptr);
			}
			return rtn;
		}
	}
}
