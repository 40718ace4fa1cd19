using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes the game's data as XML (public fields). Level data from the server comes
/// encrypted: XOR with KEY, then Base64.
/// </summary>
public class XmlSaver
{
	const string KEY = "GameData";
	
	public static string Encrypt (string _text)
	{
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(_text)));
	}
	
	public static string Decrypt (string _text)
	{
		return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(_text)));
	}
	
	static byte[] Xor (byte[] _bytes)
	{
		for(int i = 0; i < _bytes.Length; i++)
			_bytes[i] = (byte)(_bytes[i] ^ KEY[i % KEY.Length]);
		
		return _bytes;
	}
	
	public static string SerializeObject (object _obj, Type _type)
	{
		XmlSerializer xs = new XmlSerializer(_type);
		StringWriter writer = new StringWriter();
		xs.Serialize(writer, _obj);
		return writer.ToString();
	}
	
	public static object DeserializeObject (string _xml, Type _type)
	{
		XmlSerializer xs = new XmlSerializer(_type);
		return xs.Deserialize(new StringReader(_xml));
	}
	
	/// <summary>
	/// Reads Resources/_name (a TextAsset) into a T, e.g. Load&lt;ShipData[]&gt;("Ships").
	/// </summary>
	public static T Load<T> (string _name)
	{
		TextAsset asset = Resources.Load(_name) as TextAsset;
		return (T)DeserializeObject(asset.text, typeof(T));
	}
}
