using System;
using System.Collections.Generic;

namespace com.obrotro.xml.rt.example
{
	/// <summary> The marshaller of the example's "scanner" documents, version 2.5. Its message
	/// classes stand in its own namespace, named like their elements.
	/// </summary>
	public class ScannerMarshall : XmlMarshall
	{
		public ScannerMarshall() : base(new java.lang.Integer(2), new java.lang.Integer(5))
		{
		}

		public override System.String getDTDName()
		{
			return "scanner.dtd";
		}

		public override System.String getDocumentName()
		{
			return "scanner";
		}

		public override System.String[] getXmlTags()
		{
			return new System.String[] { "Scan" };
		}
	}

	/// <summary> Base of the example's messages: keeps the fields by tag. An array field read from
	/// XML arrives one item at a time, and each item is added to the end of the array.
	/// </summary>
	public abstract class ScannerMessage : XmlMessage
	{
		private readonly System.String[] tags;
		private readonly int[] xmlTypes;
		private readonly int[] fieldTypes;
		private readonly Dictionary<System.String, System.Object> fields = new Dictionary<System.String, System.Object>();

		protected ScannerMessage(System.String[] tags, int[] xmlTypes, int[] fieldTypes)
		{
			this.tags = tags;
			this.xmlTypes = xmlTypes;
			this.fieldTypes = fieldTypes;
		}

		public System.String[] getXmlTag()
		{
			return tags;
		}

		public int[] getXmlType()
		{
			return xmlTypes;
		}

		public int[] getFieldType()
		{
			return fieldTypes;
		}

		public bool setField(System.String fieldName, int value)
		{
			if (getFieldType(fieldName) == XmlMarshall.UM_ARRAY_INT)
				return setField(fieldName, (System.Object) append(getIntArrayField(fieldName), value));

			return setField(fieldName, (System.Object) value);
		}

		public bool setField(System.String fieldName, bool value)
		{
			return setField(fieldName, (System.Object) value);
		}

		public bool setField(System.String fieldName, System.Object value)
		{
			int fieldType = getFieldType(fieldName);

			if (fieldType == -1)
				return false;

			if (fieldType == XmlMarshall.UM_ARRAY_STRING && !(value is Array))
				value = append((System.String[]) getObjectField(fieldName), (System.String) value);
			else if (fieldType == XmlMarshall.UM_ARRAY_STRUCT && !(value is Array))
				value = append((XmlMessage[]) getObjectField(fieldName), (XmlMessage) value);

			fields[fieldName] = value;
			return true;
		}

		public int getIntField(System.String fieldName)
		{
			System.Object value = getObjectField(fieldName);
			return value == null ? 0 : (int) value;
		}

		public int[] getIntArrayField(System.String fieldName)
		{
			return (int[]) getObjectField(fieldName);
		}

		public bool getBooleanField(System.String fieldName)
		{
			System.Object value = getObjectField(fieldName);
			return value != null && (bool) value;
		}

		public System.Object getObjectField(System.String fieldName)
		{
			System.Object value;
			return fields.TryGetValue(fieldName, out value) ? value : null;
		}

		private int getFieldType(System.String fieldName)
		{
			int index = Array.IndexOf(tags, fieldName);
			return index < 0 ? -1 : fieldTypes[index];
		}

		private static T[] append<T>(T[] array, T item)
		{
			T[] longer = new T[array == null ? 1 : array.Length + 1];

			if (array != null)
				array.CopyTo(longer, 0);

			longer[longer.Length - 1] = item;
			return longer;
		}
	}

	/// <summary> A scan job: an attribute, text elements, an element named by a value, two arrays,
	/// a nested device and any number of notes.
	/// </summary>
	public class Scan : ScannerMessage
	{
		public Scan() : base(
			new System.String[] { "id", "pages", "operator", "duplex", "mode", "keyword", "resolution", "Device", "Note" },
			new int[] { XmlMarshall.UM_ATTRIBUTE, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_ELEMENT_NAME, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_TEXT_VALUE, XmlMarshall.UM_CURRENT_ELEMENT_NAME, XmlMarshall.UM_CURRENT_ELEMENT_NAME },
			new int[] { XmlMarshall.UM_STRING, XmlMarshall.UM_INT, XmlMarshall.UM_STRING, XmlMarshall.UM_BOOL, XmlMarshall.UM_STRING, XmlMarshall.UM_ARRAY_STRING, XmlMarshall.UM_ARRAY_INT, XmlMarshall.UM_STRUCT, XmlMarshall.UM_ARRAY_STRUCT })
		{
		}
	}

	public class Device : ScannerMessage
	{
		public Device() : base(
			new System.String[] { "port", "name" },
			new int[] { XmlMarshall.UM_ATTRIBUTE, XmlMarshall.UM_TEXT_VALUE },
			new int[] { XmlMarshall.UM_INT, XmlMarshall.UM_STRING })
		{
		}
	}

	/// <summary> A note whose text is the element's own value.</summary>
	public class Note : ScannerMessage
	{
		public Note() : base(
			new System.String[] { "urgent", "text" },
			new int[] { XmlMarshall.UM_ATTRIBUTE, XmlMarshall.UM_CURRENT_ELEMENT_VALUE },
			new int[] { XmlMarshall.UM_BOOL, XmlMarshall.UM_STRING })
		{
		}
	}
}
