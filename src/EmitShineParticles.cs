using UnityEngine;

/// <summary>
/// Plays the shine particles over the finished hand.
/// </summary>
public class EmitShineParticles : MonoBehaviour
{
    public static EmitShineParticles Instance;
    public ParticleSystem shineParticles;

    void Awake()
    {
        Instance = this;
    }

    public void EmitTheParticles()
    {
        shineParticles.Play();
    }
}
