using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first scene: the camera, the game's start-up, and the main menu opened through the flow.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Clears the engine, provides the prefabs and creates the first scene.
    /// </summary>
    public static void Start()
    {
        Load();
        Telemetry.Initialize();
        FlowManager.Instance.TriggerAction("GO_TO_MAIN_MENU", new Dictionary<string, object>() { { "FROM", "SPLASH" } }, null);
        EngineHost.Frame(InputScript.FRAME);
    }

    /// <summary>
    /// An empty scene with the prefabs and the camera, without the menu.
    /// </summary>
    public static void Load()
    {
        EngineHost.Reset();
        Catalogue.Register();
        GameObject camera = new GameObject("MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
    }
}
