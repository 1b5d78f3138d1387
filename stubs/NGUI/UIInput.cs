// Stands for NGUI's UIInput: a text input. It keeps its text (value) and the text shown while it
// is empty (defaultText); a value set shows on its label (defaultText when empty) and a new value
// calls onChange with UIInput.current set. UIInput.selection is the input that has the focus.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public string defaultText = string.Empty;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? string.Empty;
            if (label != null)
            {
                label.text = v.Length > 0 ? v : defaultText;
            }
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            UIInput before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
