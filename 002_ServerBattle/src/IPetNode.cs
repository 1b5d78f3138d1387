/*
 * A node that keys its pets and ability books by int. It exposes the pet being shown, the star
 * count, and lookups for the pets next to a given one.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;
using DataProperty;
using UnityEngine;

public interface IPetNode
{
    /// <summary>
    /// 当前打开的能力书位置
    /// </summary>
    int AbilityBookCount { get; } //当前武将开启的能力书数量 2 、3 、完了成4 
    IPetInfo CurrentPet { get; }// 当前要显示的武将info

    int NodeNum { get; }

    Dictionary<int, IPetInfo> Petlist { get; }

    Dictionary<int, IAbiltyBook> BookList { get; }

    int StarCount { get; }

    bool IsHasPet { get; }

    bool IsShadow { get; }

    void Resetting();

    int Help { get; }

    /// <summary>
    /// 魔法阵线条长度
    /// </summary>
    float LineLong { get; }

    /// <summary>
    /// GetPrevPetInfo and GetNextPetInfo take a pet ID and return the pet before or after it.
    /// </summary>
    IPetInfo GetPrevPetInfo(int id);

    IPetInfo GetNextPetInfo(int id);
}
