/*
 * Declares the controls for one playable sound: play, stop, set, read or fade the volume, the
 * event name and the playing state.
 */
using UnityEngine;

namespace LANNOLIX.Audio.API
{

  [System.Serializable]
  public abstract class AbstractAudioControlHook : MonoBehaviour {

    public abstract void FadeVolumeOverTime( float targetVol, float aTime );
    public abstract void SetVolume( float value );
    public abstract void Stop();
    /// <summary>
    /// An empty name leaves the choice of sound to the subclass.
    /// </summary>
    public abstract void Play( string optAudioName = "" );
    public abstract float GetVolume();
    public abstract string GetEventName();
    public abstract bool GetIsPlaying();

  }
}
