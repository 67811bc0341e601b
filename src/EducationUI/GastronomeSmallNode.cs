/*
 * A button that shows a chef icon, or the player's avatar when in Facebook mode. awake reaches the
 * inner mask icon through the GastronomeButton child. It also subscribes ReloadAvatarData to two
 * login-failure events, a login-end event and an avatar-update notification, and Dispose removes
 * them through onDestroy. ReloadChefData shows a chef's icon and, while the chef's UI data asks
 * for it, plays the entrance and then the standby transition. ReloadFacebookData switches to
 * Facebook mode and loads the avatar when a social account is bound. Both reload paths first drop
 * any pending avatar request.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Gastronome small node.
	/// </summary>
	public class GastronomeSmallNode : GButton
	{
		public ChefData chefData;

		/// <summary>
		/// UI data looked up for chefData; its needPlayeAni flag is cleared once the entrance
		/// starts, so the entrance plays only once per flag.
		/// </summary>
		ChefUIData _chefUIData;

        /// <summary>
        /// Inner mask icon; its iconStatus pages "normal", "user" and "facebook" choose what the
        /// icon shows.
        /// </summary>
        ButtonUI.IconMaskNode _iconNode;

        /// <summary>
        /// Pending avatar request: non-null while a texture callback is registered, and cleared by
        /// ClearUserAvatarData.
        /// </summary>
        UserAvatarData _userAvatarData;

        /// <summary>
        /// When false, avatar events only clear the pending request and never replace the chef
        /// icon.
        /// </summary>
        public bool IsFacebook = false;

		public Controller aniStatus;
		public GButton iconNode;
		public Transition showAni;
		public Transition standbyAni;
		public Transition leaveAni;

		public const string URL = "ui://i5c3g3lsl6xwtadivm";

		#region unity base

		override public void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake();
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			aniStatus = GetControllerAt(0);
			iconNode = (GButton)GetChildAt(0);
			showAni = GetTransitionAt(0);
			standbyAni = GetTransitionAt(1);
			leaveAni = GetTransitionAt(2);
		}

		public override void Dispose()
		{
			// Unsubscribes before base disposal so the events and the notification stop calling
			// into this node.
			onDestroy();

			base.Dispose();
		}

		#endregion

		public static GastronomeSmallNode CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "GastronomeSmallNode") as GastronomeSmallNode;
		}

		#region reload

		/// <summary>
		/// 更新厨师数据
		/// </summary>
		public void ReloadChefData(ChefData data)
		{
			// Drops any pending avatar callback before showing new data, including when data is
			// null.
			ResetView();

			if (data == null)
			{
                return;
            }

            // Returns the icon to the chef image and leaves Facebook mode, so later avatar events
            // cannot overwrite it.
            _iconNode.iconStatus.selectedPage = "normal";
            this.IsFacebook = false;

            chefData = data;
			_chefUIData = EducationNode.Instance.mainData.getChefUIData(data);
			_iconNode.iconNode.url = _chefUIData.objectConfig.FullUrl;
		
			if (_chefUIData.needPlayeAni)
			{
				// Page 1 is used during the entrance, and showAni's completion callback starts the
				// standby transition.
				aniStatus.selectedIndex = 1;
				showAni.Play(PlayStandbyAni);
				_chefUIData.needPlayeAni = false;
			}
		}

		#endregion

		#region private

		private void awake()
		{
            ButtonUI.GastronomeButton button = iconNode as ButtonUI.GastronomeButton;
            // awake relies on iconNode being a GastronomeButton in the package.
            _iconNode = button.iconNode;

			UserAvatarAwake();
		}

		private void onDestroy()
		{
			UserAvatarOnDestroy();
		}

        /// <summary>
        /// 重置显示
        /// </summary>
        private void ResetView()
        {
			ClearUserAvatarData();
        }

		private void PlayStandbyAni()
		{
			// Plays the standby transition once, with no delay and no completion callback.
			standbyAni.Play(1, 0f, null);
		}

		private void UserAvatarAwake()
		{
            // All of these route to ReloadAvatarData, and UserAvatarOnDestroy removes the same
            // delegates.
            DataHandler<FacebookManager>.Instance.LoginFailEvent += ReloadAvatarData;
			DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent += ReloadAvatarData;
            DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent += ReloadAvatarData;
			GameLib.NotificationCenter.NotificationCenter.Default.Register(UserAvatarNotification.UpdateAvatarCompleteNotification, this, (a) => { ReloadAvatarData(); });
		}

		private void UserAvatarOnDestroy()
		{
			DataHandler<FacebookManager>.Instance.LoginFailEvent -= ReloadAvatarData;
			DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent -= ReloadAvatarData;
			DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent -= ReloadAvatarData;
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(UserAvatarNotification.UpdateAvatarCompleteNotification, this);
		}

		private void ClearUserAvatarData()
		{
			if (_userAvatarData != null)
			{
				// Unregisters the texture callback so a texture that arrives late is not applied.
				ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(_userAvatarData);
				_userAvatarData = null;
			}
		}

		/// <summary>
		/// 重新加载厨师Facebook数据
		/// </summary>
		private void ReloadAvatarData()
		{
			// Clears first, so at most one avatar request is pending at a time.
			ClearUserAvatarData();

			if (!IsFacebook)
			{
				return;
			}

			// The avatar is only requested when the player is logged in with a bound platform.
			var logined = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.LoginedBindPlatform;

			if (!logined)
			{
				return;
			}

			// Requests the current user's texture and switches the icon to the "user" page before
			// the texture arrives.
			_userAvatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadUserAvatarTexture(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "0");
            _iconNode.iconStatus.selectedPage = "user";
            _userAvatarData.DoLoadAvatarTexture((results) =>
			{
				string userId = DictionaryConvert.stringValue(results, "userId");
				// Results for another user id are ignored, and the texture is also dropped if
				// Facebook mode was left during loading.
				if (userId == DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId)
				{
					var texture = DictionaryConvert.objectValue(results, "texture") as UnityEngine.Texture2D;
					if (texture != null && IsFacebook)
					{
						// Wraps the whole texture area in an NTexture for the inner icon.
						UnityEngine.Rect rect = new UnityEngine.Rect(0, 0, texture.width, texture.height);
                        this._iconNode.iconNode.texture = new NTexture(texture, rect);
					}
				}
			});
		}

		/// <summary>
		/// 更新厨师Facebook 数据
		/// </summary>
        public void ReloadFacebookData()
        {
			ResetView();

            IsFacebook = true;

            bool hadBindSocial = DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial();
			// With a bound social account the "user" page shows and the avatar loads; otherwise
			// the "facebook" page shows and nothing loads.
			_iconNode.iconStatus.selectedPage = hadBindSocial ? "user" : "facebook";

            if (hadBindSocial)
            {
                ReloadAvatarData();
            }
        }

		#endregion
	}
}
