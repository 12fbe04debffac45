using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays a text out word by word on lines no wider than m_TextBounds, each word a copy of a text
/// prefab. Marks in the text: a word starting with '/' starts a new line, '^' at the start of a
/// word indents the rest of the line, '@' in a word draws it bold, and "#n" places the n-th object
/// of m_TextObjects (an image) as a word.
/// </summary>
public class TextArea : MonoBehaviour
{
    #region Editor

    [SerializeField]
    protected GameObject m_BoldTextPrefab;
    [SerializeField]
    protected GameObject m_NormalTextPrefab;
    [SerializeField]
    protected Color m_LetterColor = new Color(0f, 0f, 0f);
    [SerializeField]
    protected float m_WordSpacing;
    /// <summary>
    /// Distance between two lines; lines go downward.
    /// </summary>
    [SerializeField]
    protected float m_LineHeight;
    [SerializeField]
    protected float m_CharacterSize = 1f;
    /// <summary>
    /// Vertical offset of images from their line.
    /// </summary>
    [SerializeField]
    protected float m_TextObjectOffsetY;
    [SerializeField]
    protected bool m_AlignCenter;
    /// <summary>
    /// Its bounds' width is the width of a line.
    /// </summary>
    [SerializeField]
    protected Collider m_TextBounds;
    /// <summary>
    /// Added to the position of bold words, whose font is larger.
    /// </summary>
    [SerializeField]
    protected Vector3 boldTextOffset;
    /// <summary>
    /// Images that "#n" marks place in the text, by index.
    /// </summary>
    [SerializeField]
    protected List<GameObject> m_TextObjects;
    /// <summary>
    /// Shader clipping the words to a scrolling window; none keeps the prefab's shader.
    /// </summary>
    [SerializeField]
    protected Shader m_TextClippingShader;
    /// <summary>
    /// Shader clipping the images to a scrolling window; none keeps their shader.
    /// </summary>
    [SerializeField]
    protected Shader m_ClippingShader;

    #endregion

    #region Members

    protected string m_Text;
    protected List<string> m_Words;
    protected List<GameObject> m_TextMeshes;
    protected int m_LineCount;

    private List<GameObject> m_Lines = new List<GameObject>();

    #endregion

    #region Methods

    /// <summary>
    /// Replaces the text shown and lays it out again.
    /// </summary>
    public void SetText(string text)
    {
        ClearText();
        m_Text = text;
        Build();

        Debug.Log("Text: " + GetShownText());
    }

    /// <summary>
    /// Lays out m_Text: one object per line (see NewLine), one text object per word. A word that
    /// would pass the right edge goes to a new line, indented by GetLineBreakIndentation.
    /// </summary>
    protected virtual void Build()
    {
        m_Text = ParseAndReplaceText(m_Text);
        m_Words = new List<string>(m_Text.Split(new char[] { ' ', '\n' }));
        m_TextMeshes = new List<GameObject>();

        float lineWidth = m_TextBounds.bounds.extents.x * 2;
        float posX = 0;
        float offsetX = 0;
        int currentLine = 0;

        m_LineCount++;
        GameObject line = NewLine(currentLine);

        foreach (string rawWord in m_Words)
        {
            string word = rawWord;

            if (word.IndexOf('/') == 0)
            {
                currentLine--;
                posX = 0;
                offsetX = 0;
                m_LineCount++;
                line = NewLine(currentLine);
                continue;
            }

            if (word.IndexOf('^') == 0)
            {
                offsetX = 4 * m_WordSpacing;
                word = word.Substring(1);
            }

            // Two separators in a row leave an empty word, which shows nothing.
            if (word.Length == 0)
            {
                continue;
            }

            if (word.IndexOf('#') == 0)
            {
                GameObject image = m_TextObjects[int.Parse(word[1].ToString())];
                image.transform.parent = line.transform;
                image.transform.localPosition = new Vector3(posX + image.renderer.bounds.extents.x + offsetX, (currentLine * m_LineHeight) + m_TextObjectOffsetY, 0);
                posX += (image.renderer.bounds.extents.x * 2) + m_WordSpacing;

                SetClippingShaderOnChildren(image);
                continue;
            }

            bool isBold = false;
            int boldIndex = word.IndexOf('@');
            if (boldIndex >= 0)
            {
                word = word.Remove(boldIndex, 1);
                isBold = true;
            }

            GameObject textObject = (GameObject)Instantiate(isBold ? m_BoldTextPrefab : m_NormalTextPrefab);
            TextMesh textMesh = textObject.GetComponent<TextMesh>();
            textMesh.renderer.material.color = m_LetterColor;
            textMesh.text = word;
            textObject.transform.parent = line.transform;
            textObject.transform.localScale = Vector3.one * m_CharacterSize;

            float wordWidth = textMesh.renderer.bounds.extents.x * 2;
            // A word alone on its line stays there even when wider than the line.
            if (posX > 0 && posX + offsetX + wordWidth > lineWidth)
            {
                currentLine--;
                posX = 0;
                m_LineCount++;
                line = NewLine(currentLine);
                offsetX = GetLineBreakIndentation();
                textObject.transform.parent = line.transform;
            }

            textObject.transform.localPosition = new Vector3(posX + offsetX, currentLine * m_LineHeight, 0);
            posX += wordWidth + m_WordSpacing;

            if (isBold)
            {
                textObject.transform.localPosition += boldTextOffset;
                posX += boldTextOffset.x;
            }

            SetClippingShaderOnTextChildren(textObject);
            m_TextMeshes.Add(textObject);
        }

        if (m_AlignCenter)
        {
            AlignCenter();
        }
    }

