/*
 * A lazily created singleton that holds a single IAudioManager backend and survives scene loads.
 * The backend is set once, by SetAudioManager or Initialize, or taken from this GameObject the
 * first time audioManager is read. Setting it loads the master and string banks.
 */
using UnityEngine;

namespace LANNOLIX.Audio.API
{

  public class AudioManager : MonoBehaviour {

    internal static AudioManager _instance;

    public static AudioManager Instance {
      get {
        // Unity's null check means a destroyed instance is also replaced by a new one.
        if( !_instance ) {
          _instance = new GameObject( "AudioManager" ).AddComponent<AudioManager>( );
          DontDestroyOnLoad( _instance.gameObject );
        }
        return _instance;
      }
    }


    public bool isInitialized {
      get {
        return _audioManager != null;
      }
    }



    IAudioManager _audioManager;
    public IAudioManager audioManager {
      get {
        if( _audioManager == null ) {
          // try and use the one that is attached to this object
          SetAudioManager( this.GetComponent<IAudioManager>() );
          if( _audioManager == null ) {
            Debug.Log( "I Do Not Have An Audio Manager.  Perhaps initialize me with one?" );
          }
          return _audioManager;
        }

        return _audioManager;
      }
    }


    public void SetAudioManager( IAudioManager value ) {
      // The first non-null value wins and later calls are ignored. A null leaves the slot open for
      // a later call.
      if( _audioManager == null ) {
        _audioManager = value;

        if( _audioManager != null ) {
          _audioManager.LoadMasterBankAndStringBank();
        }
      }
    }

    protected void Initialize( IAudioManager value ) {
      SetAudioManager( value );
    }

  }
}
