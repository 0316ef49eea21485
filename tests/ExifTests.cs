/*
 * Builds small JPEGs with a hand-written EXIF block and checks what the internal
 * cdexif.ExifImageInfo reads from them, reaching its constructor and properties by reflection.
 * Photo writes a little-endian TIFF structure, wraps it in an APP1 segment placed right after the
 * JPEG's start marker, and saves the file in the temp folder. The tests then enumerate the info
 * object's texts and read its GPS values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using cdexif;
using Xunit;

namespace Quatania.Tests
{
	public class ExifTests
	{
		// A JPEG whose EXIF block (hand-built, little-endian TIFF) holds orientation 6 and, when latRef is
		// given, the GPS tags: 45° 30' 36" latRef, 9° 15' 0" lonRef, altitude 12345/100, datum "WGS-84".
		static string Photo(string name, char latRef = '\0', char lonRef = '\0')
		{
			MemoryStream jpg = new MemoryStream();
			using (Bitmap bmp = new Bitmap(16, 8))
				bmp.Save(jpg, ImageFormat.Jpeg);
			BinaryWriter t = new BinaryWriter(new MemoryStream());
			// The TIFF header: byte order "II", the magic number 42, and the first IFD at offset
			// 8.
			t.Write(Encoding.ASCII.GetBytes("II*\0")); t.Write(8);
			// IFD0 holds the orientation tag, and with GPS also the GPS IFD pointer. That
			// pointer's offset, 38, is 8 header bytes + 2 count bytes + 2 entries of 12 bytes + 4
			// next-IFD bytes.
			t.Write((short)(latRef == 0 ? 1 : 2)); Entry(t, 0x0112, 3, 1, 6);
			if (latRef != 0) Entry(t, 0x8825, 4, 1, 38);
			t.Write(0);
			if (latRef != 0)
			{
				// The GPS IFD starts at 38 and is 2 + 6×12 + 4 = 78 bytes long, so its data starts
				// at 116. Latitude's three rationals take 24 bytes up to 140, longitude's up to
				// 164, and altitude's one rational up to 172, where the datum string sits.
				t.Write((short)6);
				Entry(t, 1, 2, 2, latRef); Entry(t, 2, 5, 3, 116); Entry(t, 3, 2, 2, lonRef);
				Entry(t, 4, 5, 3, 140); Entry(t, 6, 5, 1, 164); Entry(t, 0x12, 2, 7, 172); t.Write(0);
				// Numerator and denominator pairs: 45°30'36" gives 45 + 0.5 + 0.01 = 45.51,
				// 9°15'0" gives 9.25, and 12345/100 gives 123.45, the values the GPS test expects.
				foreach (int v in new[] { 45, 1, 30, 1, 36, 1, 9, 1, 15, 1, 0, 1, 12345, 100 }) t.Write(v);
				t.Write(Encoding.ASCII.GetBytes("WGS-84\0"));
			}
			byte[] tiff = ((MemoryStream)t.BaseStream).ToArray(), image = jpg.ToArray();
			// The APP1 length counts its own 2 length bytes and the 6 bytes of "Exif\0\0" as well
			// as the TIFF data.
			int len = 8 + tiff.Length;
			string path = Path.Combine(Path.GetTempPath(), name);
			File.WriteAllBytes(path, image.Take(2).Concat(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len })
				.Concat(Encoding.ASCII.GetBytes("Exif\0\0")).Concat(tiff).Concat(image.Skip(2)).ToArray());
			return path;
		}

		/// <summary>
		/// Writes one 12-byte IFD entry: tag, type, count, and a 4-byte value or offset. For the
		/// one-letter hemisphere references, the ASCII character fits in those 4 bytes.
		/// </summary>
		static void Entry(BinaryWriter t, int id, int type, int count, int value)
		{
			t.Write((short)id); t.Write((short)type); t.Write(count); t.Write(value);
		}

		// ExifImageInfo is internal to cdexif.
		static object Info(string path, Language language)
		{
			// Activator wraps anything the constructor throws in a TargetInvocationException,
			// which the last test unwraps.
			return Activator.CreateInstance(typeof(Language).Assembly.GetType("cdexif.ExifImageInfo"), path, language);
		}

		static object Get(object info, string property)
		{
			return info.GetType().GetProperty(property).GetValue(info);
		}

		[Theory]
		[InlineData('S', 'W', -1, " Sud", " Ovest")]
		[InlineData('N', 'E', 1, " Nord", " Est")]
		public void GpsPhotoGivesPositionSignedByHemisphere(char latRef, char lonRef, int sign, string latWord, string lonWord)
		{
			object info = Info(Photo("gps" + latRef + ".jpg", latRef, lonRef), Language.English);
			string[] texts = ((IEnumerable)info).Cast<string>().ToArray();
			Assert.Equal("gps" + latRef + ".jpg", texts[0]);
			Assert.Equal("WGS84", texts[1]);
			Assert.EndsWith("\"" + lonWord, texts[2]);
			Assert.EndsWith("\"" + latWord, texts[3]);
			Assert.EndsWith(" metri", texts[4]);
			// Southern and western references give negative values, so sign flips both coordinates
			// while the altitude stays positive.
			Assert.Equal(sign * 45.51, (double)Get(info, "GPSLatitudeValue"), 6);
			Assert.Equal(sign * 9.25, (double)Get(info, "GPSLongitudeValue"), 6);
			Assert.Equal(123.45, (double)Get(info, "GPSAltitudeValue"), 6);
			// Orientation 6 is read as a 90° rotation for the preview.
			Assert.Equal("Rotate90FlipNone", Get(info, "PreviewRotation"));
		}

		[Theory]
		[InlineData(Language.Italian, "n.d.")]
		[InlineData(Language.English, "n.a.")]
		public void PhotoWithoutGpsGivesNotAvailableTexts(Language language, string na)
		{
			object info = Info(Photo("nogps.jpg"), language);
			string[] texts = ((IEnumerable)info).Cast<string>().ToArray();
			// Without GPS tags, the three position texts hold the language's not-available word
			// and the altitude text is null.
			Assert.Equal(new[] { "nogps.jpg", na, na, na, null }, texts.Take(5));
			Assert.Equal(0.0, (double)Get(info, "GPSLatitudeValue"));
		}

		[Fact]
		public void FileThatIsNoImageThrows()
		{
			string path = Path.Combine(Path.GetTempPath(), "noimage.jpg");
			File.WriteAllText(path, "text");
			// The constructor's exception arrives wrapped by Activator; its inner exception must
			// be exactly Exception, not a subclass.
			Exception e = Assert.Throws<System.Reflection.TargetInvocationException>(() => Info(path, Language.Italian));
			Assert.Equal(typeof(Exception), e.InnerException.GetType());
		}
	}
}
