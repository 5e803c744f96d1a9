/*
 * Checks the exact text that ScannerMarshall writes, that a written sample reads back with the
 * same fields, and the root version when no major version is set.
 */
using System.Text;
using com.obrotro.xml.rt.enumeration;
using com.obrotro.xml.rt.example;
using Xunit;

namespace com.obrotro.xml.rt.tests
{
	public class MarshallTests
	{
		private static Scan smallScan()
		{
			Device device = new Device();
			device.setField("port", 1);

			Note note = new Note();
			note.setField("text", (System.Object) "n");

			Scan scan = new Scan();
			// Both strings hold all five characters that the writer escapes, one in an attribute
			// and one in element text.
			scan.setField("id", (System.Object) "&<>'\"");
			scan.setField("operator", (System.Object) "a&<>'\"b");
			scan.setField("Device", (System.Object) device);
			scan.setField("Note", (System.Object) new XmlMessage[] { note });
			return scan;
		}

		[Fact]
		public void MarshallWritesTheWholeDocument()
		{
			// Unset int and bool fields still appear as 0 and false, while unset string and array
			// fields give no line. Note's text follows its start tag directly, and its closing tag
			// is not indented.
			Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
				+ "<!DOCTYPE scanner SYSTEM \"scanner.dtd\">\n"
				+ "<scanner version=\"2.5\">\n"
				+ "    <Scan id=\"&amp;&lt;&gt;&apos;&quot;\">\n"
				+ "        <pages>0</pages>\n"
				+ "        <operator>a&amp;&lt;&gt;&apos;&quot;b</operator>\n"
				+ "        <duplex>false</duplex>\n"
				+ "        <Device port=\"1\">\n"
				+ "        </Device>\n"
				+ "        <Note urgent=\"false\">n</Note>\n"
				+ "    </Scan>\n"
				+ "</scanner>\n",
				new ScannerMarshall().MarshallMessageUTF8(smallScan()));
		}

		[Fact]
		public void MarshalledMessageReadsBackWithEveryField()
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			Scan scan = Program.sampleScan();
			sbyte[] data = (sbyte[]) (System.Object) Encoding.UTF8.GetBytes(marshaller.MarshallMessageUTF8(scan));

			// Compares the walked fields of the original and the read-back scans, so any field
			// lost or changed in the round trip fails the test.
			Assert.Equal(WalkTests.walk(XmlEnumerationFactory.getEnumeration(scan)),
				WalkTests.walk(XmlEnumerationFactory.getEnumeration(marshaller.MessageDataReceived(data))));
		}

		[Fact]
		public void RootVersionIsOneWithoutAMajorVersion()
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			marshaller.sendVersionMajor = null;

			Assert.Contains("\n<scanner version=\"1\">\n", marshaller.MarshallMessageUTF8(new Scan()));
		}
	}
}
