using UnityEngine;

/// <summary>
/// A label whose text is a LABEL key of the text tables: SetText shows the text of the key, or
/// the key itself when the tables have none.
/// </summary>
public class UI_Label : MonoBehaviour
{
    public string key = string.Empty;

    void Start()
    {
        if (!string.IsNullOrEmpty(key))
            SetText(key);
    }

    public void SetText(string textKey)
    {
        key = textKey;
        UILabel label = GetComponent<UILabel>();
        if (label == null)
            return;

        string text = TEXT.LABEL(textKey);
        label.text = string.IsNullOrEmpty(text) ? textKey : text;
    }
}
