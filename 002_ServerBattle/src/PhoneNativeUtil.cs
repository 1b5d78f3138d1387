/*
 * Reads device facts through static calls on three Android Java classes and turns them into a low,
 * middle or high device tier. GetPhoneGraduation checks the OS version, then the value from
 * GetPhoneRawSize, then the maximum CPU value, then the CPU name against the CPUModel data list,
 * and stops at the first rule that decides. Some readers return fixed fallback values on failure,
 * while others let exceptions pass to the caller.
 */
using System;
using UnityEngine;
using DataProperty;

/// <summary>
/// 手机度硬件检测工具类
/// </summary>
public class PhoneNativeUtil
{
	

	/// <summary>
	/// Created when the class is first initialized and shared by every method below.
	/// </summary>
	private static AndroidJavaClass jc = new AndroidJavaClass("com.ixlenor.zoo.DeviceInfo");

    private static AndroidJavaClass notchUtilJc = new AndroidJavaClass("com.ixlenor.notchtools.NotchTools");
    private static AndroidJavaClass androidToolsJc = new AndroidJavaClass("com.ixlenor.zoo.AndroidTools");

	public static long GetFreeDiskSpace()
	{
        long freeSpace;
        try
        {
		    freeSpace = jc.CallStatic<long>("GetFreeDiskSpace");
        }
        catch (Exception)
        {
            // Any failure of the Java call yields this fixed value instead of an exception.
            freeSpace = 100000000;
        }
        return freeSpace;
	}
	
	public static long GetPhoneRawSize()
	{
        long rawSize;
        try
        {
		    rawSize = jc.CallStatic<long>("GetRawSize");
        }
        catch (Exception e)
        {
            // -1 marks a failed read, and both size checks in GetPhoneGraduation then fall
            // through.
            rawSize = -1;
            UnityEngine.Debug.Log("~~~~~~~~~~~~ GetPhoneRawSize() Exception " + e.ToString());
        }
        return rawSize;
	}

    /// <summary>
    /// Only logs the four CPU values; any exception is swallowed.
    /// </summary>
    public static void GetCpuHZ()
    {
        try
        {
            int cpuMaxFreq = jc.CallStatic<int>("GetMaxCPU");
            int cpuMinFreq = jc.CallStatic<int>("GetMinCPU");
            int cpuCurFreq = jc.CallStatic<int>("GetCurCPU");
            int cpuNumCores = jc.CallStatic<int>("GetNumCores");

            Debug.Log(string.Format("CPU最大频率 {0} CPU最小频率 {1} CPU当前频率 {2} CPU核数 {3}", cpuMaxFreq, cpuMinFreq, cpuCurFreq, cpuNumCores));
        }
        catch (Exception)
        {
        }
    }

    public static string GetOSVersion()
    {
        return jc.CallStatic<string>("GetSystemVersion");
    }

	public static string GetPhoneModel()
	{
        return jc.CallStatic<string>("GetPhoneModel");
	}

	public static string GetPhoneGraduation()
	{
        string osVersion = GetOSVersion();
        int osMajor = GetOSMajorVersion(osVersion);
        // The parsed major number is used when available: "10" compared ordinally would sort
        // before "5.0" and give Android_Low, while parsed it gives 10 and yields Android_High. The
        // ordinal comparison is used only when no leading number parses.
        if (osMajor >= 0 ? osMajor < 5 : string.CompareOrdinal(osVersion, "5.0") < 0)
            return "Android_Low";
        else if (osMajor >= 0 ? osMajor >= 8 : string.CompareOrdinal(osVersion, "8.0") >= 0)
            return "Android_High";


        long rawSize = GetPhoneRawSize();
		// A failed read gives -1, which matches neither range and falls through.
		if (rawSize <= 2 && rawSize > 0)
			return "Android_Low";
        if (rawSize >= 6)
            return "Android_High";

        int cpuFreq = jc.CallStatic<int>("GetMaxCPU");
        if (cpuFreq < 1400000 && cpuFreq > 0)
            return "Android_Low";

		string cpuName = jc.CallStatic<string>("GetCpuName");
		var dl = DataListManager.inst.GetDataList("CPUModel");
        // A missing CPU name gives the middle tier without consulting the list.
        if (cpuName == null)
        {
            return "Android_Middle";
        }

		//try find same name at first
		Data cdata = dl.Get(cpuName);
        if (cdata != null)
        {
            return cdata.GetString("value");
        }

        //try find containing name
		foreach(Data pdata in dl.AllData.Values)
        {
			if(cpuName.Contains(pdata.Name))
				return pdata.GetString("value");
		}
        return "Android_Middle";
    }

    /// <summary>
    /// Parses the leading digits: "8.1.0" gives 8, while an empty string, a non-digit start or a
    /// digit run too large for int gives -1.
    /// </summary>
    private static int GetOSMajorVersion(string osVersion)
    {
        if (string.IsNullOrEmpty(osVersion))
            return -1;
        int i = 0;
        while (i < osVersion.Length && char.IsDigit(osVersion[i]))
            i++;
        int major;
        if (i == 0 || !int.TryParse(osVersion.Substring(0, i), out major))
            return -1;
        return major;
    }

    public static int GetDeviceOrientation()
    {
        return androidToolsJc.CallStatic<int>("getDeviceOrientation");
    }

    /// <summary>
    /// 判断是否为刘海屏手机
    /// </summary>
    /// <returns></returns>
    public static bool IsAndroidNotchEnable()
    {
        bool isEnable = false;
        isEnable = notchUtilJc.CallStatic<bool>("hasNotchInScreen_CurrentState");
        return isEnable;
    }

    /// <summary>
    /// 获取刘海屏的高度，单位像素（pixel）
    /// </summary>
    /// <returns></returns>
    public static int GetNotchHeight()
    {
        int height = 0;
        height = notchUtilJc.CallStatic<int>("getNotchPixelSize_height");
        return height;
    }





    public static void IOSNativeLog(string str)
    {
    }

    public static int GetiOSCPUCoreCount()
    {
        return 4;
    }

    /// <summary>
    /// android提供的Id
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceId()
    {
        string deviceId = string.Empty;
        deviceId = androidToolsJc.CallStatic<string>("getUniquePsuedoID");
        // A null or empty ID is replaced by a fixed marker, so callers always get a non-empty
        // string.
        if (string.IsNullOrEmpty(deviceId))
        {
            deviceId = "get_device_id_error";
        }
        return deviceId;
    }
}
