/*
 * Three callback types: after a friends update, with an avatar texture, with a float addition.
 */
using UnityEngine;

public delegate void OnMyFriendsUpdate();

public delegate void GetUserAvatarResult(Texture texture);

public delegate void OnChangeAddition(float addition);
