namespace com.obrotro.xml.rt
{

	/// <summary> Creates XML messages based on the MessageData classes</summary>
	public partial class XmlBuilder
	{
		private const System.String ENCODING_UTF8 = "UTF-8";
		private const System.String NEWLINE = "\n";
		private java.lang.Integer sendVersionMajor;
		private java.lang.Integer sendVersionMinor;
		private XmlMarshall marshaller;
		private java.lang.StringBuffer out_Renamed;
		private int DOMLevel;

		public XmlBuilder(java.lang.Integer sendVersionMajor, java.lang.Integer sendVersionMinor)
		{
			this.sendVersionMajor = sendVersionMajor;
			this.sendVersionMinor = sendVersionMinor;
		}

		/// <summary> Constructs an xml string that represents the message</summary>
		/// <param name="object">the message data object to construct the xml
		/// </param>
		/// <returns> the utf-8 encoded xml string
		/// </returns>
		public virtual System.String MarshallMessageUTF8(XmlMessage object_Renamed, XmlMarshall marshaller)
		{
			this.marshaller = marshaller;
			// Each call starts a fresh buffer, so the same builder can be reused and output never
			// carries over from an earlier message.
			out_Renamed = new java.lang.StringBuffer(1024);
			MarshallMessageInternal(object_Renamed, null);
			return (out_Renamed.ToString());
		}

		/// <summary> Writes the xml that represents the message</summary>
		/// <param name="object">the message data object to construct the xml
		/// </param>
		private void  MarshallMessageInternal(XmlMessage object_Renamed, System.Object parent)
		{
			int i;
			bool nodeFound = false;

			// The element name is the class name without its namespace, e.g. "a.b.Status" gives
			// "Status", so message classes must be named exactly like their XML elements.
			System.String className = com.ms.vjsharp.lang.ObjectImpl.getClass(object_Renamed).getName();
			className = com.ms.vjsharp.lang.StringImpl.substring(className, com.ms.vjsharp.lang.StringImpl.lastIndexOf(className, '.') + 1, com.ms.vjsharp.lang.StringImpl.length(className));
			// A null parent marks the top-level call: only then are the declaration, the DOCTYPE
			// line and the versioned root written, and the root closed afterwards.
			if (parent == null)
			{
				// The message element is indented four spaces under the root, and each nesting
				// level adds four more.
				DOMLevel = 4;
				outputDTD();
				outputDocStart();
			}

			outputIndent(DOMLevel);
			out_Renamed.append('<');
			out_Renamed.append(className);

			System.String[] xmltags = object_Renamed.getXmlTag();
			int[] xmltype = object_Renamed.getXmlType();
			int[] fieldtype = object_Renamed.getFieldType();

			// Attributes are written in a pass of their own because they must sit inside the open
			// tag, before the '>' below.
			for (i = 0; i < xmltags.Length; i++)
			{
				if(xmltype[i] == XmlMarshall.UM_ATTRIBUTE)
				{
					getAttribute(object_Renamed, xmltags[i], xmltype[i], fieldtype[i]);
				}
			}

			out_Renamed.append('>');

			// If any entry is UM_CURRENT_ELEMENT_VALUE, the element holds text instead of child
			// elements, and the close tag follows on the same line with no indent.
			for (i = 0; i < xmltags.Length; i++)
			{
				if(xmltype[i] == XmlMarshall.UM_CURRENT_ELEMENT_VALUE)
				{
					nodeFound = true;
					getField(object_Renamed,xmltags[i],xmltype[i],fieldtype[i]);
				}
			}

			if(nodeFound)
			{
				outputMessageEnd(className, 0);
			}
			else
			{
				out_Renamed.append(NEWLINE);
				DOMLevel += 4;
				// Every entry is passed here, including attributes, so getField must write nothing
				// for types that do not produce child elements.
				for (i = 0; i < xmltags.Length; i++)
				{
					getField(object_Renamed, xmltags[i], xmltype[i], fieldtype[i]);
				}
				// This must undo the increment above before the close tag, so that the close tag
				// lines up with the open tag.
				DOMLevel -= 4;
				outputMessageEnd(className, DOMLevel);
			}

			if (parent == null)
			{
				outputDocEnd();
			}
		}

