/*
 * Shows 3-2-1 countdowns by making one of the children named "1" to "4" visible each second. Show
 * leads into the run and ends with PlayerController.StartRun, while the next-level and restart
 * countdowns only hide the screen when done. Each countdown has its own counter, so starting one
 * resets only that counter.
 */
using UnityEngine;
using System.Collections;

public class GameStartCountUI : MonoBehaviour
{
	public static GameStartCountUI Instance;

	private int m_Count=3;
	private int m_NextCount=3;
	private int m_RestartCount=3;
	void OnEnable()
	{
	}

	public void Init()
	{
		Instance = this;
	}

	IEnumerator DelayStartRun()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerController.Instance.StartRun ();
	}

	/// <summary>
	/// 开始显示
	/// </summary>
	public void Show()
	{
		// Starting at 4 shows child "4" for the first second, then 3, 2 and 1. At 0 the screen
		// hides and the run starts, four seconds after Show.
		m_Count = 4;
		this.gameObject.SetActive(true);
		UpdateImgShow(m_Count);
		StopCoroutine("StartCountDown");
		StartCoroutine("StartCountDown");
	}
	/// <summary>
	/// 3,2,1倒数
	/// </summary>
	public IEnumerator StartCountDown()
	{
		while (m_Count >= 0)
		{
			yield return new WaitForSeconds(1f);
			m_Count--;
			if (m_Count <= 3)
			{
				if (m_Count > 0)
				{
					UpdateImgShow(m_Count);
				}
				else
				{
					StopCoroutine(StartCountDown());
					// Hide deactivates the object, which in Unity stops its coroutines, so the
					// loop does not run past 0.
					Hide();
					PlayerController.Instance.StartRun();
				}
			}
		}
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void ShowNextLevelCountDown()
	{
		this.gameObject.SetActive(true);
		m_NextCount = 4;
		UpdateImgShow(m_NextCount);
		StopCoroutine("NextLevelCountDown");
		StartCoroutine("NextLevelCountDown");
	}

	/// <summary>
	/// 倒数关卡显示
	/// </summary>
	public IEnumerator NextLevelCountDown()
	{
		while (m_NextCount >= 0)
		{
			yield return new WaitForSeconds(1f);
			m_NextCount--;
			if (m_NextCount > 0)
			{
				UpdateImgShow(m_NextCount);
			}
			else
			{
				StopCoroutine(NextLevelCountDown());

				Hide();
			}
		}
	}

	public void ShowRestartCountDown()
	{
		this.gameObject.SetActive(true);
		m_RestartCount = 4;
		UpdateImgShow(m_RestartCount);
		StopCoroutine("RestartCountDown");
		StartCoroutine("RestartCountDown");
	}

	/// <summary>
	/// 重新开始倒数
	/// </summary>
	public IEnumerator RestartCountDown()
	{
		while (m_RestartCount >= 0)
		{
			yield return new WaitForSeconds(1f);
			m_RestartCount--;
			if (m_RestartCount > 0)
			{
				UpdateImgShow(m_RestartCount);
			}
			else
			{
				StopCoroutine(RestartCountDown());
				Hide();
			}
		}
	}
	public void UpdateImgShow(int count)
	{
		// Only the child whose name matches count is made visible; a count of 0 or a missing child
		// leaves none shown.
		for (int i = 1; i <= 4; i++)
		{
			Transform tempTrans = this.transform.Find(i + "");
			if (tempTrans)
			{
				tempTrans.gameObject.SetActive(i == count);
			}
		}
	}
}
