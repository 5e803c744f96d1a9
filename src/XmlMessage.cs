/*
 * Lets XmlBuilder write a message and XmlMarshall fill one, reading and setting fields by tag
 * name.
 */
namespace com.obrotro.xml.rt
{
	
	/// <summary> Message interface</summary>
	public interface XmlMessage
	{
		/// <summary>
		/// Parallel to getXmlType and getFieldType, whose arrays are indexed by the same position,
		/// so all three need equal lengths.
		/// </summary>
		System.String[] getXmlTag();
		
		int[] getXmlType();
		
		int[] getFieldType();

		bool setField(System.String fieldName, int value);

		bool setField(System.String fieldName, bool value);

		bool setField(System.String fieldName, System.Object value);
		
		int getIntField(System.String fieldName);
		
		int[] getIntArrayField(System.String fieldName);
		
		bool getBooleanField(System.String fieldName);
		
		System.Object getObjectField(System.String fieldName);
	}
}
