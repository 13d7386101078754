/*
 * Handles pooled pickup items and moving obstacles at runtime. GetItem applies a pickup's effect
 * by item type, updating saved player data, run data or player power-ups, then hides the object.
 * Update moves active obstacles along runDirect or spins coin heaps and big boxes while the run is
 * not paused. UseAbsorbAnim pulls absorbable items toward a target over a short coroutine and then
 * collects them through Reset and GetItem. OnEnable and OnDisable clear the moving flags, so a
 * reused object starts still.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class NewItemBaseProps:NewItemBase
{
    public bool isCanBeAbsorb;      //道具是否可以被吸收，如下落的金币，十倍值之类的都是不可吸收的
    public bool isMovingObstacle;   //是否是会动的
    public bool inMoving;           //是否在动
    public float speed = 5f;        //控制移动的速度
    public Vector3 runDirect = Vector3.forward;  //移动的朝向
    /// <summary>
    /// SmoothDamp's running velocity, carried between frames of the absorb pull.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Current SmoothDamp smoothing time, reduced on each frame of a pull so the item speeds up.
    /// </summary>
    private float magnetTime;
    /// <summary>
    /// Seconds spent pulling so far, and the limit after which the item is collected wherever it
    /// is.
    /// </summary>
    private float magnetCountTime;
    private float maxMagnetMoveTime;

    public override void Init()
    {
        isUseAbsorbing = false;
    }


    #region 获取道具
    /// <summary>
    /// Types not listed here have no effect and are not hidden.
    /// </summary>
    public override void GetItem(Transform colTrans)
    {
        //奖章
        switch (itemType)
        {
            case NewItemType.BroleMedal:
                // Medals add one to the stored count and save player data at once.
                NewSingletonBase<NewPlayerData>.Instance.SetMat_BroleNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum() + 1);
                NewSingletonBase<NewPlayerData>.Instance.SaveData();
                HideObj();
                break;
            case NewItemType.MagnetMedal:
                NewSingletonBase<NewPlayerData>.Instance.SetMat_MagNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum() + 1);
                NewSingletonBase<NewPlayerData>.Instance.SaveData();
                HideObj();
                break;
            case NewItemType.AirplaneMedal:
                NewSingletonBase<NewPlayerData>.Instance.SetMat_PlaneNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum() + 1);
                NewSingletonBase<NewPlayerData>.Instance.SaveData();
                HideObj();
                break;
			case NewItemType.DoubleCoinMedal:
				NewSingletonBase<NewPlayerData>.Instance.SetMat_DoubleNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum() + 1);
				NewSingletonBase<NewPlayerData>.Instance.SaveData();
				HideObj();
				break;
            //金币堆
            case NewItemType.CoinHeap:
                AudioManger.Instance.PlaySound("getCoin5", 1f, 0f);
                // The reward grows by 50 per difficulty level above 1 and is capped at 300:
                // difficulty 1 gives 100, difficulty 3 gives 200, and difficulty 6 would give 350
                // but is held to 300.
                int count = 100 + (MonoSingletonBase<GameData>.Instance.roadDifficulty - 1) * 50;
				if(count >= 300){
					count = 300;
				}
                GameMainUI.Instance.ShowMissionReward(count);
                MonoSingletonBase<GameData>.Instance.AddCoin(count);
                PlayerController.Instance.getCoin.Play();
                PlayerController.Instance.animationController.SetHappyRun();
                HideObj();
                break;
            case NewItemType.BigBox:
                NewSingletonBase<NewPlayerData>.Instance.GetTB(TBType.BigTB);
                if (GameMainUI.Instance != null)
                {
                    GameMainUI.Instance.UpdateBoxShow();
                }
                PlayerController.Instance.animationController.SetHappyRun();
                HideObj();
                break;
            case NewItemType.Brole:
                if (DailyMissionManager.Instance != null)
                {
                    DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_BroleNums, 1);
                }

                PlayerController.Instance.PlayerBroleChange(1f);
                AudioManger.Instance.PlaySound("brole", 1f, 0f);
                HideObj();
                break;
            case NewItemType.DoubleCoin:
                if (DailyMissionManager.Instance != null)
                {
                    DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_DoubleCoinNums, 1);
                }
                PlayerController.Instance.StartDoubleCoin();
                HideObj();
                break;
            case NewItemType.DoubleScore:
                PlayerController.Instance.StartDoubleScore();
                HideObj();
                break;
            case NewItemType.Airplane:
                PlayerController.Instance.PlayStartFly();
                //数据统计
                MonoSingletonBase<GameData>.Instance.AddFlyTimes(1);
                if (DailyMissionManager.Instance != null)
                {
                    DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_FlyNums, 1);
                }
                HideObj();
                break;
            case NewItemType.Magnet:
                PlayerController.Instance.StartMagnetCheck();
                if (DailyMissionManager.Instance != null)
                {
                    DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_MagnetNums, 1);
                }
                HideObj();
                break;
        }
    }
    #endregion 

    #region 道具的行动算法
    public override void PlayItemAnimation()
    {
        // Only the first call on a moving obstacle sets its direction; later calls leave runDirect
        // alone until OnEnable clears inMoving.
        if (isMovingObstacle)
        {
            if (!inMoving)
            {
                runDirect = Vector3.back;
                inMoving = true;
            }
        }
    }

    public void Update()
    {
        //如果暂停游戏则不执行动画
        {
            if (!MonoSingletonBase<GameData>.Instance.pauseRun)
            {


                if (isMovingObstacle && inMoving)
                {
                    // Time.smoothDeltaTime keeps each step even across uneven frames; with speed 5
                    // the obstacle moves 5 units per second once started.
                    transform.Translate(runDirect * speed * Time.smoothDeltaTime);
                }
                else
                {
                    if (itemType == NewItemType.CoinHeap)
                    {
                        // Child 0 spins at 80 degrees per second in world space while the root
                        // stays in place.
                        transform.GetChild(0).Rotate(-80 * Time.deltaTime * Vector3.up, Space.World);
                    }
                    else if (itemType == NewItemType.BigBox)
                    {
                        transform.GetChild(0).Rotate(-80 * Time.deltaTime * Vector3.forward, Space.World);
                    }
                    else
                    {

                    }
                }
            }

        }
    }

    public virtual void OnEnable()
    {
        inMoving = false;
    }

    public virtual void OnDisable()
    {
        // Because isMovingObstacle is cleared too, a pooled object must be marked moving again
        // before PlayItemAnimation will move it.
        inMoving = false;
        isMovingObstacle = false;
    }
    #endregion

    
	#region 对象池使用

    /// <summary>
    /// 归还对象池中时重置物体
    /// </summary>
    public override void Reset()
    {
		isUseAbsorbing = false;
    }
	#endregion

    /// <summary>
    /// 吸取物体时 主要是吸取金币
    /// </summary>
    /// <param name="target">目标</param>
    public override void UseAbsorbAnim(Transform target)
    {
        if (!isCanBeAbsorb)
        {
            return;
        }
        // Coroutines cannot start on an inactive object. Restarting by name keeps only one pull
        // running per item.
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine("UseAbsorb");
            StartCoroutine("UseAbsorb", target);
        }
    }

    /// <summary>
    /// 吸取模式
    /// </summary>
    private IEnumerator UseAbsorb(Transform target)
    {
        bool isLoop = true;
        isUseAbsorbing = true;
        // Smoothing time starts at 0.5 and drops by 0.05 a frame until it reaches about 0.1, so
        // later frames close in faster.
        magnetTime = 0.5f;
        magnetCountTime = 0f;
        maxMagnetMoveTime = 0.3f;
        while (isLoop)
        {
			

            transform.position = Vector3.SmoothDamp(transform.position, target.position+new Vector3(0,2f,0), ref velocity, magnetTime);
            if (magnetTime > 0.1f)
            {
                magnetTime -= 0.05f;
            }
            magnetCountTime += Time.smoothDeltaTime;

            // The item is collected when it is within 0.3 of a point 0.5 above the target, or
            // after 0.3 seconds. At 60 frames per second the time limit is about 18 frames, so a
            // distant item is collected then even if it has not arrived.
            if ((Vector3.Distance(transform.position, target.position+new Vector3(0f,0.5f,0f)) < 0.3f) || (magnetCountTime > maxMagnetMoveTime))
            {
                isLoop = false;
                // Reset comes before GetItem, which may hide the object and so stop this coroutine.
                Reset();
                GetItem(PlayerController.Instance.transform);

				//对金币计数
				if(itemType == NewItemType.Coin)
				{
					// Only plain coins count toward the magnet-coin statistic.
					MonoSingletonBase<GameData>.Instance.AddMagnetGetCoin(1);
				}
            }

            yield return 0;
        }
        StopCoroutine("UseAbsorb");
        yield return 0;
    }

    /// <summary>
    /// Deactivating triggers OnDisable, which resets the moving flags.
    /// </summary>
    protected virtual void HideObj()
    {
        gameObject.SetActive(false);
    }

    public virtual void BeAttackedAnimation()
    {
    }
}
