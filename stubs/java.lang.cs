// Stands in for the J# runtime (vjslib): the members of java.lang that the library calls.
namespace java.lang
{
	public class Integer
	{
		private readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		/// <summary> Parses a decimal int with an optional sign; other text throws.</summary>
		public static int parseInt(System.String s)
		{
			return System.Int32.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}

		public override System.String ToString()
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class StringBuffer
	{
		private readonly System.Text.StringBuilder buffer;

		public StringBuffer(int capacity)
		{
			buffer = new System.Text.StringBuilder(capacity);
		}

		public StringBuffer append(char c)
		{
			buffer.Append(c);
			return this;
		}

		public StringBuffer append(System.String s)
		{
			buffer.Append(s == null ? "null" : s);
			return this;
		}

		public StringBuffer append(int i)
		{
			buffer.Append(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return this;
		}

		public override System.String ToString()
		{
			return buffer.ToString();
		}
	}

	public class Exception : System.Exception
	{
		public Exception(System.String message) : base(message)
		{
		}

		public virtual new object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}

	public class UnsupportedOperationException : Exception
	{
		public UnsupportedOperationException() : base(null)
		{
		}
	}

	public class Class
	{
		private readonly System.Type type;

		public Class(System.Type type)
		{
			this.type = type;
		}

		/// <summary> The full class name, its namespace included.</summary>
		public System.String getName()
		{
			return type.FullName;
		}
	}
}
