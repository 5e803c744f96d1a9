using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Net;


namespace com.obrotro.xml.rt
{
	/// <summary> Base marshall/unmarshall class, knows nothing about scanner or proxy DTD but recognises the basic
	/// DTD structure and can unmarshall/marshall a message for a given XmlMessage object
	/// </summary>
	public abstract partial class XmlMarshall
	{
		
		private const bool debug = false;

		public const System.Int32 UM_UNKNOWN			= 0;
		public const System.Int32 UM_INT				= 1;
		public const System.Int32 UM_STRING				= 2;
		public const System.Int32 UM_BOOL				= 3;
		public const System.Int32 UM_STRUCT				= 4;
		public const System.Int32 UM_ARRAY_STRUCT		= 5;
		public const System.Int32 UM_ARRAY_STRING		= 6;
		public const System.Int32 UM_ARRAY_INT			= 7;
		public const System.Int32 UM_ELEMENT_NAME		= 10;
		public const System.Int32 UM_TEXT_VALUE			= 11;
		public const System.Int32 UM_CURRENT_ELEMENT_NAME	= 12;
		public const System.Int32 UM_ATTRIBUTE	        = 13;
		public const System.Int32 UM_CURRENT_ELEMENT_VALUE = 14;

		public java.lang.Integer sendVersionMajor = null;
		public java.lang.Integer sendVersionMinor = null;
		public java.lang.Integer receivedVersionMajor = null;
		public java.lang.Integer receivedVersionMinor = null;
		
		private XmlMessage message = null;
		private bool returnmessage = true;
		private XmlDocument document;

		private System.String LastErrorMessage = null;
		private System.Exception LastParserException = null;

		// Abstract methods

		/// <summary>
		/// Returns the XML DTD name
		/// </summary>
		/// <returns>String that specifies the DTD that this class supports</returns>
		public abstract System.String getDTDName();

		/// <summary>
		/// Returns the XML document name
		/// </summary>
		/// <returns>String the document name</returns>
		public abstract System.String getDocumentName();

		/// <summary>
		/// Returns the XML tags that identify messages in XML text
		/// </summary>
		/// <returns>String[] that represents all the XML messages supported by this DTD</returns>
		public abstract System.String[] getXmlTags();

		public XmlMarshall()
		{

		}

		public XmlMarshall(java.lang.Integer sendVersionMajor, java.lang.Integer sendVersionMinor)
		{
			this.sendVersionMajor = sendVersionMajor;
			this.sendVersionMinor = sendVersionMinor;
		}

		/// <summary> Builds an XML string that represents a message object</summary>
		/// <param name="message">The message object of type XmlMessage
		/// </param>
		/// <returns> A string that represents an XML message
		/// </returns>
		public virtual System.String MarshallMessageUTF8(XmlMessage message)
		{
			XmlBuilder builder = new XmlBuilder(sendVersionMajor, sendVersionMinor);
			return builder.MarshallMessageUTF8(message,this);
		}

		/// <summary> Marshall XML data into a scanner message object. <BR>
		///		NB : Data can include a HTTP header.
		/// </summary>
		/// <param name="buffer">is the XML data to marshall.
		/// </param>
		/// <returns> XmlMessage object which has been initialised with the XML data.
		/// </returns>
		public virtual XmlMessage MessageDataReceived(sbyte[] buffer)
		{
			return MessageDataReceived(buffer, true);
		}

		/// <summary> Marshall XML data into a scanner message object.
		/// </summary>
		/// <param name="buffer">is the XML data to marshall.
		/// </param>
		/// <returns> XmlMessage object which has been initialised with the XML data.
		/// </returns>
		public virtual XmlMessage MessageDataReceivedNoProtocolWrapper(sbyte[] buffer)
		{
			return MessageDataReceived(buffer, false);
		}

		/// <summary> Marshall XML data into a scanner message object.
		/// </summary>
		/// <param name="istream">the XML data to marshall.
		/// </param>
		/// <returns> XmlMessage object which has been initialised with the XML data.
		/// </returns>
		public virtual XmlMessage MessageDataReceived(java.io.InputStream istream)
		{
			java.io.ByteArrayOutputStream bos = new java.io.ByteArrayOutputStream();
			sbyte[] temp;
			int read = -1;
			temp = new sbyte[1024];
			do
			{
					
				try
				{
					read = istream.read(temp);
						
					if (read > 0)
					{
						bos.write(temp, 0, read);
					}
				}
				catch (java.io.IOException x)
				{
					LastParserException = x;
					LastErrorMessage = x.Message;
					return null;
				}
			} while (read != - 1);
			
			sbyte[] buffer = bos.toByteArray();

			return MessageDataReceived(buffer, true);
		}


		/// <summary> Marshall XML data into a scanner message object.
		/// NB : Data can include a HTTP header.
		/// </summary>
		/// <param name="buffer">the XML data to marshall.
		/// </param>
		/// <returns> XmlMessage object which has been initialised with the XML data.
		/// </returns>

