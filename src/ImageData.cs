/*
 * Maps an XML list of image entries to objects and reads or writes them with XmlSerializer, from a
 * file path or an XML string.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

//For convenience image data class mapping xml file contents.
//should be modified according to xml file structure
[XmlRoot("ImageDataCollection")]
public class ImageDataContainer
{
	[XmlArray("ImageDataColl"), XmlArrayItem("ImageData")]
	public ImageData[] ImageDataColl;
	
	public void Save(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ImageDataContainer));


		// FileMode.Create overwrites any existing file at the path.
		using(FileStream stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);

		}
	}
	public static ImageDataContainer Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ImageDataContainer));

		// FileMode.Open requires the file to exist and throws if it does not. With no XmlResolver
		// set, the reader fetches nothing the document refers to outside itself.
		using(FileStream stream = new FileStream(path, FileMode.Open))
		using(XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null }))
		{
			return serializer.Deserialize(reader) as ImageDataContainer;
		}
	}
	public static ImageDataContainer LoadFromText(string text)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ImageDataContainer));
		using(XmlReader reader = XmlReader.Create(new System.IO.StringReader(text), new XmlReaderSettings { XmlResolver = null }))
		{
			return serializer.Deserialize(reader) as ImageDataContainer;
		}
	}
}

public class ImageData
{
	public string name;
	public ImageType type;
	public int versionNo;
	public string url;
	
}
