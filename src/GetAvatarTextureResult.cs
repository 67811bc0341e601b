using System.Collections.Generic;

// The answer of UserAvatarData.DoLoadAvatarTexture: "userId" or "platformKey"/"platformId", and "texture" when one loaded.
public delegate void GetAvatarTextureResult(Dictionary<string, object> results);
