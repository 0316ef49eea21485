// Stands in for J#'s class library (vjslib: java.util.zip, java.util, java.io), which no registry serves:
// only the members cdupdate calls, handing on to System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}
}

namespace java.util.zip
{
	public class ZipEntry
	{
		internal readonly ZipArchiveEntry entry;

		internal ZipEntry(ZipArchiveEntry entry) { this.entry = entry; }

		public string getName() { return entry.FullName; }
		public bool isDirectory() { return entry.FullName.EndsWith("/"); }
		public long getSize() { return entry.Length; }
		public long getCompressedSize() { return entry.CompressedLength; }
		/// <summary>Modification time in milliseconds since 1970-01-01 UTC.</summary>
		public long getTime() { return entry.LastWriteTime.ToUnixTimeMilliseconds(); }
	}

	public class ZipFile
	{
		private readonly ZipArchive archive;

		public ZipFile(string name) { archive = System.IO.Compression.ZipFile.OpenRead(name); }

		public java.util.Enumeration entries() { return new EntryEnumeration(archive.Entries); }

		public java.io.InputStream getInputStream(ZipEntry ze) { return new java.io.InputStream(ze.entry.Open()); }

		public void close() { archive.Dispose(); }

		private class EntryEnumeration : java.util.Enumeration
		{
			private readonly IEnumerator<ZipArchiveEntry> e;
			private bool more;

			internal EntryEnumeration(IEnumerable<ZipArchiveEntry> entries) { e = entries.GetEnumerator(); more = e.MoveNext(); }

			public bool hasMoreElements() { return more; }

			public object nextElement()
			{
				// This stub throws InvalidOperationException, while J#'s enumerations throw
				// java.util.NoSuchElementException.
				if (!more)
					throw new InvalidOperationException("no more elements");
				ZipEntry ze = new ZipEntry(e.Current);
				more = e.MoveNext();
				return ze;
			}
		}
	}
}

namespace java.io
{
	public class InputStream
	{
		private readonly Stream stream;

		internal InputStream(Stream stream) { this.stream = stream; }

		/// <summary>Reads up to b.Length bytes; -1 at the end of the stream.</summary>
		public int read(sbyte[] b)
		{
			int n = stream.Read((byte[])(object)b, 0, b.Length);
			return n > 0 || b.Length == 0 ? n : -1;
		}

		public void close() { stream.Dispose(); }
	}

	public class FileOutputStream
	{
		private readonly FileStream stream;

		public FileOutputStream(string name) { stream = new FileStream(name, FileMode.Create, FileAccess.Write); }

		public void write(sbyte[] b, int off, int len)
		{
			stream.Write((byte[])(object)b, off, len);
		}

		public void close() { stream.Dispose(); }
	}
}
