/*
 * Shows the finished recipe sheet: title, ingredients, numbered instructions and the dessert
 * photo. It also handles the share buttons. OnViewLoaded decides which buttons are visible, takes
 * the recipe data and photo from its parameters or from RecipeManager, then calls LoadRecipeData.
 * LoadRecipeData fills and lays out the text, sizes the scroll area, and at the end of the frame
 * renders the whole sheet into RecipeManager.RecipePhoto. The sharing buttons later send that
 * rendered image. The same view serves two cases: run as the recipe's final step (m_RecipeStep
 * set), or opened with a saved recipe (no step).
 */
using TelraTia.Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Final Step View.
/// </summary>
public class FinalStepView : FinalStepView<FinalRecipeStep>
{
    #region Constants
    #endregion
}

/// <summary>
/// Final Step View.
/// </summary>
public class FinalStepView<T> : RecipeStepView<T> where T : FinalRecipeStep
{
    #region Constants

    private const string LOCALIZED_KEY_INGREDIENTS_TITLE = "INGREDIENTS_TITLE";
    private const string LOCALIZED_KEY_INSTRUCTIONS_TITLE = "INSTRUCTIONS_TITLE";
    private const string LOCALIZED_KEY_ATTACHMENT_NAME = "SHARING_EMAIL_ATTACHMENT_NAME";
    private const string LOCALIZED_KEY_EMAIL_SUBJECT = "SHARING_EMAIL_SUBJECT";
    private const string LOCALIZED_KEY_EMAIL_BODY_PART_1 = "SHARING_EMAIL_BODY_PART_1";
    private const string LOCALIZED_KEY_EMAIL_BODY_PART_2 = "SHARING_EMAIL_BODY_PART_2";
    private const string LOCALIZED_KEY_EMAIL_URL = "SHARING_EMAIL_URL";
    private const string LOCALIZED_KEY_FACEBOOK_TEXT = "SHARING_FACEBOOK_TEXT";
    private const string LOCALIZED_KEY_FACEBOOK_URL = "SHARING_FACEBOOK_URL";

    /// <summary>
    /// Pixel height of the rendered recipe image on devices HardwareManager reports as low end;
    /// REGULAR_RECIPE_TEXTURE_SIZE is used otherwise.
    /// </summary>
    private const int LOW_END_RECIPE_TEXTURE_SIZE = 512;
    private const int REGULAR_RECIPE_TEXTURE_SIZE = 1024;

    /// <summary>
    /// Used doubled in SetInstructionsPosition: an ingredient renderer must reach more than 30
    /// units below the lowest photo renderer to decide where the instructions go.
    /// </summary>
    private const float SCROLL_BOTTOM_OFFSET = 15;

    private const string EMAIL_ATTACHMENT_PATH = "Sharing";
    private const string EMAIL_ATTACHMENT_NAME = "recipe.png";
    private const string FLOW_ACTION_PHOTO_LIBRARY_POPUP = "GO_TO_PHOTO_LIBRARY_POPUP";
    #endregion

    #region Enums

    /// <summary>
    /// Each button's m_UIButtonID is cast to this enum in OnNotify, so the IDs must match these
    /// positions: EXIT 0, FACEBOOK 1, SAVE 2, PARENTPAGE 3, EMAIL 4.
    /// </summary>
    public enum eStepButtons
    {
        EXIT,
        FACEBOOK,
        SAVE,
        PARENTPAGE,
        EMAIL
    }
    #endregion

    #region Editor

    public ScrollableView m_ScrollableView;

    /// <summary>
    /// Resized by UpdateScrollableView to enclose the recipe sheet. SaveRecipePhoto then reads its
    /// size and bounds to frame the render camera.
    /// </summary>
    public BoxCollider m_RecipeCollider;
    public BoundedText m_TitleText;
    public BoundedText m_IngredientsTitleText;
    public BoundedText m_InstructionsTitleText;
    public TextArea m_IngredientListText;
    public TextArea m_InstructionsListText;

    public GameObject m_RecipeScreenshotContainer;
    public Renderer m_RecipeScreenshot;

    public UIButton m_ExitButton;
    public UIButton m_ParentCornerButton;

    public UIButton m_BackButton;
    public UIButton m_EmailButton;
    public UIButton m_FacebookButton;
    public UIButton m_SaveButton;

