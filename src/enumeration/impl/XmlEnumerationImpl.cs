/*
 * Exposes a message's fields as a walk over typed elements.
 * XMessageEnumeration reads a message's parallel tag and field-type arrays and wraps each field in
 * an element object. Those element objects are the int, bool, string and nested-message wrappers
 * and their array forms, all built on XElementDefaults. Array-valued elements hand out an
 * XArrayEnumeration over an XArray adapter that builds a fresh element per index.
 */
using System;
using com.ms.vjsharp.lang;
using System.Security.Permissions;

namespace com.obrotro.xml.rt.enumeration.impl
{
    /// <summary>
    /// Walks any XArray by position, from index 0 up to getLength() minus one, returning whatever
    /// element the array builds for each position.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/XmlEnumeration;")]
    public class XArrayEnumeration : XmlEnumeration
    {

        /// <summary>
        /// Position of the next element to hand out; it only grows, so an instance can be walked
        /// once.
        /// </summary>
        private int index;
        private XArray xArray;

        public XArrayEnumeration(XArray xarray)
        {
            index = 0;
            xArray = xarray;
        }

        #region virtual methods

        /// <summary>
        /// Re-reads the length on every call, so the result follows the array's current
        /// getLength().
        /// </summary>
        public virtual bool hasMoreElements()
        {
            return index < xArray.getLength();
        }

        /// <summary>
        /// Each call returns the element at the current index and then advances it. Once index
        /// reaches the length, every further call throws XmlEnumerationException instead of going
        /// out of bounds.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/xml/rt/enumeration/XmlEnumerationException;")]
        public virtual XmlElement nextElement()
        {
            if (!hasMoreElements())
            {
                throw new XmlEnumerationException("no more elements");
            }
            XmlElement xmlelement = xArray.elementAt(index);
            index++;
            return xmlelement;
        }

        /// <summary>
        /// Calls ObjectImpl.clone on this object and discards its result, then returns the shallow
        /// copy from the base MemberwiseClone; the same pattern repeats in the other classes here.
        /// </summary>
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

        #endregion

    }


    /// <summary>
    /// Holds one boolean field. It overrides isBool and boolValue, and isEmpty is always false
    /// because a bool value cannot be missing.
    /// </summary>
    public class XBoolElement : XElementDefaults
    {
        private bool value;
        
        public XBoolElement(string tag, bool value)
            : base(tag)
        {
            this.value = value;
        }

        public override bool isBool()
        {
            return true;
        }

        public override bool boolValue()
        {
            return value;
        }

        public override bool isEmpty()
        {
            return false;
        }

    }


    /// <summary>
    /// Base for every element type here. Each isX test returns false, each matching value accessor
    /// throws java.lang.UnsupportedOperationException, and isEmpty returns true. A subclass
    /// overrides the test and accessor for its own kind, so callers should check isInt, isString,
    /// isBool or isCollection before reading a value.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/XmlElement;")]
    public abstract class XElementDefaults : XmlElement
    {
        
        [com.ms.vjsharp.cor.JavaFlags(20)]
        public readonly string tag;

        public XElementDefaults(string tag)
        {
            this.tag = tag;
        }


        #region virtual methods

        /// <summary>
        /// Defaults to true, so a subclass that does not override this reports itself as having no
        /// value.
        /// </summary>
        public virtual bool isEmpty()
        {
            return true;
        }

        public virtual string getTag()
        {
            return tag;
        }

        public virtual bool isString()
        {
            return false;
        }

        /// <summary>
        /// The accessors below all throw by default; for example, calling intValue on an
        /// XStringElement throws, because only XIntElement overrides it.
        /// </summary>
        public virtual string stringValue()
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual bool isInt()
        {
            return false;
        }

        public virtual int intValue()
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual bool isBool()
        {
            return false;
        }

        public virtual bool boolValue()
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual bool isCollection()
        {
            return false;
        }

        public virtual XmlEnumeration getEnumeration()
        {
            throw new java.lang.UnsupportedOperationException();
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

        #endregion

    }


