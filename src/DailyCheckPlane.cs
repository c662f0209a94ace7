using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Thirty-day sign-in panel. PlayerPrefs "SignNum" holds the number of days claimed so far, and
/// "lastDay" holds the date string of the last claim.
/// </summary>
public class DailyCheckPlane : MonoBehaviour
{
	public GameObject Parentobj;

	public GameObject BG;

	public GameObject BG1;

	public const string SignNumPrefs = "SignNum";

	public const string SignDataPrefs = "lastDay";

	private int signNum;

	private DateTime today;

	private DateTime lastDay;

	private TimeSpan Interval;

	private Button reviceButton;

	private Button doublereviceButton;

	private Text reviceText;

	public GameObject dublebutton;

	private bool isShowTime;

	private List<GameObject> mList = new List<GameObject>();

	private GameObject instance;

	private Sprite OkImg;

	private Sprite Tab3Img;

	private void Awake()
	{
		reviceButton = base.transform.Find("Bg/bottomButton").GetComponent<Button>();
		reviceButton.onClick.AddListener(OnSignClick);
		doublereviceButton = base.transform.Find("Bg/DoubleButton").GetComponent<Button>();
		doublereviceButton.onClick.AddListener(OnSignClick2);
		doublereviceButton.onClick.AddListener(delegate { doublereviceButton.gameObject.SetActive(false); });
		reviceText = reviceButton.transform.GetChild(0).GetComponent<Text>();
		string path = "UI/CheckOK";
		OkImg = (Resources.Load(path, typeof(Sprite)) as Sprite);
		loadUi();
		// This needs loadUi to have filled mList first. Tile i stands for day i+1, so the first
		// SignNum tiles get the claimed check mark.
		if (PlayerPrefs.GetInt("SignNum", 0) > 0)
		{
			Debug.Log("签到次数" + PlayerPrefs.GetInt("SignNum", 0));
			for (int i = 0; i < PlayerPrefs.GetInt("SignNum", 0); i++)
			{
				GameObject gameObject = mList[i];
				gameObject.transform.GetChild(2).GetComponent<Image>().sprite = OkImg;
				gameObject.transform.GetChild(2).transform.localPosition = new Vector3(0f, 2.26f, 0f);
				gameObject.transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 129f);
			}
		}
	}

	private void loadUi()
	{
		// Tiles are added in day order, so OnSignClick can find the tile for day n at mList[n -
		// 1].
		for (int i = 0; i < 30; i++)
		{
			int num = i + 1;
			instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Signin"));
			instance.transform.parent = Parentobj.transform;
			instance.name = num.ToString();
			instance.transform.GetChild(0).GetComponent<Text>().text = num + "天";
			instance.GetComponent<Button>().enabled = false;
			// These coin labels must match the amounts OnSignClick grants for the same day.
			if (num == 1)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "1000";
			}
			else if (num == 2)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "2000";
			}
			else if (num == 3)
			{
				// Only the day 3 and day 7 tiles stay clickable. They open the BG1 and BG panels
				// and show an icon instead of a coin label.
				instance.GetComponent<Button>().enabled = true;
				instance.GetComponent<Button>().onClick.AddListener(OnOpenBg3);
				string path = "UI/3";
				Tab3Img = (Resources.Load(path, typeof(Sprite)) as Sprite);
				instance.transform.GetChild(2).GetComponent<Image>().transform.localPosition = new Vector3(0f, 7.8f, 0f);
				instance.transform.GetChild(2).GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
				instance.transform.GetChild(2).GetComponent<Image>().sprite = Tab3Img;
				instance.transform.GetChild(1).GetComponent<Text>().gameObject.SetActive(false);
			}
			else if (num == 4)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "3000";
			}
			else if (num == 5)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "4000";
			}
			else if (num == 6)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "5000";
			}
			else if (num == 7)
			{
				instance.GetComponent<Button>().enabled = true;
				instance.GetComponent<Button>().onClick.AddListener(OnOpenBg);
				string path2 = "UI/5";
				Tab3Img = (Resources.Load(path2, typeof(Sprite)) as Sprite);
				instance.transform.GetChild(2).GetComponent<Image>().transform.localPosition = new Vector3(0f, 7.8f, 0f);
				instance.transform.GetChild(2).GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
				instance.transform.GetChild(2).GetComponent<Image>().sprite = Tab3Img;
				instance.transform.GetChild(1).GetComponent<Text>().gameObject.SetActive(false);
			}
			else
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "10000";
			}
			mList.Add(instance);
		}
	}

	private void OnEnable()
	{
		today = DateTime.Now;
		signNum = PlayerPrefs.GetInt("SignNum", 0);
		// With no saved date, this falls back to DateTime.MinValue, so the first opening counts as
		// a new day and is claimable.
		lastDay = DateTime.Parse(PlayerPrefs.GetString("lastDay", DateTime.MinValue.ToString()));
		if (IsOneDay())
		{
			Debug.Log("可以领取！");
			// Once day 30 has been claimed, the next claim starts again from day 1.
			if (signNum >= 30)
			{
				PlayerPrefs.DeleteKey("SignNum");
				signNum = 0;
			}
			isShowTime = false;
			reviceText.fontSize = 25;
			reviceText.text = "领取";
			reviceButton.interactable = true;
		}
		else
		{
			isShowTime = true;
			reviceButton.interactable = false;
			reviceText.fontSize = 25;
		}
	}

	private void Update()
	{
		if (isShowTime)
		{
			// This counts down to midnight after the last claim. For example, a claim at 21:30
			// checked at 22:00 shows 02:00:00. Only hours, minutes and seconds are shown.
			Interval = lastDay.AddDays(1.0).Date - DateTime.Now;
			// Past midnight the new day can be claimed.
			if (Interval.Ticks <= 0)
			{
				OnEnable();
				return;
			}
			reviceText.text = $"{Interval.Hours:D2}:{Interval.Minutes:D2}:{Interval.Seconds:D2}";
		}
	}

	/// <summary>
	/// signNum is incremented before the lookup, so mList[signNum - 1] is the tile for the day just
	/// claimed. Rewards are: days 1, 2, 4, 5, 6 give 1000, 2000, 3000, 4000, 5000 coins; day 3
	/// unlocks "3Ultimate"; day 7 unlocks "Ultimate"; days 8 to 30 give 10000.
	/// </summary>
	public void OnSignClick()
	{
		dublebutton.SetActive(true);
		isShowTime = true;
		reviceButton.interactable = false;
		reviceText.fontSize = 25;
		signNum++;
		Debug.Log("领取次数 " + signNum);
		lastDay = today;
		PlayerPrefs.SetString("lastDay", today.ToString());
		PlayerPrefs.SetInt("SignNum", signNum);
		GameObject gameObject = mList[signNum - 1];
		gameObject.transform.GetChild(2).GetComponent<Image>().sprite = OkImg;
		gameObject.transform.GetChild(2).transform.localPosition = new Vector3(0f, 2.26f, 0f);
		gameObject.transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 129f);
		if (signNum == 1)
		{
			int rewardCoin = GameData.GetRewardCoin() + 1000;
			GameData.SetRewardCoin(rewardCoin);
		}
		else if (signNum == 2)
		{
			int rewardCoin2 = GameData.GetRewardCoin() + 2000;
			GameData.SetRewardCoin(rewardCoin2);
		}
		else if (signNum == 3)
		{
			PlayerPrefs.SetInt("3Ultimate", 1);
		}
		else if (signNum == 4)
		{
			int rewardCoin3 = GameData.GetRewardCoin() + 3000;
			GameData.SetRewardCoin(rewardCoin3);
		}
		else if (signNum == 5)
		{
			int rewardCoin4 = GameData.GetRewardCoin() + 4000;
			GameData.SetRewardCoin(rewardCoin4);
		}
		else if (signNum == 6)
		{
			int rewardCoin5 = GameData.GetRewardCoin() + 5000;
			GameData.SetRewardCoin(rewardCoin5);
		}
		else if (signNum == 7)
		{
			PlayerPrefs.SetInt("Ultimate", 1);
		}
		else
		{
			int rewardCoin6 = GameData.GetRewardCoin() + 10000;
			GameData.SetRewardCoin(rewardCoin6);
		}
	}

	/// <summary>
	/// This reads signNum after OnSignClick has incremented it, so it must run after a claim. It
	/// grants twice the coins for that day; unlock days set the same flag again.
	/// </summary>
	public void OnSignClick2()
	{
		if (signNum == 1)
		{
			int rewardCoin = GameData.GetRewardCoin() + 2000;
			GameData.SetRewardCoin(rewardCoin);
		}
		else if (signNum == 2)
		{
			int rewardCoin2 = GameData.GetRewardCoin() + 4000;
			GameData.SetRewardCoin(rewardCoin2);
		}
		else if (signNum == 3)
		{
			PlayerPrefs.SetInt("3Ultimate", 1);
		}
		else if (signNum == 4)
		{
			int rewardCoin3 = GameData.GetRewardCoin() + 6000;
			GameData.SetRewardCoin(rewardCoin3);
		}
		else if (signNum == 5)
		{
			int rewardCoin4 = GameData.GetRewardCoin() + 8000;
			GameData.SetRewardCoin(rewardCoin4);
		}
		else if (signNum == 6)
		{
			int rewardCoin5 = GameData.GetRewardCoin() + 10000;
			GameData.SetRewardCoin(rewardCoin5);
		}
		else if (signNum == 7)
		{
			PlayerPrefs.SetInt("Ultimate", 1);
		}
		else
		{
			int rewardCoin6 = GameData.GetRewardCoin() + 20000;
			GameData.SetRewardCoin(rewardCoin6);
		}
	}

	/// <summary>
	/// Returns true only when the saved date falls on an earlier calendar day. A saved date later
	/// than now returns false.
	/// </summary>
	private bool IsOneDay()
	{
		Debug.Log(lastDay);
		Debug.Log(today);
		if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
		{
			return false;
		}
		if (DateTime.Compare(lastDay, today) < 0)
		{
			return true;
		}
		return false;
	}

	public void OnClose()
	{
		base.gameObject.SetActive(false);
	}

	public void OnOpenBg()
	{
		BG.SetActive(true);
	}

	public void OnCloseBg()
	{
		BG.SetActive(false);
	}

	public void OnOpenBg3()
	{
		BG1.SetActive(true);
	}

	public void OnCloseBg3()
	{
		BG1.SetActive(false);
	}
}
