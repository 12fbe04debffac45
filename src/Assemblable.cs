using UnityEngine;

/// <summary>
/// Top dessert layer. A swipe in m_MoveDirection notifies observers once, until Reset.
/// </summary>
public class Assemblable : SubjectObserver
{
	// Move distance should be greater than the threshold + the smallest extents of the collider.
	protected const float MOVE_DISTANCE_THRESHOLD = 10.0f; // In Pixel.
	
	public enum eMoveDirection
	{
		UP,
		DOWN,
	}
	
    public TouchableObject m_touchableObject;
    public eMoveDirection m_MoveDirection = eMoveDirection.DOWN;

    protected Vector3 m_LastTouchedPosition;
    protected bool m_IsAssembling = false;

    float m_MinDessertPartExtents;
    Vector3 m_DessertPartExtents;

    protected override void Start()
    {
		base.Start();

        // Calculate the extents of the dessert part.
        m_DessertPartExtents = gameObject.collider.bounds.size / 2;

        // Get the Minimum extents that will trigger moving up or down.
        m_MinDessertPartExtents = Mathf.Min(
            Mathf.Min(m_DessertPartExtents.x, m_DessertPartExtents.y),
            m_DessertPartExtents.z);

        // Register with the touchable object, if it exists.
		if (m_touchableObject != null)
		{
			m_touchableObject.RegisterObserver(this);
		}
    }

	public override void OnNotify(ISubject subject, object args)
	{
		// We've got some notification events.
		if (enabled && subject is TouchableObject && args is TouchableComponent.TouchableComponentState)
		{
			// if we're in one of the below states from the TouchableComponent,
			// we can process the input.
			switch ((TouchableComponent.TouchableComponentState)args)
			{
				case TouchableComponent.TouchableComponentState.TouchBegan:
				OnTouchBegan( ((TouchableObject)subject).LastTouchWorldPosition );
				break;
				
				case TouchableComponent.TouchableComponentState.TouchEnded:
				OnTouchEnded( ((TouchableObject)subject).LastTouchWorldPosition );
				break;
			}        
		}

		base.OnNotify(subject, args);
	}
	
    public virtual void Reset()
	{
		m_IsAssembling = false;
    }

    protected virtual void OnTouchBegan(Vector3 position)
    {
        if (!m_IsAssembling)
        {
            m_LastTouchedPosition = position;
        }
    }

    protected virtual void OnTouchEnded(Vector3 position)
	{
        if (!m_IsAssembling)
		{
            // Vector2.Distance drops z. For example, an extent of 40 means a swipe must be longer
            // than 50.
            float distance = Vector2.Distance(m_LastTouchedPosition, position);

            if (distance > m_MinDessertPartExtents + MOVE_DISTANCE_THRESHOLD)
            {
                Vector2 diff = (position - m_LastTouchedPosition).normalized;

                if ((diff.y > 0 && m_MoveDirection == eMoveDirection.UP) ||
					(diff.y < 0 && m_MoveDirection == eMoveDirection.DOWN))
                {
					// Whether the movement is along the y-axis.
					if(Mathf.Abs(diff.y) > Mathf.Abs(diff.x))
					{
	                    // This latch stops repeated notifications until Reset clears it.
	                    m_IsAssembling = true;
						NotifyObservers( null );
					}
                }
            }
        }
    }
}
