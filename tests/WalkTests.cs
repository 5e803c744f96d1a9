/*
 * Tests the XML field enumeration: an enumeration built from a message yields one element per
 * field, in declaration order. The recursive walk helper turns such an enumeration into flat text,
 * descending into collections, so a whole message can be checked with one string comparison. The
 * second test checks that a field with an unrecognised type code yields no element, and that
 * nextElement throws XmlEnumerationException once elements run out.
 */
using System.Text;
using com.obrotro.xml.rt.enumeration;
using com.obrotro.xml.rt.example;
using Xunit;

namespace com.obrotro.xml.rt.tests
{
	public class WalkTests
	{
		/// <summary> A message with a field of type code 9, which no element is made for.</summary>
		private class Odd : ScannerMessage
		{
			public Odd() : base(
				new System.String[] { "count", "skipped", "name" },
				new int[] { XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_TEXT_VALUE },
				new int[] { XmlMarshall.UM_INT, 9, XmlMarshall.UM_STRING })
			{
			}
		}

		/// <summary> Each field as tag=value; followed by ';', a collection's items in brackets.</summary>
		internal static System.String walk(XmlEnumeration fields)
		{
			StringBuilder text = new StringBuilder();

			while (fields.hasMoreElements())
			{
				// nextElement is reached only after hasMoreElements returns true, because reading
				// past the end throws.
				XmlElement element = fields.nextElement();
				text.Append(element.getTag()).Append('=');

				// Collections are tested first so their items recurse into a bracketed nested
				// walk, and emptiness is tested before the typed reads.
				if (element.isCollection())
					text.Append('[').Append(walk(element.getEnumeration())).Append(']');
				else if (element.isEmpty())
					text.Append("null");
				else if (element.isInt())
					text.Append(element.intValue());
				else if (element.isBool())
					text.Append(element.boolValue() ? "true" : "false");
				else
					text.Append(element.stringValue());

				text.Append(';');
			}
			return text.ToString();
		}

		[Fact]
		public void WalkGivesEachFieldInOrderWithItsValue()
		{
			// Collection items carry the collection's tag, as in
			// "keyword=[keyword=invoice;keyword=2026;];", and text such as "Ann & Bob" appears
			// unescaped.
			Assert.Equal("id=42;pages=3;operator=Ann & Bob;duplex=true;mode=colour;"
				+ "keyword=[keyword=invoice;keyword=2026;];resolution=[resolution=300;resolution=600;];"
				+ "Device=[port=9100;name=Front desk;];"
				+ "Note=[Note=[urgent=true;text=Check page 2;];Note=[urgent=false;text=Done in < 5 min;];];",
				walk(XmlEnumerationFactory.getEnumeration(Program.sampleScan())));
		}

		[Fact]
		public void WalkSkipsUnknownTypesAndThrowsAfterTheLastElement()
		{
			Odd odd = new Odd();
			odd.setField("count", 5);
			odd.setField("name", (System.Object) "n");
			XmlEnumeration fields = XmlEnumerationFactory.getEnumeration(odd);

			// Only count and name come out; "skipped", typed 9 and never set, is passed over.
			Assert.Equal("count", fields.nextElement().getTag());
			Assert.Equal("name", fields.nextElement().getTag());
			Assert.False(fields.hasMoreElements());
			Assert.Throws<XmlEnumerationException>(() => fields.nextElement());

			// A one-item int array enumeration likewise throws on its second nextElement.
			XmlEnumeration items = new com.obrotro.xml.rt.enumeration.impl.XIntArrayElement("a", new int[] { 1 }).getEnumeration();
			Assert.Equal(1, items.nextElement().intValue());
			Assert.Throws<XmlEnumerationException>(() => items.nextElement());
		}
	}
}
