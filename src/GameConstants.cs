using UnityEngine;

/// <summary>
/// Values and helpers shared by all scripts.
/// </summary>
[System.Serializable]
public static class GameConstants
{
    /// <summary>
    /// The level being played, the index into ControlScript.spawnPointSet and spawnRotation.
    /// </summary>
    static public int LevelNo;

    /// <summary>
    /// Adds an AudioSource that plays clip to go, e.g. the gate sound on the SoundController's object.
    /// </summary>
    public static AudioSource CreateAudioSource(AudioClip clip, GameObject go)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }
}
