namespace Share
{
    /// <summary>
    /// A monster as a card of the monster list: its Monster row, name and card icon.
    /// </summary>
    public class MonsterInfo
    {
        public int id;
        public string name = string.Empty;
        public string icon_name = string.Empty;
        public DataProperty.Data data;

        public MonsterInfo(DataProperty.Data data)
        {
            this.data = data;
            if (data != null)
            {
                id = data.ID;
                name = data.GetString("MonsterName");
                icon_name = data.GetString("icon");
            }
        }
    }
}
