/*
 * Turns the drag of a touchable handle around the bowl centre into mixing input. Each move reads
 * the handle's angle, takes the signed change since the last angle, and pulls the handle back onto
 * a circle of radius m_MaxMixingDistance if it has gone further out. It then stores the angle for
 * the next move, mixes by the scaled change if mixing on movement is on, and notifies observers of
 * a Mixing event.
 */
using UnityEngine;

/// <summary>
/// Convert touch movement rotatation to mixing for automatic mix
/// </summary>
public class AutomaticMixingTool : MixingTool
{
    protected const float SPEED_MULTIPLIER = 1.5f;

    protected override void OnToolTouchMoved()
    {
        float angle = GetAngle( m_TouchableObject.transform.position );
        // DeltaAngle wraps to the shortest signed arc, so going from 350 to 10 degrees gives +20,
        // not -340.
        float deltaAngle = Mathf.DeltaAngle( m_LastAngle, angle );

        float radians = angle * Mathf.Deg2Rad;
        Vector3 normalV3 = new Vector3( Mathf.Cos(radians), Mathf.Sin(radians), 0 );

        // The centre takes the bowl's x and y but this tool's z, so the distance and the clamp are
        // taken in that plane.
        Vector3 centerV3 = new Vector3( m_MixtureVolume.m_Volume.position.x, m_MixtureVolume.m_Volume.position.y, transform.position.z );

        float radius = Vector3.Distance( centerV3, m_TouchableObject.transform.position );
        if( radius > m_MaxMixingDistance )
        {
            // Sets the handle on the circle in the direction of the current angle, which keeps the
            // angle unchanged while the radius is capped.
            m_TouchableObject.transform.position = centerV3 + ( normalV3 * m_MaxMixingDistance );
        }

        m_LastAngle = angle;

        if ( m_MixOnMovement )
        {
            OnMixing(deltaAngle, m_TouchableObject.DeltaTime);
        }

        NotifyObservers(MixingToolController.eMixingEvent.Mixing);
    }

    protected override void OnMixing(float deltaAngle, float deltaTime)
    {
        // Example: deltaAngle 20 and deltaTime 0.1 give a speed change of 20 × 1.5 / 0.1 = 300 and
        // add 30 to the total angle.
        float mixSpeedChange = deltaAngle * SPEED_MULTIPLIER / deltaTime;
        AddTotalAngle( Mathf.Abs(deltaAngle * SPEED_MULTIPLIER) );
        m_Mixture.Mix( mixSpeedChange, deltaAngle * SPEED_MULTIPLIER, MixedRatio );
    }
}
