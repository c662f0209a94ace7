/*
 * Runs a 30-day daily sign-in panel. Awake builds the 30 reward tiles and marks the days already
 * claimed. OnEnable decides from the saved claim time whether today's reward is open, and Update
 * counts down to the next midnight while it is not. Progress is kept in PlayerPrefs as a claim
 * count plus the last claim time stored as a string, so it survives restarts. A claim through
 * OnSignClick pays that day's reward and shows the double button, whose handler OnSignClick2 pays
 * the same day again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyCheckPlane : MonoBehaviour
{
	/// <summary>
	/// Container that loadUi parents every tile to, so it must be assigned before Awake runs.
	/// </summary>
	public GameObject Parentobj;

	public GameObject BG;

	public GameObject BG1;

	public const string SignNumPrefs = "SignNum";

	/// <summary>
	/// PlayerPrefs key holding DateTime.ToString of the last claim, read back with DateTime.Parse
	/// in OnEnable.
	/// </summary>
	public const string SignDataPrefs = "lastDay";

	/// <summary>
	/// Days claimed in the current 30-day cycle; tile index signNum - 1 is the most recently
	/// claimed day.
	/// </summary>
	private int signNum;

	private DateTime today;

	private DateTime lastDay;

	private TimeSpan Interval;

	private Button reviceButton;

	private Button doublereviceButton;

	private Text reviceText;

	public GameObject dublebutton;

	private bool isShowTime;

	/// <summary>
	/// Tiles in day order, with index 0 as day 1; loadUi fills it once with 30 entries.
	/// </summary>
	private List<GameObject> mList = new List<GameObject>();

	private GameObject instance;

	private Sprite OkImg;

	private Sprite Tab3Img;

	private void Awake()
	{
		reviceButton = transform.Find("Bg/bottomButton").GetComponent<Button>();
		reviceButton.onClick.AddListener(OnSignClick);
		doublereviceButton = transform.Find("Bg/DoubleButton").GetComponent<Button>();
		doublereviceButton.onClick.AddListener(OnSignClick2);
		// Listeners run in the order added, so OnSignClick2 pays first and then the button hides,
		// which allows one doubled payout per claim.
		doublereviceButton.onClick.AddListener(delegate { doublereviceButton.gameObject.SetActive(false); });
		reviceText = reviceButton.transform.GetChild(0).GetComponent<Text>();
		OkImg = Resources.Load<Sprite>("UI/CheckOK");
		// Must run before the marking loop below, because that loop indexes mList.
		loadUi();
		if (PlayerPrefs.GetInt(SignNumPrefs, 0) > 0)
		{
			Debug.Log("签到次数" + PlayerPrefs.GetInt(SignNumPrefs, 0));
			// Repaints tiles 0 to count - 1 with the check sprite; a saved count of 4 marks days 1
			// to 4.
			for (int i = 0; i < PlayerPrefs.GetInt(SignNumPrefs, 0); i++)
			{
				GameObject tile = mList[i];
				tile.transform.GetChild(2).GetComponent<Image>().sprite = OkImg;
				tile.transform.GetChild(2).transform.localPosition = new Vector3(0f, 2.26f, 0f);
				tile.transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 129f);
			}
		}
	}

	private void loadUi()
	{
		for (int i = 0; i < 30; i++)
		{
			int day = i + 1;
			instance = Instantiate(Resources.Load<GameObject>("UI/Signin"));
			instance.transform.parent = Parentobj.transform;
			instance.name = day.ToString();
			instance.transform.GetChild(0).GetComponent<Text>().text = day + "天";
			// Tiles start with their Button disabled; only days 3 and 7 re-enable it to open BG1
			// and BG.
			instance.GetComponent<Button>().enabled = false;
			if (day == 1)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "1000";
			}
			else if (day == 2)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "2000";
			}
			else if (day == 3)
			{
				// Days 3 and 7 show a picture instead of coin text, matching the flag rewards
				// OnSignClick grants on those days.
				instance.GetComponent<Button>().enabled = true;
				instance.GetComponent<Button>().onClick.AddListener(OnOpenBg3);
				Tab3Img = Resources.Load<Sprite>("UI/3");
				instance.transform.GetChild(2).GetComponent<Image>().transform.localPosition = new Vector3(0f, 7.8f, 0f);
				instance.transform.GetChild(2).GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
				instance.transform.GetChild(2).GetComponent<Image>().sprite = Tab3Img;
				instance.transform.GetChild(1).GetComponent<Text>().gameObject.SetActive(false);
			}
			else if (day == 4)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "3000";
			}
			else if (day == 5)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "4000";
			}
			else if (day == 6)
			{
				instance.transform.GetChild(1).GetComponent<Text>().text = "5000";
			}
			else if (day == 7)
			{
				instance.GetComponent<Button>().enabled = true;
				instance.GetComponent<Button>().onClick.AddListener(OnOpenBg);
				Tab3Img = Resources.Load<Sprite>("UI/5");
				instance.transform.GetChild(2).GetComponent<Image>().transform.localPosition = new Vector3(0f, 7.8f, 0f);
				instance.transform.GetChild(2).GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
				instance.transform.GetChild(2).GetComponent<Image>().sprite = Tab3Img;
				instance.transform.GetChild(1).GetComponent<Text>().gameObject.SetActive(false);
			}
			else
			{
				// Days 8 to 30 all show 10000.
				instance.transform.GetChild(1).GetComponent<Text>().text = "10000";
			}
			mList.Add(instance);
		}
	}

	private void OnEnable()
	{
		today = DateTime.Now;
		signNum = PlayerPrefs.GetInt(SignNumPrefs, 0);
		// When the key is absent, the default MinValue string parses back to MinValue, so the
		// first opening is always claimable.
		lastDay = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));
		if (IsOneDay())
		{
			Debug.Log("可以领取！");
			// After a full cycle the count restarts, so the next claim pays day 1 again; check
			// marks already painted on tiles are not cleared here.
			if (signNum >= 30)
			{
				PlayerPrefs.DeleteKey(SignNumPrefs);
				signNum = 0;
			}
			isShowTime = false;
			reviceText.fontSize = 25;
			reviceText.text = "领取";
			reviceButton.interactable = true;
		}
		else
		{
			// Already claimed today, so Update takes over the button text with the countdown.
			isShowTime = true;
			reviceButton.interactable = false;
			reviceText.fontSize = 25;
		}
	}

	private void Update()
	{
		if (isShowTime)
		{
			// lastDay.AddDays(1).Date is the midnight after the last claim; after a claim at
			// 14:00, at 21:30 the interval is 2h30m and shows as "02:30:00".
			Interval = lastDay.AddDays(1.0).Date - DateTime.Now;
			// Past midnight the new day can be claimed.
			if (Interval.Ticks <= 0)
			{
				// Rereading the prefs and the clock through OnEnable re-opens the button once
				// midnight passes.
				OnEnable();
				return;
			}
			reviceText.text = $"{Interval.Hours:D2}:{Interval.Minutes:D2}:{Interval.Seconds:D2}";
		}
	}

	public void OnSignClick()
	{
		dublebutton.SetActive(true);
		isShowTime = true;
		reviceButton.interactable = false;
		reviceText.fontSize = 25;
		signNum++;
		Debug.Log("领取次数 " + signNum);
		// Keeping lastDay in memory lets the Update countdown start from this claim without
		// rereading PlayerPrefs.
		lastDay = today;
		PlayerPrefs.SetString(SignDataPrefs, today.ToString());
		PlayerPrefs.SetInt(SignNumPrefs, signNum);
		// signNum was incremented above, so the first claim paints index 0.
		GameObject tile = mList[signNum - 1];
		tile.transform.GetChild(2).GetComponent<Image>().sprite = OkImg;
		tile.transform.GetChild(2).transform.localPosition = new Vector3(0f, 2.26f, 0f);
		tile.transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 129f);
		// Days 3 and 7 set PlayerPrefs flags instead of paying coins.
		if (signNum == 1)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 1000);
		}
		else if (signNum == 2)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 2000);
		}
		else if (signNum == 3)
		{
			PlayerPrefs.SetInt("3Ultimate", 1);
		}
		else if (signNum == 4)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 3000);
		}
		else if (signNum == 5)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 4000);
		}
		else if (signNum == 6)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 5000);
		}
		else if (signNum == 7)
		{
			PlayerPrefs.SetInt("Ultimate", 1);
		}
		else
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 10000);
		}
	}

	public void OnSignClick2()
	{
		// Reads signNum after OnSignClick has incremented it, so it pays again for the day just
		// claimed: a day-4 claim pays 3000 there and 6000 here, 9000 in total.
		if (signNum == 1)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 2000);
		}
		else if (signNum == 2)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 4000);
		}
		else if (signNum == 3)
		{
			PlayerPrefs.SetInt("3Ultimate", 1);
		}
		else if (signNum == 4)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 6000);
		}
		else if (signNum == 5)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 8000);
		}
		else if (signNum == 6)
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 10000);
		}
		else if (signNum == 7)
		{
			PlayerPrefs.SetInt("Ultimate", 1);
		}
		else
		{
			GameData.SetRewardCoin(GameData.GetRewardCoin() + 20000);
		}
	}

	private bool IsOneDay()
	{
		Debug.Log(lastDay);
		Debug.Log(today);
		// The same calendar date means today's reward was already taken.
		if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
		{
			return false;
		}
		// Only a last claim earlier than now opens the reward, so a saved time in the future keeps
		// it closed.
		if (DateTime.Compare(lastDay, today) < 0)
		{
			return true;
		}
		return false;
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// BG is opened by the day 7 tile and BG1 by the day 3 tile, both wired in loadUi.
	/// </summary>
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
