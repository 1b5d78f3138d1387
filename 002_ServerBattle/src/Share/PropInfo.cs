namespace Share
{
    /// <summary>
    /// One stat of an item or mount: the nature id, its table name (the Card column it is read
    /// from), its shown name and its amount.
    /// </summary>
    public class PropInfo
    {
        public int ID;
        public string Name;
        public string CName;
        public int Num;

        public PropInfo(int id, string name, string cName, int num)
        {
            ID = id;
            Name = name;
            CName = cName;
            Num = num;
        }
    }
}
