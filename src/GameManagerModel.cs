/*
 * Holds the game state in static members, so every caller shares one state, and ChangeGameState is
 * the single place that updates it and notifies subscribers.
 */
using System;
using UnityEngine;

public class GameManagerModel : MonoBehaviour
{
    public enum SceneNames
    {
        LoadingScene,
        HomeScene,
        PlayScene
    }

    public enum GameState
    {
        Prepare,
        Playing,
        Paused,
        Revive,
        GameOver,
        None
    }

    /// <summary>
    /// Starts with a no-op handler so ChangeGameState can raise the event even when nothing has
    /// subscribed.
    /// </summary>
    public static event Action<GameState> GameStateChanged = new Action<GameState>((GameState a) => { });

    public static GameState _gameState;

    internal static bool isMultiTouchSupport = false;

    public static void ChangeGameState(GameState newState)
    {
        // Stored before raising the event so handlers that read _gameState see the new value.
        _gameState = newState;
        GameStateChanged(newState);
    }

    public static void SetData()
    {
        GameManagerModel.ChangeGameState(GameManagerModel.GameState.Prepare);
        GameManagerModel.SetMultiTouch(GameManagerModel.isMultiTouchSupport);
    }

    public static void SetMultiTouch(bool support)
    {
        Input.multiTouchEnabled = support;
    }
}
