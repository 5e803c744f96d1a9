namespace com.obrotro.xml.rt.enumeration
{
	
	/// <summary> One field of a message, as handed out by an XmlEnumeration</summary>
	public interface XmlElement
	{
		bool isEmpty();
		
		System.String getTag();
		
		bool isString();
		
		System.String stringValue();
		
		bool isInt();
		
		int intValue();
		
		bool isBool();
		
		bool boolValue();
		
		/// <summary>
		/// An array or a nested message, whose items getEnumeration walks.
		/// </summary>
		bool isCollection();
		
		XmlEnumeration getEnumeration();
	}
}
