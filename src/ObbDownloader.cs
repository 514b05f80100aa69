/*
 * Starts the app on Android by waiting for the main expansion (OBB) file, loading it through WWW
 * and then asynchronously loading MainScene. Other platforms, and builds with isAPK set, load
 * MainScene at once. CheckForObb and ClickToDownload both start the same polling coroutine, and
 * downloadStarted lets only the first one that sees the file go on to load it.
 */
using UnityEngine;
using System.Collections;

public class ObbDownloader : MonoBehaviour {
    string nextScene = "MainScene";
    string expPath; 
    public bool isAPK=true;
    string logtxt = "";
    bool alreadyLogged = false;
    bool downloadStarted=false;
    public GameObject checkingGameObject;
    public GameObject offlinelightBox;

    void Start () 
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (isAPK)
            {
                StartCoroutine(LoadLevel());
            }
            else
            {   CheckForObb();   }
        }
        else
        {

            StartCoroutine(LoadLevel());
        }
    }

    void log(string t)
    {
        logtxt += t + "\n";
        print("MYLOG " + t);
    }   

    void CheckForObb()
    {
        expPath = GooglePlayDownloader.GetExpansionFilePath();
        // Without an expansion path the method returns and no scene is loaded from here.
        if (expPath == null) 
        { return; }

        string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

        log("expPath = " + expPath);
        log("Main = " + mainPath);
        if (mainPath != null)
            log("Main = " + mainPath.Substring(expPath.Length));
        if (mainPath != null)
        {
            StartCoroutine(CheckForUpdatesAndroid());
        }
    }
    void ClickToDownload()
    {
        GooglePlayDownloader.FetchOBB();
        StartCoroutine(CheckForUpdatesAndroid());
    }


    protected IEnumerator CheckForUpdatesAndroid()
    {
        string mainPath;
        do
        {
            // Polls every half second, and the loop ends only once the main OBB path exists, so it
            // can wait indefinitely.
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            log("waiting mainPath " + mainPath);
        }
        while (mainPath == null);

        if (!downloadStarted)
        {
            downloadStarted = true;

            string uri = "file://" + mainPath; 
            log("downloading " + uri);
            // Version 0 is passed to the cache lookup. On error only a log line is written and
            // MainScene is not loaded.
            WWW www = WWW.LoadFromCacheOrDownload(uri,0);
            yield return www;
            if (www.error != null)
            { log("wwww error " + www.error); }

            else
            {
                StartCoroutine(LoadLevel());
            }
        }

    }
    IEnumerator LoadLevel()
    {
        AsyncOperation mainMenu = Application.LoadLevelAsync(nextScene);
        // Activation is allowed so the scene switches as soon as it finishes loading.
        mainMenu.allowSceneActivation = true;
        yield return mainMenu;
    }
    void OKButtonClicked()
    {
        Application.Quit();
    }  
}
