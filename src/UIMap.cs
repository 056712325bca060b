/*
 * Drives one world-map marker that shows either a pop bubble (mission logo, emoji, avatar or a
 * named icon) or a countdown progress bar, plus a land pop with a number or icon. The public Show
 * methods first return early unless the player is in their own map, then choose pop or bar and
 * call private setters that load sprites by name through UIManager. A countdown stores its end
 * time in server milliseconds through StartCoolDown, and LateUpdate then refreshes the text and
 * slider about once a second. When the end passes, LateUpdate hides the bar and destroys the
 * object if ShowMapUI asked it to. The last pop animation name is kept so that OnEnable can apply
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class UIMap : MonoBehaviour
{
	public GameObject Pop;
	public Image PopMissionLogo;
	public Image PopBg;
	public Image PopEmojiBoom;
	public Image PopEmojiLogo;
	public Image PopAvatarLogo;
	public Animation PopAnimation;
	/// <summary>
	/// Last name given to SetPopAnimation; null means the pop animation is stopped. OnEnable passes
	/// it back to SetPopAnimation.
	/// </summary>
	private string m_curPopAniName = null;
	/// <summary>
	/// Written by SetKey and returned by GetKey.
	/// </summary>
	public long m_key = 0;
	public GameObject ProgressBar;
	public Slider PBSlider;
	public Text PBText;
	public Image PBLogo;
	public Image PBBg;
	public Image BarBg;
	public Image PBHeroIcon;
	public Image PBTitleIcon;
    private Image m_PBPetIcon;
	public GameObject PBDebuff;
    private Image m_PBMainShipIcon;
	public Transform targetTransform = null; //看向的地面目标
	public GameObject LandPop;
	
	public Image LandPopBg;
	public Image LandPopIcon;
	public Text LandPopNum;

	/// <summary>
	/// Whole seconds left, counted down by DoCountDown.
	/// </summary>
	private int leaveSeconds;
	/// <summary>
	/// Time left in milliseconds when StartCoolDown ran.
	/// </summary>
	private double leaveTime;
	/// <summary>
	/// Full span of the countdown in milliseconds; SetProgressbarValue divides by it to fill the
	/// slider.
	/// </summary>
	private int totalSeconds;
	private double totalTime;
	/// <summary>
	/// Countdown end in server milliseconds; LateUpdate compares it with the current time
	/// multiplied by 1000.
	/// </summary>
	private double endTime;
	/// <summary>
	/// Taken from the third part of a MissionEmoji argument string.
	/// </summary>
	private double emojiEndTime;
	public UIType uiType;
	/// <summary>
	/// Set by StartCoolDown only when time remains; while it is true, LateUpdate refreshes the bar.
	/// </summary>
	private bool isUpdatePB;
	/// <summary>
	/// Set by ShowMapUI; LateUpdate destroys the whole GameObject when the countdown ends if this
	/// is true.
	/// </summary>
	private bool isNeedDestroySelf;
	private float t_emojiBoom;
	/// <summary>
	/// Server time in seconds of the last refresh done by LateUpdate; 0 after a countdown ends.
	/// </summary>
	private double prev_update_time;
	public float emojiBoomUVSpeed = 15f;
	private string animName_jump = "TaskBox_Animation";
	private Vector2[] uvList = new Vector2[]
	{
		new Vector2(0f, 0.6666667f), new Vector2(0.33333334f, 0.6666667f), new Vector2(0.6666667f, 0.6666667f),
		new Vector2(0f, 0.33333334f), new Vector2(0.33333334f, 0.33333334f), new Vector2(0.6666667f, 0.33333334f),
		new Vector2(0f, 0f), new Vector2(0.33333334f, 0f), new Vector2(0.33333334f, 0f)
	};

    /// <summary>
    /// SetMarchIconShow compares its argument with these three values; any other value, such as -1,
    /// hides all three icons.
    /// </summary>
    private int marchIconTypeHero = 0; //英雄
    private int marchIconTypePet = 1; //宠物
    private int marchIconTypeMainShip = 2; //战机

    private const float k_UISuperMineScaleOneHeight = 45;

	private Image PBPetIcon
	{
		get
		{
			// Found once under PBBg and cached. If PBBg has no child with this name, FindChild
			// gives null and GetComponent fails; if the child has no Image, the lookup runs again
			// on every access.
			if (m_PBPetIcon == null) {
				Transform iconTransform = PBBg.transform.FindChild ("TypePetLogo");
				m_PBPetIcon = iconTransform.GetComponent<Image>();
			}
			return m_PBPetIcon;
		}
	}

    private Image PBMainShipIcon
	{
		get
		{
			if (m_PBMainShipIcon == null) {
				Transform iconTransform = PBBg.transform.FindChild ("TypeMainShipLogo");
				m_PBMainShipIcon = iconTransform.GetComponent<Image>();
			}
			return m_PBMainShipIcon;
		}
	}

	void LateUpdate()
	{
		if(isUpdatePB)
		{
			// The check uses the absolute difference, so the bar also refreshes when server time
			// jumps back by a second or more.
			double nowTime=GameUtils.ServerTimeSec;
			//限定1秒执行1次，反正也没有秒以下的时间显示
			if(Mathf.Abs((float)(nowTime-prev_update_time))<1)
				return;
			
			prev_update_time = nowTime;
			// endTime is in milliseconds, so the seconds value is scaled before the two are
			// compared.
			double nowTimeMS=nowTime*1000f;
			if(nowTimeMS<=endTime)
			{
				SetProgressbarValue(endTime-nowTimeMS);
			}
			else
			{
				isUpdatePB = false;
				// Clearing this lets the next countdown refresh on its first LateUpdate.
				prev_update_time=0;
				ProgressBar.SetActive(false);
				if(isNeedDestroySelf)
					Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Takes one second off leaveSeconds per wait, passes the new value to SetProgressbarValue, and
	/// calls OnCoolDownEnd once it reaches 0. If leaveSeconds is already 0, the bar is hidden at
	/// once.
	/// </summary>
	IEnumerator DoCountDown()
	{		
		while(leaveSeconds>0)
		{
			yield return YieldHelper.GetWaitForSeconds(1.0f);
			leaveSeconds --;
			SetProgressbarValue(leaveSeconds);
		}
		
		OnCoolDownEnd();
	}
	
	/// <summary>
	/// The total is measured from now, so the slider starts empty. Example: end 60000, now 15000
	/// gives a total and time left of 45000 ms, and the slider shows 0.
	/// </summary>
	public void StartCoolDown(double endT)
	{

		endTime=endT;
		totalTime=endT-GameUtils.ServerTimeMSec;
		leaveTime=totalTime;
		//if not check leaveTime<0, will show as 23:59:59 for 1 time
		SetProgressbarValue(leaveTime);
		// When the end has already passed, the text is still written once, but LateUpdate is not
		// switched on.
		if(leaveTime>0)
			isUpdatePB=true;
	}
	
	/// <summary>
	/// The total runs from the given start, so the slider shows how much has elapsed. Example:
	/// start 0, end 60000, now 15000 gives 45000 ms left and a slider value of 0.25.
	/// </summary>
	public void StartCoolDown(double startT,double endT)
	{
		endTime=endT;
		totalTime= endT-startT;
		leaveTime = endT-GameUtils.ServerTimeMSec;
		//if not check leaveTime<0, will show as 23:59:59 for 1 time
		SetProgressbarValue(leaveTime);
		if(leaveTime>0)
			isUpdatePB=true;
	}

	private void Awake()
	{
		// Loads the font from the bundle and gives it to the land pop number text.
		Font font = BundleManager.Instance.GetObject("Font", "V4-303", true) as Font;
		LandPopNum.font = font;
		
	}
	
	public void UpdateMarchBg(int pbBgType)
	{
		// Each case sets the matching head background and bar sprites together.
		switch(pbBgType)
		{
			case 0: //Blue
				SetPBBg("v4_HeroHead_bg_blue");
				SetBarBg("ProcessBarBlue");
				break;
			case 1: //White
				SetPBBg("v4_HeroHead_bg_white");
			    SetBarBg("ProcessBarWhite2");
			    break;
			case 2: //Yellow
				SetPBBg("v4_HeroHead_bg_yellow");
			    SetBarBg("ProcessBarYellow");
			    break;
			case 3: //Red
				SetPBBg("v4_HeroHead_bg_red");
			    SetBarBg("ProcessBarRed");
			    break;
			// Types 3, 4 and 5 all use the red pair.
			case 4:  //Red
				SetPBBg("v4_HeroHead_bg_red");
			    SetBarBg("ProcessBarRed");
			    break;
		    case 5:  //Red
				SetPBBg("v4_HeroHead_bg_red");
			    SetBarBg("ProcessBarRed");
			    break;
			case 6:  //Green
				SetPBBg("v4_HeroHead_bg_green");
			    SetBarBg("ProcessBarGreen");
			    break;
			// For an unknown type only the error is logged, and the sprites keep their earlier
			// values.
			default:
				Debug.LogError("Error background type");
				break;
		}
	}
	
	private void OnCoolDownEnd()
	{
		ProgressBar.SetActive(false);
		
	}

	/// <summary>
	/// Reused by GetLeaveTimeText; setting Length to 0 clears it before each new string.
	/// </summary>
	private StringBuilder sb = new StringBuilder(8);

	/// <summary>
	/// leaveT is in milliseconds. Text and slider are written only while their GameObjects are
	/// active, so a part hidden by ShowProgress is not updated. totalTime must not be zero, because
	/// it is the divisor.
	/// </summary>
	private void SetProgressbarValue(double leaveT)
	{
		if (PBText != null && PBText.gameObject.activeSelf)
		{
			PBText.text = GetLeaveTimeText(leaveT);
		}
		if (PBSlider != null && PBSlider.gameObject.activeSelf)
		{
			// Example: totalTime 10000 and leaveT 2500 give 1 - 0.25 = 0.75.
			PBSlider.value = (float)(1 - leaveT / totalTime);
		}
	}

	/// <summary>
	/// Each flag switches one part of the bar: icon background, slider and time text.
	/// </summary>
	public void ShowProgress(bool showIcon = true, bool showProgressBar = true, bool showTime = true)
	{
		GameObject bgGo = null;
		if (PBBg != null){
			bgGo = PBBg.gameObject;
			GameUtils.TrySetAcitve(PBBg.gameObject, showIcon);
		}
		if (PBSlider != null)
		{
			GameUtils.TrySetAcitve(PBSlider.gameObject, showProgressBar);
		}
		if (PBText != null)
		{
			GameObject go = PBText.gameObject;
			// The icon background moves only when the time text actually changes state: to x
			// -0.377 when the text shows, and back to 0 when it hides.
			if (go.activeSelf != showTime){
				go.SetActive(showTime);
				if (bgGo != null){
					Transform tr = bgGo.transform;
					var tmp = tr.localPosition;
					tmp.x = showTime ? -0.377f : 0;
				
					tr.localPosition = tmp;
				}
			}
		}
	}

	private string GetLeaveTimeText(double leaveT)
	{
		// The cast applies to leaveT before the division. Example: 3725500 ms gives 3725 s, so 5
		// seconds, 62 minutes, then 2 minutes and 1 hour, which reads "01:02:05".
		int tmpLeaveTime = (int)leaveT / 1000;
		int seconds = tmpLeaveTime % 60;
		tmpLeaveTime /= 60;
		int minutes = tmpLeaveTime % 60;
		tmpLeaveTime /= 60;
		// Hours do not wrap at 24, so 90000000 ms reads "25:00:00".
		int hours = tmpLeaveTime;

		sb.Length = 0;
		sb.AppendFormat("{0:00}", hours).Append(":").AppendFormat("{0:00}", minutes).Append(":").AppendFormat("{0:00}", seconds);
		
		return sb.ToString();
	}

	public void ShowMapUI(MissionTipData data,int dataCount,bool needDestroySelf=false)
	{
		// Outside the player's own map, only MarchTroop tips go on.
		if (!WorldMapMgr.getInstance().isInMyMap() && data.m_key2 != "MarchTroop")
		{
			return;
		}
		// Stored here and read by LateUpdate when the countdown ends.
		isNeedDestroySelf = needDestroySelf;
		
		if(TutorialMgr.getInstance().IsTutorialOffLine())
		{
		}
		
	    if (data.m_key1 == "Mission" || data.m_key1 == "MissionEmoji" || data.m_key1 == "MissionAvatar")
		{
			//血条移动
			if(dataCount!=1&&GameUtils.ServerTimeMSec<endTime-500)
			{
				// This only runs when there is more than one tip and the countdown is more than
				// 500 ms from its end. It lifts the pop to local y 0.4 and keeps x and z.
				Pop.transform.localPosition = new Vector3(Pop.transform.localPosition .x, 0.4f, Pop.transform.localPosition .z);
			}
			
			// The pop opens at scale 1 and the bar is hidden before SetPop fills in the content.
			SetPopActive(true, 1);
			ProgressBar.SetActive(false);
			SetPop(data,dataCount);
		}
		else if (data.m_key1 == "ProgressBar")
		{
			// The debuff mark is set before SetProgressbar starts the countdown and picks the
			// icons.
			ProgressBar.SetActive(true);
			SetPBDebuff(data.isShowPBDebuff);
            SetProgressbar(data,dataCount);
        }
    }

	//超级矿
	public void ShowSuperMineMapUI(string[] args)
	{
		if (!WorldMapMgr.getInstance().isInMyMap()) {
			return;
		}

		// Four parts give a pop only, with the march type in the fourth part. Six parts give a
		// progress bar with start, end and type in parts 4 to 6. Any other length does nothing.
		// int.Parse and double.Parse throw on text that is not a number.
		if (args.Length == 4) {
			int marchType = int.Parse(args[3]);
			SetPopActive(true, 1);
			ProgressBar.SetActive(false);
			SetSuperminePop(marchType);
		}
		if (args.Length == 6) {
			double startTime = double.Parse(args[3]);
			// This local hides the endTime field; SetSupermineProgressbar stores it in the field.
			double endTime = double.Parse(args[4]);

			int marchType = int.Parse(args[5]);
			SetPopActive(false, 1);
			ProgressBar.SetActive(true);
			SetSupermineProgressbar(marchType, startTime, endTime);
		}
    }

	//要塞
	public void ShowFortMapUI(string[] args)
	{
		if (!WorldMapMgr.getInstance().isInMyMap()) {
			return;
		}
		
		// The start and end times are read from the fifth and sixth parts, so args needs at least
		// six entries.
		double startTime = double.Parse(args[4]);
		double endTime = double.Parse(args[5]);
		SetPopActive(false, 1);
		ProgressBar.SetActive(true);
		SetFortProgressbar(startTime, endTime);
	}
	
	//发币炸弹人
	public void ShowBTowerMapUI(int state)
	{
		if (!WorldMapMgr.getInstance().isInMyMap()) {
			return;
		}
		SetPopActive(true, 1);
		ProgressBar.SetActive(false);
		SetBTowerPop(state);
		// A LodUIMap component is needed on the same GameObject, or GetComponent returns null and
		// this line throws.
		GetComponent<LodUIMap>().isNeedUpdateOnce = true;
	}

	public void ShowCityResUI(string name)
	{
		if (!WorldMapMgr.getInstance().isInMyMap()) {
			return;
		}
		SetPopActive(true, 1);
		ProgressBar.SetActive(false);
		SetCityResPop(name);
		GetComponent<LodUIMap>().isNeedUpdateOnce = true;
    }

	private void SetPop(MissionTipData data, int dataCount)
	{
		// With a single tip, only the pop is shown; with more, the visibility set by the caller
		// stays as it is.
		if (dataCount == 1)
		{
			SetPopActive(true, 1);
			ProgressBar.SetActive(false);
			LandPop.SetActive(false);
		}

		if (data.m_key1 == "Mission" && data.m_args == "New")
		{
			SetPopAnimation(null);
			
			// Shrinks the logo rect before the new-mission sprite and jump animation are applied.
			PopMissionLogo.rectTransform.sizeDelta = new Vector2(0.3f, 0.3f);
			SetPopAvatarLogoShow(false);
			SetPopLogoShow(true);
			SetPopBgShow(true);
			SetPopBg("CricleBox");
			SetPopLogo("TipsNewMission");
			SetPopImageAnimation(PopMissionLogo, animName_jump);
		}
		else if (data.m_key1 == "MissionEmoji")
		{
			//切换到普通模式Pop动画取消FadeIn效果，显示表情后再触发动画
			SetPopAnimation(null);
			SetPopAvatarLogoShow(false);
			SetPopLogoShow(false);
			SetPopBgShow(false);
			SetPopEmojiLogoShow(true);
			
			// Expects three parts: emoji type, a middle value and the end time. With any other
			// count, the emoji image is turned on but its sprite and animation stay as they were.
			string[] argvs = data.m_args.Split(Globals.multiArgsSplit);
			if (argvs.Length == 3)
			{
				int type_id = int.Parse(argvs[0]);
				emojiEndTime = double.Parse(argvs[2]);
				
				string logoName = string.Empty;
				string animName = string.Empty;
				
				// Chooses the emoji sprite and its animation. Type 1 uses the same jump animation
				// as the new-mission logo.
				switch(type_id)
				{
					case 1:
					{
						logoName = "EmojiWarning";
						animName = animName_jump;
					}
					break;
					case 2:
					{
						logoName = "EmojiHappy";
						animName = "EmojiHappy_Animation";
					}
					break;
					case 3:
					{
						logoName = "EmojiStruggle";
						animName = "EmojiStruggle_Animation";
					}
					break;
					case 4:
					{
						logoName = "EmojiAnger";
						animName = "EmojiAnger_Animation";
					}
					break;
					// Type 5 shows its own sprite but reuses the happy animation.
					case 5:
					{
						logoName = "EmojiLaugh";
						animName = "EmojiHappy_Animation";
					}
					break;
					case 6:
					{
						logoName = "EmojiCry";
						animName = "EmojiCry_Animation";
					}
					break;
					// Unknown types fall back to the happy emoji.
					default:
					{
						logoName = "EmojiHappy";
						animName = "EmojiHappy_Animation";
					}
					break;
				}
				
				//播放动画【FadeIn 0.5--visibleTime-0.5--FadeOUt--在动画事件中触发销毁】
				SetEmojiPopLogo(logoName);
				SetPopImageAnimation(PopEmojiLogo, animName);
				
				// Passes the emoji, boom and pop objects with the animation name to CoroutineMgr,
				// which handles the rest of the sequence.
				CoroutineMgr.GetInstance().WaitForEmojiPlayEnd(PopEmojiLogo.gameObject, PopEmojiBoom.gameObject, Pop, animName);
			}
		}
		else if (data.m_key1 == "MissionAvatar")
		{
			//显示头像后再触发动画
			SetPopActive(true, 1.5f);
			// The avatar pop is drawn 1.5 times larger than other pops.
			SetPopEmojiLogoShow(false);
			
			string[] argvs = data.m_args.Split(Globals.multiArgsSplit);

			SetPopBgShow(true);
			SetPopBg("icon_battlebg_red");
			SetPopAvatarLogoShow(true);
			
			// Only a single argument selects a portrait. Otherwise the red background and avatar
			// image are on, but the sprite stays as it was.
			if (argvs.Length == 1)
			{
				int wall_id = int.Parse(argvs[0]);
				
				string logoName = string.Empty;
				string animName = string.Empty;
				
				switch(wall_id)
				{
					case 1:
					{
						logoName = "AvatarHydraPrivate";
						animName = "AvatarShake_Animation";
					}
					break;
					case 2:
					{
						logoName = "AvatarHydraColonel";
						animName = "AvatarShake_Animation";
					}
					break;
					// 3 and every other id show the General portrait.
					case 3:
					default:
					{
						logoName = "AvatarHydraGeneral";
						animName = "AvatarShake_Animation";
					}
					break;
				}
				
				SetAvatarPopLogo(logoName);
				// This goes through SetPopAnimation, unlike the emoji branch, so the shake is
				// stored and OnEnable can apply it again.
				SetPopAnimation(animName);
			}
		}


	}
	
	private void SetSuperminePop(int troopType)
	{
		// Enlarges and lifts the logo inside the gather background.
		PopMissionLogo.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		PopMissionLogo.rectTransform.anchoredPosition3D = new Vector3(0f, 0.028f, 0f);
		SetPopLogoShow(true);
		SetPopBgShow(true);
		SetPopBg("V4_gathericonbg");
		// Troop types other than 0 and 1 keep the earlier logo sprite.
		if (troopType == 0)
		{
			SetPopLogo("ProcessBarSupermineExplore");
		}
		if (troopType == 1)
		{
			SetPopLogo("ProcessBarSupermineGather");
		}
	}
	
	private void SetBTowerPop(int state)
	{
		PopMissionLogo.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		PopMissionLogo.rectTransform.anchoredPosition3D = new Vector3(0f, 0.028f, 0f);
		SetPopLogoShow(true);
		SetPopBgShow(true);
		//提示
		SetPopBg("V4_gathericonbg");
		// Only state 3 changes the logo; other states keep whatever sprite was there before.
		if (state ==3)
		{
			SetPopLogo("ProcessBarMissionFlag");
		}

	}
	
	private void SetCityResPop(string name)
	{
		// The city resource icon uses a slightly smaller scale and offset than the other icon
		// pops.
		PopMissionLogo.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		PopMissionLogo.rectTransform.anchoredPosition3D = new Vector3(0, 0.025f, 0);
		SetPopLogoShow(true);
		SetPopBgShow(true);
		//提示
		SetPopBg("CricleBox");
        SetPopLogo(name);
    }
	
	private void SetSupermineProgressbar(int troopType, double startTime, double endTime)
	{
		// Time values are in milliseconds, the same as in StartCoolDown.
		this.endTime = endTime;
        StartCoolDown(startTime, endTime);
		
		if (troopType == 0)
		{
			SetPBLogo("ProcessBarSupermineExplore");
		}
		if (troopType == 1)
		{
			SetPBLogo("ProcessBarSupermineGather");
		}
	}
	
	private void SetFortProgressbar(double startTime, double endTime)
	{
		this.endTime = endTime;
        StartCoolDown(startTime, endTime);
		
		SetPBLogo("v4_icon_building");
		SetBarBg("ProcessBarYellow");
	}
	
	private void SetOceanPointProgressbar(string key2, double newStartTime, double newEndTime)
	{
		double leaveTime = (newEndTime - newStartTime)/1000;
		endTime = newEndTime;
		StartCoolDown(newStartTime, newEndTime);
		
		// Each key picks a logo and bar color. Keys that do not match leave both sprites
		// unchanged.
		if (key2 == "BuildingFortress")
		{
			SetPBLogo("v4_icon_building");
			SetBarBg("ProcessBarYellow");
		}
		else if (key2 == "MoveCity")
		{
			SetPBLogo("v4_icon_removing");
			SetBarBg("ProcessBarYellow");
		}
		else if (key2 == "RemovingFortress")
		{
			SetPBLogo("v4_icon_dismantle");
			SetBarBg("ProcessBarRed");
		}
		else if (key2 == "AbandonLand")
		{
			SetPBLogo("v4_icon_x");
			SetBarBg("ProcessBarRed");
		}
		else if (key2 == "TunTian")
		{
			SetPBLogo("icon_Gather");
			SetBarBg("ProcessBarYellow");
		}
		else if (key2 == "Train")
		{
			SetPBLogo("icon_EXP");
			SetBarBg("ProcessBarYellow");
		}
	}

    //hero / pet
    private void SetMarchIconShow(int type)
    {
		// Shows at most the one icon whose type matches. Pet and ship icons are left out when
		// their child object cannot be found.
		PBHeroIcon.gameObject.SetActive(marchIconTypeHero == type);
		
		if (PBPetIcon != null) {
			PBPetIcon.gameObject.SetActive(marchIconTypePet == type);
		}
		
		if (PBMainShipIcon != null) {
			PBMainShipIcon.gameObject.SetActive(marchIconTypeMainShip == type);
		}
	}

	public void SetPBDebuff(bool show)
	{
		PBDebuff.SetActive(show);
	}
	
	/// <summary>
	/// Starts the countdown, then decides by the number of argument parts. Three parts make a
	/// mission bar with a logo. Otherwise, a MarchTroop tip gets a head icon, an optional title and
	/// a background color.
	/// </summary>
	private void SetProgressbar(MissionTipData data,int dataCount)
	{

		double tmpTotalT;
		double leaveTime;
		// A start time of 0 means only the end is known, so the slider is measured from now
		// instead of from a start.
		if (data.m_startTime != 0)
		{
			tmpTotalT = (data.m_endTime - data.m_startTime)/1000;
			endTime=data.m_endTime;
	        StartCoolDown(data.m_startTime, data.m_endTime);
        }
        else
		{
			leaveTime = (data.m_endTime - GameUtils.ServerTimeMSec) / 1000;
			endTime=data.m_endTime;
			StartCoolDown(data.m_endTime);
		}
		
		string[] argvs = data.m_args.Split(Globals.multiArgsSplit);
		// A MarchTroop tip with exactly three parts also takes this branch.
		if (argvs.Length == 3)
		{
			// Hides all march icons, because -1 matches none of the types.
			SetMarchIconShow(-1);
			PBTitleIcon.gameObject.SetActive(false);
			PBLogo.gameObject.SetActive(true);

			int type = int.Parse(argvs[0]);
			switch(type)
			{
				case 1:
				{
					SetPBLogo("ProcessBarMissionPeace");
				}
				break;
				case 2:
				{
					SetPBLogo("ProcessBarMissionScout");
				}
				break;
				case 3:
				{
					SetPBLogo("ProcessBarMissionAlliance");
				}
				break;
				case 4:
				{
					SetPBLogo("ProcessBarMissionPick");
				}
				break;
				case 5:
				{
					SetPBLogo("ProcessBarMissionRes");
				}
				break;
				case 6:
				{
					SetPBLogo("ProcessBarMissionResBuild");
				}
				break;
				case 7:
				{
					SetPBLogo("ProcessBarMissionTorpedo");
				}
				break;
				default:
				{
					SetPBLogo("ProcessBarMissionPeace");				
				}
				break;
			}
		}
		else if(data.m_key2=="MarchTroop")
		{
			// This branch reads the second part later on, so it needs at least two parts.
			int outVar = 0;
			// When the first part is not an integer, it is used directly as a ship sprite name.
			bool valid = int.TryParse(argvs[0], out outVar);

			PBLogo.gameObject.SetActive(false);

			//hero icon default
			SetMarchIconShow(marchIconTypeHero);
			
			// The hero icon is shown by default, and the pet and ship cases below switch it over.
			if (!valid)
			{
				//hero / pet / mainShip
				SetPBMainShipIcon(argvs[0]);
				SetMarchIconShow(marchIconTypeMainShip);
			}
			else
			{
				switch (outVar)
				{
					case (0):
						{
							SetPBHeroIcon("MiniMapTroopIcon");
							break;
						}
					case (1):
						{
							SetPBHeroIcon("V4_icon_Hero_Gerrard_C");
							break;
						}
					case (2):
						{
							SetPBHeroIcon("V4_icon_Hero_Palis_C");
							break;
						}
					case (3):
						{
							SetPBHeroIcon("V4_icon_Hero_Andrew_C");
							break;
						}
					case (5):
						{
							SetPBHeroIcon("V4_icon_Hero_Catarina_C");
							break;
						}
					case (6):
						{
							SetPBHeroIcon("V4_icon_Hero_Matilda_C");
							break;
						}
					case (9):
						{
							SetPBHeroIcon("AvatarHydraGeneral");
							break;
						}
					case (10):
						{
							SetPBHeroIcon("AvatarHydraColonel");
							break;
						}
					case (11):
						{
							SetPBHeroIcon("AvatarHydraPrivate");
							break;
						}
					//宠物乌龟
					case (1000001):
						{
							SetPBPetIcon("V4_icon_Pet_tortois");
                            SetMarchIconShow(marchIconTypePet);
                            break;
						}
					
				    //宠物企鹅
				    case (1000002):
						{
							SetPBPetIcon("V4_icon_Pet_penguin");
                            SetMarchIconShow(marchIconTypePet);
                            break;
						}
						
					//宠物鹦鹉
				    case (1000003):
						{
							SetPBPetIcon("V4_icon_Pet_parrot");
                            SetMarchIconShow(marchIconTypePet);
                            break;
						}
					default:
						{
                            // Ids are grouped by millions. Example: 3000045 / 1000000 gives 3,
                            // which is compared with the soldier category from Lua. A match shows
                            // a hero icon named by the id; any other result shows a ship icon with
                            // that name.
                            if (outVar / 1000000 == InvokeLua.Instance.GetLuaConst("SA_AssetCategory_New.Soldier"))
                            {
                                SetPBHeroIcon(outVar.ToString());
                            }
                            else
                            {
                                SetPBMainShipIcon(outVar.ToString());
                                SetMarchIconShow(marchIconTypeMainShip);
                            }
						    break;
						}
				}
			}

			string titleIcon = string.Empty;
			// The title icon comes only from a fourth part; without one, the title image is
			// hidden.
			if(argvs.Length == 4)
			{
				titleIcon = argvs[3];
			}
			
			PBTitleIcon.gameObject.SetActive (titleIcon != string.Empty);
			if(titleIcon != string.Empty)
			{
				SetPBTitleIcon(titleIcon);
			}
			
			
			// The second part picks the background color; see UpdateMarchBg.
			int pbBgType = int.Parse(argvs[1]);
			UpdateMarchBg(pbBgType);
		}
		
		// With a single tip, only the bar is visible; the pop and land pop are hidden.
		if (dataCount == 1)
		{
			SetPopActive(false, 1);
			ProgressBar.SetActive(true);
			LandPop.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs a fixed three-second countdown from now, with a set hero icon and yellow styling, and
	/// shows only the bar.
	/// </summary>
	private void SetFTEProcessBar(MissionTipData data,int dataCount)
	{
		double leaveTime;
		{
			double newStartTime = GameUtils.ServerTimeMSec;
			double newEndTime = GameUtils.ServerTimeMSec + 3000;
			leaveTime = (newEndTime-newStartTime)/1000;
			endTime=newEndTime;
	        StartCoolDown(newStartTime, newEndTime);
          }
		PBLogo.gameObject.SetActive(false);
		PBTitleIcon.gameObject.SetActive (false);

		PBHeroIcon.gameObject.SetActive(true);
		SetPBHeroIcon("V4_icon_Hero_Palis_C");
					
					
		SetPBBg("v4_HeroHead_bg_yellow");
		SetBarBg("ProcessBarYellow");
		SetPopActive(false, 1);
		ProgressBar.SetActive(true);
		LandPop.SetActive(false);
	}
	
	/// <summary>
	/// This setter and the ones below load a sprite by name through UIManager and assign it to one
	/// image.
	/// </summary>
	private void SetBarBg(string BarBgName)
	{
		BarBg.sprite = UIManager.GetInstance().GetSprite(BarBgName);
	}
	
	private void SetPBBg(string PbBgName)
	{
		PBBg.sprite = UIManager.GetInstance().GetSprite(PbBgName);
		
	}
	
	private void SetPBLogo(string PbLogoName)
	{
		PBLogo.sprite = UIManager.GetInstance().GetSprite(PbLogoName);
	}
	
	private void SetPBHeroIcon(string PbHeroName)
	{
		PBHeroIcon.sprite = UIManager.GetInstance().GetSprite(PbHeroName);
	}
	
	private void SetPBPetIcon(string PbHeroName)
	{
		if (PBPetIcon != null)
		{
			PBPetIcon.sprite = UIManager.GetInstance().GetSprite(PbHeroName);
		}
	}
	
	private void SetPBMainShipIcon(string PbHeroName)
	{
		if (PBMainShipIcon != null)
		{
			PBMainShipIcon.sprite = UIManager.GetInstance().GetSprite(PbHeroName);
		}
	}
	
	private void SetPBTitleIcon(string PbTitleName)
	{
		PBTitleIcon.sprite = UIManager.GetInstance().GetSprite(PbTitleName);

	}

	private void SetPopLogo(string PopLogoName)
	{
		PopMissionLogo.sprite = UIManager.GetInstance().GetSprite(PopLogoName);
	}

	private void SetPopBg(string PopBgName)
	{
		PopBg.sprite = UIManager.GetInstance().GetSprite(PopBgName);
	}

	private void SetEmojiPopLogo(string PopLogoName)
	{
		PopEmojiLogo.sprite = UIManager.GetInstance().GetSprite(PopLogoName);
	}
	
	private void SetAvatarPopLogo(string PopLogoName)
	{
		PopAvatarLogo.sprite = UIManager.GetInstance().GetSprite(PopLogoName);
	}
	
	/// <summary>
	/// Sets active state and a uniform scale together; the scale is applied every time, whether the
	/// pop is shown or hidden.
	/// </summary>
	private void SetPopActive(bool isActive, float scale=1)
	{
		GameUtils.TrySetAcitve(Pop, isActive);

		Pop.transform.localScale = Vector3.one*scale;
	}
	
	/// <summary>
	/// These toggles change Image.enabled, not the GameObject, so child objects and Animation
	/// components keep running.
	/// </summary>
	private void SetPopLogoShow(bool isShow)
	{
		PopMissionLogo.enabled = isShow;
	}
	
	private void SetPopBgShow(bool isShow)
	{
		PopBg.enabled = isShow;
	}		
	
	private void SetPopEmojiLogoShow(bool isShow)
	{
		PopEmojiLogo.enabled = isShow;
	}
	
	private void SetPopAvatarLogoShow(bool isShow)
	{
		PopAvatarLogo.enabled = isShow;
	}
	
	private void SetLandPopBg(string BgName)
	{
		LandPopBg.sprite = UIManager.GetInstance().GetSprite(BgName);
	}
	
	private void SetLandPopIcon(string IconName)
	{
		LandPopIcon.sprite = UIManager.GetInstance().GetSprite(IconName);
	}

	private void SetPopImageAnimation(Image ipop, string AnimationName)
	{
		// The Image needs its own Animation component, or seq is null.
		Animation seq = ipop.GetComponent<Animation>();
		seq.CrossFade(AnimationName);
	}

	/// <summary>
	/// Both Pop and ProgressBar need a CameraFacingBillboard, which is told to update once. The
	/// stored pop animation is then applied again, or stopped when none is stored.
	/// </summary>
	void OnEnable()
	{
		{
			CameraFacingBillboard billboard = Pop.GetComponent<CameraFacingBillboard>();
			billboard.m_needUpdateOnce = true;
		}
		{
			CameraFacingBillboard billboard = ProgressBar.GetComponent<CameraFacingBillboard>();
			billboard.m_needUpdateOnce = true;
		}

		SetPopAnimation(m_curPopAniName);
	}

	

	private void SetLandPopNum(int DefNum, int owner)
	{
		
		// A count of 0 logs an error, and the land pop is left as it was.
		if (DefNum == 0)
		{
			Debug.LogError("TileInfo or FortInfo error");
			return;
		}
		
		LandPopIcon.gameObject.SetActive(false);
		LandPopNum.gameObject.SetActive(true);
		
		if (LandPopNum != null)
		{
			LandPopNum.text = DefNum.ToString();
		}
		
		InvokeLua invokeLua = InvokeLua.Instance;
		// Owners other than the three listed keep the earlier background.
		if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			SetLandPopBg("icon_battlebg_green");
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Friendly"))
		{
			SetLandPopBg("icon_battlebg_blue");	
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Enemy"))
		{
			SetLandPopBg("icon_battlebg_red");
		}
	}
	
	/// <summary>
	/// Same owner colors as SetLandPopNum, but with the gather icon shown in place of the number.
	/// </summary>
	private void SetTunTianIcon(int owner)
	{
		LandPopIcon.gameObject.SetActive(true);
		LandPopNum.gameObject.SetActive(false);
		SetLandPopIcon("icon_Gather");
		InvokeLua invokeLua = InvokeLua.Instance;
		if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			SetLandPopBg("icon_battlebg_green");
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Friendly"))
		{
			SetLandPopBg("icon_battlebg_blue");	
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Enemy"))
		{
			SetLandPopBg("icon_battlebg_red");
		}
	}
	
	/// <summary>
	/// Like SetTunTianIcon, but with the EXP icon.
	/// </summary>
	private void SetTrainIcon(int owner)
	{
		LandPopIcon.gameObject.SetActive(true);
		LandPopNum.gameObject.SetActive(false);
		SetLandPopIcon("icon_EXP");
		InvokeLua invokeLua = InvokeLua.Instance;
		if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			SetLandPopBg("icon_battlebg_green");
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Friendly"))
		{
			SetLandPopBg("icon_battlebg_blue");	
		}
		else if (owner == invokeLua.GetLuaConst("SA_WorldPointOwner.Enemy"))
		{
			SetLandPopBg("icon_battlebg_red");
		}
	}


	/// <summary>
	/// Shows a bare logo with no background, and asks LodUIMap for one more update.
	/// </summary>
	public void ShowMarkMapUI(string logo)
	{
		if (!WorldMapMgr.getInstance().isInMyMap()) {
			return;
		}
		
	    SetPopActive(true, 1);
		ProgressBar.SetActive(false);
		
		PopMissionLogo.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		PopMissionLogo.rectTransform.anchoredPosition3D = new Vector3(0, 0.028f, 0);
		SetPopLogoShow(true);
		SetPopLogo(logo);
		SetPopBgShow(false);
		GetComponent<LodUIMap>().isNeedUpdateOnce = true;
	}

	public void SetKey(long key)
	{
		m_key = key;
	}

	public long GetKey()
	{
		return m_key;
	}

	/// <summary>
	/// The name is stored before playing so that OnEnable can use it again; null stops the
	/// animation.
	/// </summary>
	private void SetPopAnimation(string anim)
	{
		m_curPopAniName = anim;

		if (anim != null){
			PopAnimation.CrossFade(anim);
		}else{
			PopAnimation.Stop();
		}
		
	}

	/// <summary>
	/// Only stored and read back through SetOffsetY and GetOffsetY.
	/// </summary>
	private float offsetY = 0f;

	public void SetOffsetY(float o)
	{
		offsetY = o;
	}

	public float GetOffsetY()
	{
		return offsetY;
	}
	
	
}
