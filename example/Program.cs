// Example: Unity's and the game's part, over stubs/.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LANNOLIX.Audio.API;
using LANNOLIX.Audio.Example;
using UnityEngine;

AudioManager.Instance.gameObject.AddComponent<ConsoleAudioEngine>();
Debug.Log( "Found engine: " + AudioManager.Instance.audioManager );
ConsoleAudioCollection collection = new GameObject( "Sounds" ).AddComponent<ConsoleAudioCollection>();
// args here are the command-line arguments of the top-level program; each one becomes a
// ConsoleSoundHook queued for auto-play.
collection.SetAutoPlay( args );
// The stub has no game loop, so Start is sent by hand, and only after SetAutoPlay has filled the
// list it plays.
collection.SendMessage( "Start" );
collection.Play( null );
// Destroy sends OnDestroy to the collection, and the engine's "Unregistered collection" line is
// expected to follow it.
Object.Destroy( collection );

namespace LANNOLIX.Audio.Example
{

  public class ConsoleAudioEngine : MonoBehaviour, IAudioManager {

    /// <summary>
    /// Public so tests can check which collections registered; a collection added twice appears
    /// twice.
    /// </summary>
    public readonly List<AbstractAudioCollection> collections = new();
    readonly Dictionary<string, float> _parameters = new();
    bool _musicMute;
    bool _sfxMute;

    public float GlobalMusicVolume { get; set; }
    public float GlobalSFXVolume { get; set; }
    public void SetMusicMute( bool isMute ) => _musicMute = isMute;
    public void SetSFXMute( bool isMute ) => _sfxMute = isMute;
    public bool GetMusicMute() => _musicMute;
    public bool GetSFXMute() => _sfxMute;
    /// <summary>
    /// An unknown name leaves value at 0, the default TryGetValue gives; e.g. GetParameter("rain",
    /// out v) before any SetParameter gives v = 0.
    /// </summary>
    public void GetParameter( string paramName, out float value ) => _parameters.TryGetValue( paramName, out value );
    /// <summary>
    /// Setting a name again overwrites its earlier value.
    /// </summary>
    public void SetParameter( string paramName, float value ) => _parameters[paramName] = value;

    public void RegisterAudioCollection( AbstractAudioCollection audioCollection ) {
      collections.Add( audioCollection );
      Debug.Log( "Registered collection, banks: " + string.Join( ", ", audioCollection.GetSoundBankNames() ) );
    }

    public void UnregisterAudioCollection( AbstractAudioCollection audioCollection ) {
      // Removing a collection that was never registered changes nothing but still logs.
      collections.Remove( audioCollection );
      Debug.Log( "Unregistered collection" );
    }

    public void LoadMasterBankAndStringBank() => Debug.Log( "Loaded master bank and string bank" );

  }

  public class ConsoleSoundHook : AbstractAudioControlHook {

    public string eventName = "";
    bool _isPlaying;
    float _volume = 1;

    /// <summary>
    /// aTime is ignored: the volume jumps straight to targetVol.
    /// </summary>
    public override void FadeVolumeOverTime( float targetVol, float aTime ) => SetVolume( targetVol );
    public override void SetVolume( float value ) => _volume = value;
    public override float GetVolume() => _volume;
    public override string GetEventName() => eventName;
    public override bool GetIsPlaying() => _isPlaying;

    public override void Stop() => _isPlaying = false;

    public override void Play( string optAudioName = "" ) {
      _isPlaying = true;
      // An empty optAudioName falls back to eventName, so Play() on a hook named "rain" logs
      // "Playing rain".
      Debug.Log( "Playing " + ( optAudioName == "" ? eventName : optAudioName ) );
    }

  }

  public class ConsoleAudioCollection : AbstractAudioCollection {

    readonly List<AbstractAudioControlHook> _hooks = new();

    /// <summary>
    /// _requiredBanks is set up by the base class before this body runs, so "SFX" is the one bank
    /// this collection lists.
    /// </summary>
    public ConsoleAudioCollection() => _requiredBanks.Add( "SFX" );

    // Fills the private auto-play list, as Unity's serializer would.
    public void SetAutoPlay( IEnumerable<string> eventNames ) {
      foreach( string eventName in eventNames ) {
        ConsoleSoundHook hook = gameObject.AddComponent<ConsoleSoundHook>();
        hook.eventName = eventName;
        _hooks.Add( hook );
      }
      // The base field gets this same list, not a copy, so calling again appends hooks rather than
      // replacing them; if the field name does not match, GetField gives null and SetValue throws.
      typeof( AbstractAudioCollection ).GetField( "_autoPlayAudio", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( this, _hooks );
    }

    /// <summary>
    /// Returns the live list, so a caller that changes it changes the required banks.
    /// </summary>
    public override List<string> GetSoundBankNames() => _requiredBanks;

    public override TextAsset GetSoundBank( string byName, out GetSoundBankResult resultCode ) {
      // No bank is ever available: every name gives BankNotFound and null.
      resultCode = GetSoundBankResult.BankNotFound;
      return null;
    }

    public override void AfterStart() {
      // Lists only hooks whose Play ran and that were not stopped since, in list order.
      Debug.Log( "After start, playing: " + string.Join( ", ", _hooks.Where( hook => hook.GetIsPlaying() ).Select( hook => hook.GetEventName() ) ) );
    }

  }
}
