using UnityEngine;
/// <summary>
/// Start and end times are kept as strings, not DateTime values.
/// </summary>
public interface GiftPack
{
	int ID { get; }

	// 名称
	string Name { get; }

	// 状态  开启/关闭
	bool IsOpen { get; }

	// 开始时间
	string StartTime { get; }

	// 结束时间
	string EndTime { get; }
	
	bool Event{get;}

	void Refresh();
}
