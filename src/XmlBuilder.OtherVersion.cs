// Repeats XmlBuilder (src/XmlBuilder.cs) from another version, with the same members; it is not built.

namespace com.obrotro.xml.rt
{
    public partial class XmlBuilder
    {
        private const string ENCODING_UTF8 = "UTF-8";
        private const string NEWLINE = "\n";
        /// <summary>
        /// Used only by outputDocStart to build the root version attribute; null means the part is
        /// left out.
        /// </summary>
        private java.lang.Integer sendVersionMajor;
        private java.lang.Integer sendVersionMinor;
        private XmlMarshall marshaller;
        /// <summary>
        /// Buffer for the document being built; MarshallMessageUTF8 replaces it on each call, and
        /// every output helper appends to it.
        /// </summary>
        private java.lang.StringBuffer @out;
        /// <summary>
        /// Current indentation in spaces; the root message element sits at 4 and each nesting step
        /// adds 4.
        /// </summary>
        private int DOMLevel;

        public XmlBuilder(java.lang.Integer sendVersionMajor, java.lang.Integer sendVersionMinor)
        {
            this.sendVersionMajor = sendVersionMajor;
            this.sendVersionMinor = sendVersionMinor;
            return;
        }

        /// <summary>
        /// Stores the marshaller and a fresh buffer in fields before writing, because the DTD, root
        /// element and closing tag all read them. Because of this shared state, two documents must
        /// not be built on the same instance at once. A null parent marks the call as the top-level
        /// message.
        /// </summary>
        public virtual string MarshallMessageUTF8(XmlMessage @object, XmlMarshall marshaller)
        {
            XmlBuilder c = this;
            this.marshaller = marshaller;
            @out = new java.lang.StringBuffer(1024);
            c.MarshallMessageInternal(@object, null);
            return @out.ToString();
        }

        private void MarshallMessageInternal(XmlMessage @object, object parent)
        {
            XmlBuilder builder = this;
            int num;
            string str;
            bool flag = false;
            // Takes the text after the last character code 46, the period, of the runtime class
            // name as the element name; for example, a class named a.b.Login gives the element
            // Login.
            str = ObjectImpl.getClass(@object).getName();
            str = StringImpl.substring(str, StringImpl.lastIndexOf(str, 46) + 1, StringImpl.length(str));
            // Only the top-level call writes the XML declaration, DOCTYPE and root element and
            // resets the depth. Calls with a parent append the element at the current DOMLevel
            // into the same buffer.
            if (parent == null)
            {
                DOMLevel = 4;
                builder.outputDTD();
                builder.outputDocStart();
            }
            builder.outputIndent(DOMLevel);
            @out.append('<');
            @out.append(str);
            // getXmlTag, getXmlType and getFieldType are read as parallel arrays indexed by the
            // same position; the loop length comes from the tag array.
            string[] strArray = @object.getXmlTag();
            int[] nums = @object.getXmlType();
            int[] numArray = @object.getFieldType();
            num = 0;
            // Fields with XML type 13 are handed to getAttribute while the start tag is still
            // open, before the '>' that closes it.
            while (num < strArray.Length)
            {
                if (nums[num] == 13)
                {
                    builder.getAttribute(@object, strArray[num], nums[num], numArray[num]);
                }
                num++;
            }
            // Fields with XML type 14 are handed to getField right after the start tag closes,
            // with no newline in between; finding any such field sets flag.
            @out.append('>');
            num = 0;
            while (num < strArray.Length)
            {
                if (nums[num] == 14)
                {
                    flag = true;
                    builder.getField(@object, strArray[num], nums[num], numArray[num]);
                }
                num++;
            }
            // When no field has type 14, a newline follows the start tag and every field,
            // including those of type 13, goes through getField one level deeper. Depth is
            // restored before the closing tag. For example, a root message at 4 gives a start and
            // end tag indented 4 spaces, with its fields indented 8.
            if (!flag)
            {
                @out.append("\n");
                DOMLevel += 4;
                num = 0;
                while (num < strArray.Length)
                {
                    builder.getField(@object, strArray[num], nums[num], numArray[num]);
                    num++;
                }
                DOMLevel -= 4;
                builder.outputMessageEnd(str, DOMLevel);
            }
            else
            {
                // With type-14 content, the closing tag gets no leading spaces, so it follows
                // directly after whatever getField appended.
                builder.outputMessageEnd(str, 0);
            }
            // Closes the root element only after the top-level message, so nested calls never
            // close the document.
            if (parent == null)
            {
                builder.outputDocEnd();
            }
        }

        /// <summary>
        /// Appends one space per level; level 0 appends nothing.
        /// </summary>
        private void outputIndent(int level)
        {
            for (int i = 0; i < level; i++)
            {
                @out.append(' ');
            }
            return;
        }

