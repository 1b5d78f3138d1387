using DataProperty;
using Message.Server.Game.Protocol.ZC;

namespace ServerBattle
{
    public static class ItemsFactory
    {
        /// <summary> The item for msg, or null when its type_id has no "Card" row. </summary>
        public static Items BindItem(PKS_ZC_ITEM msg)
        {
            Data cardData = DataListManager.inst.GetData("Card", msg.type_id);
            if (cardData == null)
            {
                return null;
            }
            return new Items(msg, cardData);
        }
    }
}
