using UnityEngine;
using System.Collections.Generic;

public class OvenSmoke : MonoBehaviour {

	private const float SMOKE_SPEED = 150.0f;
	
	public Transform m_StartPosition;
	public Transform m_SmokeCenterAnchor;
	
	public List<BudgeSprite> m_Smokes = new List<BudgeSprite>();
	
	protected float m_SmokeHeight;
	
	#region MonoBehaviour
	protected virtual void Start () {
		InitSmoke();
		
		foreach (BudgeSprite smoke in m_Smokes) {
			//need to set bounds so we can cull in the shader when it's scrolled past starting position.
			smoke.renderer.material.SetFloat("_PositionMin", m_SmokeCenterAnchor.position.y);
		}
	}
	
	protected virtual void Update () {
		
		
		if (PauseManager.Instance.IsPaused)
			return;
		
		MoveSmoke();
		
		CheckIfNeedToMoveDownSmoke();
	}
	#endregion
	
	
	/// <summary>
	/// Sets the alpha .
	/// </summary>
	public void SetAlpha(float alpha) {
		foreach (BudgeSprite smoke in m_Smokes) {
			Color aColor = smoke.renderer.material.color;
			smoke.renderer.material.color = new Color(aColor.r, aColor.g, aColor.b, alpha);
		}
	}
	
	/// <summary>
	/// Init the smokes position
	/// </summary>
	protected virtual void InitSmoke() {
		// Stacks the smokes downward from the centre anchor, one sprite height apart, using the
		// first sprite's height.
		if (m_Smokes.Count > 0) {
			m_SmokeHeight = m_Smokes[0].renderer.bounds.size.y;
			for (int i = 0;i < m_Smokes.Count;i++) {
				m_Smokes[i].transform.position = new Vector3(m_SmokeCenterAnchor.position.x, m_SmokeCenterAnchor.position.y - m_SmokeHeight * i, transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Moves the smoke from bottom to top
	/// </summary>
	protected virtual void MoveSmoke() {
		foreach (BudgeSprite smoke in m_Smokes) {
			Vector3 aPosition = smoke.transform.position;
			// Moves at a fixed 150 units per second in world y.
			smoke.transform.position = new Vector3(aPosition.x, aPosition.y + SMOKE_SPEED * Time.deltaTime, aPosition.z);
		}
	}
	
	/// <summary>
	/// Update Smoke list where a smoke is outside bound move down to the lastest smoke position
	/// </summary>
	protected virtual void CheckIfNeedToMoveDownSmoke() {
		foreach (BudgeSprite smoke in m_Smokes) {
			if (IsSmokeOutsideScreen(smoke)) {
				MoveDown(smoke);
			}
		}
	}
	
	/// <summary>
	/// is a smoke outside the screen bound
	/// </summary>
	protected virtual bool IsSmokeOutsideScreen(BudgeSprite smoke) {
		// Compares world y with Screen.height, which assumes world units match screen pixels.
		return smoke.transform.position.y - m_SmokeHeight / 2f > Screen.height;
	}
	
	/// <summary>
	/// Move a smoke down
	/// </summary>
	protected virtual void MoveDown(BudgeSprite smoke) {
		Vector3 aPosition = smoke.transform.position;
		Vector3 aSmokeLastPosition = GetLastPosition();
		// A recycled smoke is placed one height below the lowest smoke, which keeps the column
		// unbroken.
		smoke.transform.position = new Vector3(aPosition.x, aSmokeLastPosition.y - m_SmokeHeight, aPosition.z);
	}
	
	/// <summary>
	/// Get the position of an object that is the last in the smoke list.
	/// </summary>
	protected virtual Vector3 GetLastPosition() {
		Vector3 aPosition = Vector3.zero;
		
		foreach (BudgeSprite smoke in m_Smokes) {
			// Vector3.zero is the "nothing found yet" marker, so a smoke sitting exactly at the
			// origin is treated as unset.
			if (aPosition == Vector3.zero || smoke.transform.position.y < aPosition.y) {			
				aPosition = smoke.transform.position;
			}
		}
		
		return aPosition;
	}
}
