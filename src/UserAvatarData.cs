/*
 * Represents one avatar load, for either a user avatar or a platform avatar. The caller fills it
 * with AddUserAvatarTexture or AddPlatformAvatarTexture, then calls DoLoadAvatarTexture with a
 * callback. The load first checks the texture cache under a file URL built from the local save
 * path. On a miss it downloads URL, can store the result in the cache and as a PNG file, and
 * reports a dictionary of the ids plus, on success, the texture. With AutoDelete set, it
 * unregisters from UserAvatarDataHander after reporting.
 */
using GameCache;
using GameHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserAvatarData {

    public string UserId;
    public string AvatarId;

    public string PlatformKey;
    public string PlatformId;

    public string URL;

    /// <summary>
    /// Set by DoLoadAvatarTexture and cleared by RemoveAvatarTexture, after which results are not
    /// delivered.
    /// </summary>
    private GetAvatarTextureResult _resultCallBack;

    /// <summary>
    /// The ids joined together; user "42" with avatar "7" gives "427".
    /// </summary>
    public string Token;
    public bool SaveCache;
    public bool SaveFile;
    public bool AutoDelete;
    public UserAvatarData() {

    }

    private void LoadUserAvatarTexture() {
        var savePath = Global.Instance.GetUserAvatarPath(UserId);
        // The cache key and the saved PNG share one path per user.
        var saveUrl = string.Format("file://{0}", savePath);

        var textureCache = CacheManager.AddAvatarTexture(saveUrl);
        if (textureCache.Texture != null) {
            Common.Log("LoadUserAvatarTexture 读取本地缓存图片");
            LoadUserAvatarTextureHandle(textureCache.Texture);
            return;
        }

        Common.Log("LoadUserAvatarTexture URL:" + URL);
        // With no URL and no cached texture, the callback never runs and AutoDelete does not
        // unregister.
        if (URL == null) {
            return;
        }
        WWWLoadTextureHelper.LoadTexture(URL, (obj) => {
            Texture2D texture = obj as Texture2D;
            if (texture == null) {
                Common.Log("LoadUserAvatarTexture 获取不到纹理 texture is null");
                LoadUserAvatarTextureHandle(null);
                return;
            }

            // An 8x8 texture is reported like a failed load, with no texture key, and is neither
            // cached nor saved.
            if (texture.height == 8 && texture.width == 8) {
                Common.Log("LoadUserAvatarTexture 判断是问号图片");
                Common.Log("LoadUserAvatarTexture 宽度 " + texture.width + " 高度 " + texture.height);
                LoadUserAvatarTextureHandle(null);
            }
            else {
                if (this.SaveCache) {
                    var avatarTextureCache = CacheManager.AddAvatarTexture(saveUrl);
                    avatarTextureCache.SaveTexture(texture);
                }
                if (this.SaveFile) {
                    Global.Instance.SaveAvatarImagePath(texture.EncodeToPNG(), savePath);
                }

                LoadUserAvatarTextureHandle(texture);
            }
        });
    }

    private void LoadPlatformAvatarTexture() {
        var savePath = Global.Instance.GetPlatformAvatarPath(PlatformKey, PlatformId);
        var saveUrl = string.Format("file://{0}", savePath);

        var textureCache = CacheManager.AddAvatarTexture(saveUrl);
        if (textureCache.Texture != null) {
            Common.Log("LoadPlatformAvatarTexture 读取本地缓存图片");
            LoadPlatformAvatarTextureHandle(textureCache.Texture);
            return;
        }

        Common.Log("LoadPlatformAvatarTexture URL:" + URL);
        if (URL == null) {
            return;
        }
        WWWLoadTextureHelper.LoadTexture(URL, (obj) => {
            Texture2D texture = obj as Texture2D;
            if (texture == null) {
                Common.Log("LoadPlatformAvatarTexture 获取不到纹理 texture is null");
                LoadPlatformAvatarTextureHandle(null);
                return;
            }

            if (texture.height == 8 && texture.width == 8) {
                Common.Log("LoadPlatformAvatarTexture 判断是问号图片");
                Common.Log("LoadPlatformAvatarTexture 宽度 " + texture.width + " 高度 " + texture.height);
                LoadPlatformAvatarTextureHandle(null);
            }
            else {
                if (this.SaveCache) {
                    var avatarTextureCache = CacheManager.AddAvatarTexture(saveUrl);
                    avatarTextureCache.SaveTexture(texture);
                }
                if (this.SaveFile) {
                    Global.Instance.SaveAvatarImagePath(texture.EncodeToPNG(), savePath);
                }

                LoadPlatformAvatarTextureHandle(texture);
            }
        });
    }

    public void AddUserAvatarTexture(string userId, string avatarId, string url, bool saveCache = false, bool saveFile = false) {
        this.UserId = userId;
        this.AvatarId = avatarId;
        this.URL = url;
        this.SaveCache = saveCache;
        this.SaveFile = saveFile;
        this.Token = string.Format("{0}{1}", userId, avatarId);
    }

    public void AddPlatformAvatarTexture(string platformKey, string platformId, string url, bool saveCache = false, bool saveFile = false) {
        this.PlatformKey = platformKey;
        this.PlatformId = platformId;
        this.URL = url;
        this.SaveCache = saveCache;
        this.SaveFile = saveFile;
        this.Token = string.Format("{0}{1}", platformKey, platformId);
    }


    public void DoLoadAvatarTexture(GetAvatarTextureResult callback) {
        this._resultCallBack = callback;

        // Only UserId decides the branch, so once AddUserAvatarTexture has run, the request stays
        // on the user path even after AddPlatformAvatarTexture.
        if (UserId != null) {
            LoadUserAvatarTexture();
        } else {
            LoadPlatformAvatarTexture();
        }
    }

    public void RemoveAvatarTexture() {
        // A download already in flight still finishes, caches, saves and runs AutoDelete; only the
        // callback is skipped.
        _resultCallBack = null;
    }

    /// <summary>
    /// Callers tell failure from success by whether the "texture" key is present.
    /// </summary>
    private void LoadUserAvatarTextureHandle(Texture2D texture = null) {
        var res = new Dictionary<string, object>();
        res["userId"] = this.UserId;
        if (texture != null) {
            res["texture"] = texture;
        }
        if (this._resultCallBack != null) {
            // A throwing callback is logged and does not stop the AutoDelete step.
            try {
                this._resultCallBack(res);
            }
            catch (Exception e) {
                Debug.LogError("执行失败 error " + ObjectConvert.toString(e));
            }
        }

        if (this.AutoDelete) {
            ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(this);
        }
    }

    private void LoadPlatformAvatarTextureHandle(Texture2D texture = null) {
        var res = new Dictionary<string, object>();
        // Both platform ids are reported because this path carries no user id.
        res["platformKey"] = this.PlatformKey;
        res["platformId"] = this.PlatformId;
        if (texture != null) {
            res["texture"] = texture;
        }
        if (this._resultCallBack != null) {
            try {
                this._resultCallBack(res);
            }
            catch (Exception e) {
                Debug.LogError("执行失败 error " + ObjectConvert.toString(e));
            }

        }
        if (this.AutoDelete) {
            ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(this);
        }
    }
}
