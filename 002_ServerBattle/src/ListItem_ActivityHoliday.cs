/*
 * Shows one holiday entry whose background grows with its description. Init measures the detail
 * label's height before and after setting the text and adds the difference to the background. It
 * also stores offset as half the old background height plus that growth. For example, a bg of 100
 * and a detail going from 20 to 60 give offset 90 and bg 140.
 */
using UnityEngine;
using DataProperty;

public class ListItem_ActivityHoliday : MonoBehaviour
{
    public int offset;
    private UILabel labelName;
    private UILabel labelTime;
    private UILabel labelDetail;
    
    private UISprite bg;
    
    private Data myData;

    public void Init(Data data)
    {
        myData = data;

        labelName.text = data.GetString("HolidayName");
        labelTime.text = data.GetString("EndTime");
        
        int pre = labelDetail.height;
        labelDetail.text = data.GetString("Description");
        
        offset = (int)(bg.height*0.5f) + (int)(labelDetail.height - pre);
        bg.height += (int)(labelDetail.height - pre);
        
    }

    void Awake()
    {
        labelName = transform.Find("TitleBg/Name").GetComponent<UILabel>();
        labelTime = transform.Find("Time").GetComponent<UILabel>();
        labelDetail = transform.Find("Detail").GetComponent<UILabel>();

        bg = transform.Find("Bg").GetComponent<UISprite>();
    }
}
