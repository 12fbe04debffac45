/*
 * Plays a set of particle systems as a falling stream from this object's height down to a target,
 * then notifies its observers once the stream's computed duration has passed. Init must run first:
 * it staggers the systems' start delays, sets their lifetime and speed from the drop distance,
 * computes the drop time and scales their width. StartDropping plays the systems and starts the
 * timer, which Update advances only while the game is not paused. At the drop time OnDropCompleted
 * stops the systems and calls NotifyObservers with null.
 */
using System.Collections.Generic;
using UnityEngine;

public class DroppableIngredient : Subject
{
	public List<ParticleSystem> m_ParticleSystems;

    /// <summary>
    /// Gates the timer in Update; StopDropping clears it, so OnDropCompleted runs once per
    /// StartDropping.
    /// </summary>
    protected bool m_IsDropping = false;
    protected float m_DropTime;
    protected float m_Timer;

    /// <summary>
    /// Speed given to each system; lifetime is distance / velocity, so a 600-unit drop at 300 lasts
    /// 2 s.
    /// </summary>
    public float velocity = 300f;

    protected override void OnDestroy()
    {
        base.OnDestroy ();

        if(m_ParticleSystems != null && m_ParticleSystems.Count > 0)
        {
            foreach(ParticleSystem p in m_ParticleSystems)
            {
                p.Stop();
            }
            m_ParticleSystems.Clear();
            m_ParticleSystems = null;
        }
    }

    protected virtual void Update()
    {
        if(PauseManager.Instance.IsPaused)
        {
            return;
        }

        if(m_IsDropping)
        {
            // Paused frames return before this point, so paused time does not count toward
            // m_DropTime.
            m_Timer += Time.deltaTime;

            if(m_Timer >= m_DropTime)
            {
                OnDropCompleted();
            }
        }
    }


    public virtual void Init(Vector3 target, float width)
    {
    	float distance = Mathf.Abs(this.transform.position.y - target.y);

        //ASSURE THAT EACH PARTICLE SYSTEM IS SYNCHRONIZED BASE ON THEIR INDEX
        for(int i = 0; i < m_ParticleSystems.Count; i++)
        {
            // With four systems the delays are 0, 0.25, 0.5 and 0.75 s, spread evenly over one
            // second.
            m_ParticleSystems[i].startDelay = (float)i / (float)m_ParticleSystems.Count;
            m_ParticleSystems[i].startLifetime = distance / velocity;
            m_ParticleSystems[i].startSpeed = velocity;
        }

        // Waits for the last system's start delay; an empty list throws here.
        m_DropTime = m_ParticleSystems[m_ParticleSystems.Count - 1].startDelay + m_ParticleSystems[0].startLifetime + m_ParticleSystems[0].duration;

    	SetParticleSystemWidth(width);
    }
    
    public virtual void StartDropping()
    {
        if(m_ParticleSystems != null && m_ParticleSystems.Count > 0)
        {
            foreach(ParticleSystem p in m_ParticleSystems)
            {
                p.Play();
            }
        }

        m_Timer = 0;
        m_IsDropping = true;
    }

    public virtual void StopDropping()
    {
    	if(m_ParticleSystems != null && m_ParticleSystems.Count > 0)
        {
            foreach(ParticleSystem p in m_ParticleSystems)
            {
                p.Stop();
            }
        }

        m_IsDropping = false;
    }

    //CALLBACKS
    protected virtual void OnDropCompleted()
    {
        StopDropping();

        NotifyObservers(null);
    }

    protected virtual void SetParticleSystemWidth(float maxWidth)
    {
        if(m_ParticleSystems != null && m_ParticleSystems.Count > 0)
        {
            foreach(ParticleSystem p in m_ParticleSystems)
            {
                // Every system's x scale is the width minus the first system's start size, e.g. 3
                // - 0.5 = 2.5.
                p.transform.localScale = new Vector3(maxWidth - m_ParticleSystems[0].startSize, 1, 1);
            }
        }
    }
}
