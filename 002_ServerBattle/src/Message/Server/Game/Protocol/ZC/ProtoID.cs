namespace Message.Server.Game.Protocol.ZC
{
    /// <summary>
    /// Wire ids of the replies whose handlers carry [NetResponse]. Attribute arguments must be
    /// constants, so each value repeats the number that Api.GenerateId gives the parsed class.
    /// </summary>
    public static class ProtoID
    {
        /// <summary>Id of PKS_ZC_INTERACTION_UIOPEN.</summary>
        public const uint RES_INTERACTION_UIOPEN = 268439555;
        /// <summary>Id of PKS_ZC_TURNTABLE_HISTORY.</summary>
        public const uint RES_LUCK_DRAW_RECORD = 268466196;
        /// <summary>Id of PKS_ZC_GET_TURNTABLE_REWARD.</summary>
        public const uint RES_GET_TURNTABLE_REWARD = 268466197;
        /// <summary>Id of PKS_ZC_MONSTERCARD_EQUIP.</summary>
        public const uint RES_MONSTER_EQUIP = 268448080;
        /// <summary>Id of PKS_ZC_MONSTERCARD_UNEQUIP.</summary>
        public const uint RES_MONSTER_UNEQUIP = 268448064;
        /// <summary>Id of PKS_ZC_MONSTERCARD_INFO.</summary>
        public const uint RES_MONSTERCARD_EQUIPMENT_LIST = 268448000;
        /// <summary>Id of PKS_ZC_MONSTERCARD_UPDATE.</summary>
        public const uint RES_MONSTER_UPDATE = 268448112;
        /// <summary>Id of PKS_ZC_MONSTERCARD_REINFORCE.</summary>
        public const uint RES_MONSTER_STRENGTHEN = 268448128;
        /// <summary>Id of PKS_ZC_PET_ACTIVATION.</summary>
        public const uint RES_PET_ACTIVATION = 268460112;
        /// <summary>Id of PKS_ZC_UPDATE_PET_LIST.</summary>
        public const uint RES_UPDATE_PET_LIST = 268460304;
        /// <summary>Id of PKS_ZC_REMOVE_PET.</summary>
        public const uint RES_REMOVE_PET = 268460320;
        /// <summary>Id of PKS_ZC_PET_FIGHTING.</summary>
        public const uint RES_PET_FIGHTING = 268460128;
        /// <summary>Id of PKS_ZC_PET_GAIN_EXP.</summary>
        public const uint RES_PET_GAIN_EXP = 268460160;
        /// <summary>Id of PKS_ZC_PET_REVIVE.</summary>
        public const uint RES_PET_REVIVE = 268460144;
        /// <summary>Id of PKS_ZC_PET_GAIN_REINFORCE_EXP.</summary>
        public const uint RES_PET_GAIN_REINFORCE_EXP = 268460336;
        /// <summary>Id of PKS_ZC_PET_RAISE_STAR.</summary>
        public const uint RES_PET_RAISE_STAR = 268460176;
        /// <summary>Id of PKS_ZC_PET_REINCARNATION.</summary>
        public const uint RES_PET_REINCARNATION = 268460288;
        /// <summary>Id of PKS_ZC_PET_TREASURE.</summary>
        public const uint RES_PET_TREASURE = 268460368;
        /// <summary>Id of PKS_ZC_PET_TREASURE_REFRESH.</summary>
        public const uint RES_PET_TREASURE_REFRESH = 268460384;
        /// <summary>Id of PKS_ZC_GET_LEGEND_MOUNTS.</summary>
        public const uint RES_GET_LEGEND_MOUNTS = 268460385;
        /// <summary>Id of PKS_ZC_ACTIVATE_MOUNTS.</summary>
        public const uint RES_ACTIVATE_MOUNTS = 268460386;
        /// <summary>Id of PKS_ZC_UPDATE_MOUNT_PET_LIST.</summary>
        public const uint RES_UPDATE_MOUNT_PET_LIST = 268460305;
        /// <summary>Id of PKS_ZC_PET_MOUNTS.</summary>
        public const uint RES_PET_MOUNTS = 268460387;
        /// <summary>Id of PKS_ZC_MOUNTS_STRENGTHEN_LEVEL.</summary>
        public const uint RES_MOUNTS_STRENGTHEN_LEVEL = 268460389;
        /// <summary>Id of PKS_ZC_MOUNTS_STRENGTHEN_STAR.</summary>
        public const uint RES_MOUNTS_STRENGTHEN_STAR = 268460390;
        /// <summary>Id of PKS_ZC_QUEST_LIST.</summary>
        public const uint RES_QUEST_INFO_LIST = 268436577;
        /// <summary>Id of PKS_ZC_UPDATE_QUESTS.</summary>
        public const uint RES_UPDATE_QUESTS = 268456208;
        /// <summary>Id of PKS_ZC_QUEST.</summary>
        public const uint RES_QUEST_INFO = 268436576;
        /// <summary>Id of PKS_ZC_QUEST_NOTIFY.</summary>
        public const uint RES_QUEST_NOTIFY = 268436580;
        /// <summary>Id of PKS_ZC_QUEST_REMOVE.</summary>
        public const uint RES_QUEST_REMOVE = 268436592;
        /// <summary>Id of PKS_ZC_PLAY_WRAP.</summary>
        public const uint RES_PLAY_WRAP = 268435554;
        /// <summary>Id of PKS_ZC_BROADCAST_LIST.</summary>
        public const uint RES_BROADCAST_LIST = 268456246;
        /// <summary>Id of PKS_ZC_SKILLUP.</summary>
        public const uint RES_SKILLUP = 268435777;
    }
}
