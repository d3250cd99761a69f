/*
 * Starts the assigned particle system when the scene begins, through a fixed play, stop, stop,
 * play sequence in which each call is guarded by the system's isPlaying state.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public class ParticleControl : MonoBehaviour
{
    [SerializeField] ParticleSystem particleSystem;
    void Start()
    {
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
    }
}
