/*
 * Shows a panel for changing the union job of the member held in PowerDetailCtr.Model.info.
 * DoStart binds the widgets, wires the four buttons, sets default labels and then calls
 * displayJobSetData, which picks labels and visibility from that member's data and
 * ToolsEx.hasJobBtnRight. Each click handler reads the same Model.info, sends an appoint or
 * abdicate request through PowerDetailCtr and, unless it is refused, closes that controller's
 * view. A retire countdown shares remainTime and timeId between displayJobSetData and the
 * per-second timer callback retireCountdownCB.
 */
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetJobPanelComponent : ComponentEx
{

	public Button ui_SetPanelClose;

	public Text ui_SetTitleText;

	public Button ui_CityLeaderBtn;

	public Button ui_LeaderBtn;

	public Button ui_SecondBtn;

	public Button ui_OfficeBtn;

	public Text ui_CityLeaderBtnTxt;

	public Text ui_LeaderBtnTxt;

	public Text ui_SecondBtnTxt;

	public Text ui_OfficeBtnTxt;

	public Text ui_RetireTxt;

	public Text ui_RetireTimeTxt;

	private int remainTime;

	private long timeId;

	public void DoStart(GameObject go)
	{
		// Called before any ui_ field is used, since this class assigns those fields nowhere else.
		AutoSetGoProperty(this, go, new object[0]);
		ui_SetPanelClose.onClick.AddListener(onHideSetJobPanel);
		ui_SetTitleText.text = BeanFactory.getLanguageContent(20070);
		ui_RetireTxt.text = BeanFactory.getLanguageContent(20071);
		ui_CityLeaderBtn.onClick.AddListener(onCityLeaderBtnClick);
		ui_LeaderBtn.onClick.AddListener(onLeaderBtnClick);
		ui_SecondBtn.onClick.AddListener(onSecondBtnClick);
		ui_OfficeBtn.onClick.AddListener(onOfficeBtnClick);
		ui_CityLeaderBtnTxt.text = BeanFactory.getLanguageContent(20313);
		ui_LeaderBtnTxt.text = BeanFactory.getLanguageContent(20072);
		ui_SecondBtnTxt.text = BeanFactory.getLanguageContent(20073);
		ui_OfficeBtnTxt.text = BeanFactory.getLanguageContent(20308);
		// Runs last so it can overwrite the default leader, second and office labels set just
		// above.
		displayJobSetData();
	}

	public void onHideSetJobPanel()
	{
		gameObject.SetActive(false);
	}

	public void onShowSetJobPanel()
	{
		gameObject.SetActive(true);
	}

	public void onCityLeaderBtnClick()
	{
		// The member id is captured before closeView, so the callback opens the city leader list
		// for that member once the detail view has closed.
		long id = SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId;
		SingletonEx<PowerDetailCtr>.Singleton.closeView(delegate
		{
			SingletonEx<SetUnionCityLeaderCtr>.Singleton.openSetLeaderView(id);
		});
	}

	/// <summary>
	/// Three cases on nextLeaderId: 0 sends reqAbdicate(userId, false), a value equal to userId
	/// sends reqAbdicate(userId, true), and any other non-zero id sends nothing; the view closes in
	/// every case.
	/// </summary>
	public void onLeaderBtnClick()
	{
		if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.nextLeaderId != 0L)
		{
			if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.nextLeaderId == SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId)
			{
				SingletonEx<PowerDetailCtr>.Singleton.reqAbdicate(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, true);
			}
		}
		else
		{
			SingletonEx<PowerDetailCtr>.Singleton.reqAbdicate(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, false);
		}
		SingletonEx<PowerDetailCtr>.Singleton.closeView(null);
	}

	public void onSecondBtnClick()
	{
		// Toggles the job: secondLeader is appointed loser and loser is appointed secondLeader;
		// any other job shows a 2-second notice and returns with the view still open.
		if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.secondLeader)
		{
			SingletonEx<PowerDetailCtr>.Singleton.reqAppoint(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, UnionJobType.loser);
		}
		else if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.loser)
		{
			SingletonEx<PowerDetailCtr>.Singleton.reqAppoint(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, UnionJobType.secondLeader);
		}
		else
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20067), 2f, true);
			return;
		}
		SingletonEx<PowerDetailCtr>.Singleton.closeView(null);
	}

	public void onOfficeBtnClick()
	{
		// Same toggle as onSecondBtnClick, between officer and loser.
		if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.officer)
		{
			SingletonEx<PowerDetailCtr>.Singleton.reqAppoint(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, UnionJobType.loser);
		}
		else if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.loser)
		{
			SingletonEx<PowerDetailCtr>.Singleton.reqAppoint(SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId, UnionJobType.officer);
		}
		else
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20067), 2f, true);
			return;
		}
		SingletonEx<PowerDetailCtr>.Singleton.closeView(null);
	}

	public void displayJobSetData()
	{
		// Null info hides all four buttons and the retire text.
		if (SingletonEx<PowerDetailCtr>.Singleton.Model.info != null)
		{
			// A leader's job cannot be set here, so every button is hidden and the method returns
			// before ui_RetireTxt is touched, leaving it as it was.
			if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.leader)
			{
				Debug.LogError("盟主官职不能被谁设置，有错");
				ui_CityLeaderBtn.gameObject.SetActive(false);
				ui_LeaderBtn.gameObject.SetActive(false);
				ui_SecondBtn.gameObject.SetActive(false);
				ui_OfficeBtn.gameObject.SetActive(false);
				return;
			}
			// The label switch matches the toggle in onSecondBtnClick and onOfficeBtnClick.
			if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.secondLeader)
			{
				ui_SecondBtnTxt.text = BeanFactory.getLanguageContent(20074);
			}
			else if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.jobType == UnionJobType.officer)
			{
				ui_OfficeBtnTxt.text = BeanFactory.getLanguageContent(20075);
			}
			// Hidden by default; it is shown again only when a countdown starts below.
			ui_RetireTxt.gameObject.SetActive(false);
			if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.nextLeaderId != 0L)
			{
				if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.nextLeaderId == SingletonEx<PowerDetailCtr>.Singleton.Model.info.userId)
				{
					ui_LeaderBtnTxt.text = BeanFactory.getLanguageContent(20076);
					// A countdown needs the member to be the next leader, a positive retireTime
					// and a positive remaining time; if getRemainTime gives 90, remainTime is 90
					// and the text shows CoverttoCountdown(90).
					if (SingletonEx<PowerDetailCtr>.Singleton.Model.info.retireTime > 0)
					{
						remainTime = (int)ToolsEx.getRemainTime(SingletonEx<PowerDetailCtr>.Singleton.Model.info.retireTime);
						if (remainTime > 0)
						{
							ui_RetireTxt.gameObject.SetActive(true);
							ui_RetireTimeTxt.text = ToolsEx.CoverttoCountdown(remainTime);
							// The timer id is kept in timeId so retireCountdownCB can stop this
							// same timer.
							timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, retireCountdownCB, remainTime, string.Empty);
						}
					}
				}
				else
				{
					ui_LeaderBtnTxt.text = BeanFactory.getLanguageContent(20072);
				}
			}
			else
			{
				ui_LeaderBtnTxt.text = BeanFactory.getLanguageContent(20072);
			}
			// Visibility comes only from the job rights, independent of the labels chosen above.
			ui_CityLeaderBtn.gameObject.SetActive(ToolsEx.hasJobBtnRight(ToolsEx.EnumJobBtnType.cityLeaderBtn));
			ui_LeaderBtn.gameObject.SetActive(ToolsEx.hasJobBtnRight(ToolsEx.EnumJobBtnType.leaderBtn));
			ui_SecondBtn.gameObject.SetActive(ToolsEx.hasJobBtnRight(ToolsEx.EnumJobBtnType.SecondLeaderBtn));
			ui_OfficeBtn.gameObject.SetActive(ToolsEx.hasJobBtnRight(ToolsEx.EnumJobBtnType.officeBtn));
			// A retire text shown by a running countdown stays visible only if the leader button
			// right is held.
			if (ui_RetireTxt.gameObject.activeSelf)
			{
				ui_RetireTxt.gameObject.SetActive(ToolsEx.hasJobBtnRight(ToolsEx.EnumJobBtnType.leaderBtn));
			}
		}
		else
		{
			ui_CityLeaderBtn.gameObject.SetActive(false);
			ui_LeaderBtn.gameObject.SetActive(false);
			ui_SecondBtn.gameObject.SetActive(false);
			ui_OfficeBtn.gameObject.SetActive(false);
			ui_RetireTxt.gameObject.SetActive(false);
		}
	}

	private void retireCountdownCB()
	{
		// Counting down from 90, the 89th tick shows 1 and the 90th reaches 0, which hides the
		// text and stops the timer; a destroyed Text compares equal to null in Unity, which also
		// leads to the stop branch.
		remainTime--;
		if (remainTime > 0 && ui_RetireTimeTxt != null)
		{
			ui_RetireTimeTxt.text = ToolsEx.CoverttoCountdown(remainTime);
		}
		else
		{
			if (ui_RetireTxt != null)
			{
				ui_RetireTxt.gameObject.SetActive(false);
			}
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
		}
	}
}
