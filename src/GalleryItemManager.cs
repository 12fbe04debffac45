using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Singleton keeping the gallery of finished recipe cards. Each card's dessert photo is a PNG file
/// and the cards' text an XML index, both in a folder under Application.persistentDataPath; they
/// are read back when the manager is created.
/// </summary>
public class GalleryItemManager : MonoBehaviour
{
    #region Constants

    private const string GALLERY_FOLDER = "Gallery";
    private const string INDEX_FILE_NAME = "Gallery.xml";
    private const string PHOTO_EXTENSION = ".png";
    private const string ITEM_NAME_PREFIX = "GalleryItem";

    /// <summary>
    /// Key of the CompletedRecipeData in the content info given to AddToGallery.
    /// </summary>
    private const string CONTENT_KEY_RECIPE = "RECIPE";

    private const string XML_ROOT = "gallery";
    private const string XML_ITEM = "item";
    private const string XML_ID = "id";
    private const string XML_RECIPE_TITLE = "recipeTitle";
    private const string XML_INGREDIENTS_TITLE = "ingredientsTitle";
    private const string XML_INGREDIENTS = "ingredients";
    private const string XML_INSTRUCTIONS_TITLE = "instructionsTitle";
    private const string XML_INSTRUCTIONS = "instructions";

    #endregion

    #region Nested Types

    /// <summary>
    /// One saved card: the recipe card's text and the dessert photo.
    /// </summary>
    public class GalleryItem
    {
        private string m_Id;
        private CompletedRecipeData m_Recipe;
        private Texture2D m_Photo;

        public GalleryItem(string id, CompletedRecipeData recipe, Texture2D photo)
        {
            m_Id = id;
            m_Recipe = recipe;
            m_Photo = photo;
        }

        /// <summary>
        /// Name of the card, also the name of its photo file (without extension).
        /// </summary>
        public string Id
        {
            get { return m_Id; }
        }

        public CompletedRecipeData Recipe
        {
            get { return m_Recipe; }
        }

        public Texture2D Photo
        {
            get { return m_Photo; }
        }
    }

    #endregion

    #region Members

    private List<GalleryItem> m_GalleryItems;

    #endregion

    #region Singleton Setup

    private static GalleryItemManager m_Instance = null;

    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named GalleryItemManager and its component, or creates whichever is
    /// missing.
    /// </summary>
    public static GalleryItemManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("GalleryItemManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("GalleryItemManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<GalleryItemManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<GalleryItemManager>();
                }
            }

            return m_Instance;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// The saved cards, oldest first.
    /// </summary>
    public List<GalleryItem> GalleryItems
    {
        get
        {
            if (m_GalleryItems == null)
            {
                Load();
            }

            return m_GalleryItems;
        }
    }

    private static string FolderPath
    {
        get { return Path.Combine(Application.persistentDataPath, GALLERY_FOLDER); }
    }

    private static string IndexPath
    {
        get { return Path.Combine(FolderPath, INDEX_FILE_NAME); }
    }

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        if (m_GalleryItems == null)
        {
            Load();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds a card made of the photo and contentInfo["RECIPE"] (a CompletedRecipeData), and writes
    /// it to disk at once.
    /// </summary>
    public void AddToGallery(Texture2D photo, Dictionary<string, object> contentInfo)
    {
        CompletedRecipeData recipe = (CompletedRecipeData)contentInfo[CONTENT_KEY_RECIPE];

        // Cards are never removed, so the count gives each new card an unused name.
        string id = ITEM_NAME_PREFIX + (GalleryItems.Count + 1);
        photo.name = id;
        ImageManager.SaveTextureToDisk(FolderPath, id + PHOTO_EXTENSION, photo);

        GalleryItems.Add(new GalleryItem(id, recipe, photo));
        SaveIndex();
    }

    /// <summary>
    /// Reads the cards back from the index and their photos. No index means an empty gallery.
    /// </summary>
    private void Load()
    {
        m_GalleryItems = new List<GalleryItem>();

        if (!File.Exists(IndexPath))
        {
            return;
        }

        XmlDocument document = new XmlDocument();
        document.Load(IndexPath);

        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            XmlElement element = node as XmlElement;
            if (element == null || element.Name != XML_ITEM)
            {
                continue;
            }

            string id = element.GetAttribute(XML_ID);
            // The special order completed with the recipe is not kept: the card only shows text.
            CompletedRecipeData recipe = new CompletedRecipeData(ReadText(element, XML_RECIPE_TITLE), ReadText(element, XML_INGREDIENTS_TITLE), ReadText(element, XML_INGREDIENTS), ReadText(element, XML_INSTRUCTIONS_TITLE), ReadText(element, XML_INSTRUCTIONS), null);

            Texture2D photo = new Texture2D(2, 2);
            photo.LoadImage(File.ReadAllBytes(Path.Combine(FolderPath, id + PHOTO_EXTENSION)));
            photo.name = id;

            m_GalleryItems.Add(new GalleryItem(id, recipe, photo));
        }
    }

    /// <summary>
    /// Rewrites the index with every card's text.
    /// </summary>
    private void SaveIndex()
    {
        XmlDocument document = new XmlDocument();
        XmlElement root = document.CreateElement(XML_ROOT);
        document.AppendChild(root);

        foreach (GalleryItem item in m_GalleryItems)
        {
            XmlElement element = document.CreateElement(XML_ITEM);
            element.SetAttribute(XML_ID, item.Id);
            WriteText(element, XML_RECIPE_TITLE, item.Recipe.RecipeTitle);
            WriteText(element, XML_INGREDIENTS_TITLE, item.Recipe.IngredientsTitle);
            WriteText(element, XML_INGREDIENTS, item.Recipe.Ingredients);
            WriteText(element, XML_INSTRUCTIONS_TITLE, item.Recipe.InstructionsTitle);
            WriteText(element, XML_INSTRUCTIONS, item.Recipe.Instructions);
            root.AppendChild(element);
        }

        Directory.CreateDirectory(FolderPath);
        document.Save(IndexPath);
    }

    private static void WriteText(XmlElement parent, string name, string text)
    {
        XmlElement child = parent.OwnerDocument.CreateElement(name);
        child.InnerText = text ?? string.Empty;
        parent.AppendChild(child);
    }

    private static string ReadText(XmlElement parent, string name)
    {
        XmlNodeList children = parent.GetElementsByTagName(name);
        return children.Count > 0 ? children[0].InnerText : string.Empty;
    }

    #endregion
}
