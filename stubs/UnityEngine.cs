// Stand-in for the Unity engine: what src/ calls, and its calls of Awake and OnDestroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object {

    bool _destroyed;

    public static implicit operator bool( Object obj ) => obj is not null && !obj._destroyed;

    public static void DontDestroyOnLoad( Object target ) {
    }

    /// <summary>
    /// Immediate here; Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy( Object obj ) {
      ( obj as Component )?.SendMessage( "OnDestroy" );
      obj._destroyed = true;
    }

  }

  public class GameObject : Object {

    readonly List<Component> _components = new();

    public GameObject( string name ) {
    }

    public T AddComponent<T>() where T : Component, new() {
      T component = new T { gameObject = this };
      _components.Add( component );
      component.SendMessage( "Awake" );
      return component;
    }

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

  }

  public class Component : Object {

    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // Even private and on a base class, as Unity does.
    public void SendMessage( string methodName ) {
      for( Type type = GetType(); type != null; type = type.BaseType ) {
        // Unity calls the method on every component of the GameObject; this stub calls it only on
        // this one.
        MethodInfo method = type.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
        if( method != null ) {
          method.Invoke( this, null );
          return;
        }
      }
    }

  }

  public class MonoBehaviour : Component {
  }

  public class TextAsset : Object {
  }

  public class SerializeField : Attribute {
  }

  public static class Debug {

    public static void Log( object message ) => Console.WriteLine( message );

    public static void LogError( object message ) => Console.WriteLine( message );

  }
}
