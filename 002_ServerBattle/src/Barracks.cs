/*
 * Drives the character-creation screen. Awake loads five comma-separated name pools and places the
 * background effect. Start positions the model node, rolls a random name and builds the base-job
 * grid from JobChangingManager. Choosing a base job fills a second grid of follow-up jobs, and
 * choosing one of those rebuilds the 3D preview through ChangeChar, which plays a show animation
 * and then a standby one. Gender, dice, zoom, close and create buttons all arrive through
 * OnMenuBtnClick. The shared fields (gender, baseSelectJob, selectJob, hair and eye indices) feed
 * both the preview and the create request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using System;
using Share;

public class Barracks : MonoBehaviour
{
    public GameObject _Hc;
    public GameObject _Hc1;
    public GameObject tipObj;
    public GameObject modelBox;
    public GameObject btnCreate;

    public GameObject[] btnList;
    public UILabel inputName;
    public UILabel jobName;
    public UILabel desc;
    public UITexture bg;
    public UISprite Sz;
    public UISprite[] gender_icon = new UISprite[2];
    public UISprite[] sexCheck_icon = new UISprite[2];

    private GameObject modelFBX;

    public UIGrid baseJobGrid;
    public UIGrid jobGrid;
    public UILabel curJobName;
    public UILabel curJobDetail;
    public UILabel jobPreview;
    public UILabel pleaseWait;
    public UISprite curJobIcon;
    private bool previewFlag;
    public string MyFullName;
    public Camera tempCamera;

    /// <summary>
    /// Set in Awake, so the most recently awakened Barracks replaces any earlier one.
    /// </summary>
    static Barracks instance = null;
    public static Barracks Instance
    {
        get { return instance; }
    }

    public void Clear()
    {
        // Clears the follow-up grid first, then the base grid, emptying both tracking lists.
        ClearJobGrid( jobItemList );
        ClearJobGrid( baseJobItemList );
    }
    void Awake()
    {

        instance = this;
        PLAYER.current_character_Id = 0;

        // Each String_UserName row adds its chs column. The table needs at least five rows,
        // because indices 0 to 4 are split into the five name pools that GetName draws from.
        List<string> nameLine = new List<string>();
        DataList dl = DataListManager.inst.GetDataList( "String_UserName" );
        for( int i = 0; i < dl.Count; i++ )
        {
            var data = dl.GetByIndex( i );
            nameLine.Add( data.GetString( "chs" ) );
        }

        o_o_Names = nameLine[0].Split( ',' );
        g_x_Names = nameLine[1].Split( ',' );
        g_m_Names = nameLine[2].Split( ',' );
        b_x_Names = nameLine[3].Split( ',' );
        b_m_Names = nameLine[4].Split( ',' );
        //左侧光点
        GameObject ob = UI.AddEffect( transform, "Eff_Xuanren_beijing", string.Empty );
        ob.transform.localScale = new Vector3( 40, 40, 1 );
        var p = ob.transform.localPosition;
        p.x = -179;
        p.z = -1000;
        ob.transform.localPosition = p;

        var fullSize = UIAdapterUtil.GetFullScreenSize();
        // Hides each direct child of the effect named Eff_huoyan_01; deeper descendants are not
        // searched.
        for( int i = 0; i < ob.transform.childCount; i++ ) {
            if( ob.transform.GetChild( i ).name == "Eff_huoyan_01" ) {
                ob.transform.GetChild( i ).gameObject.SetActive( false );
            }
        }
        // Cached here because Start moves this node, so it must exist before Start runs.
        roleNode = this.transform.Find( "RoleNode" );
    }
    void DelaySetBgPos()
    {
        var bg = transform.parent.Find("Sprite_Background").GetComponent<UITexture>();
        Vector2 pos = bg.transform.localPosition;
        // Moves the background by a quarter of how far its height exceeds 960; a height of 1200
        // gives y = (1200 - 960) / 4 = 60.
        pos.y = ( bg.height - 960 )/4f;
        bg.transform.localPosition = pos;
    }
    Transform roleNode;
    int curBaseJobIdx;
    // Use this for initialization
    void Start()
    {
		ZALVEROUtil.ForEach ( btnList, delegate(GameObject btn) {
			UIEventListener.Get ( btn.gameObject ).onClick = OnMenuBtnClick;	
		} );

		var fullSize = UIAdapterUtil.GetFullScreenSize ();

		// Keeps roleNode's offset proportional to the screen. The model box's distance from centre
		// becomes a fraction of designWidth, rounded to two decimals, and that fraction of the
		// real width is subtracted. If initPosX is 320 and designWidth were 1280, ratio is 0.25; a
		// 1440-wide screen gives shift 360 and x = 320 - 360 = -40.
		float initPosX = Mathf.Abs ( modelBox.transform.localPosition.x );
		float ratio = Mathf.Round ( initPosX / UIAdapterUtil.designWidth * 100 ) / 100f;
		var shift = fullSize.x * ratio;
		Vector3 pos = new Vector3 ( initPosX - shift, 0, 0 );

		roleNode.localPosition = pos;

        // Matches the male defaults of gender and aa, so the first name comes from the b_ pools.
        MyFullName = GetName( b_m_Names, b_x_Names, o_o_Names );
        if( MyFullName != null )
            inputName.text = MyFullName;
        // When GameConfig row 12 has default 1, the second grid lists final jobs instead of the
        // next tier (see ChangeJobGrid).
        previewFlag = DataProperty.DataListManager.inst.GetData( "GameConfig", 12 ).GetInt( "default" ) == 1;

        JobChangingManager.Init();
        ChangeBaseJobGrid( JobChangingManager.BaseJobMList,0 );
    }


    /// <summary>
    /// Rebuilds the base-job grid and selects entry selIdx, which must be a valid index. Gender
    /// switches pass curBaseJobIdx from the other list, so both lists need at least that many
    /// entries.
    /// </summary>
    void ChangeBaseJobGrid( List<JobChangingInfo> list, int selIdx )
    {
        ClearJobGrid( baseJobItemList );
        for( int i = 0; i < list.Count; i++ )
        {
            var item = UI.CreateListItem<ListItem_Job>( this.baseJobGrid.transform, Vector3.zero, null, null );
            item.Init( list[i], 1, new EventDelegate( BaseJobChange ), null );
            item.myIdx = i;
            baseJobItemList.Add( item );
        }
        baseJobItemList[selIdx].Select( true );
        baseJobGrid.Reposition();
    }

    void BaseJobChange()
    {
        // UIToggle fires on uncheck as well as check, so only the item being switched on is
        // handled.
        if( UIToggle.current && UIToggle.current.value )
        {
            var item = UIToggle.current.GetComponent<ListItem_Job>();
            BaseJobChange( item );
            UI.AddEffect( item.transform, "Eff_UI_xuanjue_common", string.Empty );
        }
	}

    /// <summary>
    /// Makes the item the current base job and rebuilds the follow-up grid. baseSelectJob and
    /// selectJob both take its JobID. Later picks in the second grid change only selectJob, while
    /// the create request sends baseSelectJob. Items flagged mushi_flag swap the preview label for
    /// the wait label and hide the create button.
    /// </summary>
    public void BaseJobChange(ListItem_Job item) {
        bool mushiGuiz = item.MyInfo.Flag == "mushi_flag";
        jobPreview.enabled = !mushiGuiz;
        pleaseWait.enabled = mushiGuiz;

        var j = item.MyInfo;
        curBaseJobIdx = item.myIdx;
        curJobIcon.spriteName = j.Flag;
        curJobName.text = j.JobName;
        curJobDetail.text = j.Detail;
        baseSelectJob = selectJob = j.JobID;
        ChangeJobGrid( item );
        btnCreate.gameObject.SetActive( true );
        if( item.MyInfo.Flag == "mushi_flag" ) {
            btnCreate.gameObject.SetActive( false );
			return;
        }
    }

	/// <summary>
	/// Handles a pick in the follow-up grid. It updates the detail text and selectJob, then
	/// rebuilds the preview with that job's preview weapons.
	/// </summary>
	void JobChange()
	{
		if( UIToggle.current )
		{
			var item = UIToggle.current.GetComponent<ListItem_Job>();
			if(UIToggle.current.value)
			{
				curJobDetail.text = item.MyInfo.Detail;
				selectJob = item.MyInfo.JobID;
				ChangeChar( item.MyInfo.JobID , item.MyInfo.PreviewWeaponL, item.MyInfo.PreviewWeaponR );
				UI.AddEffect( item.transform, "Eff_UI_xuanjue_common", string.Empty );
			}
		}
	}
	/// <summary>
	/// DestroyImmediate removes the items at once, so a Reposition in the same frame no longer
	/// counts them. The list is then cleared to drop the dead references.
	/// </summary>
	private void ClearJobGrid( List<ListItem_Job> list )
	{
		foreach( var item in list )
		{
			UnityEngine.GameObject.DestroyImmediate( item.gameObject );
		}
		list.Clear();
	}

	List<ListItem_Job> baseJobItemList = new List<ListItem_Job>();
    public void ChangeJobGrid(ListItem_Job baseItem) {
        ClearJobGrid( jobItemList );
		// previewFlag chooses between the next tier and the final jobs of the base job. The
		// resulting list must not be empty, because its first item is selected below.
		var list = !previewFlag ? JobChangingManager.GetNextJobs( baseItem.MyInfo ) : JobChangingManager.GetFinalJobs( baseItem.MyInfo );
		foreach( var j in list )
		{
			var item = UI.CreateListItem<ListItem_Job>( this.jobGrid.transform, Vector3.zero, null, null );
			item.Init( j, 2, new EventDelegate( JobChange ), baseItem );
			jobItemList.Add( item );
		}
		jobItemList[0].Select( true );
		jobGrid.Reposition();
	}
	List<ListItem_Job> jobItemList = new List<ListItem_Job>();
	// Update is called once per frame
	void Update()
	{
    }

	int selectHaircolor = 1;
	int selectEye  = 1;
	
	int ihair		= 1;
	int ihairColor	= 1;
	int ieye		= 1;

	/// <summary>
	/// Appearance ids handed to ZooUtil.MakePreviewCharacter. ChangeChar fills slots 0-2 from
	/// ihair, ihairColor and ieye, and slots 3-4 from the weapon ids.
	/// </summary>
	int[] infoId 	= new int[11];
	string selectJob = "ChuXinZ";
    string baseSelectJob = "ChuXinZ";

    string gender = "M";

    string[] o_o_Names = new string[ 0 ];
    string[] g_x_Names = new string[ 0 ];
    string[] g_m_Names = new string[ 0 ];
    string[] b_x_Names = new string[ 0 ];
    string[] b_m_Names = new string[ 0 ];
	/// <summary>
	/// Every button in btnList routes here, and the branch is chosen by the clicked GameObject's
	/// name.
	/// </summary>
	void OnMenuBtnClick( GameObject go )
	{
        if( go.name == "BtnCreate" )
        {
            string pName = inputName.text;
            
            // An empty name shows the tip at full alpha and fades it to 0 over 4 seconds; nothing
            // is sent.
            if( pName == string.Empty )
            {
                tipObj.GetComponent<UIWidget>().alpha = 1f;
                tipObj.GetComponentInChildren<UILabel>().text = "请输入角色名称";
                TweenAlpha.Begin( tipObj.gameObject, 4, 0 );
                return;
            }

            int realLen = Calc.GetWordLen( pName );
            // Names whose Calc.GetWordLen exceeds 16 are refused with a floating message.
            if( realLen > 16 )
            {
				UI.FloatingBox( TEXT.MESSAGE( "NameLenLimit" ), 100, default( Color ), 400, "UI", "Sound/system/button_click_2" );
                return;
            }
            string jname = baseSelectJob;

			// Stops the music and plays the turn sound 0.3 s later. The request then carries the
			// base job and the current hair, hair-colour and eye indices.
			SOUND.StopBGM ( true );
			StartCoroutine( SOUND.PlaySoundDelay( "Sound/system/Turn",0.3f) );

			UI.Wait( false, null );
	        NET.BARRACK_REQ.Request_CreateCharacter( pName, jname,ihair,ihairColor,ieye );
        }
        else if( go.name == "BtnMale" )
        {
            gender = "M";
            // Rebuilds from the male job list at the same index, so the same base-job position
            // stays selected.
            ChangeBaseJobGrid( JobChangingManager.BaseJobMList, curBaseJobIdx );
			sexCheck_icon [ 0 ].alpha = 1f;
			sexCheck_icon [ 1 ].alpha = 0f;
            // aa picks the pools for the Shazi branch: true uses the b_ pools, false the g_ pools.
            aa = true;
            MyFullName = GetName( b_m_Names, b_x_Names, o_o_Names );
            if( MyFullName != null )
                inputName.text = MyFullName;
        }
        else if( go.name == "BtnFeMale" )
        {
            gender = "W";
            ChangeBaseJobGrid( JobChangingManager.BaseJobFList, curBaseJobIdx );
            
			sexCheck_icon [ 1 ].alpha = 1f;
			sexCheck_icon [ 0 ].alpha = 0f;
            aa = false;
            MyFullName = GetName( g_m_Names, g_x_Names, o_o_Names );
            if( MyFullName != null )
                inputName.text = MyFullName;

        }
		else if( go.name == "Closed" )
		{
		    UI.MessageBox_YesNo( TEXT.MESSAGE("Logout"), MsgBoxCallback );
		}
		else if( go.name == "Shazi" )
		{
			go.GetComponent<UISprite>().spriteName = "button_shaizi_indistinct";
			// Do steps the Sz sprite through three frames 0.05 s apart, while a new name is rolled
			// at once.
			StartCoroutine( Do() );
			if( aa )
			{
				MyFullName = GetName( b_m_Names, b_x_Names, o_o_Names );
				inputName.text = MyFullName;
			}
			else
			{
				MyFullName = GetName( g_m_Names, g_x_Names, o_o_Names );
				inputName.text = MyFullName;
			}

		}
		else if( go.name == "Zoom" )
		{
			// Zoom toggles on the exact scale 260. At 260 the model grows to 450 and moves down,
			// the background texture changes, and the _Hc objects and name field are hidden. Any
			// other scale restores the 260 layout.
			if( modelBox.transform.localScale.x == 260 )
			{
				modelBox.transform.localScale = new Vector3( 450, 450, 450 );
				modelBox.transform.localPosition = new Vector3( 0, -600, 200 );
				bg.GetComponent<UITexture>().mainTexture = Singleton<ResManager>.inst.ResLoad( "UI/Texture/Barracks/texture_bg_indistinct", typeof( Texture2D ) ) as Texture2D; ;
                _Hc.SetActive(false);
                _Hc1.SetActive(false);
                inputName.enabled = false;
			}
			else
			{
				modelBox.transform.localScale = new Vector3( 260, 260, 260 ); 
				modelBox.transform.localPosition = new Vector3( -5, -200, 200 );
				bg.GetComponent<UITexture>().mainTexture = Singleton<ResManager>.inst.ResLoad( "UI/Texture/Barracks/texture_bg", typeof( Texture2D ) ) as Texture2D; ;
                _Hc.SetActive(true);
                _Hc1.SetActive(true);
                inputName.enabled = true;
			}
		}
	}

    void MsgBoxCallback( bool isYes )
	{
		if( isYes )
		{
            // On confirmation the connection is reset before the Login scene loads.
            NET.Reconnect();
			GameManager.inst.ChangeScene( "Login" ) ;
		}
	}

	public bool aa = true;
	 IEnumerator Do()
    {
        yield return new WaitForSeconds(0.05f);
        Sz.GetComponent<UISprite>().spriteName = "button_shaizi_indistinct2";
        yield return new WaitForSeconds(0.05f);
        Sz.GetComponent<UISprite>().spriteName = "button_shaizi_indistinct3";
        yield return new WaitForSeconds(0.05f);
        Sz.GetComponent<UISprite>().spriteName = "button_shaizi";

    }

    /// <summary>
    /// Rebuilds the 3D preview. The job-name label reads selectJob while the model uses _jobName,
    /// so callers set selectJob first, as JobChange does. The old child named model is destroyed,
    /// and the new one gets that name so the next call finds it.
    /// </summary>
    public void ChangeChar( string _jobName, int lWeapon = 0, int rWeapon = 0 )
	{
        jobName.text = DataListManager.inst.GetData( "Job", selectJob ).GetString( "JobName" );
		if( modelBox.transform.Find( "model" ) )
			Destroy( modelBox.transform.Find( "model" ).gameObject );


		Data jData = DataListManager.inst.GetData( "Job", _jobName );

        desc.text = UI.WordWrap( jData.GetString( "Desc" ), 15 );

		// Female appearance ids are the same indices plus 50: ihair 1, ihairColor 3 and ieye 2
		// give 51, 53 and 52.
		if( gender == "W" )
		{
			infoId[ 0 ] = ihair + 50;
			infoId[ 1 ] = ihairColor + 50;
			infoId[ 2] = ieye + 50;
		}
		else
		{
			infoId[ 0 ] = ihair;
			infoId[ 1 ] = ihairColor;
			infoId[ 2] = ieye;
		}
		infoId[ 3 ] = lWeapon;
		infoId[ 4 ] = rWeapon;
		modelFBX = ZooUtil.MakePreviewCharacter( _jobName, infoId, modelBox.transform );
        modelFBX.name = "model";
        modelFBX.transform.localScale = new Vector3( 1, 1, 1 );
        modelFBX.transform.localRotation = Quaternion.identity;
        Actor actor = modelFBX.GetComponent<Actor>();
        actor.ShowWeapon();
        // Removes the model's BoxCollider, then starts the animation coroutine, which waits
        // briefly first.
        Destroy( modelFBX.GetComponent<BoxCollider>() );
        StartCoroutine(PlayPreviewAnim());
    }

	void OnSelectHaircolorBtn( GameObject go )
	{
        // The colour number is the second underscore-separated part of the button name. It is
        // combined with the hair index in blocks of 4, so hair 2 and colour 3 give ihairColor 3 +
        // (2 - 1) * 4 = 7.
        selectHaircolor = ZALVEROUtil.ToInt( go.name.Split( '_' )[ 1 ] );
		ihairColor = selectHaircolor + ( ihair - 1 ) * 4;
        ChangeChar( selectJob );
	}

	void OnSelectEyeBtn( GameObject go )
	{
        selectEye = ZALVEROUtil.ToInt( go.name.Split( '_' )[ 1 ] );
		ieye = selectEye ;
        ChangeChar( selectJob );
	}

	public void RefreshView()
	{
		ChangeChar( selectJob );
	}

	/// <summary>
	/// Picks one random entry from each pool and returns first pool + third pool + second pool. A
	/// pool of n names is cut into n equal slices of [0,1), and the random value's slice gives the
	/// index: with 4 names, 0.6 falls in [0.5, 0.75) and picks index 2. An empty pool leaves its
	/// part null, which the concatenation drops.
	/// </summary>
	public string GetName( string[] x_Names, string[] m_Names, string[] o_Names )
	{
		string m_UserName  = null;
		string x_UserName  = null;
		string o_o_UserName= null; 
		
		float mstep = 1.0f/m_Names.Length;
		float xstep = 1.0f/x_Names.Length;
		float o_ostep = 1.0f/o_Names.Length;

		float x1 = UnityEngine.Random.value;
		float x2 = UnityEngine.Random.value;
		float x3 = UnityEngine.Random.value;
		
		if(m_Names.Length!=0)
		{
			for(int i=0;i<m_Names.Length;i++)
			{
				if(x2>=i*mstep && x2<(i+1)*mstep)
				{
					m_UserName = m_Names[i];
					break;
				}
			}
		}

		if(x_Names.Length!=0)
		{
			for(int i=0;i<x_Names.Length;i++)
			{
				if(x1>=i*xstep && x1<(i+1)*xstep)
				{
					x_UserName = x_Names[i];
					break;
				}
			}
		}

		if(o_Names.Length != 0)
		{
			for(int i=0; i<o_Names.Length; i++)
			{
				if(x3>=i*o_ostep && x3<(i+1)*o_ostep)
				{
					o_o_UserName = o_Names[i];
					break;
				}
			}
		}
		
		return x_UserName + o_o_UserName + m_UserName ;
	}

	/// <summary>
	/// Depth-first, pre-order search. It returns node itself or the first descendant with that
	/// name, or null when node is null or nothing matches.
	/// </summary>
	Transform FindTransform( Transform node, string name )
	{
		if( node != null )
		{
			if( node.gameObject.name == name )
			{
				return node;
			}
			int chidNum = node.childCount;
			for( int index = 0; index < chidNum; ++index )
			{
				Transform trans = node.GetChild( index );
				Transform ret = FindTransform( trans, name );
				if( ret != null )
				{
					return ret;
				}
			}
		}
		
		return null;
	}

	private string STD_ANIM = "Yulan1";
	private string SHOW_ANIM = "Yulan2";
    /// <summary>
    /// Waits 0.1 s before touching the Actor. It then copies gender onto it, binds the preview
    /// weapon and plays the show animation.
    /// </summary>
    IEnumerator PlayPreviewAnim()
    {
        yield return new WaitForSeconds(0.1f);
        var actor = modelFBX.transform.GetComponent<Actor>();
        if( gender == "W" )
        {
            actor.Info.sex = "W";
        }
        else
        {
            actor.Info.sex = "M";
        }
        actor.PreviewBindWeapon();
        PlayAnim( SHOW_ANIM,true );
    }
    /// <summary>
    /// After SHOW_ANIM, a positive returned length schedules PlayPreviewStd for that many seconds.
    /// The coroutine is started and stopped by name, because StopCoroutine with a string only stops
    /// coroutines started by that string, so repeated calls replace the pending switch.
    /// </summary>
    public void PlayAnim( string anim, bool isEff = false )
    {
        var action = modelFBX.transform.GetComponent<Actor>();
        var len = action.PlayAnim( anim,false );
        if( anim == SHOW_ANIM && len > 0 ) {
            StopCoroutine( "PlayPreviewStd" );
            StartCoroutine( "PlayPreviewStd", len );
        }
    }

    /// <summary>
    /// Waits out the show animation, then plays the standby one. Because that is not SHOW_ANIM,
    /// nothing further is scheduled.
    /// </summary>
    IEnumerator PlayPreviewStd( float delay )
    {
        yield return new WaitForSeconds( delay );
        PlayAnim(STD_ANIM, true );
    }
}
