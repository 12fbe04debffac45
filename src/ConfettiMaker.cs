/*
 * Runs a pooled confetti shower over the area of the attached BoxCollider. Start pre-creates
 * inactive pieces, Begin and End switch spawning on and off, and Update both spawns pieces at a
 * fixed rate and moves every live piece straight down. Pieces move between the dead and alive
 * lists instead of being created and destroyed each time, and the pool grows only when a spawn
 * finds it empty. After End, observers get NotifyObservers(null) once the last falling piece drops
 * below the collider.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class ConfettiMaker : Subject 
{
	public const float MIN_POSITION_VELOCITY = 500f;
	public const float MAX_POSITION_VELOCITY = 600f;
	public const int SPAWN_RATE = 50;
	public const int INITIAL_DEAD_CONFETTI_COUNT = 50;
	public const float MIN_ROTATION_VELOCITY = 90f;
	public const float MAX_ROTATION_VELOCITY = 180f;

	public Confetti[] m_ConfettiPrefabs;
	public Color[] m_RandomColors;

	public bool m_IsActive = false;

	private BoxCollider m_BoxCollider;
	private List<Confetti> m_DeadConfettis = new List<Confetti>();
	private List<Confetti> m_AliveConfettis = new List<Confetti>();

	private float m_LastSpawnTime = 0f;
	private float m_Time = 0f;

	protected virtual void Start()
	{
		m_BoxCollider = collider as BoxCollider;

		for(int i = 0; i < INITIAL_DEAD_CONFETTI_COUNT; i++)
		{
			FeedDeadConfetti();
		}
		m_LastSpawnTime = m_Time;
	}

	protected virtual void Update()
	{
		if (PauseManager.Instance.IsPaused) return;

		if(m_IsActive)
		{
			// Spawns the whole number of pieces owed since the last spawn at SPAWN_RATE per
			// second; for example, 0.03 s elapsed gives 1.5, which is truncated to 1, and
			// resetting m_LastSpawnTime then drops the leftover half.
			m_Time += Time.deltaTime;
			float timeSinceLastSpawn = m_Time - m_LastSpawnTime;
			int spawnCount = (int)(timeSinceLastSpawn * (float)SPAWN_RATE);

			if(spawnCount > 0)
			{
				for(int i = 0; i < spawnCount; i++)
				{
					SpawnConfetti();
				}

				m_LastSpawnTime = m_Time;
			}
		}

		// Iterates backwards so RemoveAt does not skip the next element.
		for(int i = m_AliveConfettis.Count - 1; i >= 0; i--)
		{
			m_AliveConfettis[i].transform.position += m_AliveConfettis[i].PositionVelocity * Time.deltaTime;
			if(m_AliveConfettis[i].m_UseRotation)
			{
				m_AliveConfettis[i].transform.localEulerAngles += new Vector3(0f, 0f, m_AliveConfettis[i].RotationVelocity * Time.deltaTime);
			}
			// A piece is recycled once its top edge is at or below the collider's bottom.
			if(m_AliveConfettis[i].renderer.bounds.max.y <= m_BoxCollider.bounds.min.y)
			{
				m_AliveConfettis[i].gameObject.SetActive(false);
				m_DeadConfettis.Add(m_AliveConfettis[i]);
				m_AliveConfettis.RemoveAt(i);
				if(!m_IsActive && m_AliveConfettis.Count <= 0)
				{
					NotifyObservers(null);
				}
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		for(int i = 0; i < m_AliveConfettis.Count; i++)
		{
			if(m_AliveConfettis[i] != null)
			{
				Destroy(m_AliveConfettis[i].gameObject);
			}
		}
		m_AliveConfettis.Clear();

		for(int i = 0; i < m_DeadConfettis.Count; i++)
		{
			if(m_DeadConfettis[i] != null)
			{
				Destroy(m_DeadConfettis[i].gameObject);
			}
		}
		m_DeadConfettis.Clear();
	}

	public void Begin()
	{
		m_IsActive = true;
		// Resetting both clocks means the first spawn happens once 1/SPAWN_RATE seconds of
		// unpaused time have passed.
		m_Time = 0;
		m_LastSpawnTime = m_Time;
	}

	public void End()
	{
		m_IsActive = false;
		m_Time = 0;
		m_LastSpawnTime = m_Time;
	}

	private void FeedDeadConfetti()
	{
		Confetti newConfetti = Instantiate(m_ConfettiPrefabs[Random.Range(0, m_ConfettiPrefabs.Length)]) as Confetti;
		newConfetti.gameObject.layer = LayerMask.NameToLayer("GUI");
		newConfetti.transform.parent = transform;
		newConfetti.transform.localPosition = Vector3.zero;
		newConfetti.gameObject.SetActive(false);
		m_DeadConfettis.Add(newConfetti);
	}

	private void SpawnConfetti()
	{
		// Grows the pool by one, so a spawn never waits for a piece to be recycled.
		if(m_DeadConfettis.Count == 0)
		{
			FeedDeadConfetti();
		}
		
		if(m_DeadConfettis.Count > 0)
		{
			Confetti confetti = m_DeadConfettis[Random.Range(0, m_DeadConfettis.Count)];
			confetti.PositionVelocity = new Vector3(0f, -1f, 0f) * Random.Range(MIN_POSITION_VELOCITY, MAX_POSITION_VELOCITY);
			confetti.renderer.material.color = m_RandomColors[Random.Range(0, m_RandomColors.Length)];
			if(confetti.m_UseRotation)
			{
				confetti.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 270f));
				confetti.RotationVelocity = Random.Range(MIN_ROTATION_VELOCITY, MAX_ROTATION_VELOCITY);
			}

			float xPos = Random.Range(m_BoxCollider.bounds.min.x, m_BoxCollider.bounds.max.x);
			// Starts the piece half its rendered height above the collider top, at a random x
			// within the collider's width.
			float yPos = m_BoxCollider.bounds.max.y + confetti.renderer.bounds.extents.y;
			confetti.transform.position = new Vector3(xPos, yPos, transform.position.z);

			confetti.gameObject.SetActive(true);

			m_DeadConfettis.Remove(confetti);
			m_AliveConfettis.Add(confetti);
		}
	}
}
