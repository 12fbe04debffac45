using System.Collections;
using System.Security;
using System.Xml;

/// <summary>
/// Helpers on SecurityElement, the XML tree the recipe data is read into.
/// </summary>
public static class SecurityElementExtensions
{
    #region Public Methods

    /// <summary>
    /// Every descendant of the element (children, their children, and so on, in document order)
    /// whose tag is the given one. A null element gives null; an element without such
    /// descendants gives an empty list.
    /// </summary>
    public static ArrayList GetElementsByTagName(this SecurityElement element, string tag)
    {
        if (element == null)
        {
            return null;
        }

        ArrayList elements = new ArrayList();
        CollectElementsByTagName(element, tag, elements);
        return elements;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Reads an XML text into a SecurityElement tree: elements, attributes and text. Comments,
    /// the declaration and processing instructions are skipped. Gives null for an empty text.
    /// </summary>
    internal static SecurityElement Parse(string xml)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }

        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        return document.DocumentElement != null ? ToSecurityElement(document.DocumentElement) : null;
    }

    #endregion

    #region Private Methods

    private static void CollectElementsByTagName(SecurityElement element, string tag, ArrayList elements)
    {
        if (element.Children == null)
        {
            return;
        }

        foreach (SecurityElement child in element.Children)
        {
            if (child.Tag == tag)
            {
                elements.Add(child);
            }
            CollectElementsByTagName(child, tag, elements);
        }
    }

    /// <summary>
    /// SecurityElement keeps its attributes and text escaped and unescapes them when read, so
    /// values are escaped on the way in.
    /// </summary>
    private static SecurityElement ToSecurityElement(XmlElement node)
    {
        SecurityElement element = new SecurityElement(node.Name);

        foreach (XmlAttribute attribute in node.Attributes)
        {
            element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
        }

        string text = string.Empty;
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child is XmlElement)
            {
                element.AddChild(ToSecurityElement((XmlElement)child));
            }
            else if (child is XmlText || child is XmlCDataSection)
            {
                text += child.Value;
            }
        }

        if (text.Trim().Length > 0)
        {
            element.Text = SecurityElement.Escape(text);
        }

        return element;
    }

    #endregion
}
