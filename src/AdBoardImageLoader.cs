/*
 * Loads the ad board textures at start. If LocalSource.xml exists in
 * Application.persistentDataPath, it reads image file names from the ImageDataContainer and puts
 * those files on the Renderers under adBoardColllection. Otherwise it cycles through
 * defaultTexture. The board list is fetched again on every call, so LoadImagesToAddBoard can be
 * rerun after the files change.
 */
using UnityEngine;
using System.IO;

public class AdBoardImageLoader : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the reference is only valid after this object's Awake has run. If several
    /// loaders exist, the last one to wake wins.
    /// </summary>
    public static AdBoardImageLoader instance;

    public GameObject adBoardColllection;
    public Texture[] defaultTexture;
    /// <summary>
    /// Holds every Renderer under adBoardColllection in GetComponentsInChildren order. The file
    /// images are assigned to boards in this same order.
    /// </summary>
    private Renderer[] rendererCollection;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LoadImagesToAddBoard();
    }

    public void LoadImagesToAddBoard()
    {
        // Fetchin adboard Renderer
        rendererCollection = adBoardColllection.GetComponentsInChildren<Renderer>();

        string _sourcePath = Path.Combine(Application.persistentDataPath, "LocalSource.xml");

        string _persistentPath = Application.persistentDataPath;

        if (File.Exists(_sourcePath))
        {
            ImageDataContainer _imageContainer = ImageDataContainer.Load(_sourcePath);

            string _fileNamePath = null;

            byte[] _rawImageData = null;

            Texture2D _loadTexture = null;

            for (int _i = 0, _textureIndex = 0; _i < rendererCollection.Length; _i++)
            {
                // Entry 0 of ImageDataColl is never used because of the +1 below, so the index
                // wraps after Length - 2. With 4 entries the boards get entries 1, 2, 3, 1, 2, and
                // so on. A list of the splash entry alone names no board image, so every board
                // takes the missing-file path below.
                if (_textureIndex > _imageContainer.ImageDataColl.Length - 2)
                {
                    _textureIndex = 0;
                }

                // With fewer than two entries the path is an empty string, so the File.Exists
                // check below fails for every board.
                _fileNamePath = _imageContainer.ImageDataColl.Length < 2 ? string.Empty :
                    Path.Combine(Application.persistentDataPath, _imageContainer.ImageDataColl[_textureIndex + 1].name);

                if (File.Exists(_fileNamePath))
                {
                    _rawImageData = File.ReadAllBytes(_fileNamePath);

                    // The 0 by 0 size is a placeholder, because LoadImage resizes the texture to
                    // the decoded image. A new texture is made for each board, even when two
                    // boards use the same file.
                    _loadTexture = new Texture2D(0, 0);

                    _loadTexture.LoadImage(_rawImageData);

                    rendererCollection[_i].material.mainTexture = _loadTexture;
                }
                else
                {
                    // A missing file reuses the texture last loaded for an earlier board. Boards
                    // before the first successful load get defaultTexture[0], which must exist.
                    if (_loadTexture == null)
                    {
                        rendererCollection[_i].material.mainTexture = defaultTexture[0];
                    }
                    else {
                        rendererCollection[_i].material.mainTexture = _loadTexture;
                    }
                }

                _textureIndex++;
            }
        }
        else {
            for (int _i = 0, _textureIndex = 0; _i < rendererCollection.Length; _i++)
            {
                // The index wraps so default textures repeat in order. With 3 textures and 5
                // boards, the boards get textures 0, 1, 2, 0, 1.
                if (_textureIndex > defaultTexture.Length - 1)
                {
                    _textureIndex = 0;
                }

                rendererCollection[_i].material.mainTexture = defaultTexture[_textureIndex];

                _textureIndex++;
            }
        }
    }
}
