/*
 * Extension helpers that read or write a particle system's emission switch and its constant rate.
 */
using UnityEngine;

public static class ParticleSystemExtension
{
    
    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        // The emission module is a struct handle that writes through to the particle system, so
        // changing this local copy takes effect.
        var emission = particleSystem.emission;
        emission.enabled = enabled;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        var emission = particleSystem.emission;
        return emission.rate.constantMax;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        var emission = particleSystem.emission;
        // The rate curve is a plain struct copy, so it must be assigned back after constantMax is
        // edited.
        var rateOverTime = emission.rate;
        rateOverTime.constantMax = emissionRate;
        emission.rate = rateOverTime;
    }
}
