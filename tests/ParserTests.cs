/*
 * Checks both parsers and SubFxn.CreateHeader against files and images that Driver builds in its
 * temporary folder, asserting what each gives back on good input and what it throws on a wrong
 * magic.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using FenveLia.PelviNor.FA95Updater.Parser;
using Xunit;

namespace FenveLia.PelviNor.FA95Updater.Tests {
	public class ParserTests {
		[Fact]
		public void PofParserReadsOptionBitsAndTheImageFromOffset() {
			// Two 64 KiB blocks, so the data chunk's SubLength is 2 and the parser reads 0x20000
			// bytes.
			byte[] image = Driver.Image(2);
			PofParser pof = new PofParser(Driver.Pof("options.pof", true, image));
			Assert.True(pof.HasOptionBits);
			Assert.Equal(image, pof.Data);
			// An offset of 0x10000 skips the first block, so Data copies only the last 0x10000
			// bytes.
			pof.Offset = 0x10000;
			Assert.Equal(image.Skip(0x10000), pof.Data);

			Assert.False(new PofParser(Driver.Pof("plain.pof", false, image)).HasOptionBits);
			// The magic 0x12345678 differs from POF_MAGIC, so the constructor throws before
			// reading any chunk.
			Assert.Throws<InvalidDataException>(() => new PofParser(Driver.Pof("magic.pof", true, image, 0x12345678)));
		}

		[Fact]
		public void AisParserDropsTheSizeWordAndRefusesAnotherMagic() {
			string path = Driver.Ais("plain.ais", null, 8);
			AisParser plain = new AisParser(path);
			Assert.False(plain.HasAccessSize);
			Assert.Equal(File.ReadAllBytes(path), plain.Data);
			Assert.Throws<NotSupportedException>(() => plain.AccessSize);
			Assert.Equal(path, Driver.Ais("plain.ais", null, 8)); // the parsed file can be written again

			// The size word 1 comes before the magic; Data must drop it, leaving the same bytes as
			// the plain file.
			AisParser sized = new AisParser(Driver.Ais("sized.ais", 1, 8));
			Assert.True(sized.HasAccessSize);
			Assert.Equal(1, sized.AccessSize);
			Assert.Equal(plain.Data, sized.Data);

			path = Path.Combine(Driver.Dir, "magic.ais");
			File.WriteAllBytes(path, new byte[12]);
			Assert.Throws<InvalidDataException>(() => new AisParser(path));
		}

		[Fact]
		public void CreateHeaderPacksTheFieldsWithAChecksumOverThem() {
			byte[] header = SubFxn.CreateHeader(1, 0x44452D45, TargetType.Algo);
			Assert.Equal(16, header.Length);
			Assert.Equal(0x44452D45, BitConverter.ToInt32(header, 0));
			Assert.Equal(" FOP", Encoding.ASCII.GetString(header, 4, 4));
			Assert.Equal(1, BitConverter.ToInt16(header, 10));
			Assert.Equal(0xFFFFFFFF, BitConverter.ToUInt32(header, 12));
			short sum = 0;
			for (int i = 0; i < 16; i += 2) {
				if (i != 8) sum += BitConverter.ToInt16(header, i);
			}
			Assert.Equal(sum, BitConverter.ToInt16(header, 8));

			// A Data target fills the four target bytes with spaces.
			Assert.Equal("    ", Encoding.ASCII.GetString(SubFxn.CreateHeader(0, 0, TargetType.Data), 4, 4));
		}
	}
}
