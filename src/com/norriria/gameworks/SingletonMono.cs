using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Lazily finds the live object of type T, or creates one on its own object named after T when
    /// none exists (kept across scene loads, as the managers it makes serve the whole game), and
    /// caches it.
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }
    }
}
