namespace com.obrotro.xml.rt.enumeration
{
	
	/// <summary> A walk over the elements of a message or of an array field</summary>
	public interface XmlEnumeration
	{
		bool hasMoreElements();
		
		/// <summary>
		/// Throws XmlEnumerationException when no element is left.
		/// </summary>
		XmlElement nextElement();
	}
}