    /// <summary>
    /// Spacing the instructions are snapped to in SetInstructionsPosition; it must be non-zero,
    /// since the layout divides by it.
    /// </summary>
    public float m_LineHeight;
    public GameObject m_BottomLogo;
    /// <summary>
    /// Camera that SaveRecipePhoto frames on the recipe sheet to produce the shareable image.
    /// </summary>
    public Camera m_EmailRenderCamera;
    public GameObject m_SceneContainer;
    #endregion

    #region Members

    /// <summary>
    /// Null until OnViewLoaded receives a "recipe" parameter or LoadRecipeData builds one from the
    /// just-finished recipe.
    /// </summary>
    protected CompletedRecipeData m_CompletedRecipeData;
    protected bool m_IsAStep = true;
    /// <summary>
    /// Photo shown on the sheet and copied into the gallery; comes from the "dessertPhoto"
    /// parameter or RecipeManager.DessertPhoto.
    /// </summary>
    private Texture2D m_DessertPhoto;
    #endregion

    #region Overrides
    /// <summary>
    /// Hides every button so none is visible before OnViewLoaded picks the set that fits the case.
    /// The sharing callback is assigned rather than added, so this view replaces any earlier
    /// listener on SharingManager.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        SharingManager.Instance.m_SharingResult = SharingResult;

        if (m_ExitButton != null)
        {
            m_ExitButton.gameObject.SetActive(false);
        }

        if (m_ParentCornerButton != null)
        {
            m_ParentCornerButton.gameObject.SetActive(false);
        }

        if (m_BackButton != null)
        {
            m_BackButton.gameObject.SetActive(false);
        }

        if (m_SaveButton != null)
        {
            m_SaveButton.gameObject.SetActive(false);
        }

        if (m_EmailButton != null)
        {
            m_EmailButton.gameObject.SetActive(false);
        }

        if (m_FacebookButton != null)
        {
            m_FacebookButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows exit and parent-page buttons when running as a step, and back, save, Facebook and
    /// email (if mail is available) when opened without a step. The photo is resolved before
    /// LoadRecipeData, because SaveRecipe and SetRecipeScreenshot read m_DessertPhoto.
    /// </summary>
    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        base.OnViewLoaded(parameters);

        if (m_ExitButton != null)
        {
            m_ExitButton.gameObject.SetActive(m_RecipeStep != null);
        }

        if (m_ParentCornerButton != null)
        {
            m_ParentCornerButton.gameObject.SetActive((m_RecipeStep != null) && GameConstants.PARENT_PAGE_ENABLED);
        }

        if (m_BackButton != null)
        {
            m_BackButton.gameObject.SetActive(m_RecipeStep == null);
        }

        if (m_SaveButton != null)
        {
            m_SaveButton.gameObject.SetActive(m_RecipeStep == null);
        }

        if (m_EmailButton != null)
        {
            m_EmailButton.gameObject.SetActive((m_RecipeStep == null) && SharingManager.Instance.CanSendEmail());
        }

        if (m_FacebookButton != null)
        {
            m_FacebookButton.gameObject.SetActive(m_RecipeStep == null);
        }

        // A supplied recipe means the view shows a saved entry, so LoadRecipeData will not rebuild
        // it or add it to the gallery again.
        if (parameters.ContainsKey("recipe"))
        {
            m_IsAStep = false;
            m_CompletedRecipeData = (CompletedRecipeData)parameters["recipe"];
        }

        if (parameters.ContainsKey("dessertPhoto"))
        {
            m_DessertPhoto = (Texture2D)parameters["dessertPhoto"];
        }
        else
        {
            m_DessertPhoto = RecipeManager.Instance.DessertPhoto;
        }

        LoadRecipeData();
    }

    /// <summary>
    /// Skips the base closing sequence and reports the view as closed at once.
    /// </summary>
    protected override void StartClosingSequence()
    {
        OnViewClosed();
    }

