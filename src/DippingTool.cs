/*
 * A dippable appliance whose dipped look is a chunk sprite that is switched on or off.
 */
using UnityEngine;

public class DippingTool : ApplianceTool, IDippable
{
    public Transform m_ChunkContainer;
    public BudgeSprite m_Chunk;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        m_Chunk = null;
    }

    /// <summary>
    /// The color is ignored here, and revealing only switches the chunk on.
    /// </summary>
    public virtual void RevealDippingLayer(Color color)
    {
        if (m_Chunk != null)
        {
			m_Chunk.gameObject.SetActive(true);
        }
    }
	
	public virtual void HideDippingLayer()
	{
		if (m_Chunk != null)
		{
			m_Chunk.gameObject.SetActive(false);
		}
	}
    
    public virtual bool IsDipped()
    {
        // Because activeInHierarchy is used, a chunk under an inactive parent counts as undipped.
        return m_Chunk.gameObject.activeInHierarchy;
    }
}
