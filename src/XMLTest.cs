/*
 * Builds one ImageData entry, wraps it in an ImageDataContainer and saves it as imageText.xml
 * under persistentDataPath, after logging that directory.
 */
using UnityEngine;

public class XMLTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log(Application.persistentDataPath);
		ImageData data = new ImageData();
		data.name = "test";
		data.url = "www.google.com";
		data.versionNo = 1;
		data.type = ImageType.splashscreen;

		ImageDataContainer container = new ImageDataContainer();
		container.ImageDataColl = new ImageData[]{data};

		container.Save(System.IO.Path.Combine( Application.persistentDataPath, "imageText.xml"));
		Debug.Log("Done Saving");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
