/*
 * Converts objects to XML text in memory with XmlSerializer and returns the resulting string.
 */
using System.IO;
using System.Xml.Serialization;
using System;

public static class SaveLoad {

	public static string Save(object obj, string fileName, Type type) {
		XmlSerializer serializer = new XmlSerializer (type);
		StringWriter strWriter = new StringWriter ();
		serializer.Serialize (strWriter, obj);
		return strWriter.ToString ();
	}

	/// <summary>
	/// The serializer is built for the compile-time T, not the object's runtime type. Save instead
	/// lets the caller pass the Type explicitly.
	/// </summary>
	public static string SerializeObject<T>(this T toSerialize)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
		StringWriter textWriter = new StringWriter();

		xmlSerializer.Serialize(textWriter, toSerialize);
		return textWriter.ToString();
	}

	public static object Load(string fileName) {
		return null;
	}

	public static void Delete(string fileName) {
	}
}
