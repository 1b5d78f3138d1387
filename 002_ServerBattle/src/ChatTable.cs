/*
 * Sorts the children of an NGUI table newest first by send time. The time comes from a
 * ListItem_FrontChatMsg component or, failing that, from a ChatCallMsg component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChatTable : UITable
{
    protected override void Sort(List<Transform> list)
    {
        // Returns -1 when c1 was sent later, so later messages come first. Equal times, or a child
        // with neither component, compare as 0.
        list.Sort(delegate(Transform c1, Transform c2)
        {
            // When a child has both components, the ListItem_FrontChatMsg time is the one used.
            ListItem_FrontChatMsg tItem1 = c1.GetComponent<ListItem_FrontChatMsg>();
            ListItem_FrontChatMsg tItem2 = c2.GetComponent<ListItem_FrontChatMsg>();
            ChatCallMsg tItem3 = c1.GetComponent<ChatCallMsg>();
            ChatCallMsg tItem4 = c2.GetComponent<ChatCallMsg>();

            DateTime tTime1;
            if (tItem1 == null)
            {
                if (tItem3 == null)
                {
                    return 0;
                }
                tTime1 = tItem3.Info.SendTime;
            }
            else
            {
                tTime1 = tItem1.Info.SendTime;
            }
            DateTime tTime2;
            if (tItem2 == null)
            {
                if (tItem4 == null)
                {
                    return 0;
                }
                tTime2 = tItem4.Info.SendTime;
            }
            else
            {
                tTime2 = tItem2.Info.SendTime;
            }
            if (tTime1 == tTime2)
            {
                return 0;
            }
            if (tTime1 > tTime2)
            {
                return -1;
            }
            return 1;
        });
    }

}
