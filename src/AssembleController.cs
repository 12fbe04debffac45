/*
 * Watches an Assemblable inside the top layer and, when it signals, tweens the top layer to its
 * assembled anchor, then disables the layer's touch and collider. Observers get ASSEMBLING when
 * the tween starts and ASSEMBLED when it ends. Reset re-enables input and snaps the layer back to
 * its separated anchor.
 */
using UnityEngine;
using System.Collections;

public class AssembleController : SubjectObserver
{
    public enum eAssemblingEvent
    {
        ASSEMBLING,
        ASSEMBLED
    }

    protected const float MOVEMENT_SPEED = 200.0f;
	
    public GameObject m_TopLayer;
    public GameObject m_TopLayerSeparatedAnchor;
    public GameObject m_TopLayerAssembledAnchor;
    
	Assemblable m_Assemblable;
	
	protected override void OnDestroy()
    {
        m_TopLayer = null;
        m_TopLayerSeparatedAnchor = null;
        m_TopLayerAssembledAnchor = null;
    }
	
	protected override void Start()
    {
    	base.Start();
   		
		// Grab the reference to the Assemblable and register.
		m_Assemblable = m_TopLayer.GetComponentInChildren<Assemblable>();
        m_Assemblable.RegisterObserver(this);
	}
	
    public virtual void Reset()
    {
        m_TopLayer.GetComponent<TouchableObject>().enabled = true;
        m_TopLayer.GetComponent<BoxCollider>().enabled = true;
		
        m_TopLayer.transform.position = m_TopLayerSeparatedAnchor.transform.position;

        m_Assemblable.Reset();
    }

    public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);
		
		if ( subject is Assemblable )
        {
            AssembleCake();
        }
    }

    protected virtual void AssembleCake()
    {
		NotifyObservers( eAssemblingEvent.ASSEMBLING );
		
        // move top layer to assemble anchor.
        Hashtable parameters = new Hashtable();
        parameters.Add("position", m_TopLayerAssembledAnchor.transform.position);
        parameters.Add("easetype", iTween.EaseType.easeInOutQuad);
        // With speed instead of time, iTween derives the duration from the distance, so a 400 unit
        // move at 200 takes 2 seconds.
        parameters.Add("speed", MOVEMENT_SPEED);
        // iTween invokes this callback by name on the target object, so renaming
        // OnAssemblingCompleted stops ASSEMBLED from being sent.
        parameters.Add("oncomplete", "OnAssemblingCompleted");
        parameters.Add("oncompletetarget", gameObject);
		
        // performs anim
        iTween.MoveTo(m_TopLayer, parameters);
    }

    protected virtual void OnAssemblingCompleted()
    {
        m_TopLayer.GetComponent<TouchableObject>().enabled = false;
        m_TopLayer.GetComponent<BoxCollider>().enabled = false;

        NotifyObservers( eAssemblingEvent.ASSEMBLED );
    }
}