    /// <summary>
    /// Enumeration with no elements: hasMoreElements is always false and nextElement always throws
    /// XmlEnumerationException.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/XmlEnumeration;")]
    public class XEmptyEnumeration : XmlEnumeration
    {
        public virtual bool hasMoreElements()
        {
            return false;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/xml/rt/enumeration/XmlEnumerationException;")]
        public virtual XmlElement nextElement()
        {
            throw new XmlEnumerationException("no more elements");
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

    /// <summary>
    /// Presents an int[] as an XArray; every position shares the same tag, so each item of the
    /// array becomes an element named by the field's tag.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(32)]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/impl/XArray;")]
    public class XIntArray : XArray
    {
        private readonly string tag;
        private readonly int[] array;

        /// <summary>
        /// A null array is replaced by a zero-length one, so getLength returns 0 and enumerating a
        /// missing int array yields nothing instead of failing.
        /// </summary>
        public XIntArray(string tag, int[] array)
        {
            this.tag = tag;
            if (array != null)
            {
                this.array = array;
            }
            else
            {
                this.array = new int[0];
            }
        }

        public virtual int getLength()
        {
            return array.Length;
        }

        /// <summary>
        /// Builds a new XIntElement on each call rather than caching. An index outside 0 to length
        /// minus one makes the array access throw.
        /// </summary>
        public virtual XmlElement elementAt(int index)
        {
            return new XIntElement(tag, array[index]);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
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


    /// <summary>
    /// Holds an int[] field. Its items are read only through getEnumeration, since intValue is not
    /// overridden and throws.
    /// </summary>
    public class XIntArrayElement : XElementDefaults
    {
        private int[] value;

        public XIntArrayElement(string tag, int[] value)
            : base(tag)
        {
            this.value = value;
        }

        #region virtual methods

        /// <summary>
        /// Empty only when the array reference is null; a zero-length array is not empty and still
        /// reports itself as a collection.
        /// </summary>
        public override bool isEmpty()
        {
            return value == null;
        }

        /// <summary>
        /// True exactly when the array is not null.
        /// </summary>
        public override bool isCollection()
        {
            return !isEmpty();
        }

        /// <summary>
        /// Wraps the array in a new XIntArray each time, so every call starts a fresh walk from
        /// index 0; a null array gives a walk with no elements.
        /// </summary>
        public override XmlEnumeration getEnumeration()
        {
            return new XArrayEnumeration(new XIntArray(tag, value));
        }

        #endregion

    }


    public class XIntElement : XElementDefaults
    {
        private int value;

        public XIntElement(string tag, int value) : base(tag)
        {
            this.value = value;
        }

        #region virtual methods

        public override bool isInt()
        {
            return true;
        }

        public override int intValue()
        {
            return value;
        }

        public override bool isEmpty()
        {
            return false;
        }

        #endregion

    }


    /// <summary>
    /// Holds an array of nested messages. Enumerating it yields one XMessageElement per array slot,
    /// each carrying this field's tag.
    /// </summary>
    public class XMessageArrayElement : XElementDefaults
    {
        private XmlMessage[] value;
        
        public XMessageArrayElement(string tag, XmlMessage[] value) : base(tag)
        {
            this.value = value;
        }
        
        public override bool isEmpty()
        {
            return value == null;
        }

        public override bool isCollection()
        {
            return !isEmpty();
        }

        /// <summary>
        /// A null array becomes a zero-length XMessageArray, so the walk ends at once; a null slot
        /// inside the array still yields an XMessageElement whose isEmpty is true.
        /// </summary>
        public override XmlEnumeration getEnumeration()
        {
            return new XArrayEnumeration(new XMessageArray(tag, value));
        }
    }


    /// <summary>
    /// Holds one nested message. A non-null message counts as a collection whose items are that
    /// message's own fields.
    /// </summary>
    public class XMessageElement : XElementDefaults
    {
        private XmlMessage value;

        public XMessageElement(string tag, XmlMessage value) : base(tag)
        {
            this.value = value;
        }
        
        #region virtual methods

        public override bool isEmpty()
        {
            return value == null;
        }

        public override bool isCollection()
        {
            return !isEmpty();
        }

        /// <summary>
        /// Starts a new field walk over the nested message, so a caller can recurse into nested
        /// messages using the same element interface.
        /// </summary>
        public override XmlEnumeration getEnumeration()
        {
            return new XMessageEnumeration(value);
        }

        #endregion

    }


    /// <summary>
    /// Walks the fields of one message in declaration order, creating an element for each field
    /// whose type code createElement knows. It reads one element ahead: hasMoreElements fetches and
    /// caches the next element, and nextElement hands it over.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/XmlEnumeration;")]
    public class XMessageEnumeration : XmlEnumeration
    {
        private readonly XmlMessage xmlMessage;

        /// <summary>
        /// tags and fieldTypes are read from the message as parallel arrays indexed together. The
        /// walk length comes from fieldTypes, so tags must be at least as long or tags[index]
        /// throws.
        /// </summary>
        private string[] tags;

        private int[] fieldTypes;

        private int index;

        /// <summary>
        /// True while currentElement holds a fetched element that nextElement has not yet returned;
        /// this keeps repeated hasMoreElements calls from skipping fields.
        /// </summary>
        private bool haveElement;

        private XmlElement currentElement;

        /// <summary>
        /// A null message gets zero-length tag and type arrays, so the walk is finished from the
        /// start and hasMoreElements returns false.
        /// </summary>
        public XMessageEnumeration(XmlMessage message)
        {
            haveElement = false;
            currentElement = null;
            xmlMessage = message;
            if (message != null)
            {
                tags = message.getXmlTag();
            }
            else
            {
                tags = new string[0];
            }
            if (message != null)
            {
                fieldTypes = message.getFieldType();
            }
            else
            {
                fieldTypes = new int[0];
            }
            index = 0;
        }
        
        #region virtual methods
        
        /// <summary>
        /// Fetches only when nothing is cached and fields remain. A false result means no remaining
        /// field had a known type, even if index had not yet reached the end before the call.
        /// </summary>
        public virtual bool hasMoreElements()
        {
            if (!haveElement && !isEnumerationFinished())
            {
                currentElement = tryGetNextElement();
                haveElement = currentElement != null;
            }
            return haveElement;
        }

        /// <summary>
        /// Repeats the fetch step so it works without a preceding hasMoreElements call. It clears
        /// haveElement before returning, so the next call moves on to the following field.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/xml/rt/enumeration/XmlEnumerationException;")]
        public virtual XmlElement nextElement()
        {
            if (!haveElement && !isEnumerationFinished())
            {
                currentElement = tryGetNextElement();
                haveElement = currentElement != null;
            }
            if (!haveElement)
            {
                throw new XmlEnumerationException("No more elements");
            }
            haveElement = false;
            return currentElement;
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

        #endregion

        #region Private methods

        /// <summary>
        /// Compares against fieldTypes.Length only, not tags.Length.
        /// </summary>
        private bool isEnumerationFinished()
        {
            return index >= fieldTypes.Length;
        }

        /// <summary>
        /// Skips fields whose type code createElement does not recognise, advancing index past each
        /// one. For example, with fieldTypes {UM_INT, 9, UM_STRING}, the first call returns the int
        /// element for index 0, and the next call skips index 1 and returns the string element for
        /// index 2. It returns null only when no known field is left.
        /// </summary>
        private XmlElement tryGetNextElement()
        {
            XmlElement xmlElement = null;
            while (xmlElement == null && !isEnumerationFinished())
            {
                xmlElement = createElement(tags[index], fieldTypes[index]);
                index++;
            }
            return xmlElement;
        }


        /// <summary>
        /// Creates the XmlElement for a field of the message, chosen by the type of the field.
        /// </summary>
        /// <param name="tag">The xml tag for the field</param>
        /// <param name="fieldType">The type of the field. This is obtained from the xmlMessage</param>
        /// <returns> XmlElement holding the field, or null for an unknown field type </returns>
        private XmlElement createElement(string tag, int fieldType)
        {
            // UM_INT and UM_BOOL read fields through typed getters, UM_ARRAY_INT through
            // getIntArrayField, and the string and message types through getObjectField with a
            // cast to the expected type.
            switch (fieldType)
            {
                case XmlMarshall.UM_INT:
                    {
                        return new XIntElement(tag, xmlMessage.getIntField(tag));
                    }
                case XmlMarshall.UM_ARRAY_INT:
                    {
                        return new XIntArrayElement(tag, xmlMessage.getIntArrayField(tag));
                    }
                case XmlMarshall.UM_STRING:
                    {
                        // Casting null to string yields null, which gives a string element whose
                        // isEmpty is true; an object of another type makes the cast throw
                        // InvalidCastException.
                        return new XStringElement(tag, (string)xmlMessage.getObjectField(tag));
                    }
                case XmlMarshall.UM_ARRAY_STRING:
                    {
                        return new XStringArrayElement(tag, (string[])xmlMessage.getObjectField(tag));
                    }
                case XmlMarshall.UM_BOOL:
                    {
                        return new XBoolElement(tag, xmlMessage.getBooleanField(tag));
                    }
                case XmlMarshall.UM_STRUCT:
                    {
                        return new XMessageElement(tag, (XmlMessage)xmlMessage.getObjectField(tag));
                    }
                case XmlMarshall.UM_ARRAY_STRUCT:
                    {
                        return new XMessageArrayElement(tag, (XmlMessage[])xmlMessage.getObjectField(tag));
                    }
            }
            // Any other code returns null, which tryGetNextElement treats as a field to skip.
            return null;
        }
        #endregion
    }


    /// <summary>
    /// Presents an XmlMessage[] as an XArray. A null array becomes zero-length, and each position
    /// is wrapped in a new XMessageElement under the shared tag.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/impl/XArray;")]
    public class XMessageArray : XArray
    {
        private readonly string tag;
        private readonly XmlMessage[] array;

        public XMessageArray(string tag, XmlMessage[] array)
        {
            this.tag = tag;
            if (array != null)
            {
                this.array = array;
            }
            else
            {
                this.array = new XmlMessage[0];
            }
        }

        public virtual int getLength()
        {
            return array.Length;
        }

        public virtual XmlElement elementAt(int index)
        {
            return new XMessageElement(tag, array[index]);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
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


    /// <summary>
    /// Presents a string[] as an XArray. A null array becomes zero-length, and each position is
    /// wrapped in a new XStringElement, so a null slot gives an element whose isEmpty is true.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/xml/rt/enumeration/impl/XArray;")]
    public class XStringArray : XArray
    {
        private readonly string tag;
        private readonly string[] array;

        public XStringArray(string tag, string[] array)
        {
            this.tag = tag;
            if (array != null)
            {
                this.array = array;
            }
            else
            {
                this.array = new string[0];
            }
        }

        public virtual int getLength()
        {
            return array.Length;
        }

        public virtual XmlElement elementAt(int index)
        {
            return new XStringElement(tag, array[index]);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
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

    /// <summary>
    /// Holds a string[] field. It is empty only when the array reference is null, and otherwise a
    /// collection walked through XStringArray.
    /// </summary>
    public class XStringArrayElement : XElementDefaults
    {
        private string[] value;

        public XStringArrayElement(string tag, string[] value) : base(tag)
        {
            this.value = value;
        }
        
        public override bool isEmpty()
        {
            return value == null;
        }

        public override bool isCollection()
        {
            return !isEmpty();
        }

        public override XmlEnumeration getEnumeration()
        {
            return new XArrayEnumeration(new XStringArray(tag, value));
        }
    }


    /// <summary>
    /// Holds one string field. isString stays true even when the value is null, so callers should
    /// check isEmpty before using stringValue.
    /// </summary>
    public class XStringElement : XElementDefaults
    {
        private string value;

        public XStringElement(string tag, string value)
            : base(tag)
        {
            this.value = value;
        }

        public override bool isString()
        {
            return true;
        }

        public override string stringValue()
        {
            return value;
        }

        /// <summary>
        /// A null string counts as empty, but a zero-length string does not.
        /// </summary>
        public override bool isEmpty()
        {
            return value == null;
        }

    }
}

namespace com.obrotro.xml.rt.enumeration
{
    /// <summary>
    /// Thrown by the enumerations when nextElement is called after the last element.
    /// </summary>
    public class XmlEnumerationException : java.lang.Exception
    {
        private const long serialVersionUID = -7437804959779516914L;

        /// <summary>
        /// Chains to the message constructor with a null message.
        /// </summary>
        public XmlEnumerationException()
            : this(null)
        {
        }

        public XmlEnumerationException(string message)
            : base(message)
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public override object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }



    /// <summary>
    /// Entry point for walking a message: it returns a new XMessageEnumeration, which for a null
    /// message has no elements.
    /// </summary>
    public class XmlEnumerationFactory
    {
        public static XmlEnumeration getEnumeration(XmlMessage message)
        {
            return new com.obrotro.xml.rt.enumeration.impl.XMessageEnumeration(message);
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
