/// <summary>
/// Two photo sizes, small or normal, numbered 0 and 1.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
