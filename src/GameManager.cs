/*
 * Drives the game's state changes and scene-load setup as a singleton. Each state method forwards
 * to GameManagerModel.ChangeGameState, which stores the state and raises GameStateChanged, and
 * then sets the sound mixer flag. GameOver instead reopens the home UI and bumps an ad-popup
 * counter. Start enters Prepare before requesting the banner, and OnEnable/OnDisable keep the
 * sceneLoaded handler attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AlneZo;

public class GameManager : Singleton<GameManager>
{
    public bool isTutorialActive;

    void Start()
    {
        Prepare();

        isTutorialActive = (DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsTutorial, string.Empty) == string.Empty);
        isTutorialActive = false;

        Singleton<PhoenixAds>.Instance.ShowBanner();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so the static sceneLoaded event does not keep
        // calling into a disabled or destroyed manager.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    private void SceneManager_sceneLoaded(Scene loadedScene, LoadSceneMode mode)
    {
        // Scene names are compared with the enum member names, so a scene with any other name
        // leaves multi-touch as it was.
        if (loadedScene.name == GameManagerModel.SceneNames.LoadingScene.ToString())
        {
            GameManagerModel.SetMultiTouch(false);
        }
        else if (loadedScene.name == GameManagerModel.SceneNames.HomeScene.ToString())
        {
            GameManagerModel.SetMultiTouch(false);
        }
        else if (loadedScene.name == GameManagerModel.SceneNames.PlayScene.ToString())
        {
            GameManagerModel.SetMultiTouch(false);
        }
    }

    public static void GameState(GameManagerModel.GameState state)
    {
        GameManagerModel.ChangeGameState(state);
    }

    public void GameOver()
    {
        GameState(GameManagerModel.GameState.GameOver);
        HomeScript.Instance.ShowHomeUI(false);
        PhoenixRemoveAdsPop.IncrementCounter();
    }

    public void Revive()
    {
        GameState(GameManagerModel.GameState.Revive);
        Singleton<PhoenixSound>.Instance.SetMixer(true);
    }

    public void Playing()
    {
        GameState(GameManagerModel.GameState.Playing);
        Singleton<PhoenixSound>.Instance.SetMixer(false);
    }

    public void Prepare()
    {
        GameState(GameManagerModel.GameState.Prepare);
        Singleton<PhoenixSound>.Instance.SetMixer(false);
    }

    public void Pause()
    {
        GameState(GameManagerModel.GameState.Paused);
        Singleton<PhoenixSound>.Instance.SetMixer(true);
    }
}
