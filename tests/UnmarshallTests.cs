/*
 * Feeds ScannerMarshall documents as bytes and as streams, then checks the messages it reads and
 * the inputs that give no message.
 */
using System.Text;
using com.obrotro.xml.rt.example;
using Xunit;

namespace com.obrotro.xml.rt.tests
{
	public class UnmarshallTests
	{
		/// <summary>
		/// Hands out the bytes one at a time. With failAtEnd, it throws an IOException once on
		/// reaching the end, then returns -1 like a normal end of stream.
		/// </summary>
		private class BytesInputStream : java.io.InputStream
		{
			private readonly byte[] data;
			private int position;
			private bool failAtEnd;

			public BytesInputStream(byte[] data, bool failAtEnd)
			{
				this.data = data;
				this.failAtEnd = failAtEnd;
			}

			public override int read()
			{
				if (position == data.Length && failAtEnd)
				{
					failAtEnd = false;
					throw new java.io.IOException("lost");
				}
				// A byte read as an int is 0 to 255, which matches the InputStream contract that
				// keeps -1 for the end.
				return position < data.Length ? data[position++] : -1;
			}
		}

		private static sbyte[] bytes(System.String text)
		{
			return (sbyte[]) (System.Object) Encoding.UTF8.GetBytes(text);
		}

		[Fact]
		public void MessageDataReceivedReadsAWrappedDocument()
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			// The input covers each way of reading a field: version 3.1 split into major and
			// minor, TRUE read as true, mode taken from the child element's name, repeated keyword
			// and resolution items appended in order, and an entity decoded in text.
			Scan scan = (Scan) marshaller.MessageDataReceived(bytes("<?xml version=\"1.0\"?>\n<!DOCTYPE scanner SYSTEM \"scanner.dtd\">\n"
				+ "<scanner version=\"3.1\"><Scan id=\"9\"><pages>4</pages><duplex>TRUE</duplex><mode><mono/></mode>"
				+ "<keyword>a</keyword><keyword>b &amp; c</keyword><resolution>-2</resolution><resolution>7</resolution>"
				+ "<Device port=\"80\"><name>d</name></Device><Note urgent=\"true\">x</Note><Note>y</Note></Scan></scanner>"));

			Assert.Equal("3", marshaller.receivedVersionMajor.ToString());
			Assert.Equal("1", marshaller.receivedVersionMinor.ToString());
			Assert.Equal("id=9;pages=4;operator=null;duplex=true;mode=mono;keyword=[keyword=a;keyword=b & c;];"
				+ "resolution=[resolution=-2;resolution=7;];Device=[port=80;name=d;];"
				+ "Note=[Note=[urgent=true;text=x;];Note=[urgent=false;text=y;];];",
				WalkTests.walk(com.obrotro.xml.rt.enumeration.XmlEnumerationFactory.getEnumeration(scan)));
		}

		[Fact]
		public void MessageDataReceivedNoProtocolWrapperReadsABareMessage()
		{
			Scan scan = (Scan) new ScannerMarshall().MessageDataReceivedNoProtocolWrapper(bytes("<Scan id=\"7\"><pages>2</pages></Scan>"));

			Assert.Equal("7", scan.getObjectField("id"));
			Assert.Equal(2, scan.getIntField("pages"));
		}

		[Fact]
		public void MessageDataReceivedReadsAStream()
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			Scan scan = new Scan();
			scan.setField("operator", (System.Object) new System.String('o', 3000));
			byte[] data = Encoding.UTF8.GetBytes(marshaller.MarshallMessageUTF8(scan));

			// The marshalled document is more than 3000 bytes long and is read through read()
			// until the stream reports its end.
			Scan read = (Scan) marshaller.MessageDataReceived(new BytesInputStream(data, false));

			Assert.Equal(new System.String('o', 3000), read.getObjectField("operator"));

			// When the stream throws, no message is returned and the IOException is kept as the
			// last parser exception.
			Assert.Null(marshaller.MessageDataReceived(new BytesInputStream(data, true)));
			Assert.IsType<java.io.IOException>(marshaller.GetLastParserException());
		}

		[Fact]
		public void BadInputGivesNoMessage()
		{
			ScannerMarshall marshaller = new ScannerMarshall();
			Assert.NotNull(marshaller.MessageDataReceived(bytes("<scanner><Scan/></scanner>")));

			// An unclosed element fails in the XML parser itself, and the last error message is
			// that exception's text.
			Assert.Null(marshaller.MessageDataReceived(bytes("<scanner><Scan></scanner>")));
			Assert.IsAssignableFrom<System.Xml.XmlException>(marshaller.GetLastParserException());
			Assert.Equal(marshaller.GetLastParserException().Message, marshaller.GetLastErrorMessage());

			// A wrong root name, an unknown message tag and a non-numeric pages value each give
			// null.
			Assert.Null(marshaller.MessageDataReceived(bytes("<printer><Scan/></printer>")));
			Assert.Null(marshaller.MessageDataReceived(bytes("<scanner><Print/></scanner>")));
			Assert.Null(marshaller.MessageDataReceived(bytes("<scanner><Scan/><Scan><pages>x</pages></Scan></scanner>")));

			// Root, message, nested element and attribute names match regardless of case, and a
			// version without a dot leaves the minor version null.
			Scan scan = (Scan) marshaller.MessageDataReceived(bytes("<SCANNER version=\"1\"><scan><device PORT=\"3\"/></scan></SCANNER>"));
			Assert.Equal(3, ((Device) scan.getObjectField("Device")).getIntField("port"));
			Assert.Equal("1", marshaller.receivedVersionMajor.ToString());
			Assert.Null(marshaller.receivedVersionMinor);
		}
	}
}
