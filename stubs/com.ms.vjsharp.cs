// Stands in for the J# runtime (vjslib): the helpers that J# code calls for java.lang.Object and
// java.lang.String members, and the attributes that record the Java form of a class.
namespace com.ms.vjsharp.lang
{
	public class ObjectImpl
	{
		public static java.lang.Class getClass(System.Object o)
		{
			return new java.lang.Class(o.GetType());
		}

		/// <summary> A shallow copy of o, field by field.</summary>
		public static System.Object clone(System.Object o)
		{
			return typeof(System.Object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(o, null);
		}

		/// <summary> Java's form: the class name, '@' and the hash code in hex.</summary>
		public static System.String jloToString(System.Object o)
		{
			return getClass(o).getName() + "@" + o.GetHashCode().ToString("x");
		}
	}

	public class StringImpl
	{
		public static int length(System.String s)
		{
			return s.Length;
		}

		public static char charAt(System.String s, int index)
		{
			return s[index];
		}

		/// <summary> The characters from begin up to, not including, end.</summary>
		public static System.String substring(System.String s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}

		public static int lastIndexOf(System.String s, int ch)
		{
			return s.LastIndexOf((char) ch);
		}

		public static bool equalsIgnoreCase(System.String s, System.String other)
		{
			return s.Equals(other, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}

namespace com.ms.vjsharp.cor
{
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class JavaInterfacesAttribute : System.Attribute
	{
		public JavaInterfacesAttribute(System.String interfaces)
		{
		}
	}

	[System.AttributeUsage(System.AttributeTargets.All)]
	public class JavaFlagsAttribute : System.Attribute
	{
		public JavaFlagsAttribute(int flags)
		{
		}
	}

	[System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
	public class JavaThrownExceptionsAttribute : System.Attribute
	{
		public JavaThrownExceptionsAttribute(System.String exceptions)
		{
		}
	}
}