        /// <summary>
        /// Writes the XML declaration with UTF-8 as the encoding, then a DOCTYPE line naming the
        /// marshaller's document name and DTD name. It must run after the marshaller field is set.
        /// </summary>
        private void outputDTD()
        {
            @out.append("<?xml version=\"1.0\" encoding=\"");
            @out.append("UTF-8");
            @out.append("\"?>");
            @out.append("\n");
            @out.append("<!DOCTYPE ");
            @out.append(marshaller.getDocumentName());
            @out.append(" SYSTEM ");
            @out.append('\"');
            @out.append(marshaller.getDTDName());
            @out.append("\">");
            @out.append("\n");
            return;
        }

        /// <summary>
        /// Writes the root element with a version attribute: a null major gives 1, major 2 with
        /// minor 3 gives 2.3, and major 2 with a null minor gives 2. A minor without a major is
        /// ignored.
        /// </summary>
        private void outputDocStart()
        {
            @out.append('<');
            @out.append(marshaller.getDocumentName());
            @out.append(" version=\"");
            if (sendVersionMajor == null)
            {
                @out.append('1');
            }
            else
            {
                @out.append(sendVersionMajor.ToString());
                if (sendVersionMinor != null)
                {
                    @out.append('.');
                    @out.append(sendVersionMinor.ToString());
                }
            }
            @out.append("\">");
            @out.append("\n");
            return;
        }

        /// <summary>
        /// Closes the root element named by the marshaller's document name, followed by a newline.
        /// </summary>
        private void outputDocEnd()
        {
            @out.append("</");
            @out.append(marshaller.getDocumentName());
            @out.append('>');
            @out.append("\n");
            return;
        }

        /// <summary>
        /// Writes the closing tag at the given indent followed by a newline.
        /// </summary>
        private void outputMessageEnd(string messageType, int level)
        {
            XmlBuilder builder = this;
            builder.outputIndent(level);
            @out.append("</");
            @out.append(messageType);
            @out.append('>');
            @out.append("\n");
            return;
        }

        /// <summary>
        /// Replaces the five characters &amp; &lt; &gt; ' and " with their XML entities and copies
        /// every other character unchanged; for example, a&lt;b&amp;c becomes a&amp;lt;b&amp;amp;c.
        /// </summary>
        private void outputEscapedString(string value)
        {
            for (int i = 0; i < StringImpl.length(value); i++)
            {
                char chr = StringImpl.charAt(value, i);
                switch (chr)
                {
                    case '&':
                        {
                            @out.append("&amp;");
                            continue;
                        }
                    case '<':
                        {
                            @out.append("&lt;");
                            continue;
                        }
                    case '>':
                        {
                            @out.append("&gt;");
                            continue;
                        }
                    case '\'':
                        {
                            @out.append("&apos;");
                            continue;
                        }
                    case '\"':
                        {
                            @out.append("&quot;");
                            continue;
                        }
                    default:
                        {
                            @out.append(chr);
                            continue;
                        }
                }
            }
            return;
        }

        /// <summary>
        /// With a null tag, only the escaped value is appended, without indent or newline.
        /// Otherwise it writes one line at DOMLevel, such as &lt;name&gt;value&lt;/name&gt;; only
        /// the value is escaped, not the tag.
        /// </summary>
        private void outputString(string XmlTag, string value)
        {
            XmlBuilder builder = this;
            if (XmlTag == null)
            {
                builder.outputEscapedString(value);
                return;
            }
            else
            {
                builder.outputIndent(DOMLevel);
                @out.append('<');
                @out.append(XmlTag);
                @out.append('>');
                builder.outputEscapedString(value);
                @out.append("</");
                @out.append(XmlTag);
                @out.append('>');
                @out.append("\n");
                return;
            }
        }

        /// <summary>
        /// Writes the literal true or false, either bare when the tag is null or as one indented
        /// element line.
        /// </summary>
        private void outputBoolean(string XmlTag, bool value)
        {
            XmlBuilder builder = this;
            if (XmlTag == null)
            {
                @out.append(value ? "true" : "false");
                return;
            }
            else
            {
                builder.outputIndent(DOMLevel);
                @out.append('<');
                @out.append(XmlTag);
                @out.append('>');
                @out.append(value ? "true" : "false");
                @out.append("</");
                @out.append(XmlTag);
                @out.append('>');
                @out.append("\n");
                return;
            }
        }

        /// <summary>
        /// Appends the int in decimal; for example, at DOMLevel 8, outputInt("count", 5) writes
        /// eight spaces, then &lt;count&gt;5&lt;/count&gt; and a newline.
        /// </summary>
        private void outputInt(string XmlTag, int value)
        {
            XmlBuilder builder = this;
            if (XmlTag == null)
            {
                @out.append(value);
                return;
            }
            else
            {
                builder.outputIndent(DOMLevel);
                @out.append('<');
                @out.append(XmlTag);
                @out.append('>');
                @out.append(value);
                @out.append("</");
                @out.append(XmlTag);
                @out.append('>');
                @out.append("\n");
                return;
            }
        }
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
