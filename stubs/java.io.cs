// Stands in for the J# runtime (vjslib): the members of java.io that the library calls.
namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException(System.String message) : base(message)
		{
		}
	}

	/// <summary> A source of bytes; a subclass gives them one at a time through read().</summary>
	public abstract class InputStream
	{
		/// <summary> The next byte, 0 to 255, or -1 at the end.</summary>
		public abstract int read();

		/// <summary> Fills b from the start as far as the bytes go: the count read, or -1 at the end.</summary>
		public virtual int read(sbyte[] b)
		{
			int count = 0;
			int c;
			while (count < b.Length && (c = read()) != -1)
				b[count++] = (sbyte) c;
			return (count == 0 && b.Length > 0) ? -1 : count;
		}
	}

	public class ByteArrayOutputStream
	{
		private readonly System.IO.MemoryStream buffer = new System.IO.MemoryStream();

		public void write(sbyte[] b, int off, int len)
		{
			buffer.Write((byte[]) (System.Object) b, off, len);
		}

		public sbyte[] toByteArray()
		{
			return (sbyte[]) (System.Object) buffer.ToArray();
		}
	}
}
