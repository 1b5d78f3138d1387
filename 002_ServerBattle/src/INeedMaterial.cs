using System.Collections.Generic;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using static NET;


/// <summary>
/// NeedList lets a material itself be combined from further materials, so requirements can nest.
/// NeedCount is settable.
/// </summary>
public interface INeedMaterial
{
	/// <summary>
	/// 物品(魔石)/卷轴
	/// </summary>
	IItems Material { get; }

	/// <summary>
	/// 合成物品需求的魔石数量
	/// </summary>
	int NeedCount { get; set; }

	/// <summary>
	/// 拥有的数量
	/// </summary>
	int CurrentCount { get; }

	/// <summary>
	/// 材料是否足够
	/// </summary>
	bool IsHave { get; }

	/// <summary>
	/// 魔石 合成魔石 合成卷轴 物品合成
	/// </summary>
	void Combine(Callback_Request<PKS_ZC_ITEM_COMBIN> callback = null);
	void ResCombine(PKS_ZC_ITEM_COMBIN pks);

	/// <summary>
	/// 需求魔石是否可以合成
	/// </summary>
	List<INeedMaterial> NeedList{ get; }
	bool CanCombine { get; }

}