		/// <summary> Writes a UM_ATTRIBUTE field inside the open tag as tag="value"; a null string
		/// writes nothing.
		/// </summary>
		private void  getAttribute(XmlMessage object_Renamed, System.String XmlTag, int XmlType, int FieldType)
		{
			if ((FieldType == XmlMarshall.UM_STRING && object_Renamed.getObjectField(XmlTag) != null) || FieldType == XmlMarshall.UM_INT || FieldType == XmlMarshall.UM_BOOL)
			{
				out_Renamed.append(' ');
				out_Renamed.append(XmlTag);
				out_Renamed.append("=\"");
				outputValue(object_Renamed, XmlTag, null, FieldType);
				out_Renamed.append('\"');
			}
		}

		/// <summary> Writes a field the way XmlMarshall.setField reads it back, chosen by its xml
		/// type; a null value, and a combination that setField does not read, write nothing.
		/// </summary>
		private void  getField(XmlMessage object_Renamed, System.String XmlTag, int XmlType, int FieldType)
		{
			int i;

			switch (XmlType)
			{
				case XmlMarshall.UM_CURRENT_ELEMENT_VALUE :

					outputValue(object_Renamed, XmlTag, null, FieldType);

					break;

				case XmlMarshall.UM_TEXT_VALUE :

					if (FieldType == XmlMarshall.UM_ARRAY_STRING)
					{
						System.String[] strings = (System.String[]) object_Renamed.getObjectField(XmlTag);

						for (i = 0; strings != null && i < strings.Length; i++)
						{
							if (strings[i] != null)
								outputString(XmlTag, strings[i]);
						}
					}
					else if (FieldType == XmlMarshall.UM_ARRAY_INT)
					{
						int[] ints = object_Renamed.getIntArrayField(XmlTag);

						for (i = 0; ints != null && i < ints.Length; i++)
							outputInt(XmlTag, ints[i]);
					}
					else
					{
						outputValue(object_Renamed, XmlTag, XmlTag, FieldType);
					}

					break;

				case XmlMarshall.UM_CURRENT_ELEMENT_NAME :

					// A nested message writes its own element, named after its class.
					if (FieldType == XmlMarshall.UM_STRUCT)
					{
						XmlMessage nested = (XmlMessage) object_Renamed.getObjectField(XmlTag);

						if (nested != null)
							MarshallMessageInternal(nested, object_Renamed);
					}
					else if (FieldType == XmlMarshall.UM_ARRAY_STRUCT)
					{
						XmlMessage[] nested = (XmlMessage[]) object_Renamed.getObjectField(XmlTag);

						for (i = 0; nested != null && i < nested.Length; i++)
						{
							if (nested[i] != null)
								MarshallMessageInternal(nested[i], object_Renamed);
						}
					}

					break;

				case XmlMarshall.UM_ELEMENT_NAME :

					// The value is the name of an empty child element: <tag><value/></tag>
					if (FieldType == XmlMarshall.UM_STRING)
					{
						System.String value_Renamed = (System.String) object_Renamed.getObjectField(XmlTag);

						if (value_Renamed != null)
						{
							outputIndent(DOMLevel);
							out_Renamed.append('<');
							out_Renamed.append(XmlTag);
							out_Renamed.append("><");
							out_Renamed.append(value_Renamed);
							out_Renamed.append("/></");
							out_Renamed.append(XmlTag);
							out_Renamed.append('>');
							out_Renamed.append(NEWLINE);
						}
					}

					break;
			}
		}

		/// <summary> Writes an int, bool or string field through outputInt, outputBoolean or
		/// outputString, as a whole element or, with a null XmlTag, as the bare value; a null string
		/// writes nothing.
		/// </summary>
		private void  outputValue(XmlMessage object_Renamed, System.String fieldName, System.String XmlTag, int FieldType)
		{
			switch (FieldType)
			{
				case XmlMarshall.UM_INT :

					outputInt(XmlTag, object_Renamed.getIntField(fieldName));

					break;

				case XmlMarshall.UM_BOOL :

					outputBoolean(XmlTag, object_Renamed.getBooleanField(fieldName));

					break;

				case XmlMarshall.UM_STRING :

					System.String value_Renamed = (System.String) object_Renamed.getObjectField(fieldName);

					if (value_Renamed != null)
						outputString(XmlTag, value_Renamed);

					break;
			}
		}

		private void  outputIndent(int level)
		{
			for (int i = 0; i < level; i++)
				out_Renamed.append(' ');
		}

