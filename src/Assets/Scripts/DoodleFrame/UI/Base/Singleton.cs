using UnityEngine;

namespace Doodle
{
    // Scene-wide single component: Instance finds the live one or makes it on first use
    // (a new GameObject named after T, kept across scene loads).
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            InitOnAwake();
        }

        protected virtual void InitOnAwake()
        {
        }
    }
}
