using System;

/// <summary>
/// One entry of the recharge history: the order, what it cost, when, and how the payment went.
/// </summary>
public class RechargeRecord
{
    public enum State
    {
        PROCESSING,
        SUCCESS,
        FAILED,
    }

    public string ID;
    public int Cost;
    public DateTime Time;
    public State StateInfo;
}
