using UnityEngine;

// Android specific due to translations in japanese.
public class FAQAutoFlowTextManager : AutoFlowTextManager
{
    private const string FAQ_LOCALIZED_KEY = "FAQ_ANDROID_TEXT";

    private void Awake()
    {
        // Set in Awake, before any Start code that may read the key.
        localizedKey = FAQ_LOCALIZED_KEY;
    }
}
