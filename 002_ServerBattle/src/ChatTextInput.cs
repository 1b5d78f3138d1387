using System;

/// <summary>
/// The text field of the chat input: tells when it is pressed (the emoticon picker then closes).
/// </summary>
public class ChatTextInput : UIInput
{
    public Action OnPressEvent;

    void OnPress(bool isPressed)
    {
        if (isPressed && OnPressEvent != null)
            OnPressEvent();
    }
}
