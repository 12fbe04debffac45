using UnityEngine;

/// <summary>
/// Shadow that fades in or out and follows its object: it tracks only x while dragged, keeps its
/// position while moving, and snaps back when idle.
/// </summary>
public class Shadow : MonoBehaviour
{
    /// <summary>
    /// The expansion speed.
    /// </summary>
    protected const float SHADOW_EXPANSION_SPEED = 4.0f;
    /// <value>
    /// The shadow offset.
    /// </value>
    public Vector3 m_ShadowOffSet;

    /// <value>
    /// Sets a value indicating whether the shadow expands.
    /// </value>
    public bool ExpandShadow { get; set; }

    /// <value>
    /// The initial position.
    /// </value>
    public Vector3 InitialPosition { get; set; }

    /// <value>
    /// The initial rotation.
    /// </value>
    public Quaternion InitialRotation { get; set; }

    /// <value>
    /// Gets a value indicating whether this instance is moving.
    /// </value>
    public bool IsMoving { get; set; }

    /// <value>
    /// Sets a value indicating whether this instance is dragged.
    /// </value>
    public bool IsDragged { get; set; }

    protected void Awake()
    {
        InitialPosition = transform.position;
        InitialRotation = transform.rotation;

        // A zero offset set in the Inspector means the local position is used as the offset.
        if (m_ShadowOffSet == Vector3.zero)
        {
            m_ShadowOffSet = transform.localPosition;
        }
    }

    protected void Update()
    {
        if (ExpandShadow)
        {
            // Alpha changes by 4 per second, so a fade from 0 to 1 takes 0.25 s. An overshoot past
            // 1 or 0 lasts one frame before it is clamped.
            if (renderer.material.color.a < 1.0f)
            {
                Color c = renderer.material.color;
                renderer.material.color = new Color(c.r, c.g, c.b, c.a + SHADOW_EXPANSION_SPEED * Time.deltaTime);
            }
            else if (renderer.material.color.a > 1.0f)
            {
                Color c = renderer.material.color;
                renderer.material.color = new Color(c.r, c.g, c.b, 1.0f);
            }
        }
        else
        {
            if (renderer.material.color.a > 0.0f)
            {
                Color c = renderer.material.color;
                renderer.material.color = new Color(c.r, c.g, c.b, c.a - SHADOW_EXPANSION_SPEED * Time.deltaTime);
            }
            else if (renderer.material.color.a < 0.0f)
            {
                Color c = renderer.material.color;
                renderer.material.color = new Color(c.r, c.g, c.b, 0.0f);
            }
        }

        // The offset is removed, the state rule is applied, and then the offset is added back.
        // When dragged, y and z stay locked to the initial position.
        if (IsDragged)
        {
            transform.position = transform.position - m_ShadowOffSet;
            transform.position = new Vector3(transform.position.x, InitialPosition.y, InitialPosition.z);
        }
        else if (IsMoving)
        {
            transform.position = transform.position - m_ShadowOffSet;
        }
        else
        {
            transform.position = new Vector3(InitialPosition.x, InitialPosition.y, InitialPosition.z);
        }
        transform.position = transform.position + m_ShadowOffSet;
        // Rotation is reset every frame, so the shadow never turns with its object.
        transform.rotation = InitialRotation;
    }
}
