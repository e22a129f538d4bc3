/*
 * xunit tests of the AudioManager singleton that use the example's console engine, collection and
 * hook over the Unity stub. The constructor runs before each test: it destroys the instance left
 * by an earlier test and redirects Console output into a StringWriter. Debug.Log writes to the
 * console in the stub, so each test checks behaviour by comparing the captured text from Log. The
 * helpers either set a new engine through SetAudioManager or create a collection, whose Awake runs
 * inside AddComponent.
 */
using System.IO;
using LANNOLIX.Audio.API;
using LANNOLIX.Audio.Example;
using UnityEngine;
using Xunit;

namespace LANNOLIX.Audio.Tests
{
  // One class: xunit runs its tests one at a time, as the one AudioManager needs.
  public class AudioTests {

    /// <summary>
    /// Fixing NewLine to "\n" keeps the expected strings the same on every platform.
    /// </summary>
    readonly StringWriter _log = new() { NewLine = "\n" };
    string Log => _log.ToString();

    public AudioTests() {
      Object.Destroy( AudioManager.Instance );
      System.Console.SetOut( _log );
    }

    static ConsoleAudioEngine SetEngine() {
      ConsoleAudioEngine engine = new GameObject( "Engine" ).AddComponent<ConsoleAudioEngine>();
      AudioManager.Instance.SetAudioManager( engine );
      return engine;
    }

    static ConsoleAudioCollection NewCollection() => new GameObject( "Sounds" ).AddComponent<ConsoleAudioCollection>();

    [Fact]
    public void InstanceIsCreatedOnceWithoutEngine() {
      AudioManager manager = AudioManager.Instance;
      Assert.Same( manager, AudioManager.Instance );
      Assert.False( manager.isInitialized );
    }

    [Fact]
    public void FirstEngineIsTakenAndLoadsBanksOnce() {
      // Passing null first is expected to neither take an engine nor load banks.
      AudioManager.Instance.SetAudioManager( null );
      ConsoleAudioEngine first = SetEngine();
      // A second engine is expected to be ignored, so the bank line appears only once.
      SetEngine();
      Assert.Equal( "Loaded master bank and string bank\n", Log );
      Assert.Same( first, AudioManager.Instance.audioManager );
    }

    [Fact]
    public void GetterLogsWithoutEngineThenFindsOneOnItsGameObject() {
      Assert.Null( AudioManager.Instance.audioManager );
      Assert.Equal( "I Do Not Have An Audio Manager.  Perhaps initialize me with one?\n", Log );
      ConsoleAudioEngine engine = AudioManager.Instance.gameObject.AddComponent<ConsoleAudioEngine>();
      Assert.Same( engine, AudioManager.Instance.audioManager );
    }

    [Fact]
    public void CollectionRegistersOnlyWhenAwakingAfterEngine() {
      // This collection wakes before any engine is set, so it is expected to stay out of
      // engine.collections.
      ConsoleAudioCollection early = NewCollection();
      ConsoleAudioEngine engine = SetEngine();
      ConsoleAudioCollection late = NewCollection();
      Assert.Equal( new[] { late }, engine.collections );
      Object.Destroy( late );
      Assert.Empty( engine.collections );
      Object.Destroy( AudioManager.Instance );
      Object.Destroy( early );
      // The stub's bool conversion gives false for a destroyed object, so this checks that the
      // instance was destroyed.
      Assert.False( AudioManager._instance );
    }

    [Fact]
    public void StartPlaysAutoPlayHooksInOrderThenAfterStart() {
      ConsoleAudioCollection collection = NewCollection();
      collection.SetAutoPlay( new[] { "thunder", "rain" } );
      collection.SendMessage( "Start" );
      Assert.Equal( "Playing thunder\nPlaying rain\nAfter start, playing: thunder, rain\n", Log );
    }

    [Fact]
    public void PlayLogsNullAndDestroyedHooksWithoutThrowing() {
      ConsoleAudioCollection collection = NewCollection();
      ConsoleSoundHook hook = collection.gameObject.AddComponent<ConsoleSoundHook>();
      hook.eventName = "rain";
      collection.Play( hook );
      Object.Destroy( hook );
      collection.Play( null );
      // The destroyed hook is still a non-null reference, yet it is expected to log like null,
      // which the stub's bool conversion makes possible.
      collection.Play( hook );
      Assert.Equal( "Playing rain\nCannot play null clip.\nCannot play null clip.\n", Log );
    }

  }
}
