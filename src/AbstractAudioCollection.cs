/*
 * A base component for a set of sounds. On Awake it registers itself with the shared audio
 * backend, on Start it plays each serialized hook and then runs the subclass's AfterStart, and on
 * destroy it unregisters itself. Subclasses supply the sound bank names and the bank lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNOLIX.Audio.API
{
  public abstract class AbstractAudioCollection : MonoBehaviour {

    [SerializeField]
    List<AbstractAudioControlHook> _autoPlayAudio = new List<AbstractAudioControlHook>();

    [SerializeField]
    protected List<string> _requiredBanks = new List<string>();

    public enum GetSoundBankResult {
      Success,
      BankNotFound,
      BankNotRequired
    };

    public abstract List<string> GetSoundBankNames();
    /// <summary>
    /// The result code explains a null or missing bank, which can be a bank that was not found or
    /// one that was not required.
    /// </summary>
    public abstract TextAsset GetSoundBank(string byName, out GetSoundBankResult resultCode);

    public abstract void AfterStart();

    // Use this for initialization
    void Awake( ) {
      // Reading Instance creates the AudioManager if it is missing. Registration happens only when
      // a backend is already set at Awake, and this code never retries it later.
      if( AudioManager.Instance.isInitialized ) {
        AudioManager.Instance.audioManager.RegisterAudioCollection( this );
      }
    }

    void Start() {
      if( _autoPlayAudio != null ) {
        foreach( AbstractAudioControlHook playAudio in _autoPlayAudio ) {
          Play( playAudio );
        }
      }

      AfterStart();
    }

    protected virtual void OnDestroy() {
      // _instance is checked first because reading Instance during teardown would create a new
      // AudioManager object.
      if( AudioManager._instance && AudioManager.Instance.isInitialized ) {
        AudioManager.Instance.audioManager.UnregisterAudioCollection( this );
      }
    }

    public virtual void Play( AbstractAudioControlHook clip ) {
      // Unity's bool check also treats a destroyed hook as null.
      if( clip ) {
        clip.Play();
      }
      else {
        Debug.LogError( "Cannot play null clip." );
      }
    }

  }
}
