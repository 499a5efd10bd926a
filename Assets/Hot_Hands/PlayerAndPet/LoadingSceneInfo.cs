/*
 * Routes a scene load through LoadingMenu. A static call stores the target name on a new object
 * that survives scene loads, then calls ApplicationManager.ToLoadingMenu. Once LoadingMenu is the
 * loaded level, that object's Update loads the target and destroys itself.
 */
using UnityEngine;

public class LoadingSceneInfo : MonoBehaviour {

    private string m_strSceneName;

    public static void spawnInfoObjectAndLoad(string sceneName)
    {
        GameObject infoObject = new GameObject("LoadingSceneInfo");
        LoadingSceneInfo info = infoObject.AddComponent<LoadingSceneInfo>();
        info.m_strSceneName = sceneName;
        DontDestroyOnLoad(infoObject);
        ApplicationManager.ToLoadingMenu();
    }

    void Update()
    {
        if (Application.loadedLevelName == "LoadingMenu")
        {
            Application.LoadLevel(m_strSceneName);
            Destroy(gameObject);
        }
    }
}
