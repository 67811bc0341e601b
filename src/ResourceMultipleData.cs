/*
 * Tracks a timed output multiplier: while active, multiple returns the stored value, and once
 * expired it returns 1 unless isPerpetual is set. update subtracts frame time and fires
 * onExpireOver at zero, while setExpireTime, addRemainTime and setRemainTime reset the countdown
 * against NTPManger time and fire onExpireChange.
 */
using UnityEngine;

/// <summary>
/// 通用的资源倍数数据, 用来计算各种产出的倍数
/// </summary>
public class ResourceMultipleData
{
    public const int Gold = 1;
    public const int Speedup = 2;

    private float _multiple;
    public float multiple
    {
        // A new instance starts expired, so it reports 1 until a remaining time is set.
        get { return (!isPerpetual && isExpired) ? 1 : _multiple; }
        set { _multiple = value; }
    }

    public double remainTime;
    public double remainUpperLimitTime;
    public bool isExpired;

    public double expireTime { get; private set; }
    public bool isPerpetual;
    public int type;

    public string module;

    #region Event
    public event OnExpireChange onExpireChange;
    public event OnExpireOver onExpireOver;
    #endregion

    public ResourceMultipleData()
    {
        isExpired = true;
    }

    public void update(float dt)
    {
        if (isPerpetual)
            return;

        if (!isExpired)
        {
            remainTime -= dt;
            if (remainTime <= 0)
            {
                isExpired = true;
                if (onExpireOver != null) onExpireOver.Invoke(this);
            }
        }
    }



    /// <summary>
    /// 设置倍数过期时间
    /// </summary>
    /// <param name="time">绝对时间</param>
    public void setExpireTime(double time)
    {
        double now = NTPManger.Instance.doubleTime;
        expireTime = time;
        setRemainTime(expireTime - now);
    }

    public void addRemainTime(double time)
    {
        setRemainTime(remainTime + time);
    }

    public void setRemainTime(double time)
    {
        double now = NTPManger.Instance.doubleTime;
        if (time <= 0)
        {
            expireTime = now;
            remainTime = 0;
            isExpired = true;
        }
        else
        {
            // A positive remainUpperLimitTime caps the countdown, e.g. cap 3600 and request 5000
            // keeps 3600; zero or less means no cap.
            if (remainUpperLimitTime > 0)
            {
                time = Mathd.Min(time, remainUpperLimitTime);
            }

            remainTime = time;
            expireTime = now + remainTime;
            isExpired = false;
        }
        if (onExpireChange != null) onExpireChange.Invoke(this);
    }

}
