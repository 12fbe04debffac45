using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out text for sharing, and indents wrapped lines by a fixed amount.
/// </summary>
public class SharingTextArea : TextArea
{
	private const float LINE_BREAK_TAB_SIZE = 40;
	
	public SharingTextArea()
	{
		
	}
	
	protected override float GetLineBreakIndentation ()
	{
		return LINE_BREAK_TAB_SIZE;
	}
	
	protected override void Build()
	{	
		//Parse all variables inside text
		m_Text = ParseAndReplaceText(m_Text);
		//Split all words so that we can do line breaks.
		if(m_Words != null)
		{
			m_Words.Clear();
			m_Words = null;
		}
		m_Words = new List<string>(m_Text.Split(new char[]{' ','\n'}));
		//Retrieve number of words in the array.
		int totalWords = m_Words.Count;	
		//Current x position where the next character should be instantiated.
		float posX = 0;
		//x position offset
		float offsetX = 0;
		
		//Scale
		float charScale = 1;
		//space between words
		float spaceBetweenWords = m_WordSpacing;
		//Line height
		float lineY = m_LineHeight;
		
		int currentLine = 0;
		//Reset all components on the list.
		if(m_TextMeshes != null)
		{
			foreach(GameObject go in m_TextMeshes)
			{
				GameObject.Destroy(go);
			}
			m_TextMeshes.Clear();
			m_TextMeshes = null;
		}
		//Instantiate each character as a child of this GameObject.
		m_TextMeshes = new List<GameObject>();
		m_LineCount ++;
		
		GameObject parentObject = NewLine(currentLine);
		for(int w = 0; w < totalWords; w ++)
		{
			
			bool boldMesh = false;
			bool isTextObject =false; //is it a GameObject as opposed to text Mesh?
			int textObjectIndex = -1;
			
			GameObject textComp = null;
			string word = m_Words[w];
			
			//Check if we have a line feed
			if(word.IndexOf('/') == 0)
			{
				currentLine -- ; //Set word on a new line
				posX = 0;
				offsetX = 0;
				m_LineCount ++;
				parentObject = NewLine(currentLine);
			}
			else
			{	
				//Check if we need to indent the new text block. 
				if(word.IndexOf('^') == 0)
				{
					// The indent is four word spacings. With a spacing of 0.25 the block starts
					// 1.0 in.
					offsetX = 4 * spaceBetweenWords;
					
					//Remove indentation marker				
					word = word.Substring(1);		
				}
				//Check if its an image tag, we'll double check this with the extra component
				//check after we instantiate the needed game object.
				if(word.IndexOf('#') == 0)
				{
					isTextObject = true;
					// Only the single character after '#' is read, so image indices run from 0 to
					// 9.
					textObjectIndex = int.Parse(word[1].ToString());
				}
				else
				{
					//Removed bold tag if any and store it for later
					if(word.Contains("@"))
					{
						// Only the first '@' is removed, and the word is drawn with the bold
						// prefab.
						int index = word.IndexOf('@');
						if(index == 0)
						{
							word = word.Substring(1);
						}
						else
						{
							word = word.Substring(0, index) + word.Substring(index + 1);
						}
						
						textComp = (GameObject)GameObject.Instantiate(m_BoldTextPrefab);
						textComp.GetComponent<TextMesh>().renderer.material.color = m_LetterColor;
						boldMesh = true;
					}
					else
					{
						textComp = (GameObject)GameObject.Instantiate(m_NormalTextPrefab);
						textComp.GetComponent<TextMesh>().renderer.material.color = m_LetterColor;
					}
				}
				if(textComp != null && !isTextObject)
				{	
					textComp.transform.parent = parentObject.transform;
					textComp.transform.localPosition = new Vector3(posX + offsetX, currentLine * lineY, 0);
					textComp.transform.localScale = Vector3.one * (m_CharacterSize * charScale);
					TextMesh textMesh = textComp.GetComponent<TextMesh>();
					textMesh.text = word;
					// Advance by the full rendered width plus the spacing. A width of 1.2 and a
					// spacing of 0.3 moves posX by 1.5.
					posX += (textMesh.renderer.bounds.extents.x * 2) + spaceBetweenWords;
					
					
					//Check if the text will fit horizontally
					if(posX +  offsetX > m_TextBounds.bounds.extents.x * 2)
					{
						// Lines count downward, so the third line sits at -2 * lineY.
						currentLine -- ; //Set word on a new line
						posX = 0;
						m_LineCount ++;
						parentObject = NewLine(currentLine);
						// Automatic wraps keep this indent (40 here) for the rest of the line. An
						// explicit '/' break resets it to 0.
						offsetX = GetLineBreakIndentation();
						textComp.transform.parent = parentObject.transform;
						textComp.transform.localPosition = new Vector3(offsetX, currentLine * lineY, 0);
						posX += (textMesh.renderer.bounds.extents.x * 2) + spaceBetweenWords;
					}
			
					//take into account bold character scaling
					if(boldMesh)
					{
						textComp.transform.localPosition += boldTextOffset;
						// The bold offset is also added to posX so the next word does not overlap
						// the shifted bold word.
						posX += boldTextOffset.x;
					}
					
					SetClippingShaderOnTextChildren(textComp);
				   	m_TextMeshes.Add(textComp);
				}
				else
				{
		  			//If its not a text mesh then we have an image.
		  			GameObject image = m_TextObjects[textObjectIndex];
					image.transform.parent = parentObject.transform;
					// Bounds extents are half-sizes, so the image is offset by half its width. Its
					// width plus spacing then advances posX like a word.
					image.transform.localPosition = new Vector3((posX) + (image.renderer.bounds.extents.x) + offsetX, (currentLine * lineY) + m_TextObjectOffsetY, 0);
					posX += (image.renderer.bounds.extents.x * 2) + spaceBetweenWords;
					
					SetClippingShaderOnChildren(image);
				}
			}
		}
		
		// Centring runs only after every line is built, because it needs the final line contents.
		if(m_AlignCenter)
		{
			AlignCenter();
		}
	}
}
