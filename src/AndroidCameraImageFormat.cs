/// <summary>
/// Camera image output formats: JPG (0) or PNG (1).
/// </summary>
public enum AndroidCameraImageFormat  {
		
		JPG,
		PNG
}
