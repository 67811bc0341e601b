using System;
using Fyber;
using GameLib.NotificationCenter;

// One ad network behind AdsManager<T>, through its SDK's ad unit: asks for an ad, shows it, and tells the game how it
// went. A rewarded one posts RequestRewardAdResult when an ad is there, AgainRequestRewardSuccess (or TimeOut) when
// one asked for again is there (or not), and PlayRewardAdOut then PlayRewardAdResult (watched or not) when one closes.
public class AdModelData
{
    public float Delay;
    public Action<bool> OnPlayAdResult;

    private readonly AdUnit _adUnit;
    private readonly bool _rewarded;
    private bool _closedVideoAd;
    private bool _againRequest;

    protected AdModelData(string placementId, bool rewarded)
    {
        _rewarded = rewarded;
        _adUnit = new AdUnit(placementId);
        _adUnit.OnAvailability += OnRequestResult;
        _adUnit.OnFinish += OnPlayResult;
    }

    public bool HasVideoAd
    {
        get { return _adUnit.IsAvailable; }
    }

    // Whether the last ad shown has closed.
    public bool ClosedVideoAd
    {
        get { return _closedVideoAd; }
    }

    public void ScheduleRequestVideoAd(float delay)
    {
        _adUnit.Request(delay);
    }

    public bool ShowVideoAd()
    {
        bool shown = _adUnit.Show();
        if (shown)
        {
            _closedVideoAd = false;
        }
        return shown;
    }

    public void AgainRequestVideoAds()
    {
        _againRequest = true;
        ScheduleRequestVideoAd(0);
    }

    // Events of networks that report through the game object (AppLovin); this one has its own callbacks.
    public virtual void HandlerEvent(string ev)
    {
    }

    public virtual void onPause()
    {
    }

    public virtual void onResume()
    {
    }

    private void OnRequestResult(bool available)
    {
        bool again = _againRequest;
        _againRequest = false;
        if (!_rewarded)
        {
            return;
        }
        NotificationCenter.Default.Post("RequestRewardAdResult", this, available);
        if (again)
        {
            NotificationCenter.Default.Post(available ? "AgainRequestRewardSuccess" : "AgainRequestRewardTimeOut", this);
        }
    }

    private void OnPlayResult(bool watched)
    {
        _closedVideoAd = true;
        if (_rewarded)
        {
            NotificationCenter.Default.Post("PlayRewardAdOut", this);
            NotificationCenter.Default.Post("PlayRewardAdResult", this, watched);
        }
        if (OnPlayAdResult != null)
        {
            OnPlayAdResult(watched);
        }
        ScheduleRequestVideoAd(Delay);
    }
}