    /// <summary>
    /// Indentation of a line started because the previous one was full.
    /// </summary>
    protected virtual float GetLineBreakIndentation()
    {
        return 0;
    }

    /// <summary>
    /// Brings the text to the form Build reads: escaped line breaks ("\n" written as two
    /// characters, as localized strings keep them) and carriage returns become line feeds, tabs
    /// become spaces.
    /// </summary>
    protected string ParseAndReplaceText(string text)
    {
        text = text.Replace("\\n", "\n");
        text = text.Replace("\r\n", "\n");
        text = text.Replace("\r", "\n");
        text = text.Replace("\t", " ");
        return text;
    }

    /// <summary>
    /// Adds an empty line object under this one. Words carry their line's height in their own
    /// position, so every line object sits at this object's origin.
    /// </summary>
    protected GameObject NewLine(int lineIndex)
    {
        GameObject line = new GameObject("Line" + (-lineIndex));
        line.transform.parent = transform;
        line.transform.localPosition = Vector3.zero;
        line.transform.localEulerAngles = Vector3.zero;
        line.transform.localScale = Vector3.one;
        m_Lines.Add(line);
        return line;
    }

    /// <summary>
    /// Gives the text renderers of a word the text clipping shader.
    /// </summary>
    protected void SetClippingShaderOnTextChildren(GameObject textObject)
    {
        if (m_TextClippingShader == null)
        {
            return;
        }

        foreach (TextMesh textMesh in textObject.GetComponentsInChildren<TextMesh>())
        {
            textMesh.renderer.material.shader = m_TextClippingShader;
        }
    }

    /// <summary>
    /// Gives every renderer of an image the clipping shader.
    /// </summary>
    protected void SetClippingShaderOnChildren(GameObject image)
    {
        if (m_ClippingShader == null)
        {
            return;
        }

        foreach (Renderer childRenderer in image.GetComponentsInChildren<Renderer>())
        {
            childRenderer.material.shader = m_ClippingShader;
        }
    }

    /// <summary>
    /// Moves each line sideways so its words are centred on m_TextBounds.
    /// </summary>
    protected void AlignCenter()
    {
        float centerX = m_TextBounds.bounds.center.x;

        foreach (GameObject line in m_Lines)
        {
            Renderer[] renderers = line.GetComponentsInChildren<Renderer>();
            if (renderers.Length == 0)
            {
                continue;
            }

            float minX = float.MaxValue;
            float maxX = float.MinValue;
            foreach (Renderer lineRenderer in renderers)
            {
                minX = Math.Min(minX, lineRenderer.bounds.min.x);
                maxX = Math.Max(maxX, lineRenderer.bounds.max.x);
            }

            Vector3 position = line.transform.position;
            position.x += centerX - ((minX + maxX) / 2);
            line.transform.position = position;
        }
    }

    /// <summary>
    /// Removes the lines of the previous text and their words; images go back under this object.
    /// </summary>
    private void ClearText()
    {
        if (m_TextObjects != null)
        {
            foreach (GameObject image in m_TextObjects)
            {
                image.transform.parent = transform;
            }
        }

        foreach (GameObject line in m_Lines)
        {
            DestroyImmediate(line);
        }
        m_Lines.Clear();

        if (m_TextMeshes != null)
        {
            m_TextMeshes.Clear();
        }

        m_LineCount = 0;
    }

    /// <summary>
    /// The words shown, without marks or images, lines separated by " / ".
    /// </summary>
    private string GetShownText()
    {
        List<string> lines = new List<string>();
        string current = string.Empty;

        foreach (string rawWord in m_Words)
        {
            if (rawWord.IndexOf('/') == 0)
            {
                lines.Add(current);
                current = string.Empty;
                continue;
            }

            string word = rawWord.IndexOf('^') == 0 ? rawWord.Substring(1) : rawWord;
            if (word.Length == 0 || word.IndexOf('#') == 0)
            {
                continue;
            }

            int boldIndex = word.IndexOf('@');
            if (boldIndex >= 0)
            {
                word = word.Remove(boldIndex, 1);
            }

            current = current.Length == 0 ? word : current + " " + word;
        }
        lines.Add(current);

        // The card's texts end each line with a break, which leaves empty lines at the end.
        while (lines.Count > 1 && lines[lines.Count - 1].Length == 0)
        {
            lines.RemoveAt(lines.Count - 1);
        }

        return string.Join(" / ", lines.ToArray());
    }

    #endregion
}
