/*
 * Defines the audio backend that AudioManager wraps: registering collections, separate music and
 * SFX mute and global volume, named float parameters, and loading the master and string banks.
 */
using UnityEngine;

namespace LANNOLIX.Audio.API
{

  public interface IAudioManager {
    void RegisterAudioCollection( AbstractAudioCollection audioCollection );
    void UnregisterAudioCollection( AbstractAudioCollection audioCollection );

    void SetMusicMute( bool isMute );
    void SetSFXMute( bool isMute );
    bool GetMusicMute();
    bool GetSFXMute();

    float GlobalMusicVolume { get; set; }
    float GlobalSFXVolume { get; set; }

    /// <summary>
    /// The parameter's value is returned through the out argument.
    /// </summary>
    void GetParameter( string paramName, out float value );
    void SetParameter( string paramName, float value );

    void LoadMasterBankAndStringBank();

  }


}
