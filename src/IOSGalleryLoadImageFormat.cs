/// <summary>
/// Image formats for loading from the gallery: PNG (0) or JPEG (1).
/// </summary>
public enum IOSGalleryLoadImageFormat {
	
	PNG,
	JPEG
}