		private XmlMessage MessageDataReceived(sbyte[] buffer, bool hasProtocolWrapper)
		{
			// This is reset on every call because MessageDispatch clears the returned message when
			// it is false.
			returnmessage = true;
			message = null;

			try
			{
				MemoryStream str = new MemoryStream((byte[])(System.Object)buffer);				
				// The context gives no name table, namespace manager or base URI, and the reader's
				// resolver is set below, so external entities and the DTD resolve to an empty
				// stream.
				XmlParserContext parserContext = new XmlParserContext(null, null, null, System.Xml.XmlSpace.None);
				XmlTextReader reader = new XmlTextReader(str, XmlNodeType.Document, parserContext);
				reader.XmlResolver = new EmptyResolver(this);

				document = new XmlDocument();
				document.Load(reader);
				
				MessageDispatch(hasProtocolWrapper);
			}
			catch (System.Exception x)
			{
				LastParserException = x;
				LastErrorMessage = x.Message;
				message = null;
			}
			// The message field is cleared above and on a failure, so after a failure, or input
			// with no known tag, this returns null.
			return message;
		}

		private bool MessageDispatch(bool hasProtocolWrapper)
		{
			XmlNode node;

			for (node = document.FirstChild; node != null; node = node.NextSibling)
			{
				// Only element nodes at the top level are checked, so the declaration, the DOCTYPE
				// and comments are skipped.
				if (node.NodeType.Equals(XmlNodeType.Element))
				{
					System.String tagName = node.Name;

					if (tagName == null)
						return false;

					XmlNode childNode;

					if (hasProtocolWrapper)
					{
						// With a wrapper, the top element must match the document name, ignoring
						// case, and its children are the messages. Otherwise the top element is
						// the message itself.
						if (!com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(tagName, getDocumentName()))
							return false;

						// The version is written by XmlBuilder.outputDocStart as major[.minor],
						// e.g. "2.5" or "1".
						XmlNode version = node.Attributes.GetNamedItem("version");

						if (version != null)
						{
							System.String value_Renamed = version.Value;
							int dot = com.ms.vjsharp.lang.StringImpl.lastIndexOf(value_Renamed, '.');

							receivedVersionMajor = new java.lang.Integer(java.lang.Integer.parseInt(dot < 0 ? value_Renamed : com.ms.vjsharp.lang.StringImpl.substring(value_Renamed, 0, dot)));
							receivedVersionMinor = dot < 0 ? null : new java.lang.Integer(java.lang.Integer.parseInt(com.ms.vjsharp.lang.StringImpl.substring(value_Renamed, dot + 1, com.ms.vjsharp.lang.StringImpl.length(value_Renamed))));
						}

						childNode = node.FirstChild;

						if (childNode == null)
							return false;
					}
					else
					{
						childNode = node;
					}

					// Every sibling is tried and each match replaces the one before, so the last
					// known message element wins.
					for (; childNode != null; childNode = childNode.NextSibling)
					{
						tagName = childNode.Name;

						if (tagName != null)
						{
							XmlMessage newMessage = null;

                            String[] tmpXmlTags = getXmlTags();

                            for (int i = 0; i < tmpXmlTags.Length; i++)
							{
                                // Matching ignores case, and a later equal tag in the list
                                // replaces an earlier match.
                                if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(tagName, tmpXmlTags[i]))
								{
									newMessage = getObjectFromDOM(document, childNode, tmpXmlTags[i]);
								}
							}

							if (newMessage != null)
							{
								if (returnmessage)
									message = newMessage;
								else
									newMessage = null;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Creates the message class named by the tag, the reverse of XmlBuilder, which names an
		/// element after its class: the class is looked for in the namespace and assembly of the
		/// concrete marshaller, ignoring case as the tag matching does.
		/// </summary>
		/// <returns> the message filled from node, or null where there is no such class
		/// </returns>
		private XmlMessage getObjectFromDOM(XmlNode doc, XmlNode node, System.String tag)
		{
			Type marshallType = GetType();
			Type messageType = marshallType.Assembly.GetType(marshallType.Namespace == null ? tag : marshallType.Namespace + "." + tag, false, true);

			if (messageType == null || !typeof(XmlMessage).IsAssignableFrom(messageType))
				return null;

			XmlMessage object_Renamed = (XmlMessage) Activator.CreateInstance(messageType);

			UnmarshallMessage(doc, node, object_Renamed);

			return object_Renamed;
		}

		private bool UnmarshallMessage(XmlNode doc, XmlNode node, XmlMessage object_Renamed)
		{
			XmlNode childNode;
			String[] xmltag = object_Renamed.getXmlTag();
			int[] xmltype = object_Renamed.getXmlType();
			int[] fieldtype = object_Renamed.getFieldType();

			XmlAttributeCollection attributes = node.Attributes;

			if (attributes != null)
			{
				int count = attributes.Count;

				if (count != 0)
				{
					for (int i = 0; i < count; i++)
					{
						XmlNode attribute = attributes[i];

						for (int j = 0; j < xmltag.Length; j++)
						{
							if (xmltype[j] == XmlMarshall.UM_ATTRIBUTE && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(xmltag[j], attribute.Name))
							{
								setField(doc, attribute, object_Renamed, xmltag[j], xmltype[j], fieldtype[j]);
							}
						}
					}
				}
			}

			// Attributes are applied first, then the element's own text, then the child elements
			// whose names match a tag, ignoring case.
			for (int j = 0; j < xmltag.Length; j++)
			{
				if (xmltype[j] == XmlMarshall.UM_CURRENT_ELEMENT_VALUE)
				{
					setField(doc, node, object_Renamed, xmltag[j], xmltype[j], fieldtype[j]);
				}
			}

			for (childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
			{
				for (int j = 0; j < xmltag.Length; j++)
				{
					if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(xmltag[j], childNode.Name))
					{
						setField(doc, childNode, object_Renamed, xmltag[j], xmltype[j], fieldtype[j]);
					}

				}
			}
			return true;
		}


		/// <summary>
		/// XmlType chooses where the string value comes from; FieldType chooses how it is converted
		/// and stored. A return of false means nothing was set.
		/// </summary>
		private bool setField(XmlNode doc, XmlNode node, XmlMessage object_Renamed, System.String XmlTag, int XmlType, int FieldType)
		{
			System.String value_Renamed;
			XmlNode textNode;

			switch (XmlType)
			{
				case UM_ATTRIBUTE :
			
					if(node == null)
						return false;
				
					value_Renamed = node.Value;

					break;

				case UM_CURRENT_ELEMENT_NAME : 
			
					if(node == null)
						return false;
				
					value_Renamed = node.Name;
			
					break;

				case UM_CURRENT_ELEMENT_VALUE :

					textNode = getChildNode(node, XmlNodeType.Text);

					if(textNode == null)
						return false;
				
					value_Renamed = textNode.Value;

					break;
				
				case UM_ELEMENT_NAME :

					textNode = getChildNode(node, XmlNodeType.Element);

					if(textNode == null)
						return false;
				
					value_Renamed = textNode.Name;

					break;

				case UM_TEXT_VALUE :

					textNode = getChildNode(node, XmlNodeType.Text);

					// A missing text node gives "", which UM_INT reads as 0.
					if(textNode == null)
						value_Renamed = "";
					else
						value_Renamed = textNode.Value;

					break;

				default :
				
					return false;
			}

			 switch (FieldType)
			{
				case UM_STRING : 
				case UM_ARRAY_STRING :
			
					object_Renamed.setField(XmlTag, value_Renamed);

					return true;
				
				case UM_BOOL :
			
					bool bool_Renamed = false;

					if (value_Renamed != null && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(value_Renamed, "true")) 
						bool_Renamed = true;

					object_Renamed.setField(XmlTag, bool_Renamed);

					return true;

				case UM_INT :
				case UM_ARRAY_INT :
			
					int int_Renamed = 0;
			
					if (value_Renamed != null && com.ms.vjsharp.lang.StringImpl.length(value_Renamed) != 0) 
						int_Renamed = (java.lang.Integer.parseInt(value_Renamed));
		
					object_Renamed.setField(XmlTag, int_Renamed);		

					return true;
				
				case UM_STRUCT :
				case UM_ARRAY_STRUCT :
				
					// For structures the value read above is used as the tag name, and the nested
					// object is built from this same node.
					object_Renamed.setField(XmlTag, getObjectFromDOM(doc, node, value_Renamed));

					return true;

				default :
					return false;
			}
		}

		public virtual System.String GetLastErrorMessage()
		{
			return LastErrorMessage;
		}

		public virtual System.Exception GetLastParserException()
		{
			return LastParserException;
		}

		private XmlNode getChildNode(XmlNode node, XmlNodeType type)
		{
			for (XmlNode tempNode = node.FirstChild; tempNode != null; tempNode = tempNode.NextSibling)
			{
				if (tempNode.NodeType.Equals(type))
				{
					return tempNode;
				}
			}

			return null;
		}

		/// <summary>
		/// Resolves every external reference to an empty stream, so a DTD or entity is never
		/// fetched from anywhere.
		/// </summary>
		public class EmptyResolver : XmlResolver
		{
			private XmlMarshall owner;
				
			public override Object GetEntity(Uri absoluteUri, String role, Type ofObjectToReturn)
			{
				return new MemoryStream();
			}

			public override Uri ResolveUri(Uri baseUri, String relativeUri)
			{
				// Gives a fixed URI for every reference, so resolution never depends on the base
				// or relative path.
				return new Uri("http://localhost");
			}

			public EmptyResolver(XmlMarshall owner)
			{
				 this.owner = owner;
				 
				 if (owner == null)
					 com.ms.vjsharp.lang.ObjectImpl.getClass(owner);
			 }

		
			public override ICredentials Credentials
			{
				set
				{
				}
			}
		}
	}
}
