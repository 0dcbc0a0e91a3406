/*
 * Death burst effect. The particle objects start hidden, and Spawn shows all of them at one
 * position with random velocities; each pre-start hides them again.
 */
using UnityEngine;

public class GamePlayerDeadEffect : MonoBehaviour {
    [SerializeField] private GameObject[] particles;

    private void Start()
    {
        // Particles start hidden until Spawn is called, and hide again on a restart.
        ResetEffect();
        GameSystem.State.onGamePrestart += GameSystem_State_onGamePrestart;
    }

    private void GameSystem_State_onGamePrestart()
    {
        ResetEffect();
    }

    public void ResetEffect()
    {
        foreach(var p in particles)
        {
            p.SetActive(false);
        }
    }

    public void Spawn(Vector3 position)
    {
        foreach (var p in particles)
        {
            p.SetActive(true);
            p.transform.position = position;
            // Velocity is a random point inside the unit circle times a value from 4 to 10, so the
            // speed ranges from zero up to 10.
            p.GetComponent<Rigidbody2D>().velocity = Random.insideUnitCircle * Random.Range(4f, 10);
        }
    }

    private void OnDestroy()
    {
    }
}
