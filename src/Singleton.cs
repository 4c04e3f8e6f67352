using UnityEngine;

/// <summary>
/// A base class for a singleton pattern, made generic so each singleton does not
/// need its own singleton code and can simply inherit from this class.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance;

    public bool isPersistant = false;

    public virtual void Awake()
    {
        if (isPersistant)
        {
            // A persistent duplicate destroys its own object, so the first instance survives scene
            // loads.
            if (!Instance)
            {
                Instance = this as T;
            }
            else
            {
                DestroyObject(this.gameObject);
            }
            DontDestroyOnLoad(this.gameObject);


        }
        else
        {
            // Non-persistent instances always overwrite Instance, so the most recent Awake wins.
            Instance = this as T;
        }
    }

}
