/*
 * Shows a yes/no message with icon sprites laid over the text, plus an optional toggle whose
 * changes go to a callback. A token is a '%' followed by a four-character sprite name. InitLayout1
 * swaps each token for a gap of ten spaces, works out where each gap falls and stores an offset
 * per icon. CreateIcons then spawns a copy of the Sprite_ICO template at each offset, using
 * spaceSize, which InitLayout1 sets. Unlike the other answers, yes and no hide the panel instead
 * of destroying it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_MessageBoxInfo1 : IPanel
{
    UILabel m_label_message;
    UIToggle m_toggle;
    GameObject m_frame_dark;
    GameObject m_button_close;
    GameObject m_button_yes;
    GameObject m_button_no;
    MessageCallback m_callback = null;
    MessageCallback_YesNo m_callback_yesno = null;
    MessageCallback_Toggle m_callback_toggle = null;

    UIPanel catchedPanel;

    UISprite icoPrefab;
    UILabel tempLabel;
    Vector3 spaceSize;

    /// <summary>
    /// Icon offsets from the message label, keyed by sprite name plus token index; CreateIcons
    /// reads the name back from the first four characters.
    /// </summary>
    Dictionary<string, Vector3> icoPosList = new Dictionary<string, Vector3>();

    int icoWidth = 30;
    /// <summary>
    /// Each icon token is replaced by these ten spaces, which reserve room in the text for the
    /// sprite drawn over them.
    /// </summary>
    string spaceStr = "          ";
    
    /// <summary>
    /// Vertical icon offsets: the first value for a token on the first line of a two-line message,
    /// the second for a token pushed to the next line, the third when the whole message fits on one
    /// line.
    /// </summary>
    int firLineOffsetY = 22;
    int secLineOffsetY = -10;
    int singleLineOffsetY = 3;

    protected override void OnAwake()
    {
        m_label_message = transform.FindChild("Label_Message").GetComponent<UILabel>();
        tempLabel = transform.FindChild("Label_Temp").GetComponent<UILabel>();
        icoPrefab = transform.FindChild("Sprite_ICO").GetComponent<UISprite>();
        m_toggle = transform.FindChild("Toggle").GetComponent<UIToggle>();
        m_frame_dark = transform.FindChild("Sprite_Background_Dark").gameObject;
        m_button_close = transform.FindChild("Button_Close").gameObject;
        m_button_yes = transform.FindChild("Button_Yes").gameObject;
        m_button_no = transform.FindChild("Button_No").gameObject;
        catchedPanel = GetUIPanel();
    }

    public void SetYesNoMsgKey(string yesKey, string noKey)
    {
        UI_Label labelBtnYes = m_button_yes.transform.Find("Label").GetComponent<UI_Label>();
        UI_Label labelBtnNo = m_button_no.transform.Find("Label").GetComponent<UI_Label>();

        labelBtnYes.SetText(yesKey);
        labelBtnNo.SetText(noKey);
    }

    /// <summary>
    /// Always uses the yes/no layout and the taller 330 clip height. The toggle is only ever
    /// switched on here, so when isUseToggle is false it stays as the prefab left it.
    /// </summary>
    public void SetMessage(string message, bool isUseToggle)
    {
        m_button_yes.SetActive(true);
        m_button_no.SetActive(true);
        m_button_close.SetActive(false);

        m_frame_dark.SetActive(true);

        catchedPanel.baseClipRegion = new Vector4(0f, 0f, 396f, 330f);

        if (isUseToggle)
        {
            m_toggle.gameObject.SetActive(true);
        }

        if (m_label_message != null)
        {
            // The label gets the text with its tokens replaced by gaps and with line breaks where
            // an icon wrapped; the icons are then placed over those gaps.
            string layoutStr = InitLayout1(message);
            m_label_message.text = layoutStr;

            CreateIcons();
        }
    }

    public void BindCallback(MessageCallback_Toggle callback)
    {
        this.m_callback_toggle = callback;
    }

    public void BindCallback(MessageCallback callback)
    {
        this.m_callback = callback;
    }

    public void BindCallback(MessageCallback_YesNo callback)
    {
        this.m_callback_yesno = callback;
    }

    /// <summary>
    /// Hides the panel through SetVisible rather than destroying it, so yes and no never fire the
    /// plain callback that OnClose runs.
    /// </summary>
    public void OnYes()
    {
        if (m_callback_yesno != null)
        {
            m_callback_yesno.Invoke(true);
        }
        SetVisible(false, false, false);
    }

    public void OnNo()
    {
        if (m_callback_yesno != null)
        {
            m_callback_yesno.Invoke(false);
        }
        SetVisible(false, false, false);
    }

    public void OnToggleValChanged()
    {
        if (m_callback_toggle != null)
        {
            m_callback_toggle.Invoke(m_toggle.value);
        }
    }

    private void InitLayout()
    {   
        icoPosList.Clear();
        string[] strList = m_label_message.text.Split('%');
        string contentStr = string.Empty;

        for (int i = 0; i < strList.Length - 1; ++i)
        {
            contentStr += strList[i];

            tempLabel.text = contentStr;           
            Vector3 contentSize = NGUIText.CalculatePrintedSize(contentStr);                        
            string iconName = strList[i + 1].Substring(0, 4);            
            string strKey = "%" + iconName;            
            m_label_message.text = m_label_message.text.Replace(strKey, spaceStr);

            float strOffsetX = GetStrTotalDiffWidth(contentStr, m_label_message.width);
            float iconOffsetX = (contentSize.x % m_label_message.width) + strOffsetX; 
            float iconOffsetY = Mathf.FloorToInt(contentSize.x / m_label_message.width) * (m_label_message.fontSize + m_label_message.spacingY);

            if ((iconOffsetX + icoWidth) > (m_label_message.width + 18))
            {                
                iconOffsetX = 0;
                iconOffsetY++;
            }

            Vector3 iconPos = new Vector3(iconOffsetX, -iconOffsetY, 0);
            icoPosList.Add(iconName, iconPos);

            strList[i + 1] = strList[i + 1].Replace(iconName, spaceStr);
        }      

        CreateIcons();
    }

    /// <summary>
    /// Every '%' must be followed by at least four characters, or Substring throws. Example:
    /// "A%abcdB" splits into "A" and "abcdB". The icon name is "abcd" and the second part becomes
    /// ten spaces plus "B". The result is "A", then the gap, then "B", and the key is "abcd0".
    /// </summary>
    private string InitLayout1(string text)
    {
        string resultStr = string.Empty;

        icoPosList.Clear();
        
        string[] strList = text.Split('%');
        string tempStr = text;

        // This first pass only builds the fully spaced text, so that its printed height shows
        // whether the message takes one line or more.
        for (int i = 0; i < strList.Length - 1; ++i)
        {           
            string strKey = "%" +  strList[i + 1].Substring(0, 4);                        
            tempStr = tempStr.Replace(strKey, spaceStr);
        }

        tempLabel.text = tempStr;
        Vector3 tampSize = NGUIText.CalculatePrintedSize(tempStr);       
        // A height above 32 counts as two lines, which selects firLineOffsetY over
        // singleLineOffsetY below.
        float tampHeight = tempLabel.height;
       
        string tempStr1 = string.Empty;
        tempLabel.text = spaceStr;
        // The width of one gap, used here to test for wrapping and in CreateIcons to centre each
        // icon on its gap.
        spaceSize = NGUIText.CalculatePrintedSize(spaceStr);
        
        for (int i = 0; i < strList.Length - 1; ++i)
        {           
            string iconName = strList[i + 1].Substring(0, 4);
            // The name is replaced inside the following part, so that part starts with its gap
            // when the next pass appends it.
            strList[i + 1] = strList[i + 1].Replace(iconName, spaceStr);       

            // tempStr1 holds the current line up to this token, so its measured width becomes the
            // icon's x offset.
            tempStr1 += strList[i];
            tempLabel.text = tempStr1;
            Vector3 tempSize = NGUIText.CalculatePrintedSize(tempStr1);

            float iconOffsetX = 0;
            float iconOffsetY = 0;

            // When the gap would overrun the label width, the line ends after this part and the
            // icon goes to x 0 with secLineOffsetY. Measuring then restarts from the next part.
            // For example, with a 300-wide label, 280 of text plus a 40-wide gap is 320, so the
            // icon wraps.
            if ((tempSize.x + spaceSize.x) > m_label_message.width)
            {              
                iconOffsetY = secLineOffsetY;       
                tempStr1 = string.Empty;
                resultStr = resultStr + strList[i] + "\n";
            }
            else
            {                
                iconOffsetX = tempSize.x;
                iconOffsetY = tampHeight > 32f ? firLineOffsetY : singleLineOffsetY;                
                resultStr = resultStr + strList[i];
            }

            Vector3 iconPos = new Vector3(iconOffsetX, iconOffsetY, 0);
            // The token index follows the four-character icon name so repeated icons get distinct keys.
            icoPosList.Add(iconName + i, iconPos);
        }

        // The text after the last token has no icon and is appended without being measured.
        resultStr = resultStr + strList[strList.Length - 1];

        return resultStr;
    }

    /// <summary>
    /// 判断是否要换行，返回截取后第一行与第二行的字符串
    /// </summary>
    private bool SplitStr(string str1, string str2, int width, out string[] result)
    {        
        result = new string[2];
        bool isSplit = false;
        tempLabel.text = str1;

        Vector2 str1Size = NGUIText.CalculatePrintedSize(tempLabel.text);

        if (str1Size.x >= width)
        {
            return isSplit;
        }
        
        string tempStr = str1;

        tempLabel.text = str1;
        str1Size = NGUIText.CalculatePrintedSize(tempStr);
        int offset = -1;

        for (int i = 0; i < str2.Length; ++i)
        {
            tempStr += str2.Substring(i, 1);

            tempLabel.text = tempStr;
            Vector2 tampStrSize = NGUIText.CalculatePrintedSize(tempStr);
            if (tampStrSize.x > width)
            {
                isSplit = true;
                offset = i;
                break;
            }
        }

        if (isSplit)
        {                  
            result[0] = str2.Substring(0, offset);
            result[1] = str2.Substring(offset, str2.Length - offset);            
        }
        
        return isSplit;
    }

    /// <summary>
    /// Each entry clones the Sprite_ICO template under this panel at the message label's position
    /// plus the stored offset, shifted right by half a gap so the sprite sits in the gap's middle.
    /// </summary>
    private void CreateIcons()
    {
        foreach (KeyValuePair<string, Vector3> kvp in icoPosList)
        {
            GameObject GO = (GameObject)Instantiate(icoPrefab.gameObject);

            UISprite newIcon = GO.GetComponent<UISprite>();
            newIcon.spriteName = kvp.Key.Substring(0, 4);

            UISpriteData data = newIcon.atlas.GetSprite(kvp.Key.Substring(0, 4));

            GO.transform.parent = transform;
            GO.transform.localScale = Vector3.one;
            GO.transform.localPosition = m_label_message.transform.localPosition + kvp.Value + Vector3.right * spaceSize.x * 0.5f;
        }
    }

    private float GetStrTotalDiffWidth(string str, float width)
    {
        float offset = 0;
        Vector3 printSize1 = Vector3.zero;
        Vector3 printSize2 = Vector3.zero;

        tempLabel.text = string.Empty;

        for (int i = 0; i < str.Length; ++i)
        {
            tempLabel.text += str.Substring(i, 1);
            printSize1 = NGUIText.CalculatePrintedSize(tempLabel.text);

            if (printSize1.x > width)
            {
                offset += (width - printSize2.x);
                tempLabel.text = str.Substring(i, 1);
            }
            else
            {
                printSize2 = printSize1;
            }
        }

        float result = offset;

        return result;
    }

    protected override void OnClose()
    {
        if (m_callback != null)
        {
            m_callback();
        }
        Destroy(this.gameObject);
    }
}