    /// <summary>
    /// The order matters. Texts are set first, so their renderer bounds are final when
    /// SetInstructionsPosition and UpdateScrollableView measure them. The collider sized by
    /// UpdateScrollableView is then read by SaveRecipePhoto, which waits for the end of the frame.
    /// </summary>
    protected virtual void LoadRecipeData()
    {
        EnableButtons(true);

        // Loading recipe data from last completed recipe
        if (m_CompletedRecipeData == null)
        {
            string recipeName = LocalizationManager.Instance.GetLocalizedString(GameEnums.AssetNameToEnum(RecipeManager.Instance.Recipe.RecipeName));
            string ingredientTitle = LocalizationManager.Instance.GetLocalizedString(LOCALIZED_KEY_INGREDIENTS_TITLE);
            string instructionTitle = LocalizationManager.Instance.GetLocalizedString(LOCALIZED_KEY_INSTRUCTIONS_TITLE);
            m_CompletedRecipeData = new CompletedRecipeData(recipeName, ingredientTitle, GetIngredients(), instructionTitle, GetInstructions(), RecipeManager.Instance.NewlyCompletedSpecialOrder);

            // Only a recipe built here, just after playing, is added to the gallery and saved; one
            // passed in through parameters is not.
            SaveRecipe();
        }

        UpdateVisual();

        SetRecipeScreenshot();

        SetInstructionsPosition();

        UpdateScrollableView();

		this.StartStoppableCoroutine(SaveRecipePhoto(), false);
	}

