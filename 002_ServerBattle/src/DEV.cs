using UnityEngine;

/// <summary>
/// 개발자 모드에서만 쓰는 것들 지정
/// </summary>
public static class DEV
{
    /// <summary>
    /// 테스트용: 배속 조절
    /// </summary>
    public static bool isTest_SlowMode = false;
    
}
