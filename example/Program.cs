/*
 * Builds or loads a scanner document, turns its bytes into a message, prints every field as an
 * indented tree, and writes the message back out as XML. With no argument, the input is the
 * marshalled sampleScan, so a run without a file shows whether writing and reading agree. The
 * process returns 1 when no message is read and 0 otherwise.
 */
using System;
using System.IO;
using System.Text;
using com.obrotro.xml.rt.enumeration;

namespace com.obrotro.xml.rt.example
{
	/// <summary> Reads a scanner document, prints its message field by field, then marshalled again.
	/// Given no file, it does the same for a scan that it builds and marshalls itself.
	/// </summary>
	public class Program
	{
		public static int Main(System.String[] args)
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			// The cast through object lets the byte array be used as sbyte[] without copying,
			// which the CLR allows for arrays of integers of the same size.
			byte[] data = args.Length > 0 ? File.ReadAllBytes(args[0]) : Encoding.UTF8.GetBytes(marshaller.MarshallMessageUTF8(sampleScan()));
			XmlMessage message = marshaller.MessageDataReceived((sbyte[]) (System.Object) data);

			// A null message means reading failed. The last parser exception, when there is one,
			// gives the reason.
			if (message == null)
			{
				Console.WriteLine(marshaller.GetLastParserException() != null ? marshaller.GetLastParserException().Message : "No known message was found.");
				return 1;
			}

			printFields(XmlEnumerationFactory.getEnumeration(message), "");
			Console.Write(marshaller.MarshallMessageUTF8(message));
			return 0;
		}

		public static Scan sampleScan()
		{
			Device device = new Device();
			device.setField("port", 9100);
			device.setField("name", (System.Object) "Front desk");

			Note first = new Note();
			first.setField("urgent", true);
			first.setField("text", (System.Object) "Check page 2");

			Note second = new Note();
			second.setField("text", (System.Object) "Done in < 5 min");

			Scan scan = new Scan();
			scan.setField("id", (System.Object) "42");
			scan.setField("pages", 3);
			scan.setField("operator", (System.Object) "Ann & Bob");
			scan.setField("duplex", true);
			scan.setField("mode", (System.Object) "colour");
			// Whole arrays are stored as given, because setField appends only single values to
			// array fields.
			scan.setField("keyword", (System.Object) new System.String[] { "invoice", "2026" });
			scan.setField("resolution", (System.Object) new int[] { 300, 600 });
			scan.setField("Device", (System.Object) device);
			scan.setField("Note", (System.Object) new XmlMessage[] { first, second });
			return scan;
		}

		/// <summary>
		/// Collections are checked first, so arrays and nested messages recurse with two more
		/// spaces of indent. For example, the sample's Device prints Device: and then port: 9100
		/// indented by two spaces.
		/// </summary>
		private static void printFields(XmlEnumeration fields, System.String indent)
		{
			while (fields.hasMoreElements())
			{
				XmlElement element = fields.nextElement();

				if (element.isCollection())
				{
					Console.WriteLine(indent + element.getTag() + ":");
					printFields(element.getEnumeration(), indent + "  ");
				}
				else if (element.isEmpty())
					Console.WriteLine(indent + element.getTag() + ": (none)");
				else if (element.isInt())
					Console.WriteLine(indent + element.getTag() + ": " + element.intValue());
				else if (element.isBool())
					Console.WriteLine(indent + element.getTag() + ": " + (element.boolValue() ? "true" : "false"));
				else
					Console.WriteLine(indent + element.getTag() + ": " + element.stringValue());
			}
		}
	}
}
