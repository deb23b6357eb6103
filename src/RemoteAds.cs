/*
 * Downloads three JSON lists of cross-promotion entries (icons, banners and full-screen CP
 * images), sorts each by priority, downloads their images and shows them in rotation on a canvas
 * that survives scene loads. Loading runs as one chain: Start schedules ResponseGetFunc, which
 * reads a remote setting that switches all three kinds together; icons load first, the end of icon
 * loading starts the banner download, and the end of banner loading starts the CP download. Each
 * stage sets a flag (isIconOn, isBannerOn, isCpOn) that the Show and click methods check. Banner
 * and CP display also call into RALNELOR, whose position and hide flags pick which objects are
 * used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class RemoteAds : MonoBehaviour {


    private static RemoteAds instance;
    //cp,icon,banner data list
    public List<CPData> cpDataObj;
    /// <summary>
    /// Each parsed list is copied into its Sorted twin in ascending priority order; display code
    /// indexes only the sorted lists, so image arrays line up with them by index.
    /// </summary>
    private List<CPData> cpSortedData = new List<CPData>();

    public List<CpBanData> BanDataObj;
    private List<CpBanData> BanSortedData = new List<CpBanData>();

    public List<CpIconData> IconDataObj;
    private List<CpIconData> IconSortedData = new List<CpIconData>();

    //MoreGamesPrefabs 
    private GameObject CPImage_Prefab, Ban_Prefab;
    public GameObject CPImage_portraitPrefab, CPImage_landscapePrefab,Banner_portraitPrefab,BottomBan_portraitPrefab,Banner_landscapePrefab,BottomBan_landscapePrefab;

    //Bg
    public GameObject PortraitBg_Top, PortraitBg_Bottom, LandScapeBgTop, LandScapeBgBottom;
    public GameObject MyIcon, MyCPImage, icon_prefab, MyBanTop, MyBanBottom,LandScape_Loading,Portrait_Loading;
    public Text Descrip;

    //Urls
    private string CpURLResponseText;
    private string iconURLResponseText;
	private string BanURLResponseText;

    //Json Urls
    private string icons_Json_Url = "https://content.example/CustomMoreGames.json";
    private string banner_Json_Url = "https://content.example/CustomBanner.json";
    private string inter_Json_Url = "https://content.example/CustomCP.json";

    //classObj
    private CPData CpObj;
    private CpBanData BanObj;
    private CpIconData IconObj;

    //Misc
    private bool added;
	private bool isHideMoreFun,isHideBanner;
    private Image[] ChangingIcons, CP_images,ChangingBan;

    //Cp Properties
    [HideInInspector]
    public bool isCpOn;
    /// <summary>
    /// Round-robin cursors into the sorted lists: IconID and Ban_ID advance on each refresh, Ad_Id
    /// advances each time a CP is closed.
    /// </summary>
    private int IconID;
    private int Ban_ID;
    private int Ad_Id;
    private int Close_wait;

    private bool isBannerShowing, isIconShowing;

	[HideInInspector]
	public bool isIconOn, isBannerOn,isFromCp;

	public static RemoteAds Instance
	{
		get
		{
			if (instance == null) {
				// Falls back to finding a scene object when Awake has not yet run, and keeps it
				// across scene loads.
				instance = FindObjectOfType<RemoteAds> ();
				if (instance && instance.gameObject) {
					DontDestroyOnLoad (instance.gameObject);
				}
			}

			return instance;
		}
	}

    void Awake()
    {
        if(Screen.orientation == ScreenOrientation.Portrait)
        {
            // The canvas reference resolution follows the orientation at startup, matching the
            // 900x1600 and 1600x900 rectangles used when CP images are cut from their textures.
            gameObject.GetComponent<CanvasScaler>().referenceResolution = new Vector2(900, 1600);
        }
        else
        {
            gameObject.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1600, 900);
        }

		// The first instance becomes the singleton; a later copy destroys its whole GameObject so
		// only one canvas remains.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} 
		else if (this != instance) {
			Destroy (gameObject);
		} 
		else {
			instance = this;
			DontDestroyOnLoad (this);
		}
    }

	// Use this for initialization
	void Start () {

        // Prefabs are chosen once here from the orientation and RALNELOR's banner position; a
        // later rotation does not change them.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
            {
                Ban_Prefab = Banner_portraitPrefab;
            }
            else
            {
                Ban_Prefab = BottomBan_portraitPrefab;
            }
            CPImage_Prefab = CPImage_portraitPrefab;
        }
        else
        {
            CPImage_Prefab = CPImage_landscapePrefab;
            if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
            {
                Ban_Prefab = Banner_landscapePrefab;
            }
            else
            {
                Ban_Prefab = BottomBan_landscapePrefab;
            }
        }

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log("Error. Check internet connection!");
		}
        else
        {
			// Loading is only started when some network is reachable; otherwise nothing is
			// downloaded and every On flag stays false.
			Invoke("ResponseGetFunc",0.1f);
          
        }

	}

    public void ResponseGetFunc()
    {
        //setting cp and icons 
        bool cp = RemoteSettings.GetBool("EnableCustomCp");


        // One remote flag drives all three kinds, so either icons, banners and CP all load or none
        // do, and banner and CP loading depend on the icon stage finishing.
        if (cp)
        {
            RALNELOR.Instance.EnableCustomCP = true;
            RALNELOR.Instance.EnableCustomIcon = true;
            RALNELOR.Instance.EnableCustomBanner = true;
        }
        else
        {
            RALNELOR.Instance.EnableCustomCP = false;
            RALNELOR.Instance.EnableCustomIcon = false;
            RALNELOR.Instance.EnableCustomBanner = false;
        }

        if (RALNELOR.Instance.EnableCustomIcon)
        {
            StartCoroutine(IconResponseGet());
        }

    }

	//inter data
	IEnumerator ResponseGet()
	{
		//Load from Url
		WWW URLResponse = new WWW(inter_Json_Url);
		// Runs last in the chain, started from LoadBanImages. Each JSON array element becomes a
		// CPData unless its packageName equals this app's identifier, so the running app never
		// promotes itself.
		yield return URLResponse;

		CpURLResponseText = URLResponse.text;

		//Json URL response parse
		var N = JSONNode.Parse(CpURLResponseText);
		for (int i = 0; i < N.Count; i++) {
			CpObj = new CPData();
			string gamepackage = N [i] ["packageName"].Value;
			if (gamepackage != Application.identifier) {
				CpObj.CpGamePackage = N [i] ["packageName"].Value;
				// int.Parse throws on a missing or non-numeric value, which ends the coroutine
				// before CpSortList runs.
				CpObj.CpPriority = int.Parse (N [i] ["priority"].Value);
				CpObj.CloseBtnWait = int.Parse (N [i] ["skipTime"].Value);
                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    CpObj.CpimageAdress = N[i]["PortraitCPimageAdress"].Value;
                }
                else
                {
                    CpObj.CpimageAdress = N[i]["LandscapeCPimageAdress"].Value;
                }
                
				CpObj.CpDescription = N[i] ["description"].Value;

				cpDataObj.Add (CpObj);
			}
		}

		CpSortList ();
	}

	//icon data
	IEnumerator IconResponseGet()
	{
		//Load from Url
		WWW URLResponse = new WWW(icons_Json_Url);
		// First download in the chain; it is skipped entirely when the custom icon flag is off.
		yield return URLResponse;

		iconURLResponseText = URLResponse.text;

		//Json URL response parse
		var N = JSONNode.Parse(iconURLResponseText);
        for (int i = 0; i < N.Count; i++)
        {
            IconObj = new CpIconData();
            string gamepackage = N[i]["packageName"].Value;
			if (gamepackage != Application.identifier) {
				IconObj.iconPriority = int.Parse (N [i] ["priority"].Value);
				IconObj.iconGamePackage = N [i] ["packageName"].Value;
				IconObj.iconImageAdress = N [i] ["imageAdress"].Value;
				// Invariant culture makes a value such as "1.5" parse the same on devices whose
				// locale uses a decimal comma.
				IconObj.iconRefrestTime = float.Parse (N [i] ["refreshTime"].Value, System.Globalization.CultureInfo.InvariantCulture);

				IconDataObj.Add (IconObj);
            }
		}

		IconSortList ();
	}

	IEnumerator BanResponseGet()
	{
		WWW URLResponse = new WWW(banner_Json_Url);
		// Started from LoadIcons. Banner entries take a portrait or landscape image address
		// depending on the orientation at download time.
		yield return URLResponse;

		BanURLResponseText = URLResponse.text;

		//Json URL response parse
		var N = JSONNode.Parse(BanURLResponseText);
		for (int i = 0; i < N.Count; i++) {
			BanObj = new CpBanData();
			string gamepackage = N [i] ["packageName"].Value;
			if (gamepackage != Application.identifier) {
				BanObj.BanPriority = int.Parse (N [i] ["priority"].Value);
				BanObj.BanGamePackage = N [i] ["packageName"].Value;
                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    BanObj.BanImageAdress = N[i]["PortraitBANimageAdress"].Value;
                }
                else
                {
                    BanObj.BanImageAdress = N[i]["LandscapeBANimageAdress"].Value;
                }
				BanObj.BanRefrestTime = float.Parse (N [i] ["refreshTime"].Value, System.Globalization.CultureInfo.InvariantCulture);

				BanDataObj.Add (BanObj);
			}
		}

		BanSortList ();
	}

    //sorting icons
    public void IconSortList()
    {
        // Insertion sort: each entry goes before the first sorted entry with a strictly greater
        // priority, so equal priorities keep their JSON order. Example: priorities 2, 1, 2 give
        // [2], then [1, 2], then [1, 2, 2], with the second 2 placed after the first.
        for (int i = 0; i < IconDataObj.Count; i++)
        {
            added = false;

            for (int j = 0; j < IconSortedData.Count; j++)
            {
                if (IconDataObj[i].iconPriority.CompareTo(IconSortedData[j].iconPriority) < 0)
                {
                    IconSortedData.Insert(j, IconDataObj[i]);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                IconSortedData.Add(IconDataObj[i]);
            }
        }

        StartCoroutine(LoadIcons());
    }

    IEnumerator LoadIcons()
    {
        // One Image per sorted entry, created under MyIcon and filled as each download finishes,
        // so index i matches IconSortedData[i].
        ChangingIcons = new Image[IconSortedData.Count];
        for (int i = 0; i < IconSortedData.Count; i++)
        {
            GameObject DisplayIcon = Instantiate(icon_prefab, MyIcon.transform.position, Quaternion.Euler(0, 0, 0));
            DisplayIcon.SetActive(true);
            DisplayIcon.transform.parent = MyIcon.transform;
            ChangingIcons[i] = DisplayIcon.GetComponent<Image>();

            using (WWW www = new WWW(IconSortedData[i].iconImageAdress))
            {
                yield return www;
                // The sprite is cut as a 512x512 region from the downloaded texture with its pivot
                // on the right edge.
                ChangingIcons[i].overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, 512, 512), new Vector2(1f, 0.5f));
                ChangingIcons[i].transform.localScale = new Vector3(1f, 1f, 1f);
                ChangingIcons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                // The package name is stored as the object's name; the click handlers read it back
                // to build the store link.
                ChangingIcons[i].name = IconSortedData[i].iconGamePackage;
            }
        }
        isIconOn = true;
        if (RALNELOR.Instance.EnableCustomIcon && !isHideMoreFun)
        {
            ShowCustomIcon();
        }

        // Banner loading starts only after every icon image has been downloaded.
        if (RALNELOR.Instance.EnableCustomBanner)
        {
            StartCoroutine(BanResponseGet());
        }

        MyIcon.SetActive(true);
    }

    /// <summary>
    /// Shows one icon at a time for its own refreshTime seconds, then advances IconID. It restarts
    /// itself by string name so StopCoroutine("ChangeMoreGameIcon") in the hide and click handlers
    /// can stop it.
    /// </summary>
    IEnumerator ChangeMoreGameIcon()
    {
        if (!isHideMoreFun)
        {
            isIconShowing = true;
            //refresh rate
            float refrestRate = IconSortedData[IconID].iconRefrestTime;
            //Turning off all images
            for (int i = 0; i < ChangingIcons.Length; i++)
            {
                ChangingIcons[i].GetComponent<Image>().enabled = false;
            }
            //Turing on current Icon
            ChangingIcons[IconID].GetComponent<Image>().enabled = true;
            MyIcon.transform.parent.GetComponent<Button>().enabled = true;
            MyIcon.transform.parent.name = ChangingIcons[IconID].name;

            // Wraps to the start: with three icons IconID goes 0, 1, 2, 0.
            if (IconID < ChangingIcons.Length - 1)
            {
                IconID++;
            }
            else
            {
                IconID = 0;
            }

            yield return new WaitForSeconds(refrestRate);
            StartCoroutine("ChangeMoreGameIcon");
        }
    }

    public void ShowCustomIcon()
    {
		isHideMoreFun = false;
        // isIconShowing keeps a second call from starting a second cycle; before LoadIcons
        // finishes isIconOn is false and only the hide flag is cleared.
        if (!isIconShowing && isIconOn)
        {
            isIconShowing = true;
			MyIcon.transform.parent.gameObject.SetActive (true);
            StartCoroutine("ChangeMoreGameIcon");
        }

    }

    public void HideCustomIcon()
    {
		// The hide flag is set even when nothing is showing, so LoadIcons will not auto-show icons
		// later.
		isHideMoreFun = true;
        if (isIconShowing)
        {
            isIconShowing = false;
            StopCoroutine("ChangeMoreGameIcon");
            for (int i = 0; i < ChangingIcons.Length; i++)
            {
                MyIcon.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void OnIconClick(GameObject gameName)
    {
        if (isIconOn)
        {
            // Restarting right after opening the store shows the next icon at once instead of
            // waiting out the refresh time.
            StopCoroutine("ChangeMoreGameIcon");
            Application.OpenURL("market://details?id=" + gameName.name);
            StartCoroutine("ChangeMoreGameIcon");
        }
    }

    //sorting CP 
    public void CpSortList()
    {
        for (int i = 0; i < cpDataObj.Count; i++)
        {
            added = false;

            for (int j = 0; j < cpSortedData.Count; j++)
            {
                if (cpDataObj[i].CpPriority.CompareTo(cpSortedData[j].CpPriority) < 0)
                {
                    cpSortedData.Insert(j, cpDataObj[i]);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                cpSortedData.Add(cpDataObj[i]);
            }
        }

        // CP images are loaded here; isCpOn only becomes true after every image has finished.
        if (RALNELOR.Instance.EnableCustomCP)
        {
            StartCoroutine(LoadImage());
        }

    }

	IEnumerator LoadImage()
	{
		CP_images = new Image[cpSortedData.Count];
		for (int i = 0; i < cpSortedData.Count; i++) {
			GameObject DisplayCPimage = Instantiate (CPImage_Prefab);
			DisplayCPimage.transform.SetParent (MyCPImage.transform, false);
			CP_images [i] = DisplayCPimage.GetComponent<Image> ();

			// Portrait CP images are cut as 900x1600 and landscape as 1600x900, so the texture
			// must be at least that large.
			using (WWW www = new WWW (cpSortedData [i].CpimageAdress)) {
				yield return www;
                    if (Screen.orientation == ScreenOrientation.Portrait)
                    {
                        CP_images[i].overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, 900, 1600), new Vector2(1f, 1f));
                    }
                    else
                    {
                        CP_images[i].overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, 1600, 900), new Vector2(1f, 1f));
                    }
                    
					CP_images [i].name = cpSortedData [i].CpGamePackage;
			}
		}

		isCpOn = true;
	}

    //show cp
    public void ShowCustomCP()
    {
        if (isCpOn)
        {
			// isFromCp keeps HideLoading from removing the camera collider added by ShowLoading;
			// onCloseClick removes it instead.
			isFromCp = true;
			HideLoading ();
			if (!RALNELOR.Instance.isHideAllBanner) {
				RALNELOR.Instance.HideBanner ();
			}
            // Every CP image and its children are hidden first so only the entry at Ad_Id is
            // visible.
            for (int i = 0; i < CP_images.Length; i++)
            {
                CP_images[i].GetComponent<Image>().enabled = false;
                CP_images[i].GetComponent<Button>().enabled = false;
                CP_images[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
                for (int j = 0; j < CP_images[i].transform.childCount; j++)
                {
                    CP_images[i].transform.GetChild(j).gameObject.SetActive(false);
                }
            }


            Descrip.text = cpSortedData[Ad_Id].CpDescription;
            CP_images[Ad_Id].GetComponent<Image>().enabled = true;
            CP_images[Ad_Id].GetComponent<Button>().enabled = true;
            CP_images[Ad_Id].transform.GetChild(0).gameObject.SetActive(true);
            
            // The countdown starts from the entry's skipTime value.
            Close_wait = cpSortedData[Ad_Id].CloseBtnWait;
            CP_images[Ad_Id].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine("ShowCloseBtn");
        }
    }

    /// <summary>
    /// Writes the remaining seconds to the countdown text, waits one second and restarts itself by
    /// name until the count reaches zero. Example: skipTime 3 shows 3, 2, 1, then after the third
    /// second the first child's children are turned on and the countdown child is turned off.
    /// </summary>
    IEnumerator ShowCloseBtn()
    {
        CP_images[Ad_Id].transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = Close_wait.ToString();
        yield return new WaitForSeconds(1f);
        Close_wait = Close_wait - 1;

        if (Close_wait <= 0)
        {
            for (int i = 0; i < CP_images[Ad_Id].transform.childCount; i++)
            {
                CP_images[Ad_Id].transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
                CP_images[Ad_Id].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            StartCoroutine("ShowCloseBtn");
        }
    }

    public void OnImageClick(GameObject gameName)
    {
        // Closing first hides the CP, restores the banner and advances Ad_Id before the store page
        // is opened.
        onCloseClick();
        Application.OpenURL("market://details?id=" + gameName.name);

    }

    public void onCloseClick()
    {
        StopCoroutine("ShowCloseBtn");
        Destroy(Camera.main.gameObject.GetComponent<BoxCollider>());
		isFromCp = false;
		Descrip.text = string.Empty;
        // Removing the collider here ends the blocking that ShowLoading began and ShowCustomCP
        // kept in place.
        CP_images[Ad_Id].GetComponent<Image>().enabled = false;
        CP_images[Ad_Id].GetComponent<Button>().enabled = false;
        for (int i = 0; i < CP_images[Ad_Id].transform.childCount; i++)
        {
            CP_images[Ad_Id].transform.GetChild(i).gameObject.SetActive(false);
        }
		if (!RALNELOR.Instance.isHideAllBanner) {
			RALNELOR.Instance.ShowBanner ();
		}

        // Advancing after each close shows the next CP by priority next time, wrapping to the
        // first after the last.
        if (Ad_Id < CP_images.Length - 1)
        {
            Ad_Id++;
        }
        else
        {
            Ad_Id = 0;
        }

    }

	//sorting Banner 

	public void BanSortList()
	{
		// Same stable priority insertion as IconSortList, then starts downloading banner images.
		for (int i = 0; i < BanDataObj.Count; i++)
		{
			added = false;

			for (int j = 0; j < BanSortedData.Count; j++)
			{
				if (BanDataObj[i].BanPriority.CompareTo(BanSortedData[j].BanPriority) < 0)
				{
					BanSortedData.Insert(j, BanDataObj[i]);
					added = true;
					break;
				}
			}
			if (!added)
			{
				BanSortedData.Add(BanDataObj[i]);
			}
		}

		StartCoroutine(LoadBanImages());
	}

	IEnumerator LoadBanImages()
	{
		ChangingBan = new Image[BanSortedData.Count];
		for (int i = 0; i < BanSortedData.Count; i++)
		{
			GameObject DisplayBan = Instantiate(Ban_Prefab);
            // Banners are parented under the top or bottom holder according to RALNELOR's banner
            // position.
            if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
            {
                DisplayBan.transform.SetParent(MyBanTop.transform, false);
            }
            else
            {
                DisplayBan.transform.SetParent(MyBanBottom.transform, false);
            }
			ChangingBan[i] = DisplayBan.GetComponent<Image>();

			using (WWW www = new WWW(BanSortedData[i].BanImageAdress))
			{
				yield return www;
                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    // Portrait banners are cut as 737x116 and landscape ones as 1357x90 from the
                    // downloaded texture.
                    ChangingBan[i].overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, 737, 116), new Vector2(1f, 1f));
                }
                else
                {
                    ChangingBan[i].overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, 1357f, 90f), new Vector2(1f, 1f));
                }
                
				ChangingBan[i].name = BanSortedData[i].BanGamePackage;
				DisplayBan.SetActive (true);
			}
		}
		isBannerOn = true;
		// Once banners are ready, and nothing has hidden them and RALNELOR reports no banner open,
		// RALNELOR's banner is hidden and shown again.
		if (RALNELOR.Instance.EnableCustomBanner && !isHideBanner && !RALNELOR.Instance.isHideAllBanner && !RALNELOR.Instance.isBannerOpened)
		{
            RALNELOR.Instance.HideBanner();
            RALNELOR.Instance.ShowBanner();
		}
        if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
        {
            MyBanTop.SetActive(true);
        }
        else
        {
            MyBanBottom.SetActive(true);
        }

        //cp
        if (RALNELOR.Instance.EnableCustomCP)
        {
            // CP loading is the last stage and only begins after every banner image has loaded.
            StartCoroutine(ResponseGet());
        }
	}

	/// <summary>
	/// Shows one banner and its two children at a time for its refreshTime, turns on the background
	/// for the current orientation and position, advances Ban_ID with wraparound, then after the
	/// wait hides and re-shows RALNELOR's banner and restarts itself by name. Hiding during the
	/// wait stops the cycle.
	/// </summary>
	IEnumerator ChangeBanImage()
	{
		if (!RALNELOR.Instance.isHideAllBanner && !isHideBanner) {
			isBannerShowing = true;
			//refresh rate
			float refrestRate = BanSortedData [Ban_ID].BanRefrestTime;
			//Turning off all images
			for (int i = 0; i < ChangingBan.Length; i++) {
				ChangingBan [i].GetComponent<Image> ().enabled = false;
				ChangingBan [i].GetComponent<Button> ().enabled = false;
				ChangingBan [i].transform.GetChild (0).gameObject.SetActive (false);
                ChangingBan[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			//Turning on current banner
			ChangingBan [Ban_ID].GetComponent<Image> ().enabled = true;
			ChangingBan [Ban_ID].GetComponent<Button> ().enabled = true;
			ChangingBan [Ban_ID].transform.GetChild (0).gameObject.SetActive (true);
             ChangingBan[Ban_ID].transform.GetChild(1).gameObject.SetActive(true);
            if (Screen.orientation == ScreenOrientation.Portrait)
            {
                if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
                {
                    PortraitBg_Top.SetActive(true);
                }
                else
                {
                    PortraitBg_Bottom.SetActive(true);
                }
            }
            else
            {
                if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
                {
                    LandScapeBgTop.SetActive(true);
                }
                else
                {
                    LandScapeBgBottom.SetActive(true);
                }
            }
            if (Ban_ID < ChangingBan.Length - 1)
            {
                Ban_ID++;
            }
            else
            {
                Ban_ID = 0;
            }
            

            yield return new WaitForSeconds(refrestRate); 
			if (!RALNELOR.Instance.isHideAllBanner && !isHideBanner) {
                RALNELOR.Instance.HideBanner();
                RALNELOR.Instance.ShowBanner();
				StartCoroutine ("ChangeBanImage");
			}
        }
	}

	public void ShowCustomBanner()
	{
		isHideBanner = false;
        RALNELOR.Instance.isHideAllBanner = false;
		// The cycle starts only once banners are loaded, no cycle is already running and RALNELOR
		// reports no banner open; clearing isHideAllBanner also affects RALNELOR's own banner
		// checks.
		if (!isBannerShowing && !RALNELOR.Instance.isBannerOpened && isBannerOn)
		{
			if (!isHideBanner || !RALNELOR.Instance.isHideAllBanner) {
				StartCoroutine ("ChangeBanImage");
			}
		}

	}

	public void HideCustomBanner()
	{
		// The flag is set even when nothing is showing, so LoadBanImages will not start banners
		// later.
		isHideBanner = true;
		if (isBannerShowing)
		{
            //banner
            if(Screen.orientation == ScreenOrientation.Portrait)
            {
                if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
                {
                    PortraitBg_Top.SetActive(false);
                }
                else
                {
                    PortraitBg_Bottom.SetActive(false);
                }
            }
            else
            {
                if (RALNELOR.Instance.bannerPosition == RALNELOR.BannerPosition.TOP)
                {
                    LandScapeBgTop.SetActive(false);
                }
                else
                {
                    LandScapeBgBottom.SetActive(false);
                }
            }
			isBannerShowing = false;
			StopCoroutine("ChangeBanImage");
			for (int i = 0; i < ChangingBan.Length; i++)
			{
				ChangingBan[i].GetComponent<Image>().enabled = false;
				ChangingBan[i].GetComponent<Button>().enabled = false;
				ChangingBan[i].transform.GetChild(0).gameObject.SetActive(false);
                ChangingBan[i].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
	}


	public void OnBanClick(GameObject gameName)
	{
		if (isBannerOn) {
			// Restarting immediately after opening the store moves on to the next banner without
			// waiting.
			StopCoroutine("ChangeBanImage");
			Application.OpenURL("market://details?id=" + gameName.name);
			StartCoroutine("ChangeBanImage");
		}
	}


	public void ShowLoading()
	{
		// A 10x10 collider is added to the main camera for the duration of the loading display;
		// HideLoading removes it unless a CP is showing.
		BoxCollider b = Camera.main.gameObject.AddComponent<BoxCollider> ();
		b.size = new Vector3 (10, 10, 0);
		b.center = new Vector3 (0, 0, 5);

        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            Portrait_Loading.SetActive(true);
            Portrait_Loading.transform.GetChild(0).GetComponent<Animator>().Play("BarAnim", -1, 0);
        }
        else
        {
            LandScape_Loading.SetActive(true);
            LandScape_Loading.transform.GetChild(0).GetComponent<Animator>().Play("BarAnim", -1, 0);
        }
		// HideLoading runs automatically after three seconds even if nothing else calls it.
		Invoke ("HideLoading", 3);
	}

	public void HideLoading()
	{
		// While a CP is open the collider stays until onCloseClick destroys it.
		if (!isFromCp) {
			Destroy (Camera.main.gameObject.GetComponent<BoxCollider> ());
		}

        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            Portrait_Loading.SetActive(false);
        }
        else
        {
            LandScape_Loading.SetActive(false);
        }
	}


}
