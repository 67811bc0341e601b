// The steps of UserAvatarDataHander's avatar sync, in their order.
public enum UpdateUserAvatarStep
{
    None,
    CheckPlatformUserPictureStep,
    DoPlatformDownUserPictureStep,
    CheckUserPictureUploadStep,
    DoUserPictureUploadStep,
    CheckCanUpdateAvatarStep,
    DoUpdateAvatarStep,
    LoadUserPictureStep,
    RetryLoadUserPictureStep,
    HanderCompleteStep,
}
