/*
 * Base for persistent singleton systems. The first instance to wake is kept across scene loads and
 * may start at once, while later copies destroy themselves. Instance falls back to a scene search
 * when no instance is registered.
 */
using UnityEngine;

public class SU_SingletonSystem<T> : MonoBehaviour, ISystem where T : MonoBehaviour,new ()
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
                instance = FindObjectOfType<T>();
			}

			return instance;
		}
	}

    [SerializeField]
    protected bool initAtStart;
	protected virtual void Awake ()
	{
		if (instance == null) {
			instance = GetComponent <T> ();
            if (initAtStart)
            {
                StartSystem();
            }

            DontDestroyOnLoad(gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	protected float m_progress;

	public virtual float progress {
		get {
			return m_progress;
		}
	}

	public virtual void StartSystem ()
	{
		// The base reports loading as complete as soon as it starts; SystemGenerator averages this
		// value.
		m_progress = 1;
	}

	public virtual void ShutdownSystem ()
	{

	}

	protected virtual void OnDestroy ()
	{
		// A destroyed copy leaves the live instance in place.
		if (instance == this) {
			instance = null;
		}
	}

}
