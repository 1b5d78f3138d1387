using System.Collections.Generic;
using DataProperty;

namespace Share
{
    /// <summary>
    /// The normal attack chain of a character, from its Job row's ATTACK column ("100001-100002"):
    /// which attack comes next (CurID), the first of the chain and the chain's charge attack (the
    /// one whose Skill row moves by "charge"), with the press state of the attack button.
    /// </summary>
    public class AttackList
    {
        Actor_Info owner;
        List<int> chain;
        int curID;

        public bool IsLongPressed;
        public bool IsNeedCharge;

        public AttackList(Actor_Info owner = null)
        {
            this.owner = owner;
        }

        List<int> Chain
        {
            get
            {
                if (chain == null || chain.Count == 0)
                {
                    chain = new List<int>();
                    Data job = owner == null ? null : DataListManager.inst.GetData("Job", owner.jobID);
                    if (job != null)
                    {
                        foreach (string id in job.GetString("ATTACK").Split('-'))
                        {
                            int value;
                            if (int.TryParse(id, out value))
                                chain.Add(value);
                        }
                    }
                }
                return chain;
            }
        }

        public int FirID { get { return Chain.Count > 0 ? Chain[0] : 0; } }

        public int CurID
        {
            get { return curID != 0 ? curID : FirID; }
            set { curID = value; }
        }

        public Data CurData { get { return DataListManager.inst.GetData("Skill", CurID); } }

        public bool IsFirAttackID { get { return CurID == FirID; } }

        public int ChargeAttackID
        {
            get
            {
                foreach (int id in Chain)
                {
                    Data data = DataListManager.inst.GetData("Skill", id);
                    if (data != null && data.GetString("MoveType") == "charge")
                        return id;
                }
                return 0;
            }
        }

        public void BackToFirID()
        {
            curID = FirID;
        }
    }
}