		/// <summary> outputs - <?xml version="1.0" encoding="UTF-8"?>
		/// + "<!DOCTYPE scanner SYSTEM "scanner.dtd">"
		/// </summary>
		private void  outputDTD()
		{
			out_Renamed.append("<?xml version=\"1.0\" encoding=\"");
			out_Renamed.append(ENCODING_UTF8);
			out_Renamed.append("\"?>");
			out_Renamed.append(NEWLINE);
			out_Renamed.append("<!DOCTYPE ");
			out_Renamed.append(marshaller.getDocumentName());
			out_Renamed.append(" SYSTEM ");
			out_Renamed.append('\"');
			out_Renamed.append(marshaller.getDTDName());
			out_Renamed.append("\">");
			out_Renamed.append(NEWLINE);
		}

		private void  outputDocStart()
		{
			out_Renamed.append('<');
			out_Renamed.append(marshaller.getDocumentName());
			out_Renamed.append(" version=\"");
			// Without a major version the root gets version="1"; the minor number is written only
			// when the major number is set, e.g. 2 and 5 give version="2.5".
			if(sendVersionMajor == null)
			{
				out_Renamed.append('1');
			}
			else
			{
				out_Renamed.append(sendVersionMajor.ToString());
				if(sendVersionMinor != null)
				{
					out_Renamed.append('.');
					out_Renamed.append(sendVersionMinor.ToString());
				}
			}
			out_Renamed.append("\">");
			out_Renamed.append(NEWLINE);
		}

		private void  outputDocEnd()
		{
			out_Renamed.append("</");
			out_Renamed.append(marshaller.getDocumentName());
			out_Renamed.append('>');
			out_Renamed.append(NEWLINE);
		}

		private void  outputMessageEnd(System.String messageType, int level)
		{
			outputIndent(level);
			out_Renamed.append("</");
			out_Renamed.append(messageType);
			out_Renamed.append('>');
			out_Renamed.append(NEWLINE);
		}

		/// <summary>
		/// All five XML special characters are replaced, so the result is valid in element text and
		/// in quoted attribute values. Other characters are copied as they are.
		/// </summary>
		private void  outputEscapedString(System.String value_Renamed)
		{
			for (int i = 0; i < com.ms.vjsharp.lang.StringImpl.length(value_Renamed); i++)
			{
				char c = com.ms.vjsharp.lang.StringImpl.charAt(value_Renamed, i);

				switch (c)
				{
					
					case '&' :  out_Renamed.append("&amp;"); break;

					case '<' :  out_Renamed.append("&lt;"); break;

					case '>' :  out_Renamed.append("&gt;"); break;

					case '\'' :  out_Renamed.append("&apos;"); break;

					case '\"' :  out_Renamed.append("&quot;"); break;

					default :  out_Renamed.append(c); break;
					
				}
			}
		}

		/// <summary>
		/// A null tag writes just the escaped value in place, for text inside an element that is
		/// already open; otherwise a whole indented element is written on its own line.
		/// </summary>
		private void  outputString(System.String XmlTag, System.String value_Renamed)
		{
			if (XmlTag != null)
			{
				/* If XmlTag is not null then print out full open and close tags */
				outputIndent(DOMLevel);
				out_Renamed.append('<');
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				outputEscapedString(value_Renamed);
				out_Renamed.append("</");
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				out_Renamed.append(NEWLINE);
			}
			else
			{
				/* If XmlTag is null then this is just the string value in some other tag*/
				outputEscapedString(value_Renamed);
			}
		}

		private void  outputBoolean(System.String XmlTag, bool value_Renamed)
		{
			if (XmlTag != null)
			{
				/* If XmlTag is not null then print out full open and close tags */
				outputIndent(DOMLevel);
				out_Renamed.append('<');
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				out_Renamed.append((value_Renamed==false) ? "false" : "true");
				out_Renamed.append("</");
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				out_Renamed.append(NEWLINE);
			}
			else
			{
				/* If XmlTag is null then this is just the string value in some other tag*/
				out_Renamed.append((value_Renamed==false) ? "false" : "true");
			}
		}

		private void  outputInt(System.String XmlTag, int value_Renamed)
		{
			if (XmlTag != null)
			{
				/* If XmlTag is not null then print out full open and close tags */
				outputIndent(DOMLevel);
				out_Renamed.append('<');
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				out_Renamed.append(value_Renamed);
				out_Renamed.append("</");
				out_Renamed.append(XmlTag);
				out_Renamed.append('>');
				out_Renamed.append(NEWLINE);
			}
			else
			{
				/* If XmlTag is null then this is just the value in some other tag */
				out_Renamed.append(value_Renamed);
			}
		}
	}
}
