// Stands for NGUI's UIPopupList: a drop-down list of text items and the chosen one (value).
using System.Collections.Generic;

public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public string value;
}
