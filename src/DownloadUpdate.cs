/*
 * Runs the startup content update before the main menu loads. Start shows the first locally saved
 * image as the splash background. CheckForUpdate then downloads an image list and compares it with
 * the saved local list. It fetches each new or changed image into persistent storage and saves the
 * web list as the new local list. Progress and status text go into fields that Update copies to
 * the UI every frame. Every path through the coroutine, including download errors, ends in
 * InitializeAndLoadMainMenu.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class DownloadUpdate : MonoBehaviour {
    string webListPath = "http://content.example/ingame/imagelist.xml";
    string localImageListPath;
    string localPath;
    string msg = string.Empty;
    public Image splashScreen;
    public Image progressBar;
    public Text msgBox;
    float percent = 0f;

	// Use this for initialization
	void Start () {
	    Debug.Log(Application.persistentDataPath);
        localImageListPath = Path.Combine(Application.persistentDataPath, "LocalSource.xml");
        localPath = Application.persistentDataPath;
        // The data path is shared with the rest of the game through GameConstants before any
        // download starts.
        GameConstants.persistentDataPath = localPath;
        if(File.Exists(localImageListPath)) {
            ImageDataContainer imageDataContainer = ImageDataContainer.Load(localImageListPath);
            // Only entry 0 of the saved list is used for the splash image.
            string path = Path.Combine(Application.persistentDataPath, imageDataContainer.ImageDataColl[0].name);
            // IsInsideDataFolder rejects list names such as "../x" that would resolve outside
            // persistent storage.
            if(IsInsideDataFolder(path) && File.Exists(path)) {
                byte[] imageBytes = File.ReadAllBytes(path);
                // The 0×0 texture is resized by LoadImage to the decoded image's size.
                Texture2D tempTexture = new Texture2D(0, 0);
                tempTexture.LoadImage(imageBytes);
                Sprite bgSprite = Sprite.Create(tempTexture, new Rect(0f, 0f, tempTexture.width, tempTexture.height), new Vector2(0.5f, 0.5f));
                splashScreen.sprite = bgSprite;
            }
        }
        StartCoroutine(CheckForUpdate());
	}

    IEnumerator CheckForUpdate() {
        msg = "Checking for update";
        List<ImageToDownload> imagesToDownload = new List<ImageToDownload>();
        // Existence is checked before the request, so the comparison below knows whether a local
        // list was ever saved.
        bool doesFileExist = File.Exists(localImageListPath);
        WWW webImageList = new WWW(webListPath);
        do {
            percent = webImageList.progress;
            yield return null;
        }
        while(!webImageList.isDone);

        // If the list cannot be fetched, the game goes on with whatever content is already on
        // disk.
        if(!string.IsNullOrEmpty(webImageList.error)) {
            InitializeAndLoadMainMenu();
            yield break;
        }
        GoogleAnalyticsTracker.instance.DispatchHits();
        ImageDataContainer webList = ImageDataContainer.LoadFromText(webImageList.text);
        ImageDataContainer localList = new ImageDataContainer();
        if(doesFileExist) {
            localList = ImageDataContainer.Load(localImageListPath);
        }

        bool isUpdateRequired = false;

        if(doesFileExist) {
            for(int i = 0; i < webList.ImageDataColl.Length; i++) {
                // Entries are matched by position, not by name: index i of the web list is
                // compared with index i of the local list. Web entries past the end of the local
                // list are always downloaded.
                if(localList.ImageDataColl.Length - 1 >= i) {
                    if(localList.ImageDataColl[i].versionNo != webList.ImageDataColl[i].versionNo) {
                        ImageToDownload newJob = new ImageToDownload();
                        newJob.sourceUrl = webList.ImageDataColl[i].url;
                        newJob.saveAddress = Path.Combine(localPath, webList.ImageDataColl[i].name);
                        imagesToDownload.Add(newJob);
                        isUpdateRequired = true;
                    }
                }
                else {
                    ImageToDownload newJob = new ImageToDownload();
                    newJob.sourceUrl = webList.ImageDataColl[i].url;
                    newJob.saveAddress = Path.Combine(localPath, webList.ImageDataColl[i].name);
                    imagesToDownload.Add(newJob);
                    isUpdateRequired = true;
                }

            }
        }
        else {
            for(int i = 0; i < webList.ImageDataColl.Length; i++) {
                ImageToDownload newJob = new ImageToDownload();
                newJob.sourceUrl = webList.ImageDataColl[i].url;
                newJob.saveAddress = Path.Combine(localPath, webList.ImageDataColl[i].name);
                imagesToDownload.Add(newJob);
                isUpdateRequired = true;
            }
        }
        

        if(isUpdateRequired) {
            msg = "Downloading content";
            int total = imagesToDownload.Count;
            for(int i = 0; i < imagesToDownload.Count; i++) {
                WWW newImageDlJob = new WWW(imagesToDownload[i].sourceUrl);
                do {
                    // Overall progress gives each image an equal share; with 4 images, image i=2
                    // at 50% shows 2/4 + 0.5/4 = 0.625.
                    percent = (float)i / total + newImageDlJob.progress / total;
                    yield return null;
                }
                while(!newImageDlJob.isDone);
                if(string.IsNullOrEmpty(newImageDlJob.error)) {
                    // A target outside the data folder is skipped without being counted as an
                    // error.
                    if(IsInsideDataFolder(imagesToDownload[i].saveAddress)) {
                        File.WriteAllBytes(imagesToDownload[i].saveAddress, newImageDlJob.bytes);
                    }
                }
                else {
                    // Stopping here leaves the old local list in place, so the next launch
                    // compares against it and queues the changed images again.
                    InitializeAndLoadMainMenu();
                    yield break;
                }

                yield return null;
            }
            // The new list is saved only after every queued download has finished.
            webList.Save(localImageListPath);
        }
        percent = 1f;
        yield return new WaitForSeconds(1f);
        InitializeAndLoadMainMenu();
    }
	
    void OnGUI() {
        
    }

	// Update is called once per frame
	void Update () {

        progressBar.fillAmount = percent;
        msgBox.text = msg;
	
	}

    void InitializeAndLoadMainMenu() {
        GameVariables.InitializeVariables();
        Application.LoadLevel("MainMenu");
    }

    private bool IsInsideDataFolder(string path) {
        string basePath = Path.GetFullPath(localPath);
        // The trailing separator keeps a sibling folder whose name merely starts with the same
        // text from passing the StartsWith test.
        if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
            basePath += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(basePath, System.StringComparison.Ordinal);
    }
}
