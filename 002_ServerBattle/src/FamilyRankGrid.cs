/*
 * Orders a UIGrid's rows by each row's history contribution, highest first, by overriding Sort
 * with a comparison on the ListItem_FamilyRankRes component of every child.
 */
using UnityEngine;
using System;
using DataProperty;
using Share;
public class FamilyRankGrid : UIGrid {
     static BetterList<Transform>.CompareFunc abl;
    protected override void Sort(BetterList<Transform> list)
    {
        list.Sort
       (
            delegate(Transform c1, Transform c2)
            {
                ListItem_FamilyRankRes widget1 = c1.GetComponent<ListItem_FamilyRankRes>();
                ListItem_FamilyRankRes widget2 = c2.GetComponent<ListItem_FamilyRankRes>();
                // If either child lacks the row component, the pair compares equal and the sort
                // gets no ordering from it.
                if ((bool)widget1 && (bool)widget2)
                {

                    if (widget1.Info.HistoryContribution == widget2.Info.HistoryContribution)
                    {
                        return 0;
                    }
                    else if (widget1.Info.HistoryContribution > widget2.Info.HistoryContribution)
             
                    {
                        // Returning -1 for the larger value puts it earlier. For example,
                        // contributions 500 and 300 list the 500 row above the 300 row.
                        return -1;
                    }
                    else 
                    {
                        return 1;
                    }
                }
                return 0;

            }

        );
    }  
}
