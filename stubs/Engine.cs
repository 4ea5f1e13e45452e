// Plain stand-in for the Unity engine and the BepInEx mod loader.
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { public static implicit operator bool(Object obj) => obj is not null; }

    public class Component : Object { }
    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public class Sprite : Object { }

    public class GameObject(params Component[] components) : Object
    {
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {

            // Call the message on each component that declares it, non-public ones too
            foreach (Component component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);

        }
    }
}

namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
}
