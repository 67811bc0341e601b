/*
 * Shows the Facebook popup, which has a login button, an invite-share button and a like button
 * with a one-time gem reward, and also shows the player's avatar and the friend-bonus labels.
 * OnInit wires the buttons and fills the labels from FacebookAdditionDataHandler and
 * UserBaseDataHandler. It then subscribes to the login-fail, login-end, addition-change and
 * avatar-update events, and Dispose removes those same handlers. When the window is built with a
 * target node, the Small show and hide animations fly the icon out of that node and back into it.
 * Login is asynchronous: a click blocks touch until a fail or end event calls ResetButtonStatus.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;

public class FacebookWindow : PopupWindow<FacebookUI.FacebookMainNode>
{
	BaseUISource       _uiSource;
	/// <summary>
	/// Handle of the pending avatar load, kept so its texture callback can be detached before a new
	/// load or on dispose.
	/// </summary>
	UserAvatarData     _userAvatarData;
	/// <summary>
	/// Inner icon of the icon button: its iconStatus page switches between user and facebook, and
	/// its iconNode receives the avatar texture.
	/// </summary>
	ButtonUI.IconMaskNode _iconNode;
	ButtonUI.LikeButton   _likeBtn;
    ButtonUI.InvitingButton _invitingBtn;
    /// <summary>
    /// A non-null target node selects the Small animation type, so show and hide are tweened
    /// relative to that node.
    /// </summary>
    public FacebookWindow (GObject targetNode = null)
	{
		_uiSource = new BaseUISource (true, "FacebookUI");
		AddUISource (_uiSource);
		
		PackageName = "FacebookUI";
		ResourceName = "FacebookMainNode";

        _targetNode = targetNode;
        if (_targetNode != null)
        {
            windowAniType = WindowAniType.Small;
        }
        else
        {
            windowAniType = WindowAniType.Normal;
        }
    }
    /// <summary>
    /// Node the icon flies out of on show and back into on hide; it stays hidden while the window
    /// is up and is shown again when the hide tween completes.
    /// </summary>
    GObject _targetNode;
    /// <summary>
    /// Falls back to the base animation when the target or its parent is gone, because
    /// TransformPoint needs a live parent.
    /// </summary>
    protected override void SmallShowAnimation(TweenCallback callback)
    {
        if (_targetNode == null || _targetNode.isDisposed)
        {
            base.SmallShowAnimation(callback);
            return;
        }
        if (_targetNode.parent == null || _targetNode.parent.isDisposed)
        {
            base.SmallShowAnimation(callback);
            return;
        }
        // The background starts fully transparent and is faded up to BackgroundAlpha below.
        GRoot.inst.modalLayer.alpha = 0f;
        _targetNode.visible = false;
        var targetMode = _targetNode;
        // The target's position is converted into _mainNode space so the icon can start exactly
        // over it.
        var point = targetMode.parent.TransformPoint(targetMode.xy, _mainNode);
        if (!targetMode.pivotAsAnchor)
        {
            // When the pivot is not the anchor, xy is the top-left corner, so size times pivotX
            // moves the point toward the pivot; a 100x80 target with pivotX 0.5 adds (50, 40).
            point += targetMode.size * targetMode.pivotX;
        }
        var toPoint = _mainNode.iconNode.xy;
        // The icon jumps to the target point and then tweens back to its designed position.
        _mainNode.iconNode.xy = point;
        _mainNode.iconNode.TweenMove(toPoint, 0.23333333f).SetEase(EaseType.QuartOut).OnUpdate(delegate (GTweener tweener)
        {
            // Batching is invalidated on every tween update so that the moving icon is rebuilt
            // each frame.
            InvalidateBatchingState();
        });
        GRoot.inst.modalLayer.TweenFade(BackgroundAlpha, 0.13333334f).SetDelay(0.16666667f).SetEase(EaseType.QuartOut);
        // The show callback waits for showInAni, not for the icon tween.
        _mainNode.showInAni.Play(delegate ()
        {
            callback();
        });
    }
    /// <summary>
    /// Mirrors the show path: it hides the content and the close button, blocks touch, and then
    /// shrinks and moves the icon onto the target before closing and disposing.
    /// </summary>
    protected override void SmallDoHideAnimation()
    {
        if (_targetNode == null || _targetNode.isDisposed)
        {
            base.SmallDoHideAnimation();
            return;
        }
        if (_targetNode.parent == null || _targetNode.parent.isDisposed)
        {
            base.SmallDoHideAnimation();
            return;
        }
        GRoot.inst.modalLayer.alpha = 0f;
        _mainNode.touchable = false;
        _mainNode.mainNode.visible = false;
        _mainNode.closeButton.visible = false;
        var targetMode = _targetNode;
        // The ratio of the two widths sets the final icon scale; a target 60 wide against an icon
        // 120 wide gives 0.5.
        var scaleFacter = targetMode.actualWidth / _iconNode.actualWidth;
        var toPoint = targetMode.parent.TransformPoint(targetMode.xy, _mainNode);
        if (!targetMode.pivotAsAnchor)
        {
            toPoint += targetMode.size * targetMode.pivotX;
        }
        
        _mainNode.iconNode.TweenScale(new Vector2(scaleFacter, scaleFacter), 0.23333333f).SetEase(EaseType.QuartOut);
        _mainNode.iconNode.TweenMove(toPoint, 0.23333333f).SetEase(EaseType.QuartOut).OnComplete(delegate (GTweener tweener)
        {
            _targetNode.visible = true;
            CloseAndDispose();
        });
    }
    /// <summary>
    /// Removes each handler that OnInit added, so the data handlers stop calling into a disposed
    /// window.
    /// </summary>
    public override void Dispose ()
	{
        DataHandler<FacebookManager>.Instance.LoginFailEvent -= ResetButtonStatus;
        DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent -= ResetButtonStatus;
        DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent -= LoginEndEvent;

        DataHandler<FacebookAdditionDataHandler>.Instance.ChangeAdditionEvent -= MyFriendsUpdateStatus;

        NotificationCenter.Default.RemoveRegister (UserAvatarNotification.UpdateAvatarCompleteNotification, this);
        ClearUserAvatarData();

		_uiSource.RemovePackage ();
		base.Dispose ();
	}

    /// <summary>
    /// Detaches the texture callback and drops the handle, and does nothing when no load is
    /// pending.
    /// </summary>
    void ClearUserAvatarData()
    {
        if(_userAvatarData != null)
        {
            ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack (_userAvatarData);
            _userAvatarData = null;
        }
    }

    /// <summary>
    /// The labels, the buttons and the avatar are filled from current data before the
    /// subscriptions, so the view is correct even if no event ever fires.
    /// </summary>
    protected override void OnInit ()
	{
		base.OnInit ();

		_likeBtn = _mainNode.mainNode.likeBtn as ButtonUI.LikeButton;
        _invitingBtn = _mainNode.mainNode.updateBtn as ButtonUI.InvitingButton;

        _mainNode.mainNode.loginBtn.onClick.Add (FacebookBtnEvent);
        _mainNode.mainNode.updateBtn.onClick.Add (ShareEvent);
        _mainNode.mainNode.likeBtn.onClick.Add (LikeEvent);
        var icon = _mainNode.iconNode as ButtonUI.GastronomeButton;
        _iconNode = icon.iconNode;

		var isBind = DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial ();
		// The icon shows the user page when the account is bound and the facebook page otherwise.
		_iconNode.iconStatus.selectedPage = isBind ? "user" : "facebook";

        // The gem badge shows only while the like reward is unclaimed, and its amount is the
        // number of entries in LikeObjectKeyCount.
        if (DataHandler<FacebookAdditionDataHandler>.Instance.GetFacebookLikeRwardStatus)
        {
            _likeBtn.gemGroup.visible = false;
        }
        else
        {
            _likeBtn.gemGroup.visible = true;
            _likeBtn.gemCountLabel.text = $"+ {DataHandler<FacebookAdditionDataHandler>.Instance.LikeObjectKeyCount.Count}";
        }
        
        // InviteAddition is a fraction: 0.05 gives "+5%", and the int cast truncates.
        _invitingBtn.titleLabel1.text = string.Format(Common.LocalizedStringForKey("Per person +{0}%"), (int)(DataHandler<FacebookAdditionDataHandler>.Instance.InviteAddition * 100f));

        ResetButtonStatus();
        MyFriendsUpdateStatus();
		ReloadAvatarData ();


        DataHandler<FacebookManager>.Instance.LoginFailEvent += ResetButtonStatus;
        DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent += ResetButtonStatus;
        DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent += LoginEndEvent;

        DataHandler<FacebookAdditionDataHandler>.Instance.ChangeAdditionEvent += MyFriendsUpdateStatus;

        // Registered with this as owner, so Dispose can remove it by owner.
        NotificationCenter.Default.Register (UserAvatarNotification.UpdateAvatarCompleteNotification, 
			this, 
			(GameLib.NotificationCenter.NotificationMessage a) => 
			{
				ReloadAvatarData ();
			});
	}

	void LoginEndEvent()
	{
        ResetButtonStatus();
        ReloadAvatarData();
    }

    /// <summary>
    /// Re-enables the touch that FacebookBtnEvent disabled. loginStatus goes to index 1 with the
    /// user name as title when bound, and otherwise to index 0 with the localized Friends title.
    /// </summary>
    void ResetButtonStatus()
    {
        var isBind = DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial();
        _mainNode.mainNode.loginStatus.selectedIndex = isBind ? 1 : 0;
        base.touchable = true;
        if (isBind)
        {
            _mainNode.mainNode.titleLabel.text = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userName;
        }
        else
        {
            _mainNode.mainNode.titleLabel.text = Common.LocalizedStringForKey("Friends");
        }
    }

    /// <summary>
    /// The float parameter exists so the method can subscribe to ChangeAdditionEvent; the values
    /// are read from the handler instead.
    /// </summary>
    void MyFriendsUpdateStatus(float addition = 0)
    { 
        var isBind = DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial();
        if (isBind)
        {
            _mainNode.mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("Currently have: [color=#ff0000]{0} friends[/color] playing"),
                DataHandler<FacebookAdditionDataHandler>.Instance.InviteCount);

            var currentAdditon = DataHandler<FacebookAdditionDataHandler>.Instance.Addition;
                // An Addition of 0.15 shows as "+15%".
                _mainNode.mainNode.coutLabel.text = $"+{(int)(currentAdditon * 100f)}%";
        }
        else
        {
            // When unbound, only the percentage label changes, now showing the bonus for binding,
            // and tipsLabel keeps its previous text.
            _mainNode.mainNode.coutLabel.text = $"+{(int)(DataHandler<FacebookAdditionDataHandler>.Instance.BindingAddition * 100f)}%";
        }
    }

    void FacebookBtnEvent ()
	{
		DataHandler<FacebookManager>.Instance.Login (false);

		// Touch stays blocked until a login fail or end event reaches ResetButtonStatus.
		base.touchable = false;
	}

	void ShareEvent ()
	{
		var shareContent       = Common.LocalizedStringForKey ("Invite Friend message");
		var shareTitle         = Common.LocalizedStringForKey ("Invite Friend");
		GameLib.ShareUtil.ShareText (shareTitle, shareContent, CommonConfig.ShareDownloadUrl);
	}

	/// <summary>
	/// Opens the page on every tap but grants gems only once, because the reward status is set
	/// before the gems are added and the badge is hidden.
	/// </summary>
	void LikeEvent ()
	{
		Application.OpenURL (CommonConfig.GameFacebookWebUrl);

        if (!DataHandler<FacebookAdditionDataHandler>.Instance.GetFacebookLikeRwardStatus)
        {
            DataHandler<FacebookAdditionDataHandler>.Instance.UpdateLikeRewardStatus(true);

            EducationUI.EducationNode.Instance.mainData.addGem(DataHandler<FacebookAdditionDataHandler>.Instance.LikeObjectKeyCount.Count);

            _likeBtn.gemGroup.visible = false;
        }
    }

    /// <summary>
    /// Always clears the previous load first, and returns without loading when no platform is
    /// bound.
    /// </summary>
    void ReloadAvatarData()
    {
        ClearUserAvatarData();

        var bindStatus = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.LoginedBindPlatform;
        if(!bindStatus)
        {
            return;
        }

        _userAvatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadUserAvatarTexture (DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "0");
        _userAvatarData.DoLoadAvatarTexture (delegate (Dictionary<string, object> results)
        {
            var userId = results.stringValue ("userId");
            // A late result for a different user is dropped, as are null textures and a missing
            // icon node.
            if (userId == DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId) 
            {
                var texture = results.objectValue ("texture") as Texture2D;
                if (texture != null) {
                    // The rect covers the whole texture, so the full image is wrapped.
                    var textureRect = new Rect (0f, 0f, texture.width, texture.height);
                    if (_iconNode != null) 
                    {
                        _iconNode.iconNode.texture = new NTexture (texture, textureRect);
                    }
                }
            }
        });
	}
}
