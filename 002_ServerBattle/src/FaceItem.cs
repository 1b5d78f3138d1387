/*
 * A chat emoticon button: clicking it adds its symbol's text sequence to the linked chat input,
 * or, when it is the delete button, removes the most recently added symbol if the text still ends
 * with it, and otherwise the last character. A static list shared by all instances records the
 * inserted symbols in order, so deletes undo the newest one first. After any click, including one
 * with no input linked, the emoticon panel is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceItem : MonoBehaviour
{
    /// <summary>
    /// Stack of inserted symbols shared by every button; the delete button pops the top entry only
    /// when the text still ends with its sequence.
    /// </summary>
    static List<BMSymbol> lastInput = new List<BMSymbol>();

    public BMSymbol symbol
    {
        set
        {
            // Face may still be null if the setter runs before Awake, so only the stored symbol is
            // kept then.
            if (face != null)
            {
                face.spriteName = value.spriteName;
            }
            mSymbol = value;
        }
        get { return mSymbol; }
    }

    public UIInput input
    {
        get; set;
    }

    public bool isDelButton
    {
        get; set;
    }

    public UISprite face;

    void Awake()
    {
        face = transform.Find("Sprite_icon").GetComponent<UISprite>();
        UIEventListener.Get(face.gameObject).onClick = OnFaceClick;
    }

    private void OnFaceClick(GameObject go)
    {
        if (input != null)
        {
            if (!isDelButton)
            {
                // The input is marked as selected only for this append and is cleared right after.
                UIInput.selection = input;
                input.value = input.value + mSymbol.sequence;
                UIInput.selection = null;
                lastInput.Add(symbol);
            }
            else
            {
                string text = input.value;
                if (!string.IsNullOrEmpty(text))
                {
                    bool removeOneChar = true;
                    if (lastInput.Count > 0)
                    {
                        string lastSequence = lastInput[lastInput.Count - 1].sequence;
                        if (text.Length >= lastSequence.Length)
                        {
                            bool matched = true;
                            // Compares the two strings from the end backwards, e.g. text "hi:)"
                            // with sequence ":)" matches, so the value becomes "hi".
                            for (int i = 0; i < lastSequence.Length; i++)
                            {
                                if (text[text.Length - 1 - i] != lastSequence[lastSequence.Length - 1 - i])
                                {
                                    matched = false;
                                    break;
                                }
                            }

                            if (matched)
                            {
                                Debug.Log("symbol found: " + matched);
                                input.value = input.value.Substring(0, text.Length - lastSequence.Length);
                                lastInput.RemoveAt(lastInput.Count - 1);
                                removeOneChar = false;
                            }
                        }
                    }

                    // With no match, e.g. text "hi" while the stack top is ":)", only the last
                    // character goes, giving "h", and the stack is left as it is.
                    if (removeOneChar)
                    {
                        input.value = text.Remove(text.Length - 1);
                    }
                }
            }
        }

        ChatManager.Inst.HideEmoticon();
    }

    BMSymbol mSymbol;
}
