/*
 * Generic base class that gives a MonoBehaviour subclass one instance per scene. Awake keeps the
 * first instance and destroys the GameObject of any later duplicate. Instance searches the scene
 * when no cached reference exists and logs a warning if none is found.
 */
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;


    public static bool IsInstance
    {    
        get
        {
            return instance != null;
        }
    }

    protected virtual void Awake()
    {    
            if (instance != null && instance != this)
            {
                Destroy(this.gameObject);
            return;
            }
        instance = this as T;
    }
   

    public static T Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed object as null, which triggers
            // a new scene search.
            if (instance == null || instance.gameObject == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
               
                if (instance == null)
                {
                    Debug.LogWarning("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
                }            
            }

            return instance;
        }
    }
        
   
}
