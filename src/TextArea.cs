using System;
using System.Collections.Generic;
using UnityEngine;

public class TextArea : MonoBehaviour
{
    protected string m_Text;
    protected List<string> m_Words;
    protected List<GameObject> m_TextMeshes;
    protected List<GameObject> m_TextObjects;
    protected GameObject m_BoldTextPrefab;
    protected GameObject m_NormalTextPrefab;
    protected Color m_LetterColor;
    protected float m_WordSpacing;
    protected float m_LineHeight;
    protected float m_CharacterSize;
    protected float m_TextObjectOffsetY;
    protected int m_LineCount;
    protected bool m_AlignCenter;
    /// Only .bounds is used; Collider is a guess.
    protected Collider m_TextBounds;
    protected Vector3 boldTextOffset;

    public void SetText(string text) { }
    protected virtual void Build() { }
    protected virtual float GetLineBreakIndentation() { throw new NotImplementedException(); }
    protected string ParseAndReplaceText(string text) { throw new NotImplementedException(); }
    protected GameObject NewLine(int lineIndex) { throw new NotImplementedException(); }
    protected void SetClippingShaderOnTextChildren(GameObject textObject) { }
    protected void SetClippingShaderOnChildren(GameObject textObject) { }
    protected void AlignCenter() { }
}
