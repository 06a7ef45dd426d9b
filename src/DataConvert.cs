/*
 * Converts strings to and from UTF-8 bytes, and any XmlSerializer-compatible T to and from XML as
 * bytes or as a string; each To method pairs with its matching From method.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;


public class DataConvert
{
    
	public static byte[] StringToBytes(string r)
	{
		// A null string yields an empty array rather than an exception; BytesToString has no such
		// check.
		if (r == null)
		{
			return new byte[0];
		}
		return Encoding.UTF8.GetBytes(r);
	}
   
	public static string BytesToString(byte[] b)
	{
		return Encoding.UTF8.GetString(b);
	}

	public static byte[] DataToBytes<T>(T d)
	{		
		XmlSerializer f = new XmlSerializer(typeof(T));
		MemoryStream ms = new MemoryStream();
		f.Serialize(ms,d);
		byte[] b = ms.ToArray();
		ms.Close();
		return b;
	}
	
	public static T BytesToData<T>(byte[] b)
	{
		XmlSerializer f = new XmlSerializer(typeof(T));
		MemoryStream ms = new MemoryStream(b);
		T s =  (T)f.Deserialize(XmlReader.Create(ms));
		ms.Close();
		return s;
	}
	
	public static string DataToString<T>(T d)
	{		
		XmlSerializer f = new XmlSerializer(typeof(T));

      StringBuilder sb = new StringBuilder();
        XmlWriter writer = XmlWriter.Create(sb);
        f.Serialize(writer, d);
       // Closing flushes the writer, so sb holds the whole document only after this line.
       writer.Close();
		return sb.ToString();
	}
	
	public static T StringToData<T>(string d)
	{
		XmlSerializer f = new XmlSerializer(typeof(T));
		StringReader sr = new StringReader(d);
		XmlReader reader = XmlReader.Create(sr);
		return (T)f.Deserialize(reader);
	}
	
	
}
