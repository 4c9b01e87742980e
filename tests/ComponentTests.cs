/*
 * Tests two scripts the scenes don't use, DecalDestroyer and the pair that puts fires out, on
 * objects made directly, stepping time through Run.
 */
using UnityEngine;
using Xunit;

// Components that neither scene uses, on objects of their own.
public class ComponentTests : Scenes
{
    [Fact]
    public void DecalRemovesItselfAfterItsLifetimeOfScaledTime()
    {
        var decal = new GameObject("decal").AddComponent<DecalDestroyer>();
        decal.lifeTime = 1;
        Run("wait 0.5");
        // Scaled time so far is 0.5 s; the next second at scale 0 adds none, and 0.6 s more at
        // scale 1 passes the 1 s lifetime.
        Time.timeScale = 0;
        Run("wait 1");
        Assert.True(decal.gameObject != null);
        Time.timeScale = 1;
        Run("wait 0.6");
        Assert.True(decal.gameObject == null);
    }

    static ParticleSystem Particles(string name, float x)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Collider>().isTrigger = true;
        var particles = go.AddComponent<ParticleSystem>();
        particles.Play();
        return particles;
    }

    [Fact]
    public void ParticlesThatReachAFirePutItOut()
    {
        var fire = Particles("fire", 0);
        fire.gameObject.AddComponent<ExtinguishableFire>().fireParticleSystem = fire;
        var farFire = Particles("far fire", 5);
        farFire.gameObject.AddComponent<ExtinguishableFire>().fireParticleSystem = farFire;
        // Water at x 0.5 overlaps the 1 m boxes at 0 and 1 but not the one at 5; only the fire at
        // 0 has an ExtinguishableFire to stop.
        var water = Particles("water", 0.5f);
        water.gameObject.AddComponent<ParticleCollision>();
        var other = Particles("other", 1);
        Run("wait 0.1");
        Assert.False(fire.isPlaying);
        Assert.True(farFire.isPlaying && water.isPlaying && other.isPlaying);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
