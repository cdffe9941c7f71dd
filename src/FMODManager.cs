using UnityEngine;

/// <summary>
/// Drives the static SoundManager from the Unity lifecycle; exactly one instance should exist,
/// since each OnEnable creates a new event system.
/// </summary>
public class FMODManager : MonoBehaviour {

    void OnEnable()
    {
        SoundManager.Start(); 
    }

    // Update is called once per frame
    void Update()
    {
        SoundManager.Update();
    }

    void OnDisable()
    {

        SoundManager.OnDisable();
    }
}
