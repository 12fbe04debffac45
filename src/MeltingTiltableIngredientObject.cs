/*
 * Drives a pouring ingredient whose parts fall through a legacy Animation. Start holds the falling
 * clip still and can recolour its renderers with the ingredient's tint. BeginPouring resumes the
 * clip, queues an optional idle clip and starts a looping sound. Update then polls until the
 * falling clip stops playing. OnAllPartsFell adds the ingredient to the container, hands the
 * Animation to the bowl's melting special ingredient, moves to hiding or idle and stops the sound.
 */
using UnityEngine;

public class MeltingTiltableIngredientObject : TiltableIngredientObject
{
    public Animation m_FallingAnimation;
    public string m_FallingAnimationName;
    public string m_FellIdleAnimationName;
    public string m_MeltingAnimationName;
    public bool m_IsGreyScale;
    public AudioClip m_LoopSFXStart;
    public AudioClip m_LoopSFXLoop;
    public AudioClip m_LoopSFXEnd;
    protected string m_AnimationCurrentlyPlaying;
    protected bool m_CheckForAllPartsFell;

    protected override void Start()
    {
        base.Start();

        // With pausing off, the base PausePouring does nothing, so tilting back never halts a fall
        // once it has begun.
        m_Pausable = false;

        if (m_FallingAnimation != null && !string.IsNullOrEmpty(m_FallingAnimationName))
        {
            m_FallingAnimation.Play(m_FallingAnimationName);
            // Speed 0 freezes the clip as it starts, until BeginPouring sets the speed back to 1.
            m_FallingAnimation[m_FallingAnimationName].speed = 0;
        }

        if (m_IsGreyScale)
        {
            Color tint = RecipeManager.Instance.Ingredients[m_ItemID].Tint;
            // Every child renderer gets the shader and three colours: the tint, a lightened
            // highlight and a darkened outline, each shifted by 0.2.
            Renderer[] partRenderers = m_FallingAnimation.GetComponentsInChildren<Renderer>();

            foreach (Renderer partRenderer in partRenderers)
            {
                partRenderer.material.shader = Shader.Find("TelraTia/Icing");
                partRenderer.material.SetColor("_BaseColor", tint);
                partRenderer.material.SetColor("_HighlightColor", tint.Lighten(0.2f));
                partRenderer.material.SetColor("_OutlineColor", tint.Darken(0.2f));
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_FallingAnimation = null;

        if (null != m_LoopSFXLoop && !AudioManager.IsInstanceNull)
        {
            AudioManager.Instance.RemoveLoopingSFX("MeltingTiltable");
        }
    }

    protected override void Update()
    {
        base.Update();

        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        // The queued idle clip has another name, so this passes as soon as the falling clip itself
        // ends.
        if (m_CheckForAllPartsFell && CheckAllPartsAnimationDone(m_FallingAnimationName))
        {
            OnAllPartsFell();
        }
    }

    // Must be called by outside script !
    public override void BeginPouring()
    {
        base.BeginPouring();

        if (null != m_FallingAnimation)
        {
            if (!string.IsNullOrEmpty(m_FallingAnimationName))
            {
                m_FallingAnimation.Play(m_FallingAnimationName);
                m_FallingAnimation[m_FallingAnimationName].speed = 1;
            }

            if (!string.IsNullOrEmpty(m_FellIdleAnimationName))
            {
                m_FallingAnimation.PlayQueued(m_FellIdleAnimationName);
            }

            m_CheckForAllPartsFell = true;
        }

        if (null != m_LoopSFXLoop)
        {
            AudioManager.Instance.PlayLoopingSFX("MeltingTiltable", m_LoopSFXStart, m_LoopSFXLoop, m_LoopSFXEnd);
        }
    }

    protected override void AddIngredients()
    {
        // Only the tilt is enabled, with no animation event subscriptions; completion comes from
        // OnAllPartsFell instead.
        m_Tilt.ActivateHint();
        m_Tilt.IsActive = true;
    }

    protected virtual bool CheckAllPartsAnimationDone(string animationName)
    {
        if (null != m_FallingAnimation && m_FallingAnimation.IsPlaying(animationName))
        {
            return false;
        }

        return true;
    }

    protected virtual void OnAllPartsFell()
    {
        // Clearing the flag first keeps Update from running this again on later frames.
        m_CheckForAllPartsFell = false;
        m_Tilt.IsActive = false;

        AddIngredientToContainer(false);
        AttachAnimationsToSpecialIngredient();
        UpdateToNextState(m_IsMarkedAsHiding ? eIngredientObjectState.HIDING : eIngredientObjectState.IDLE);

        if (null != m_LoopSFXLoop)
        {
            AudioManager.Instance.StopLoopingSFX("MeltingTiltable");
        }
    }

    protected virtual void AttachAnimationsToSpecialIngredient()
    {
        if (null != m_FallingAnimation)
        {
            SpecialIngredient specialIngredient = m_Bowl.BowlContentController.GetLastAddedSpecialIngredient(m_IngredientType);

            // Nothing is attached unless the bowl's last added special ingredient of this type is
            // a MeltingSpecialIngredient.
            if (null != specialIngredient && specialIngredient is MeltingSpecialIngredient)
            {
                (specialIngredient as MeltingSpecialIngredient).AddMeltingAnimation(m_FallingAnimation);
            }
        }
    }
}
