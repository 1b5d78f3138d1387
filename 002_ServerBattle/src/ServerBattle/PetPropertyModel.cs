/*
 * Plain data holders with no logic: a raise star row (cost, bonus ratio and required item), a
 * batch of pets to update and pet uids to remove with some counters, and an upgrade cost row.
 * PetLibrary fills the star and cost models from the data tables, and the star ratio feeds the
 * stat bonus in Pet.
 */
namespace ServerBattle
{
    using System.Collections.Generic;

    /// <summary>
    /// Ratio is the value passed to the pet stat calculation for star levels above 1.
    /// </summary>
    public class PetRaiseStarModel
    {
        int itemId;
        int num;

        public PetRaiseStarModel()
        {
        }

        public int Cost
        {
            get;
            set;
        }
        public int Ratio
        {
            get;
            set;
        }

        public int ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        public int Num
        {
            get { return num; }
            set { num = value; }
        }
    }

    /// <summary>
    /// Both lists start empty and can be replaced wholesale through their setters.
    /// </summary>
    public class PetUpdateModel
    {
        int addNum;
        int tempId;
        int tempNum;

        List<Pet> updatePets = new List<Pet>();
        List<ulong> removePets = new List<ulong>();

        public PetUpdateModel()
        {
        }

        public List<Pet> UpdatePets
        {
            get { return updatePets; }
            set { updatePets = value; }
        }
        public List<ulong> RemovePets
        {
            get { return removePets; }
            set { removePets = value; }
        }

        public int TempId
        {
            get { return tempId; }
            set { tempId = value; }
        }
        public int TempNum
        {
            get { return tempNum; }
            set { tempNum = value; }
        }

        public int AddNum
        {
            get { return addNum; }
            set { addNum = value; }
        }
    }

    /// <summary>
    /// Internal to the library; PetLibrary stores one per PetUpgradeCost row under its ID.
    /// </summary>
    internal class PetUpgradeCostModel
    {
        int upgradeCost;
        int exchangeNum;

        public PetUpgradeCostModel()
        {
        }

        public int Id
        {
            get;
            set;
        }
        public int UpgradeCost
        {
            get { return upgradeCost; }
            set { upgradeCost = value; }
        }
        public int ExchangeNum
        {
            get { return exchangeNum; }
            set { exchangeNum = value; }
        }
    }
}
