/// <summary>
/// Two camera capture kinds, stored as 0 and 1: Thumbnail and FullSizePhoto.
/// </summary>
public enum AN_CameraCaptureType
{
    Thumbnail = 0,
    FullSizePhoto = 1
}
