/*
 * Plain holder for a chat participant's profile: the SDK user id, game id, nickname, icon, level,
 * relationship, camp, chat type and custom face address. Its backing string fields start as empty
 * strings, while NickName, HeadIcon and Level start as null.
 */
namespace YunvaIM
{
	public class ChatPlayer
	{
		/// <summary>
		/// Defaults to true, so a new player counts as the local user until this is set otherwise.
		/// </summary>
		bool mIsMySelf = true;
		string uid = string.Empty;
		string friendDegree = string.Empty;
		string fDegreeForMe = string.Empty;
		string camp = string.Empty;
        string chatType = string.Empty;
		string faceUrl = string.Empty;
		/// <summary>
		/// uint类型,用户玩家唯一ID,不可修改
		/// </summary>
		uint mYunvaId = 0;

		/// <summary>
		/// 是否是自己
		/// </summary>
		public bool IsMySelf
		{
			get { return mIsMySelf; }
			set { mIsMySelf = value; }
		}

		/// <summary>
		///  可用于游戏ID
		/// </summary>
		public uint YunvaId
		{
			get { return mYunvaId; }
			set { mYunvaId = value; }
		}

		/// <summary>
		/// 昵称
		/// </summary>
		public string NickName { get; set; }

		/// <summary>
		/// 头像
		/// </summary>
		public string HeadIcon { get; set; }

		/// <summary>
		/// 等级
		/// </summary>
		public string Level { get; set; }

		/// <summary>
		/// 游戏id
		/// </summary>
		public string GameUID
		{
			get { return uid; }
			set { uid = value; }
		}

		/// <summary>
		/// 与对方的关系：朋友、师徒
		/// </summary>
		public string FDegree
		{
			get { return friendDegree; }
			set { friendDegree = value; }
		}

		/// <summary>
		/// 对方与自己的关系：朋友
		/// </summary>
		public string FDegreeForMe
		{
			get { return fDegreeForMe; }
			set { fDegreeForMe = value; }
		}

		/// <summary>
		/// 阵营
		/// </summary>
		public string Camp
		{
			get { return camp; }
			set { camp = value; }
		}

        public string ChatType
        {
            get { return chatType; }
            set { chatType = value; }
        }

        /// <summary>
        /// 自定义头像地址
        /// </summary>
        public string FaceUrl
        {
            get { return faceUrl; }
            set { faceUrl = value; }
        }

		/// <summary>
		/// Only the SDK user id is set here; every other field keeps its default.
		/// </summary>
		public ChatPlayer(uint yunvaId)
		{
			mYunvaId = yunvaId;
		}

		/// <summary>
		/// 复制玩家信息
		/// </summary>
		/// <param name="player"></param>
		public void CopyInfo(ChatPlayer player)
		{
			// Copies the profile fields but not YunvaId, IsMySelf or FaceUrl, so those three keep
			// the receiver's own values.
			this.NickName = player.NickName;
			this.HeadIcon = player.HeadIcon;
			this.Level = player.Level;
			this.GameUID = player.GameUID;
			this.friendDegree = player.friendDegree;
			this.fDegreeForMe = player.fDegreeForMe;
			this.camp = player.Camp;
            this.chatType = player.chatType;
		}
	}
}
