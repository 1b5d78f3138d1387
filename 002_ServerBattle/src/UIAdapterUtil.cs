/*
 * Works out the screen size in a layout space whose height is manualHeight, the notch insets on
 * the left and right, and a scale for particle effects. The device model and full-screen size are
 * cached in static fields on first use. InitAdapterSize reads the full-screen size, so
 * SetManualHeight must be called before either is first computed for a new height to count.
 */
using UnityEngine;
using DataProperty;

public class UIAdapterUtil
{
	static AndroidJavaClass jc;

	public static float designWidth = 1280f;
	public static float designHeight = 720f;

	static float manualHeight = designHeight;
	static float adapterScale = 1f;
	
	public static Vector2 adapterLeftSize = new Vector2(-1, 0);
	public static Vector2 adapterRightSize = new Vector2(-1, 0);

	static bool isSpecialDevice = false;
	static string deviceMode = null;

	/// <summary>
	/// 获取全屏尺寸
	/// </summary>
	static Vector2 adapterFullSize = new Vector2 (-1, 0);
	static Vector2 adapterFullSizeIPhoneX = new Vector2 (-1, 0);

	public static string GetDeviceModel()
	{
		// The model string is cached after the first call; with the debug flag set, every call
		// returns iPhone X.
		if( deviceMode != null )
			return deviceMode;
		string _dModel = PhoneNativeUtil.GetPhoneModel();
		if( CFG.iPhoneXDebug )
			_dModel = "iPhone X";
		deviceMode = _dModel;
		return deviceMode;
	}

	/// <summary>
	/// 根据设备型号来计算adapterLeftSize和adapterRightSize
	/// </summary>
	public static void InitAdapterSize()
	{
		// The -1 initial x marks the insets as not yet set; when the notch check fails they stay
		// -1 and the next call tries again.
		if( adapterLeftSize.x < 0 )
		{
			if( PhoneNativeUtil.IsAndroidNotchEnable() )
			{
				string _deviceMode = GetDeviceModel();
				Data _data = DataListManager.inst.GetData("iPhoneXAdapter", _deviceMode);
				if( _data != null )
				{
					adapterLeftSize.x = _data.GetFloat("size");
					adapterRightSize.x = - _data.GetFloat("size");
				}
				else
				{
					int width = PhoneNativeUtil.GetNotchHeight();
					if( width > 0 )
					{
						float fullScreenSizeWidth = GetFullScreenSize().x;
						// Converts the notch from pixels to layout units: on a 2340x1080 screen
						// with manualHeight 720 the full width is 1560, so 80 pixels become 53.
						width = (int)(width * fullScreenSizeWidth / Screen.width);
						adapterLeftSize.x = width;
						adapterRightSize.x = -width;
					}
					else
					{
						adapterLeftSize.x = 90;
						adapterRightSize.x = -90;
					}
				}
			}
		}
	}

	/// <summary>
	/// 判断是否是要进行保护区控制的特殊机型
	/// </summary>
	/// <returns><c>true</c>, if special device was ised, <c>false</c> otherwise.</returns>
	public static bool IsSpecialDevice()
	{
		// Only a true result is cached; a model missing from the table is looked up again on every
		// call.
		if( !isSpecialDevice )
		{
			string _deviceMode = GetDeviceModel();
			Data _data = DataListManager.inst.GetData("iPhoneXAdapter", _deviceMode);
			if( _data != null )
				isSpecialDevice = true;
		}
		return isSpecialDevice;
	}

	public static Vector2 GetFullScreenSize()
	{
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		if( adapterFullSize.x <= 0 )
		{
			// Computed once; for 1920x1080 and manualHeight 720 this gives 1280x720.
			adapterFullSize.x = Mathf.CeilToInt(screenWidth * manualHeight / screenHeight);
			adapterFullSize.y = Mathf.CeilToInt(manualHeight);
		}
		return adapterFullSize;
	}

	/// <summary>
	/// 获取中间可用区域
	/// </summary>
	/// <returns>The full screen size iphone x.</returns>
	public static Vector2 GetFullScreenSizeIPhoneX()
	{
		if (adapterFullSizeIPhoneX.x <= 0) {

			adapterFullSizeIPhoneX = GetFullScreenSize ();
			// The right inset is negative, so both insets are subtracted; with the initial -1
			// values they cancel and the width is unchanged.
			adapterFullSizeIPhoneX.x = adapterFullSizeIPhoneX.x - adapterLeftSize.x + adapterRightSize.x;
		}
		return adapterFullSizeIPhoneX;
	}

	public static void SetManualHeight(float _manualHeight)
	{
		manualHeight = _manualHeight;
		// Maps the manual height back to the 720 design height, so 800 gives 0.9.
		adapterScale = designHeight / manualHeight;
	}

    public static float GetScale()
    {
        return adapterScale;
    }

	public static float GetManualHeight()
	{
		return manualHeight;
	}

    public static float GetTop()
    {
        return manualHeight/2;
    }


    public static float GetBottom()
    {
        return -GetTop();
    }

    /// <summary>
    /// Set the particle effect adapter.
    /// </summary>
    public static void SetParticleEffectAdapter(GameObject obj)
    {
        // Multiplies the current values, so calling this twice on one object applies the scale
        // twice; the true argument includes inactive children.
        if (adapterScale != 1 && obj != null)
        {
            ParticleSystem[] psList = obj.transform.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < psList.Length; i++)
            {
                psList[i].startSize *= adapterScale;
                psList[i].startSpeed *= adapterScale;
                psList[i].startRotation *= adapterScale;
                psList[i].transform.localScale *= adapterScale;
            }
        }
    }
}
