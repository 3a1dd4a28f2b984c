/*
 * Runs a timed steam jet: Update switches the particle system and its sound on and off by the
 * phase of timer % Divider. Any particle that enters a collider in the particle system's trigger
 * module fails the level. A start happens only while the person's Rotate reports neither LevelFail
 * nor LevelEnd, and the off phase stops both every frame. Particle collisions push any 3D
 * Rigidbody they hit. Needs a ParticleSystem and an AudioSource on this object and a scene object
 * named person carrying Rotate.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteamTrigger : MonoBehaviour
{

    private List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();
    private List<ParticleSystem.Particle> exit = new List<ParticleSystem.Particle>();
    public int StartSecond;
    public int StopSecond;
    public int Divider;
    float timer = 0;

    AudioSource audiosrc;

    ParticleSystem ps;

    public List<ParticleCollisionEvent> collisionEvents;

    private bool audioPlaying = false;
    void OnEnable()
    {
        ps = GetComponent<ParticleSystem>();
        if (collisionEvents == null)
            collisionEvents = new List<ParticleCollisionEvent>();
    }

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        audiosrc = GetComponent<AudioSource>();
        audioPlaying = false;
        Debug.Log("Start");
    }
    void Update()
    {


        timer += Time.deltaTime;
        // Phase in whole seconds within the Divider cycle. With Divider 10, StartSecond 2 and
        // StopSecond 6, the jet runs at cycleSecond 3–6 (timer % 10 from 2.5 to under 6.5) and is
        // off otherwise.
        int cycleSecond = Mathf.RoundToInt(timer % Divider);
        if ((cycleSecond > StopSecond) || (cycleSecond <= StartSecond))
        {
            Debug.Log(string.Format("Stop ({0})", cycleSecond));
            Debug.Log("audio stop");
            audiosrc.Stop();
            ps.Stop();
            audioPlaying = false;
        }
        else
        {
            // audioPlaying makes Play run once per on phase; without it, particles and sound would
            // restart every frame.
            if ((!GameObject.Find("person").GetComponent<Rotate>().LevelFail) && (!GameObject.Find("person").GetComponent<Rotate>().LevelEnd) && (!audioPlaying))
            {
                ps.Play();
                audiosrc.Play();
                audioPlaying = true;
                Debug.Log("audio play");
            }
        }
    }
    void stopsteamaudio()
    {
        audiosrc.Stop();
    }
    private void OnParticleTrigger()
    {
        int numEnter = GetComponent<ParticleSystem>().GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
        int numExit = GetComponent<ParticleSystem>().GetTriggerParticles(ParticleSystemTriggerEventType.Exit, exit);
        for (int i = 0; i < numEnter; i++)
        {
            // LevelFailed runs once per entering particle, but only its first call counts. false
            // skips the acid-pool sound.
            GameObject.Find("person").GetComponent<Rotate>().LevelFailed(false);
        }
        for (int i = 0; i < numExit; i++)
        {
        }
        GetComponent<ParticleSystem>().SetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
        GetComponent<ParticleSystem>().SetTriggerParticles(ParticleSystemTriggerEventType.Exit, exit);
    }
    private void OnParticleCollision(GameObject other)
    {
        int numCollisionEvents = ps.GetCollisionEvents(other, collisionEvents);
        Rigidbody rb = other.GetComponent<Rigidbody>();
        int i = 0;

        while (i < numCollisionEvents)
        {
            if (rb)
            {
                // Each collision event pushes with ten times the particle's velocity; objects with
                // only a Rigidbody2D are not pushed.
                Vector3 force = collisionEvents[i].velocity * 10;
                rb.AddForce(force);
            }
            i++;
        }
        Debug.Log(other.name);
    }
    private void OnTriggerEnter2D(Collider2D trig)
    {
        Debug.Log(trig.name);
    }

}
