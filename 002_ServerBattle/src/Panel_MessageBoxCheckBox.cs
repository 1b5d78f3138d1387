/*
 * Adds a check box to the yes/no message box and reports its state with the answer. Its callback
 * runs from the base class's yes and no hooks, after the base callbacks and before the box is
 * destroyed. BindCallback also sets the starting check state.
 */
using UnityEngine;

public class Panel_MessageBoxCheckBox : Panel_MessageBox
{
    UILabel checkbox_message;
    UIToggle myTog;

    MessageCallback_YesNoCheckbox m_callback_yesnoCheckbox = null;

    protected override void OnAwake()
    {
        base.OnAwake();

        this.myTog = transform.FindChild("Toggle").GetComponent<UIToggle>();
        this.checkbox_message = transform.FindChild("Label_CheckBox").GetComponent<UILabel>();
    }

    public void SetCheckboxText(string msg)
    {
        checkbox_message.text = msg;
    }

    public void BindCallback(MessageCallback_YesNoCheckbox callback, bool isChecked = false)
    {
        this.m_callback_yesnoCheckbox = callback;
        this.myTog.value = isChecked;
    }

    protected override void OnClickYes()
    {
        if (m_callback_yesnoCheckbox != null)
        {
            m_callback_yesnoCheckbox.Invoke(true, myTog.value);
        }
    }

    protected override void OnClickNo()
    {
        if (m_callback_yesnoCheckbox != null)
        {
            m_callback_yesnoCheckbox.Invoke(false, myTog.value);
        }
    }
}
