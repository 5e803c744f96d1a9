namespace com.obrotro.xml.rt.enumeration.impl
{
	
	/// <summary> An array field seen by position, walked by XArrayEnumeration</summary>
	public interface XArray
	{
		int getLength();
		
		XmlElement elementAt(int index);
	}
}