    /// <summary>
    /// Acts only on button release. Sharing actions send RecipeManager.RecipePhoto, the image
    /// SaveRecipePhoto rendered, and pass localization keys rather than finished text.
    /// </summary>
    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (subject is UIButton && args is ButtonComponent.ButtonState && (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.UP)
        {
            switch ((eStepButtons)(subject as UIButton).m_UIButtonID)
            {
                case eStepButtons.FACEBOOK:
                    SharingController.PostOnFacebook(RecipeManager.Instance.RecipePhoto, EMAIL_ATTACHMENT_NAME, LOCALIZED_KEY_FACEBOOK_TEXT, LOCALIZED_KEY_FACEBOOK_URL);
                    break;
            
                case eStepButtons.EMAIL:
                	SharingController.SendEmail(RecipeManager.Instance.RecipePhoto, EMAIL_ATTACHMENT_PATH, EMAIL_ATTACHMENT_NAME, LOCALIZED_KEY_ATTACHMENT_NAME, LOCALIZED_KEY_EMAIL_SUBJECT, LOCALIZED_KEY_EMAIL_BODY_PART_1, LOCALIZED_KEY_EMAIL_BODY_PART_2, LOCALIZED_KEY_EMAIL_URL);
                    break;

                case eStepButtons.SAVE:
                    SharingController.AddToPhotoLibrary(RecipeManager.Instance.RecipePhoto, LOCALIZED_KEY_ATTACHMENT_NAME);
                    break;

                case eStepButtons.EXIT:
                    OnExitButtonClicked();
                    break;

                case eStepButtons.PARENTPAGE:
                    // Flags the step as exiting before leaving, but only when there is a step; a
                    // view opened from a saved recipe has none.
                    if (m_RecipeStep != null)
                    {
                        m_StepState = eStepState.EXITING;
                    }

                    GenericFunctions.Instance.GoToParentPage();
                    break;
            }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Each target is optional; a missing text component is skipped, but m_CompletedRecipeData must
    /// already be set.
    /// </summary>
    protected virtual void UpdateVisual()
    {
        if (m_TitleText != null)
        {
            m_TitleText.UpdateText(m_CompletedRecipeData.RecipeTitle);
        }

        if (m_IngredientsTitleText != null)
        {
            m_IngredientsTitleText.UpdateText(m_CompletedRecipeData.IngredientsTitle);
        }

        if (m_InstructionsTitleText != null)
        {
            m_InstructionsTitleText.UpdateText(m_CompletedRecipeData.InstructionsTitle);
        }

        if (m_IngredientListText != null)
        {
            m_IngredientListText.SetText(m_CompletedRecipeData.Ingredients);
        }

        if (m_InstructionsListText != null)
        {
            m_InstructionsListText.SetText(m_CompletedRecipeData.Instructions);
        }
    }

    /// <summary>
    /// Turns input back on whenever the step starts again.
    /// </summary>
    protected override void OnStepStarted()
    {
        base.OnStepStarted();

        EnableButtons(true);
    }

	/// <summary>
	/// Fills the localized ingredient template, then formats it. Each step with a section index
	/// replaces its "{n}" placeholder with its own ingredient text. Then line breaks are
	/// normalized, blank lines dropped and every remaining line is followed by "\n/\n". Example:
	/// "Flour\r\n\r\nSugar" becomes "Flour\n/\nSugar\n/\n". A missing key or empty localization
	/// returns an empty string.
	/// </summary>
	protected virtual string GetIngredients()
	{
		string ingredients = string.Empty;
		if (!string.IsNullOrEmpty(RecipeManager.Instance.Recipe.IngredientKey))
		{
			ingredients = LocalizationManager.Instance.GetLocalizedString(RecipeManager.Instance.Recipe.IngredientKey);
			if (!string.IsNullOrEmpty(ingredients))
			{
				for (int i = 0; i < RecipeManager.Instance.Recipe.NbRecipeSteps; i++)
				{
					RecipeStep step = RecipeManager.Instance.Recipe.GetRecipeStep(i);
					if (step.IngredientSectionIndex >= 0)
					{
						ingredients = ingredients.Replace("{" + step.IngredientSectionIndex + "}", step.GetIngredientText());
					}
				}

				// Manually check for return symbols so we won't modify strings in XML
				ingredients = ingredients.Replace("\r\n", "\n");
				// A lone carriage return is converted only after "\r\n" pairs are, so a Windows
				// break yields one line, not two.
				ingredients = ingredients.Replace("\r", "\n");
				string[] lines = ingredients.Split('\n');
				ingredients = string.Empty;
				foreach (string line in lines)
				{
					if (!string.IsNullOrEmpty(line.Trim()))
					{
						ingredients += line + "\n/\n";
					}
				}
			}
		}
		return ingredients;
	}

	/// <summary>
	/// Same filling and cleanup as GetIngredients, but each kept line is numbered from 1. Example:
	/// "Mix\n\nBake" becomes "1. Mix\n/\n2. Bake\n/\n". Blank lines do not use up a number.
	/// </summary>
	protected virtual string GetInstructions()
	{
		string instructions = string.Empty;
		if (!string.IsNullOrEmpty(RecipeManager.Instance.Recipe.InstructionKey))
		{
			instructions = LocalizationManager.Instance.GetLocalizedString(RecipeManager.Instance.Recipe.InstructionKey);
			if (!string.IsNullOrEmpty(instructions))
			{
				for (int i = 0; i < RecipeManager.Instance.Recipe.NbRecipeSteps; i++)
				{
					RecipeStep step = RecipeManager.Instance.Recipe.GetRecipeStep(i);
					if (step.InstructionSectionIndex >= 0)
					{
						instructions = instructions.Replace("{" + step.InstructionSectionIndex + "}", step.GetInstruction());
					}
				}

				// Manually check for return symbols so we won't modify strings in XML
				instructions = instructions.Replace("\r\n", "\n");
				instructions = instructions.Replace("\r", "\n");
				string[] lines = instructions.Split('\n');
				int index = 1;
				instructions = string.Empty;
				foreach (string line in lines)
				{
					if (!string.IsNullOrEmpty(line.Trim()))
					{
						instructions += (index++) + ". " + line + "\n/\n";
					}
				}
			}
		}
		return instructions;
	}

	/// <summary>
	/// Stores the recipe data under the "RECIPE" key. Without a photo nothing is added to the
	/// gallery, but the save still runs. The gallery receives a copy made with Instantiate, not the
	/// texture this view keeps using.
	/// </summary>
	protected void SaveRecipe()
	{
		Dictionary<string, object> contentInfo = new Dictionary<string, object>();
		contentInfo.Add("RECIPE", m_CompletedRecipeData);
		if(m_DessertPhoto != null)
		GalleryItemManager.Instance.AddToGallery(Instantiate(m_DessertPhoto) as Texture2D, contentInfo);
		SaveManager.Instance.Save();
	}
	
	/// <summary>
	/// m_RecipeScreenshot itself must be assigned; only its material is checked.
	/// </summary>
	protected void SetRecipeScreenshot()
	{
		if (m_RecipeScreenshot.material != null)
		{
            m_RecipeScreenshot.material.mainTexture = m_DessertPhoto;
        }
    }
   
    /// <summary>
    /// Moves the instruction list below the lower of the photo and the ingredient list, snapped to
    /// whole lines measured from the ingredient list's y. Example: ingredients at y 0, lowest point
    /// -95, line height 20. This gives dY 95 (plus the instructions title's collider height if the
    /// photo is lowest), ceil(95/20) = 5 lines, so the instructions go to y -100.
    /// </summary>
    protected void SetInstructionsPosition()
    {
        float lowestPos = float.MaxValue;
        bool isPhoto = false;

        foreach (Renderer rend in m_RecipeScreenshotContainer.GetComponentsInChildren<Renderer>())
        {
            if (rend.bounds.min.y < lowestPos)
            {
                lowestPos = rend.bounds.min.y;
                isPhoto = true;
            }
        }

        // The ingredient list only wins when it reaches more than twice SCROLL_BOTTOM_OFFSET below
        // the photo; otherwise the photo remains the reference.
        foreach (Renderer rend in m_IngredientListText.GetComponentsInChildren<Renderer>()) 
        {
            if (rend.bounds.min.y < lowestPos - SCROLL_BOTTOM_OFFSET * 2)
            {
                lowestPos = rend.bounds.min.y;
                isPhoto = false;
            }
        }

        // When the photo is lowest, the instructions title's collider height is added, which
        // reserves room for that title between the photo and the list.
        float dY = Mathf.Abs( lowestPos - m_IngredientListText.transform.position.y ) + ( isPhoto && m_InstructionsTitleText != null ? m_InstructionsTitleText.GetComponent<BoxCollider>().size.y : 0);
        float lineCount = Mathf.Ceil( dY / m_LineHeight );
        float height = lineCount * m_LineHeight;
        float yPos = m_IngredientListText.transform.position.y - height;

        Vector3 instructionsPosition = m_InstructionsListText.transform.position;
        instructionsPosition.y = yPos;
        m_InstructionsListText.transform.position = instructionsPosition;
    }

    /// <summary>
    /// Replaces the pause-panel step: the panel is hidden, whatever showPauseButton is.
    /// </summary>
    protected override void BeginPausePanelStep(bool showPauseButton)
    {
        PausePanelController.Instance.Hide();
    }

    /// <summary>
    /// Runs only when both the recipe collider and scroll view are assigned. It measures the world
    /// bounds of every renderer under the title text. The recipe collider is then fitted to that
    /// rectangle, and the scroll view's collider gets the full screen height before the view
    /// refreshes.
    /// </summary>
    protected virtual void UpdateScrollableView()
    {
        if (m_RecipeCollider != null && m_ScrollableView != null )
        {
            Vector2 minBoundary = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 maxBoundary = new Vector2(float.MinValue, float.MinValue);

            foreach (Renderer rend in m_TitleText.GetComponentsInChildren<Renderer>())
            {
                // Calculating min
                if (rend.bounds.min.x < minBoundary.x)
                {
                    minBoundary.x = rend.bounds.min.x;
                }

                if (rend.bounds.min.y < minBoundary.y)
                {
                    minBoundary.y = rend.bounds.min.y;
                }

                // Calculating max
                if (rend.bounds.max.x > maxBoundary.x)
                {
                    maxBoundary.x = rend.bounds.max.x;
                }

                if (rend.bounds.max.y > maxBoundary.y)
                {
                    maxBoundary.y = rend.bounds.max.y;
                }
            }

            // Adding vertical spacing over the title
            maxBoundary.y -= m_TitleText.transform.localPosition.y;

            float width = maxBoundary.x - minBoundary.x;
            float height = maxBoundary.y - minBoundary.y;

            // Positions and offsets collider and screenshot  
            m_RecipeCollider.center = m_RecipeCollider.transform.InverseTransformPoint( new Vector3(minBoundary.x + width / 2, minBoundary.y + height / 2, m_RecipeCollider.center.z));
            m_RecipeCollider.size = new Vector3(width, height, m_RecipeCollider.size.z);
            BoxCollider scrollBoxCollider = m_ScrollableView.GetComponent<BoxCollider>();
            if (scrollBoxCollider != null )
            {
            	// Orthographic size is half the screen height, so doubling it gives one full
            	// screen. Example: size 384 gives height 768, and the center at -384 makes the box
            	// extend downward from the scroll view's origin.
            	scrollBoxCollider.size = new Vector3(scrollBoxCollider.size.x, CameraManager.Instance.MainCamera.orthographicSize * 2, scrollBoxCollider.size.z);
            	scrollBoxCollider.center = new Vector3(scrollBoxCollider.center.x, scrollBoxCollider.size.y / -2, scrollBoxCollider.center.z);
            }
			m_ScrollableView.Refresh();
        }
	}
	
    /// <summary>
    /// Toggles the collider of every registered subject and of the scroll view. Passing false
    /// therefore blocks both button presses and scrolling; null subjects or colliders are skipped.
    /// </summary>
    protected virtual void EnableButtons(bool isEnabled)
    {
        foreach (Subject subject in m_SubjectsList)
        {
            if (subject != null)
            {
                if (subject.collider != null)
                {
                    subject.collider.enabled = isEnabled;
                }
            }
        }

        if (m_ScrollableView != null)
        {
            m_ScrollableView.collider.enabled = isEnabled;
        }
    }
    #endregion

    #region Interactions
    /// <summary>
    /// The state is set before ExitRecipe so the step is already marked as exiting when the recipe
    /// closes.
    /// </summary>
    protected virtual void OnExitButtonClicked()
    {
        // Resets all variables for the step
        m_StepState = eStepState.EXITING;

        RecipeManager.Instance.ExitRecipe();
    }

    private void SharingResult(SharingManager.sSharingDelegate result)
    {
        // Shares are offered only on a card of the parents' album: each result is reported.
        if (result.description == SharingManager.eSharingDescription.SENT)
            Telemetry.ParentPageAlbumClicked_PictureEmailShare(result.result.ToString());
        else if (result.description == SharingManager.eSharingDescription.POSTED)
            Telemetry.ParentPageAlbumClicked_PictureFacebookShare(result.result.ToString());
        else
            Telemetry.ParentPageAlbumClicked_PictureSavedtoDevice(result.result.ToString());

        // The photo-library popup appears only after a successful save. Failures show a popup only
        // when photo access is restricted.
        if (result.result == SharingManager.eSharingResult.SUCCESS)
        {
            if (result.description == SharingManager.eSharingDescription.SAVED)
            {
                FlowManager.Instance.TriggerAction(FLOW_ACTION_PHOTO_LIBRARY_POPUP, null, null);
            }
        }
        else
        {
            if (result.description == SharingManager.eSharingDescription.PHOTOS_RESTRICTED)
            {
                BakingCommonFunctions.Instance.ShowPhotosRestrictedPopup();
            }
        }
    }

    #endregion

	/// <summary>
	/// Renders the laid-out sheet into RecipeManager.RecipePhoto, with the bottom logo shown only
	/// during the render. It waits for the end of the frame so this frame's text and layout changes
	/// are drawn.
	/// </summary>
	private IEnumerator SaveRecipePhoto()
	{
		yield return new WaitForEndOfFrame();
		if (m_BottomLogo != null)
		{
			m_BottomLogo.SetActive(true);
		}
		float height = m_RecipeCollider.size.y;
		
		// Centers the camera at x 0 and on the recipe collider's vertical center. With
		// orthographic size set to half the collider height, the view spans exactly the sheet's
		// height.
		m_EmailRenderCamera.transform.position = new Vector3(0, m_RecipeCollider.bounds.center.y, m_EmailRenderCamera.transform.position.z);
		m_EmailRenderCamera.orthographicSize = height/2;
		
        int sizeHeight = HardwareManager.Instance.IsLowEndDevice() ? LOW_END_RECIPE_TEXTURE_SIZE : REGULAR_RECIPE_TEXTURE_SIZE;
		// Width scales with 1024 over the sheet height. Example: a 2048-unit-tall sheet on a
		// regular device gives 1024 × 1024 / 2048 = 512 pixels wide by 1024 high.
		float sizeWidth = sizeHeight * (1024f/height);
		RecipeManager.Instance.RecipePhoto = ImageManager.RenderToTexture(m_EmailRenderCamera, (int)sizeWidth, sizeHeight, TextureFormat.ARGB32, RenderTextureFormat.Default, null, true, true);
		if (m_BottomLogo != null)
		{
			m_BottomLogo.SetActive(false);
		}
    }
}
