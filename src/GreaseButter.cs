/*
 * A butter grease tool that shrinks as its canvases get revealed and plays a looping rub sound
 * while it moves fast enough. Touch begin pushes it back in depth, plays a one-shot sound and
 * primes the timer. Each move rescales the visual and marks the butter as moving, and touch end
 * stops the loop. While it is moving, Update checks every half second how far it went since the
 * last check, then starts or stops the loop.
 */
using UnityEngine;

public class GreaseButter : GreaseTool
{
    public const float BRUSH_DEFAULT_SCALE = 0.35f;
    public const float MIN_LOCAL_SCALE = 0f;
    public const float DEPTH_OFFSET = -0.1f;
    public const float TOUCH_MOVED_NORMAL_SFX_THRESHOLD = 2f;
    public const string NORMAL_SFX_TAG = "ButterMovedNormal";
    /// <summary>
    /// Update compares positions taken this many seconds apart.
    /// </summary>
    public const float INTERVAL_BETWEEN_REFRESH = 0.5f;

    public AudioClip m_ButterTouchBeganSFX;
    public AudioClip m_ButterTouchMovedNormalSFX;

    private Vector2 m_LastTouchPosition = Vector2.zero;
    private bool m_ButterMoving;
    private float m_Timer;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_ButterTouchBeganSFX = null;
        m_ButterTouchMovedNormalSFX = null;

        StopAllLoopingSFX();
    }

    void Update()
    {
        if (m_ButterMoving && !PauseManager.Instance.IsPaused)
        {
            // REFRESH THE SFX ONLY EVERY 0.5s
            if (Time.time >= (this.m_Timer + INTERVAL_BETWEEN_REFRESH))
            {
                // The Vector3 position converts to Vector2, so only x and y count toward the
                // distance.
                float distance = Mathf.Abs(Vector2.Distance(m_LastTouchPosition, this.transform.position));

                // Under 2 units in 0.5 s stops the loop, and over 2 starts it if it is not already
                // playing; exactly 2 leaves it as it is.
                if (distance < TOUCH_MOVED_NORMAL_SFX_THRESHOLD)
                {
                    StopAllLoopingSFX();
                }
                else if (distance > TOUCH_MOVED_NORMAL_SFX_THRESHOLD && !AudioManager.Instance.IsLoopingSFXPlaying(NORMAL_SFX_TAG))
                {
                    AudioManager.Instance.PlayLoopingSFX(NORMAL_SFX_TAG, m_ButterTouchMovedNormalSFX, 1f, false);
                }

                this.m_Timer = Time.time;
                // Updated with each check, so distance covers the whole interval.
                m_LastTouchPosition = this.transform.position;
            }
        }
    }

    public override bool OnTouchBegan(TouchEvent evt)
    {
        // BUTTER NEEDS TO BEGAN IN THE BACKGROUND (BEHIND CANVAS)
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + DEPTH_OFFSET);

        AudioManager.Instance.PlaySFX(m_ButterTouchBeganSFX);

        m_LastTouchPosition = this.transform.position;
        // Back-dating the timer by one interval lets the first Update after a move run its check
        // at once.
        this.m_Timer = Time.time - INTERVAL_BETWEEN_REFRESH;

        return base.OnTouchBegan(evt);
    }

    public override void OnTouchMoved(TouchEvent evt)
    {
        base.OnTouchMoved(evt);

        if (m_Canvas != null)
        {
            float scale = 0;

            foreach(RevealingCanvas c in m_Canvas)
            {
                // Each canvas adds its unrevealed share; canvases at 25% and 75% revealed give
                // (0.75 + 0.25) / 2 = 0.5 scale.
                scale += Mathf.Clamp(1f - c.Evaluation.Percentage, 0, 1);

            }

            scale /= m_Canvas.Length;

            m_ToolVisual.localScale = Vector3.one * scale;
        }

        m_ButterMoving = true;
    }

    public override void OnTouchEnded(TouchEvent evt)
    {
        base.OnTouchEnded(evt);

        m_ButterMoving = false;

        StopAllLoopingSFX();
    }

    private void StopAllLoopingSFX()
    {
        // Skipped when no AudioManager instance exists, as can happen while OnDestroy runs.
        if (!AudioManager.IsInstanceNull && AudioManager.Instance.IsLoopingSFXPlaying(NORMAL_SFX_TAG))
        {
            AudioManager.Instance.StopLoopingSFX(NORMAL_SFX_TAG, false);
        }
    }
}
