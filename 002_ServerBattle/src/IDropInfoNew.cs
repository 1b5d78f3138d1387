/*
 * Lists the IAccessNew routes through which an item can be obtained.
 */
using System.Collections.Generic;
public interface IDropInfoNew
{
    List<IAccessNew> DropActionList { get; }
}
