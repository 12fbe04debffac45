/*
 * Paints finger strokes on the canvas and scores them. Each touch that begins or moves is turned
 * from screen into world space and passed, with the previous touch point, to the CanvasEvaluation.
 * The evaluation's notifications are then relayed to this canvas's own observers. With the outline
 * on, each segment is drawn twice, first in the outline color and then narrower in the inline
 * color. While a hint is active, Update pulses the hint's alpha, and all per-frame work stops
 * while the game is paused.
 */
using UnityEngine;

//-------------------------------------------------------------------------
/// <summary>
/// Revealing canvas.
/// </summary>
//-------------------------------------------------------------------------
public class RevealingCanvas : TouchableCanvas
{
	// ---- constants ---- //
	public const float BRUSH_DEFAULT_SCALE = 0.5f;
	public const float HINT_MAX_ALPHA_VALUE = 100/255.0F;

	// Unique key for saving.
	public string m_Key = string.Empty;
	public bool m_RenderOutline = true;

	// ---- public variables ---- //
	// Evaluation.
	public CanvasEvaluation m_Evaluation;
	public Renderer m_Hint;

	// ---- private variables ---- //
	protected float m_InlineBrushScale = BRUSH_DEFAULT_SCALE;
	protected float m_OutlineBrushScale = 1;

	[SerializeField]
	protected Color m_InlineColor;
	[SerializeField]
	protected Color m_OutlineColor;

	protected Vector3 m_LastTouchPosition = Vector3.zero;

	/// <summary>
	/// Start of the previous segment drawn in this stroke, or null at the start of a stroke; it is
	/// read only when the outline is rendered.
	/// </summary>
	protected Vector2? m_LastPosition;

	// Is hint activated?
	protected bool m_HintActive = false;
	protected float m_HintTimer = 0.0F;

	// ---- accessors ---- //
	public CanvasEvaluation Evaluation {
		get {
			return m_Evaluation;
		}
	}

	// ---- public methods ---- //
	// Called at the beginning.
	protected override void Start()
	{
		base.Start();

		// Register the observer
		if (m_Evaluation != null) {
			m_Evaluation.RegisterObserver(this);
		}
	}
	// Update is called once per frame
	protected virtual void Update()
	{
		if (PauseManager.Instance.IsPaused) {
			return;
		}

		if (m_HintActive && m_Hint != null)
		{
			m_HintTimer += Time.deltaTime;
			// Alpha is |sin(timer)| × 100/255 and repeats every π seconds: at 1.57 s it peaks near
			// 0.39, and at 3.14 s it is back near 0.
			float alpha = Mathf.Abs(Mathf.Sin(m_HintTimer) * HINT_MAX_ALPHA_VALUE);
			m_Hint.material.color = new Color(0, 0, 0, alpha);
		}
	}

	protected override void OnDestroy() {

		base.OnDestroy();
		if (m_Evaluation != null) {
			m_Evaluation.UnregisterObserver(this);
		}
		m_Evaluation = null;
		m_Hint = null;
	}

	// Start the hint.
	public void StartHint() {
		if (m_Hint != null) {
			m_HintActive = true;
			m_HintTimer = 0.0F;
		}
	}
	
	// Stop the hint.
	public void StopHint() {
		if (m_Hint != null) {
			m_HintActive = false;
			m_Hint.material.color = new Color(0, 0, 0, 0);
		}
	}

	// Call this to generate checkpoints.
	public void GenerateCheckpoints()
	{
		if (m_Evaluation != null) {
			m_Evaluation.GenerateCheckpoints();
		}
	}
	
	// Sets the brush scale.
	public void SetBrushScale(float inlineScale, float outlineBrushScale) {
		m_InlineBrushScale = inlineScale;
		m_OutlineBrushScale = outlineBrushScale;
	}
	
	// Set the colors
	public virtual void SetColors(Color inlineColor, Color outlineColor) {
		m_InlineColor = inlineColor;
		m_OutlineColor = outlineColor;
	}
	
	// Renders the line.
	public override void RenderLine(Vector2 start, Vector2 end)
	{
		if (m_RenderOutline) {
			BrushColor = m_OutlineColor;
			BrushScale = m_OutlineBrushScale;
			base.RenderLine(start, end);
			BrushColor = m_InlineColor;
			// Inline width is relative to the outline: with an outline scale of 1 and an inline
			// scale of 0.5, the inner line is half as wide, so the outline color shows on both
			// sides.
			BrushScale = m_OutlineBrushScale * m_InlineBrushScale;
			base.RenderLine(start, end);
			// This also joins the current start to the previous segment's start with the inline
			// brush still set, painting inline color over the outline between consecutive
			// segments.
			if (m_LastPosition != null) {
				base.RenderLine(start, m_LastPosition.Value);
			}
			m_LastPosition = start;
		}
		else {
			BrushColor = m_InlineColor;
			BrushScale = m_InlineBrushScale;
			base.RenderLine(start, end);
		}
	}

	private void UpdateCanvasEvaluation(Vector2 touchPosition) {
		if (m_Evaluation != null) {
			Vector3 evaluationPosition = new Vector3(touchPosition.x, touchPosition.y, 0.0F);
			evaluationPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(evaluationPosition);
			// Hits are tested with the new and the previous world point; storing the new one
			// afterwards chains consecutive moves into one path.
			m_Evaluation.TestHits(evaluationPosition, m_LastTouchPosition);
			m_LastTouchPosition = evaluationPosition;
		}
	}

	public override bool OnTouchBegan(TouchEvent evt) {
		if (!IsEnabled) {
			return false;
		}
		
		bool touchHandled = base.OnTouchBegan(evt);
		// Cleared even when the touch is not handled, so RenderLine never joins a new stroke to
		// the end of the previous one.
		m_LastPosition = null;
		if (touchHandled) {
			// A new stroke starts where it is touched, not where the last one ended.
			m_LastTouchPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0.0F));
			UpdateCanvasEvaluation(evt.position);
		}
		
		return touchHandled;
	}

	public override void OnTouchMoved(TouchEvent evt)
	{
		base.OnTouchMoved(evt);

		UpdateCanvasEvaluation(evt.position);
	}

	// Receive notification
	public override void OnNotify(ISubject subject, object args) {
		base.OnNotify(subject, args);
		// Only messages from this canvas's own evaluation are forwarded, and observers get the
		// evaluation object itself as args.
		if (subject as CanvasEvaluation == m_Evaluation) {
			NotifyObservers(subject);
		}
	}
}
